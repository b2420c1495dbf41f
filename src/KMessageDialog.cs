using UnityEngine;

/// <summary>
/// Modal message with an OK button, and a Cancel button when a cancel callback is given.
/// Either button closes it and then calls its callback.
/// </summary>
public class KMessageDialog : MonoBehaviour {
	public UILabel mLabel;
	public GameObject mButtonOK;
	public GameObject mButtonCancel;

	private CommCallback mOKCallback;
	private CommCallback mCancelCallback;

	public void Show(string msg, CommCallback ok = null, CommCallback cancel = null)
	{
		mOKCallback = ok;
		mCancelCallback = cancel;
		mLabel.text = msg;
		UIEventListener.Get(mButtonOK).onClick = OnButton;
		UIEventListener.Get(mButtonCancel).onClick = OnButton;
		mButtonCancel.SetActive(cancel != null);
		gameObject.SetActive(true);
	}

	public void ShowLackGold()
	{
		ShowLackGold("元宝不足，请充值或提升VIP等级");
	}

	public void ShowLackGold(string msg)
	{
		Show(msg);
	}

	public void CloseDialogInst()
	{
		gameObject.SetActive(false);
	}

	void OnButton(GameObject go)
	{
		CommCallback callback = go == mButtonOK ? mOKCallback : mCancelCallback;
		CloseDialogInst();
		if (callback != null)
		{
			callback();
		}
	}
}
