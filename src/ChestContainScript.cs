using UnityEngine;

/// <summary>
/// Lists what an award string holds ("name ×num" a line). The only caller passes (1, 0, data):
/// the contents of num chests, from item start on.
/// </summary>
public class ChestContainScript : MonoBehaviour
{
	public UILabel mLabel;

	public void SetContains(int num, int start, string awardData)
	{
		mLabel.text = CharInventoryData.sGetAwardText(awardData, num, start);
	}
}
