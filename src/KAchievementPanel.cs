/*
 * Fetches the player's achievement records from the server and shows them as a scrollable list of
 * rows. OpenPanel sends the request, and the reply handler builds one AchievementContent per
 * record, joining the server counts with static table data and a localized name. It then activates
 * the panel and calls InitPanel, which reorders the shared list (claimable, unfinished by
 * priority, claimed) and clones a row template for each unclaimed entry. ResetTakedFlag only edits
 * the stored list, and closing clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CYRORIA;

public class KAchievementPanel : MonoBehaviour, KSubPanelBase
{
    /// <summary>
    /// ResetTakedFlag casts type IDs to this enum before comparing; values run 0 to 41, with
    /// PASS_STAGE_11 placed last.
    /// </summary>
    public enum AchievementClientType
    {
        PASS_STAGE_1 = 0,
        PASS_STAGE_2 = 1,
        PASS_STAGE_3 = 2,
        PASS_STAGE_4 = 3,
        PASS_STAGE_5 = 4,
        PASS_STAGE_6 = 5,
        PASS_STAGE_7 = 6,
        PASS_STAGE_8 = 7,
        PASS_STAGE_9 = 8,
        PASS_STAGE_10 = 9,
        EQUIP_UP_100 = 10,
        EQUIP_UP_1000 = 11,
        EQUIP_UP_TO_LEVEL_10 = 12,
        RE_RANDOM_EQUIP_100 = 13,
        RE_RANDOM_EQUIP_1000 = 14,
        EQUIP_DIG_HOLE_100 = 15,
        EQUIP_DIG_HOLE_1000 = 16,
        COMBINE_HERO_PET_GEM_100 = 17,
        COMBINE_HERO_PET_GEM_1000 = 18,
        EQUIP_ENCHANT_100 = 19,
        EQUIP_ENCHANT_1000 = 20,
        CONVERT_HERO_PET_100 = 21,
        CONVERT_HERO_PET_1000 = 22,
        PET_GET_SKILL_50 = 23,
        PET_GET_SKILL_500 = 24,
        REFRESH_BLACK_MARKET = 25,
        GET_EPIC_EQUIP_IN_BLACK_MARKET_10 = 26,
        GET_EPIC_EQUIP_IN_BLACK_MARKET_100 = 27,
        TRAINING_ROOM_WIN_50 = 28,
        TRAINING_ROOM_WIN_200 = 29,
        ROB_MINE_WIN_100 = 30,
        ROB_MINE_WIN_500 = 31,
        ARENA_WIN_100 = 32,
        ARENA_WIN_1000 = 33,
        ADD_FRIEND_10 = 34,
        PK_WITH_FRIEND_30 = 35,
        GIFT_FOR_LEVEL_10 = 36,
        GIFT_FOR_LEVEL_20 = 37,
        GIFT_FOR_LEVEL_30 = 38,
        GIFT_FOR_LEVEL_40 = 39,
        GIFT_FOR_LEVEL_50 = 40,
        PASS_STAGE_11 = 41,
    }


    public KConnectPanel mConnectPanel;
    public UIButton mButton_Close;
    public UIGrid mUIGrid;
    public UIDraggablePanel mDragPanel;
    public GameObject mAwardBaseObj;

    public KMainSceneManager mMainSceneManager;
    public KAchievementComp mAchievementCompBase;

    private CommCallback mCloseCallback = null;
    /// <summary>
    /// Holds the entries from the latest server reply; InitPanel rewrites it in sorted order, and
    /// both the reply handler and closing clear it.
    /// </summary>
    private List<AchievementContent> mListAchievementContent = new List<AchievementContent>();

    public class AchievementContent
    {
        public int mTypeID;
        public bool mTaked;
        public int mMaxCount;
        public int mCount;
        public string mAwardData;
        public string mName;
        public int mIconID;
        public int mPriority;

        /// <summary>
        /// An entry is claimable once its progress reaches the target; for example, a count of 100
        /// with a max of 100 gives true, and a max of 0 is always claimable.
        /// </summary>
        public bool IsAllowTake()
        {
            return mCount >= mMaxCount;
        }
    }

    public void OpenPanel(CommCallback closeCallback)
    {
        // The request is asynchronous, so the panel stays inactive until
        // NCDCallback_GetAchievementData runs.
        mConnectPanel.Connect(NetAction.GET_ACHIEVEMENT_DATA, null, NCDCallback_GetAchievementData);
        mCloseCallback = closeCallback;
    }

    public void ClosePanel()
    {
        BtnCallback_Close(null);
    }

    void Awake()
    {
        UIEventListener.Get(mButton_Close.gameObject).onClick = BtnCallback_Close;
    }

    void InitPanel()
    {
        mDragPanel.ResetPosition();

        KAchievementComp[] childComps = mUIGrid.GetComponentsInChildren<KAchievementComp>();

        for (int i = 0; i < childComps.Length; ++i)
        {
            // Destroy only takes effect at the end of the frame, so each old row is detached first
            // to keep the later Reposition from laying it out.
            childComps[i].transform.parent = null;
            Destroy(childComps[i].gameObject);
        }
        // The template is switched on so the clones made from it below start active.
        mAchievementCompBase.gameObject.SetActive(true);

        //Sort
        List<AchievementContent> listNotTake = new List<AchievementContent>();
        List<AchievementContent> listUnfinished = new List<AchievementContent>();
        List<AchievementContent> listTaked = new List<AchievementContent>();

        for (int i = 0; i < mListAchievementContent.Count; ++i)
        {
            AchievementContent content = mListAchievementContent[i];
            if (content.mTaked)
            {
                listTaked.Add(content);
            }
            else if (content.IsAllowTake())
            {
                listNotTake.Add(content);
            }
            else
            {
                listUnfinished.Add(content);
            }
        }

        // Only unfinished entries are ordered, by ascending mPriority. List.Sort is not stable, so
        // entries with equal priority may swap places.
        listUnfinished.Sort(
            delegate(AchievementContent left, AchievementContent right)
            {
                if (left.mPriority > right.mPriority)
                {
                    return 1;
                }
                else if (left.mPriority == right.mPriority)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
        );

        // The list is rebuilt as claimable first, then unfinished, then already claimed.
        mListAchievementContent.Clear();
        for (int i = 0; i < listNotTake.Count; ++i)
        {
            mListAchievementContent.Add(listNotTake[i]);
        }
        for (int i = 0; i < listUnfinished.Count; ++i)
        {
            mListAchievementContent.Add(listUnfinished[i]);
        }
        for (int i = 0; i < listTaked.Count; ++i)
        {
            mListAchievementContent.Add(listTaked[i]);
        }

        int num = mListAchievementContent.Count;

      
        mAwardBaseObj.gameObject.SetActive(true);

        for (int i = 0; i < num; ++i)
        {
            // Claimed entries stay in the list but get no row.
            if(mListAchievementContent[i].mTaked)
            {
                continue;
            }
            GameObject go = Instantiate(mAchievementCompBase.gameObject) as GameObject;

            go.transform.parent = mUIGrid.transform;
            go.transform.localScale = new Vector3(1, 1, 1);
            go.transform.localPosition = new Vector3(0, 0, -5);
            KAchievementComp comp = go.GetComponent<KAchievementComp>();


                comp.Init(mListAchievementContent[i]);
            


        }

        // Lays out the new rows in one pass, after all of them have been parented to the grid.
        mUIGrid.Reposition();
        // Both templates are hidden again after cloning so they do not show as extra rows.
        mAwardBaseObj.gameObject.SetActive(false);
        mAchievementCompBase.gameObject.SetActive(false);
        mAchievementCompBase.transform.parent.gameObject.GetComponent<UIPanel>().Refresh();
    }

    void BtnCallback_Close(GameObject obj)
    {
        if (mCloseCallback != null)
        {
            mCloseCallback();
        }
        // The caller's callback runs before the list is cleared and the panel is hidden.
        mListAchievementContent.Clear();
        gameObject.SetActive(false);
    }

    void NCDCallback_GetAchievementData(JsonData jsonData)
    {
        // Each reply replaces the previous entries instead of appending to them.
        mListAchievementContent.Clear();
        JsonData json_achievement = jsonData["achievement_data"];
        int cnt = json_achievement.Count;
        for (int i = 0; i < cnt; ++i)
        {
            AchievementContent content = new AchievementContent();
            content.mCount = json_achievement[i]["cnt"].toInt();
            content.mMaxCount = json_achievement[i]["max_cnt"].toInt();
            // Only a value of 1 counts as claimed; any other value leaves the entry unclaimed.
            content.mTaked = json_achievement[i]["taked_flag"].toInt() == 1;
            content.mTypeID = json_achievement[i]["type_id"].toInt();

            int typeID = content.mTypeID;

            content.mName = KMulLanguage.sGetAchievementName(typeID);
            // The static achievement table is indexed by the server's type_id, which supplies the
            // icon, award data and sort priority.
            content.mIconID = KGameData.sJsData_AchievementData[typeID]["icon_id"].toInt();
            content.mAwardData = KGameData.sJsData_AchievementData[typeID]["award_data"].toString();
            content.mPriority = KGameData.sJsData_AchievementData[typeID]["priority"].toInt();

            mListAchievementContent.Add(content);
        }

        // The panel is activated before InitPanel so the component search and grid layout run on
        // active objects.
        gameObject.SetActive(true);

        Transform main = transform.FindChild("Anchor").FindChild("Main");

        UILabel[] labels = { main.FindChild("Title").GetComponentInChildren<UILabel>() };
        string[] tks = { "S_ACHIEVEMENT_TITLE" };
        KMulLanguage.sSetLabelText(labels, tks);

        InitPanel();
    }

    public void ResetTakedFlag(int id, bool flag)
    {
        for (int i = 0; i < mListAchievementContent.Count; ++i)
        {
            // Both sides are cast to the same enum, so this compares the plain integer IDs. Every
            // matching entry is updated, and no rows are rebuilt here.
            if ((KAchievementPanel.AchievementClientType)mListAchievementContent[i].mTypeID
                == (KAchievementPanel.AchievementClientType)id)
            {
                mListAchievementContent[i].mTaked = flag;
            }
        }
    }
    public void PanelRefresh()
    {
        mDragPanel.panel.Refresh();
    }
}
