using UnityEngine;

/// <summary>
/// Events page "AP recovery" (ActivityType 0): its state lives in the caches, so it always opens.
/// </summary>
public class KActivity_SubPanel_RecoverAP : MonoBehaviour
{
	public bool Open()
	{
		gameObject.SetActive(true);
		return true;
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
