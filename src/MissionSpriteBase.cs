using UnityEngine;

/// <summary>
/// A mission cell's markers: the boss mark on locked cells and the current-mission marker.
/// </summary>
public class MissionSpriteBase : MonoBehaviour
{
	public GameObject BossSymbol;
	public GameObject NowMission;
}
