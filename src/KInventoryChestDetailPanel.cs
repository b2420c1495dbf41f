/*
 * Open fills in the name, the chest icon and the award text, and stores the take callback. The
 * take button calls that callback and does not close the panel, so the callback decides whether to
 * call Close.
 */
using UnityEngine;

/// <summary>
/// Shows what an award (chest) holds; its take button shows only when taking is allowed and calls the take callback.
/// </summary>
public class KInventoryChestDetailPanel : MonoBehaviour
{
	public UILabel mLabel_Name;
	public UILabel mLabel_Content;
	public KIconTextureSprite mIcon;
	public UIButton mButton_Take;
	public UIButton mButton_Close;

	/// <summary>
	/// Replaced on each Open, so it always belongs to the award opened last.
	/// </summary>
	private CommCallback mTakeCallback;

	void Awake()
	{
		UIEventListener.Get(mButton_Take.gameObject).onClick = BtnCallback_Take;
		UIEventListener.Get(mButton_Close.gameObject).onClick = BtnCallback_Close;
	}

	public void Open(string awardData, int iconId, CommCallback takeCallback, bool allowTake)
	{
		// Used when the caller has no name: the name is derived from the award string.
		Open(CharInventoryData.sGetCustomChestName(awardData), awardData, iconId, takeCallback, allowTake);
	}

	public void Open(string chestName, string awardData, int iconId, CommCallback takeCallback, bool allowTake)
	{
		mTakeCallback = takeCallback;
		gameObject.SetActive(true);
		mLabel_Name.text = chestName;
		mIcon.Init(KGameDefine.InventoryType.CHEST, iconId);
		mLabel_Content.text = CharInventoryData.sGetAwardText(awardData);
		// Only the button's visibility depends on allowTake; the callback is stored either way.
		mButton_Take.gameObject.SetActive(allowTake);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	void BtnCallback_Take(GameObject go)
	{
		mTakeCallback();
	}

	void BtnCallback_Close(GameObject go)
	{
		Close();
	}
}
