using UnityEngine;
using System.Collections;

/// <summary>
/// Shows a notice text for a few seconds; empty text shows nothing.
/// </summary>
public class KTempNoticePanel : MonoBehaviour {
	public UILabel mLabel;

	public void OpenPanel(string content)
	{
		if (string.IsNullOrEmpty(content))
		{
			return;
		}
		mLabel.text = content;
		gameObject.SetActive(true);
		StartCoroutine(Hide());
	}

	IEnumerator Hide()
	{
		yield return new WaitForSeconds(3f);
		gameObject.SetActive(false);
	}
}
