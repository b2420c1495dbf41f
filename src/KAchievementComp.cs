/*
 * Drives one row of the achievement list. Init fills the name, a capped progress label and the
 * award grid from an AchievementContent, and UpdateButtonState makes the single button a go-to,
 * claim or already-claimed control. A click below the target calls GoToDest, which checks a
 * per-feature level threshold from the static game values, then closes the owning panel and opens
 * the matching sub panel. A click at or past the target sends a claim request through the panel's
 * connect panel: GNID_Take builds the request body and NCDCallback_Take applies the reply.
 * mContent is the shared state that every button decision and the request body read, and the reply
 * marks it taken.
 */
using UnityEngine;
using CYRORIA;

/// <summary>
/// 成就選項
/// </summary>
public class KAchievementComp : MonoBehaviour
{
    public UILabel mLabel_Name;
    public UILabel mLabel_Prograss;
    public UIButton mButton_Take;
    public UILabel mLabel_TakeButton_Text;
    /// <summary>
    /// Owning list panel, which supplies the award prefab, connect panel, main scene manager, close
    /// call and refresh call used below, so it must be assigned before Init runs.
    /// </summary>
    public KAchievementPanel mAchievementPanel;
    [HideInInspector]
    public KAchievementPanel.AchievementContent mContent;
    public KAwardGrid mAwardGrid;

    public void Init(KAchievementPanel.AchievementContent content)
    {
        // The handler is assigned rather than added, so calling Init again on a reused row still
        // leaves a single click handler.
        UIEventListener.Get(this.mButton_Take.gameObject).onClick = BtnCallback_Take;
        mContent = content;
        mLabel_Name.text = content.mName;
        // Progress is capped for display only: a count of 15 against a maximum of 10 shows 10 and
        // 10, while mContent keeps the real count that the button logic compares.
        int shownCount = content.mCount;
        if (shownCount > content.mMaxCount)
        {
            shownCount = content.mMaxCount;
        }
        // The shown count and the maximum are passed as strings to the localised progress text,
        // shown count first.
        mLabel_Prograss.text = KMulLanguage.sGetText("M_ACHIEVEMENT_PROGRASS", new string[] { "" + shownCount, "" + content.mMaxCount });
        this.UpdateButtonState();
        this.mAwardGrid.SetData(this.mAchievementPanel.mAwardBaseObj, false, content.mAwardData);
    }

    /// <summary>
    /// Below the target the button is a go-to link, and at or past the target it is an enabled
    /// claim button until claimed, then disabled with the claimed caption. It is called again after
    /// a successful claim, so the row shows the new flag without a rebuild.
    /// </summary>
    public void UpdateButtonState()
    {
        if (mContent.mCount < mContent.mMaxCount)
        {
            this.mButton_Take.KSetIsEnable(true);
            this.mLabel_TakeButton_Text.text = KMulLanguage.sGetText("S_GOTO");
            // The go-to state uses a different button sprite from the two claim states set below.
            this.mButton_Take.GetComponentInChildren<UISprite>().spriteName = "22";
        }
        else
        {
            this.mButton_Take.GetComponentInChildren<UISprite>().spriteName = "16";
            if (!mContent.mTaked)
            {
                if (mContent.mCount >= mContent.mMaxCount)
                {
                    this.mButton_Take.KSetIsEnable(true);
                }
                else
                {
                    this.mButton_Take.KSetIsEnable(false);
                }
                this.mLabel_TakeButton_Text.text = KMulLanguage.sGetText("S_BUTTON_TAKE");
            }
            else
            {
                this.mButton_Take.KSetIsEnable(false);
                this.mLabel_TakeButton_Text.text = KMulLanguage.sGetText("S_BUTTON_TAKED");
            }
        }
    }

    /// <summary>
    /// True only when the award is untaken and the count has reached the maximum. For example, 10
    /// of 10 untaken gives true, 10 of 10 taken gives false and 9 of 10 gives false.
    /// </summary>
    private bool CheckAllowTake()
    {
        bool result = !this.mContent.mTaked;
        if (result)
        {
            result = (this.mContent.mCount >= this.mContent.mMaxCount);
        }
        return result;
    }

    /// <summary>
    /// Only writes the type id to the log.
    /// </summary>
    private void BtnCallback_ViewDetail(GameObject obj)
    {
        Debug.Log("view type_id:" + this.mContent.mTypeID);
    }

    /// <summary>
    /// The connect panel is given GNID_Take as its request-data source and NCDCallback_Take as its
    /// success callback for the TAKE_ACHIEVEMENT_AWARD action.
    /// </summary>
    private void Take()
    {
        mAchievementPanel.mConnectPanel.Connect(NetAction.TAKE_ACHIEVEMENT_AWARD, new GetNetActionData(this.GNID_Take), new NetConnectSuccesCallback(this.NCDCallback_Take));
    }

    /// <summary>
    /// This uses the same comparison as UpdateButtonState, so the go-to caption always leads to
    /// GoToDest and the claim captions to Take.
    /// </summary>
    private void BtnCallback_Take(GameObject obj)
    {
        if (mContent.mCount < mContent.mMaxCount)
        {
            this.GoToDest();
        }
        else
        {
            this.Take();
        }
    }

    /// <summary>
    /// Most feature cases read a threshold from sJsObjData_GameStaticValues and subtract one, and
    /// the character panel shows mLevel + 1. A stored value of 10 gives checkLevel 9, so mLevel 8
    /// gets the not-open message and stays on the list, while mLevel 9 passes. Passing cases close
    /// the achievement panel before opening the destination. Friend, friend-PK and stage cases have
    /// no level check.
    /// </summary>
    private void GoToDest()
    {
        // mTypeID is used directly as an AchievementClientType, and an id with no matching case
        // reaches default, so the click has no effect.
        KAchievementPanel.AchievementClientType type = (KAchievementPanel.AchievementClientType)this.mContent.mTypeID;
        KMainSceneManager mainSceneMgr = KCoreManager.inst.mMainSceneManager;
        KConnectPanel connectPanel = this.mAchievementPanel.mConnectPanel;
        // These starting values are replaced in every branch that reads them, and the friend,
        // stage and default branches never use them.
        string key = "00";
        int checkLevel = 1000;
        switch (type)
        {
            case KAchievementPanel.AchievementClientType.ADD_FRIEND_10:
                this.BtnCallback_Close(null);
                mainSceneMgr.OpenSubPanel(KMainSceneManager.SubPanel.FRIEND);
                break;
            case KAchievementPanel.AchievementClientType.ARENA_WIN_100:
            case KAchievementPanel.AchievementClientType.ARENA_WIN_1000:
                key = "ARENA_LV_LIMIT";
                checkLevel = KGameData.sJsObjData_GameStaticValues[key].toInt() - 1;
                if (ValvaVio_Caches.sCharData.mLevel < checkLevel)
                {
                    // The message is built from the already-decremented checkLevel, and the early
                    // return leaves the achievement panel open.
                    connectPanel.mSimpleMessageDialog.SimpleShow(KDailyPanel.GetUnOpenModuleStr(checkLevel));
                    return;
                }
                this.BtnCallback_Close(null);
                mainSceneMgr.OpenSubPanel(KMainSceneManager.SubPanel.ARENA);
                break;
            case KAchievementPanel.AchievementClientType.COMBINE_HERO_PET_GEM_100:
            case KAchievementPanel.AchievementClientType.COMBINE_HERO_PET_GEM_1000:
                key = "SYNTHESIS_LEVEL";
                checkLevel = KGameData.sJsObjData_GameStaticValues[key].toInt() - 1;
                if (ValvaVio_Caches.sCharData.mLevel < checkLevel)
                {
                    connectPanel.mSimpleMessageDialog.SimpleShow(KDailyPanel.GetUnOpenModuleStr(checkLevel));
                    return;
                }
                this.BtnCallback_Close(null);
                // The extra argument goes through to OpenSubPanel to tell forge entries apart:
                // synthesis passes 1, hole digging 3, upgrading 0 and re-randomising 2.
                mainSceneMgr.OpenSubPanel(KMainSceneManager.SubPanel.FORGE, 1);
                break;
            case KAchievementPanel.AchievementClientType.CONVERT_HERO_PET_100:
            case KAchievementPanel.AchievementClientType.CONVERT_HERO_PET_1000:
                key = "CHANGE_LV_LIMIT";
                checkLevel = KGameData.sJsObjData_GameStaticValues[key].toInt() - 1;
                if (ValvaVio_Caches.sCharData.mLevel < checkLevel)
                {
                    connectPanel.mSimpleMessageDialog.SimpleShow(KDailyPanel.GetUnOpenModuleStr(checkLevel));
                    return;
                }
                this.BtnCallback_Close(null);
                mainSceneMgr.OpenSubPanel(KMainSceneManager.SubPanel.TRANLSATE);
                break;
            case KAchievementPanel.AchievementClientType.EQUIP_DIG_HOLE_100:
            case KAchievementPanel.AchievementClientType.EQUIP_DIG_HOLE_1000:
                key = "GEM_LEVEL_OPEN";
                checkLevel = KGameData.sJsObjData_GameStaticValues[key].toInt() - 1;
                if (ValvaVio_Caches.sCharData.mLevel < checkLevel)
                {
                    connectPanel.mSimpleMessageDialog.SimpleShow(KDailyPanel.GetUnOpenModuleStr(checkLevel));
                    return;
                }
                this.BtnCallback_Close(null);
                mainSceneMgr.OpenSubPanel(KMainSceneManager.SubPanel.FORGE, 3);
                break;
            case KAchievementPanel.AchievementClientType.EQUIP_UP_100:
            case KAchievementPanel.AchievementClientType.EQUIP_UP_1000:
            case KAchievementPanel.AchievementClientType.EQUIP_UP_TO_LEVEL_10:
                key = "STRENGTHEN_LEVEL";
                checkLevel = KGameData.sJsObjData_GameStaticValues[key].toInt() - 1;
                if (ValvaVio_Caches.sCharData.mLevel < checkLevel)
                {
                    connectPanel.mSimpleMessageDialog.SimpleShow(KDailyPanel.GetUnOpenModuleStr(checkLevel));
                    return;
                }
                this.BtnCallback_Close(null);
                mainSceneMgr.OpenSubPanel(KMainSceneManager.SubPanel.FORGE, 0);
                break;
            case KAchievementPanel.AchievementClientType.REFRESH_BLACK_MARKET:
            case KAchievementPanel.AchievementClientType.GET_EPIC_EQUIP_IN_BLACK_MARKET_10:
            case KAchievementPanel.AchievementClientType.GET_EPIC_EQUIP_IN_BLACK_MARKET_100:
                key = "BLACKMARKET_LEVEL";
                checkLevel = KGameData.sJsObjData_GameStaticValues[key].toInt() - 1;
                if (ValvaVio_Caches.sCharData.mLevel < checkLevel)
                {
                    connectPanel.mSimpleMessageDialog.SimpleShow(KDailyPanel.GetUnOpenModuleStr(checkLevel));
                    return;
                }
                this.BtnCallback_Close(null);
                mainSceneMgr.OpenSubPanel(KMainSceneManager.SubPanel.BLACK_MARKET);
                break;
            case KAchievementPanel.AchievementClientType.PASS_STAGE_1:
            case KAchievementPanel.AchievementClientType.PASS_STAGE_2:
            case KAchievementPanel.AchievementClientType.PASS_STAGE_3:
            case KAchievementPanel.AchievementClientType.PASS_STAGE_4:
            case KAchievementPanel.AchievementClientType.PASS_STAGE_5:
            case KAchievementPanel.AchievementClientType.PASS_STAGE_6:
            case KAchievementPanel.AchievementClientType.PASS_STAGE_7:
            case KAchievementPanel.AchievementClientType.PASS_STAGE_8:
            case KAchievementPanel.AchievementClientType.PASS_STAGE_9:
            case KAchievementPanel.AchievementClientType.PASS_STAGE_10:
            case KAchievementPanel.AchievementClientType.PASS_STAGE_11:
                // Stage achievements go to battle through the main scene's own battle button
                // handler, with no level gate.
                this.BtnCallback_Close(null);
                mainSceneMgr.BtnCallback_ToBattle(null);
                break;
            case KAchievementPanel.AchievementClientType.PET_GET_SKILL_50:
            case KAchievementPanel.AchievementClientType.PET_GET_SKILL_500:
                key = "PET_LEVEL_LIMIT";
                checkLevel = KGameData.sJsObjData_GameStaticValues[key].toInt() - 1;
                if (ValvaVio_Caches.sCharData.mLevel < checkLevel)
                {
                    connectPanel.mSimpleMessageDialog.SimpleShow(KDailyPanel.GetUnOpenModuleStr(checkLevel));
                    return;
                }
                this.BtnCallback_Close(null);
                mainSceneMgr.OpenSubPanel(KMainSceneManager.SubPanel.PET);
                break;
            case KAchievementPanel.AchievementClientType.PK_WITH_FRIEND_30:
                this.BtnCallback_Close(null);
                mainSceneMgr.OpenSubPanel(KMainSceneManager.SubPanel.FRIEND);
                break;
            case KAchievementPanel.AchievementClientType.RE_RANDOM_EQUIP_100:
            case KAchievementPanel.AchievementClientType.RE_RANDOM_EQUIP_1000:
                key = "FLASH_LEVEL";
                checkLevel = KGameData.sJsObjData_GameStaticValues[key].toInt() - 1;
                if (ValvaVio_Caches.sCharData.mLevel < checkLevel)
                {
                    connectPanel.mSimpleMessageDialog.SimpleShow(KDailyPanel.GetUnOpenModuleStr(checkLevel));
                    return;
                }
                this.BtnCallback_Close(null);
                mainSceneMgr.OpenSubPanel(KMainSceneManager.SubPanel.FORGE, 2);
                break;
            case KAchievementPanel.AchievementClientType.ROB_MINE_WIN_100:
            case KAchievementPanel.AchievementClientType.ROB_MINE_WIN_500:
                key = "MINE_LV_LIMIT";
                checkLevel = KGameData.sJsObjData_GameStaticValues[key].toInt() - 1;
                if (ValvaVio_Caches.sCharData.mLevel < checkLevel)
                {
                    connectPanel.mSimpleMessageDialog.SimpleShow(KDailyPanel.GetUnOpenModuleStr(checkLevel));
                    return;
                }
                this.BtnCallback_Close(null);
                mainSceneMgr.OpenSubPanel(KMainSceneManager.SubPanel.MINEAREA);
                break;
            case KAchievementPanel.AchievementClientType.TRAINING_ROOM_WIN_50:
            case KAchievementPanel.AchievementClientType.TRAINING_ROOM_WIN_200:
                key = "TRAINING_LV_LIMIT";
                checkLevel = KGameData.sJsObjData_GameStaticValues[key].toInt() - 1;
                if (ValvaVio_Caches.sCharData.mLevel < checkLevel)
                {
                    connectPanel.mSimpleMessageDialog.SimpleShow(KDailyPanel.GetUnOpenModuleStr(checkLevel));
                    return;
                }
                this.BtnCallback_Close(null);
                mainSceneMgr.OpenSubPanel(KMainSceneManager.SubPanel.TRAINING_ROOM);
                break;
            default:
                break;
        }
    }

    private void BtnCallback_Close(GameObject go)
    {
        this.mAchievementPanel.ClosePanel();
    }

    /// Net Callback || GetNetActionData
    public void NCDCallback_Take(JsonData jsonData)
    {
        // Runs after a successful claim. It marks the row and the panel's record as taken, redraws
        // the button as claimed and flags the inventory for reload. It then lowers the global
        // claimable count, refreshes the main scene hint, shows the awards, refreshes the panel
        // and finally loads character data from the same reply.
        int typeID = jsonData["type_id"].toInt();
        this.mContent.mTaked = true;
        // The type id read back from the reply is used to update the panel's own copy of the taken
        // flag, so it matches this row.
        this.mAchievementPanel.ResetTakedFlag(typeID, true);
        this.UpdateButtonState();
        Summer_Cache.inventoryData.mReloadFlag = true;
        ValvaVio_Caches.sAchievementAllowTakeNum--;
        this.mAchievementPanel.mMainSceneManager.UpdateModuleNumberHint();
        KAwardShowUnit.sShowAwardUnit(mContent.mAwardData);
        mAchievementPanel.PanelRefresh();
        // The same reply object is handed to the character data last, after all achievement-side
        // updates.
        ValvaVio_Caches.sCharData.InitByJsonData(jsonData);
    }

    /// <summary>
    /// Builds the request body, an object with type_id set to mContent.mTypeID as a long. A type id
    /// of 12 gives an object whose type_id is 12.
    /// </summary>
    public string GNID_Take()
    {
        SimpleJSON.JSONClass jsonData = new SimpleJSON.JSONClass();
        jsonData["type_id"].AsLong = this.mContent.mTypeID;
        return jsonData.ToJsonString();
    }

}
