using UnityEngine;
using System.Collections.Generic;
using CYRORIA;

/// <summary>
/// Events page "level-up gifts" (ActivityType 1): opens only while the reply lists its event among open_module_id.
/// One reward row a gift of the reply's "level_up" list ({"level","award","icon","taked"}); a gift can be taken
/// once the player's level reaches it.
/// </summary>
public class KActivity_SubPanel_LevelUp : MonoBehaviour
{
	public KAward_Take_Comp mAwardRow;
	public UIGrid mGrid;
	public KConnectPanel mConnectPanel;
	public KActivity_MainPanel mActivityMainPanel;

	private List<KAward_Take_Comp> mRows = new List<KAward_Take_Comp>();
	private JsonData mAwards;
	private bool[] mTaked;

	public bool Open(JsonData data)
	{
		for (int i = 0; i < data["open_module_id"].Count; i++)
		{
			if (data["open_module_id"][i].toInt() == (int)KActivity_MainPanel.ActivityType.LEVEL_UP)
			{
				gameObject.SetActive(true);
				InitRows(data["level_up"]);
				return true;
			}
		}
		return false;
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	void InitRows(JsonData awards)
	{
		for (int i = 0; i < mRows.Count; i++)
		{
			// Detached first, as Destroy waits for the frame's end and Reposition runs below.
			mRows[i].transform.parent = null;
			Destroy(mRows[i].gameObject);
		}
		mRows.Clear();
		mAwards = awards;
		mTaked = new bool[awards.Count];

		// The template is switched on so the clones start active.
		mAwardRow.gameObject.SetActive(true);
		for (int i = 0; i < awards.Count; i++)
		{
			mTaked[i] = awards[i]["taked"].toBool();
			GameObject row = Instantiate(mAwardRow.gameObject) as GameObject;
			row.transform.parent = mGrid.transform;
			row.transform.localPosition = Vector3.zero;
			row.transform.localScale = Vector3.one;

			KAward_Take_Comp comp = row.GetComponent<KAward_Take_Comp>();
			comp.Init(KMulLanguage.sGetText("M_ACTIVITY_LEVEL_UP_AWARD", awards[i]["level"].toInt()), awards[i]["icon"].toInt(), i, awards[i]["award"].toString(),
				Take, AllowTake, KMulLanguage.sGetText(mTaked[i] ? "S_BUTTON_TAKED" : "S_BUTTON_TAKE"));
			mRows.Add(comp);
		}
		mAwardRow.gameObject.SetActive(false);
		mGrid.Reposition();
	}

	/// <summary>
	/// The level is one-based, the character's mLevel zero-based.
	/// </summary>
	bool AllowTake(object index)
	{
		int i = (int)index;
		return ValvaVio_Caches.sCharData.mLevel + 1 >= mAwards[i]["level"].toInt() && mTaked[i] == false;
	}

	void Take(object index)
	{
		SimpleJSON.JSONClass data = new SimpleJSON.JSONClass();
		data["index"].AsInt = (int)index;
		mConnectPanel.ConnectWithStr(NetAction.ACTIVITY_LEVEL_UP_TAKE, data.ToJsonString(), NCDCallback_Take);
	}

	/// <summary>
	/// The reply carries the request's index and the character fields.
	/// </summary>
	void NCDCallback_Take(JsonData jsonData)
	{
		int index = jsonData["index"].toInt();
		mTaked[index] = true;
		mRows[index].mChestDetailPanel.Close();
		mRows[index].SetButtonText(KMulLanguage.sGetText("S_BUTTON_TAKED"));

		KAwardShowUnit.sShowAwardUnit(mAwards[index]["award"].toString());
		ValvaVio_Caches.sCharData.InitByJsonData(jsonData);

		int levelUp = (int)KActivity_MainPanel.ActivityType.LEVEL_UP;
		MeldaniaK_Caches.sActivityHintJsonData[levelUp] = MeldaniaK_Caches.sActivityHintJsonData[levelUp].toInt() - 1;
		mActivityMainPanel.UpdateAllActivityHintNum();
	}
}
