using UnityEngine;
using CYRORIA;
using SimpleJSON;

/// <summary>
/// Another player's gear (GAME_EQUIP_VIEW_OPEN {"char_uid"}; reply "name" and "equip", item
/// objects, one a cell; the cells left over are blank).
/// </summary>
public class KEquipView : MonoBehaviour
{
	public KConnectPanel mConnectPanel;
	public UILabel mLabel_Name;
	public InventoryGrid[] mGrids;
	public GameObject mCloseButton;

	long mCharUid;

	public void InitEquipView(long charUid)
	{
		mCharUid = charUid;
		mConnectPanel.Connect(NetAction.GAME_EQUIP_VIEW_OPEN, new GetNetActionData(GNID_View), NCDCallback_View);
	}

	string GNID_View()
	{
		JSONClass req = new JSONClass();
		req["char_uid"].AsLong = mCharUid;
		return req.ToJsonString();
	}

	void NCDCallback_View(JsonData jsonData)
	{
		gameObject.SetActive(true);
		mLabel_Name.text = jsonData["name"].toString();
		for (int i = 0; i < mGrids.Length; i++)
		{
			if (i < jsonData["equip"].Count)
			{
				mGrids[i].SetInventoryData(jsonData["equip"][i]);
			}
			else
			{
				mGrids[i].SetInventoryData(KGameDefine.InventoryType.NONE, 0);
			}
		}
		UIEventListener.Get(mCloseButton).onClick = Close;
	}

	void Close(GameObject go)
	{
		gameObject.SetActive(false);
	}
}
