using UnityEngine;
using System.Collections.Generic;
using CYRORIA;

/// <summary>
/// Collects level-up messages and shows them in a frame. The data is an object whose "up_data"
/// array holds one message string per level-up (empty array: nothing happened).
/// </summary>
public class LevelUpFrameScript : MonoBehaviour
{
	public UILabel mLabel;
	public GameObject mButtonOK;

	List<string> mMessages = new List<string>();
	CommCallback mCallback;

	public void zeroList()
	{
		mMessages.Clear();
		mCallback = null;
	}

	public void addMessageList(JsonData data)
	{
		for (int i = 0; i < data["up_data"].Count; i++)
		{
			mMessages.Add(data["up_data"][i].toString());
		}
	}

	/// <summary>Shows the collected messages; with none, nothing is shown and the callback runs.</summary>
	public void SetFrame()
	{
		if (mMessages.Count == 0)
		{
			Close(null);
			return;
		}
		mLabel.text = string.Join("\n", mMessages);
		UIEventListener.Get(mButtonOK).onClick = Close;
		gameObject.SetActive(true);
	}

	public void SetMessageList(JsonData data, CommCallback callback)
	{
		zeroList();
		mCallback = callback;
		addMessageList(data);
		SetFrame();
	}

	void Close(GameObject go)
	{
		gameObject.SetActive(false);
		CommCallback callback = mCallback;
		mCallback = null;
		if (callback != null)
		{
			callback();
		}
	}
}
