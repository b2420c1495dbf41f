using UnityEngine;

/// <summary>
/// One-button notice; the button closes it.
/// </summary>
public class KSimpleMessageDialog : MonoBehaviour {
	public UILabel mLabel;
	public GameObject mButton;

	public void SimpleShow(string msg)
	{
		mLabel.text = msg;
		UIEventListener.Get(mButton).onClick = Close;
		gameObject.SetActive(true);
	}

	public void Close(GameObject go)
	{
		gameObject.SetActive(false);
	}
}
