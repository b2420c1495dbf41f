using UnityEngine;
using CYRORIA;

/// <summary>
/// The friend list (FRIEND): GET_MY_FRIEND_DATA's "friend_data" (char_uid, nickname, hero_id) fills the
/// cells in order and the cells left over stay empty; a friend's cell opens that friend's equipment.
/// </summary>
public class KFriendPanel : MonoBehaviour
{
	public KConnectPanel mConnectPanel;
	public UIButton mButton_Close;
	public UILabel mLabel_Title;
	public KFriendGrid[] mFriendGrids;

	void Awake()
	{
		UIEventListener.Get(mButton_Close.gameObject).onClick = BtnCallback_Close;
	}

	public void OpenPanel()
	{
		mConnectPanel.Connect(NetAction.GET_MY_FRIEND_DATA, null, NCDCallback_GetMyFriendData);
	}

	void BtnCallback_Close(GameObject go)
	{
		this.gameObject.SetActive(false);
	}

	void NCDCallback_GetMyFriendData(JsonData jsonData)
	{
		// Activated first, so the cells' own Awake (SetToNull) runs before they are filled.
		this.gameObject.SetActive(true);
		mLabel_Title.text = KMulLanguage.sGetText("S_FRIEND_TITLE");
		JsonData friends = jsonData["friend_data"];
		for (int i = 0; i < mFriendGrids.Length; i++)
		{
			if (i < friends.Count)
			{
				FriendSimpleInfo info = new FriendSimpleInfo();
				info.mCharUID = friends[i]["char_uid"].toLong();
				info.mNickName = friends[i]["nickname"].toString();
				info.mHeroID = friends[i]["hero_id"].toInt();
				mFriendGrids[i].SetFriendGrid(info, CommCallback_ClickFriend);
			}
			else
			{
				mFriendGrids[i].SetToNull();
			}
		}
	}

	void CommCallback_ClickFriend(object sysObj)
	{
		KCoreManager.GetInst().mCharInfoPanelManager.equipView.InitEquipView(((KFriendGrid)sysObj).mFriendInfo.mCharUID);
	}
}
