/*
 * Shows the daily quest panel. OpenPanel requests quest data, and the response handler stores four
 * chest point thresholds, the current points and the claimed flags. It then draws a progress bar
 * and builds or reuses one row per quest, ordering the rows by a key written into each row's name.
 * Clicking a chest, or its take button, either sends a claim request or opens a detail view. The
 * claim reply refreshes the claimed flags, the chest buttons and shared caches. Each quest row
 * button carries its quest type in its name, so BtnCallback_Enter can check the level gate, close
 * this panel and open the matching screen.
 */
using UnityEngine;
using System.Collections.Generic;
using CYRORIA;

public class KDailyPanel : MonoBehaviour , KSubPanelBase {
 
    public UILabel mLabel_Point;

    /// <summary>
    /// The numeric values matter: the server's quest_type_int is cast straight to this enum, the
    /// number selects the S_DAILY_QUEST_NAME_ localization key, and it is written into each row
    /// button's name and parsed back on click, so reordering members changes all three.
    /// </summary>
    public enum QuestType
    {
        StageBattle = 0,//主线关卡战斗 1
        ArenaBattle,//竞技场战斗 1
        MineExploit,//采集矿石 1
        RobMine,//抢夺矿石1
        StartTraning,//做任务1 
        RobTraningRoom,//抢夺任务房 1 悟空以后显示
        PurgatoryChallengeEnd,//千里走单骑
        EquipUp, //武将装备强化 1
        RefreshBlackMarket, //刷新黑市 1 悟空以后显示
        Combine, //锻造屋升级 1
        Translate, // 转生 1
        FeedPet, //宠物喂食 1
        EliteStage, //精英关卡 1 悟空以后显示
        DailyHeroTake,// 武将招募 1
        RobAoYiClip, // 截取奥义 1
    }

    //宝箱奖励领取按钮
    public UIButton mButton_TakeAward_Small;
    public UIButton mButton_TakeAward_Medium;
    public UIButton mButton_TakeAward_Big;
    public UIButton mButton_TakeAward_Large;

    //宝箱
    public GameObject mSmallChest;
    public GameObject mMediumChest;
    public GameObject mBigChest;
    public GameObject mLargeChest;

    //数量精灵
    public UISprite mSprPointBar;
    //宝箱详细面板
    public KInventoryChestDetailPanel mChestDetailPanel;
    //关闭按钮
    public UIButton mButton_Close;
    //拖拽面板
    public UIDraggablePanel mDragPanel;
    public UIGrid mGrid;
    //连接面板
    public KConnectPanel mConnectPanel;
    //主界面管理
    public KMainSceneManager mMainSceneManager;

    //点数界限
    private int mSmallChestPoint;
    private int mMediumChestPoint;
    private int mBigChestPoint;
    private int mLargeChestPoint;
    //当前点数
    private int mPoint;
    //标志位
    private bool[] mTakedFlag;

    //任务项
    public GameObject mQuestUnitBase;

    /// <summary>
    /// Quest rows copied from mQuestUnitBase; they are rebuilt only when the quest count changes,
    /// otherwise reused, and re-sorted by descending key on every data refresh.
    /// </summary>
    private List<GameObject> mListQustObjs = new List<GameObject>();
    /// <summary>
    /// Set by OpenPanel and invoked by BtnCallback_Close after the panel hides itself; may be null.
    /// </summary>
    private CommCallback mCloseCallback;
    /// <summary>
    /// The quest_data array from the last response, in the server's order, while mListQustObjs is
    /// reordered after it is filled.
    /// </summary>
    private JsonData mQuestData;
    /// <summary>
    /// Chest index 0 to 3 (small to large), sent as the type field of the claim request; each chest
    /// handler sets it before TakeAward.
    /// </summary>
    private int mTakeAwardIdx;

    /// <summary>
    /// Gift key of the last clicked chest, read again in the claim reply to show that chest's
    /// award.
    /// </summary>
    string mTmpKey = string.Empty;

    /// <summary>
    /// Both the chest object and its separate take button are wired: a take button forwards to its
    /// chest handler only when points suffice, while clicking the chest itself always runs the
    /// handler.
    /// </summary>
    void Awake()
    {
       //关闭
       UIEventListener.Get(mButton_Close.gameObject).onClick = BtnCallback_Close;
       
       //小中大宝箱领奖按钮
       UIEventListener.Get(mSmallChest).onClick = BtnCallback_SmallChest;
       UIEventListener.Get(mMediumChest).onClick = BtnCallback_MediumChest;
       UIEventListener.Get(mBigChest).onClick = BtnCallback_BigChest;
       UIEventListener.Get(mLargeChest).onClick = BtnCallback_LargeChest;

       UIEventListener.Get(mButton_TakeAward_Small.gameObject).onClick = BtnCallback_TakeAward_Small;
       UIEventListener.Get(mButton_TakeAward_Medium.gameObject).onClick = BtnCallback_TakeAward_Medium;
       UIEventListener.Get(mButton_TakeAward_Big.gameObject).onClick = BtnCallback_TakeAward_Big;
       UIEventListener.Get(mButton_TakeAward_Large.gameObject).onClick = BtnCallback_TakeAward_Large;
    }

    #region 奖励领取部分
    /// <summary>
    /// Forwards to the small chest handler only when mPoint has reached the threshold; an already
    /// claimed chest is still forwarded, and the handler then decides between claiming and the
    /// detail view.
    /// </summary>
    void BtnCallback_TakeAward_Small(GameObject go)
    {
        if (mPoint >= mSmallChestPoint)
        {
            mTakeAwardIdx = 0;
            // The chest handlers ignore their argument, so null is passed as the sender.
            BtnCallback_SmallChest(null);
        }
    }
    /// <summary>
    /// Same gate as the small take button, for index 1 and the medium chest.
    /// </summary>
    void BtnCallback_TakeAward_Medium(GameObject go)
    {
        if (mPoint >= mMediumChestPoint)
        {
            mTakeAwardIdx = 1;
            BtnCallback_MediumChest(null);
        }
    }
    /// <summary>
    /// Same gate for index 2 and the big chest.
    /// </summary>
    void BtnCallback_TakeAward_Big(GameObject go)
    {
        if (mPoint >= mBigChestPoint)
        {
            mTakeAwardIdx = 2;
            BtnCallback_BigChest(null);
        }
    }
    /// <summary>
    /// Same gate for index 3 and the large chest.
    /// </summary>
    void BtnCallback_TakeAward_Large(GameObject go)
    {
        if (mPoint >= mLargeChestPoint)
        {
            mTakeAwardIdx = 3;
            BtnCallback_LargeChest(null);
        }
    }

    /// <summary>
    /// Claims at once when points suffice and the chest is unclaimed, otherwise shows the award in
    /// the detail panel, whose callback can still start TakeAward. Example: threshold 30, mPoint
    /// 45, flag false sends a claim; mPoint 20 opens the detail view instead.
    /// </summary>
    void BtnCallback_SmallChest(GameObject go)
    {
        // The four chests map to the gift keys DAY_30, DAY_60, DAY_100 and DAY_150 in the custom
        // gift table; mTmpKey must be set before the request so the reply shows this chest's
        // award.
        string key = "DAY_30_GIFT";
        mTmpKey = key;

        // Only the detail view uses these two values; the claim reply looks the award string up
        // again by key.
        string awardStr = KGameData.sJsObjData_CustomGiftData[key]["award"].toString();
        int iconId = KGameData.sJsObjData_CustomGiftData[key]["icon_id"].toInt();

        mTakeAwardIdx = 0;
        // mTakedFlag is only filled by a data or claim response, so this handler relies on
        // OpenPanel's response having arrived.
        bool canTake = mPoint >= mSmallChestPoint && mTakedFlag[0] == false;

        if (canTake)
        {
            TakeAward();
        }
        else
        {
            // Reached only when the chest cannot be claimed, so the last argument is false here.
            mChestDetailPanel.Open(awardStr, iconId,new CommCallback(TakeAward), canTake);
        }
    }
    /// <summary>
    /// Same flow as the small chest, with key DAY_60_GIFT, index 1 and the medium threshold.
    /// </summary>
    void BtnCallback_MediumChest(GameObject go)
    {
        string key = "DAY_60_GIFT";
        mTmpKey = key;

        string awardStr = KGameData.sJsObjData_CustomGiftData[key]["award"].toString();
        int iconId = KGameData.sJsObjData_CustomGiftData[key]["icon_id"].toInt();

        mTakeAwardIdx = 1;

        bool canTake = mPoint >= mMediumChestPoint && mTakedFlag[1] == false;

        if (canTake)
        {
            TakeAward();
        }
        else
        {
            mChestDetailPanel.Open(awardStr, iconId, new CommCallback(TakeAward), canTake);
        }
    }
    /// <summary>
    /// Same flow, with key DAY_100_GIFT, index 2 and the big threshold.
    /// </summary>
    void BtnCallback_BigChest(GameObject go)
    {
        string key = "DAY_100_GIFT";
        mTmpKey = key;

        string awardStr = KGameData.sJsObjData_CustomGiftData[key]["award"].toString();
        int iconId = KGameData.sJsObjData_CustomGiftData[key]["icon_id"].toInt();
        mTakeAwardIdx = 2;
        bool canTake = mPoint >= mBigChestPoint && mTakedFlag[2] == false;

        if (canTake)
        {
            TakeAward();
        }
        else
        {
            // Same expression as canTake, so it is always false in this branch.
            mChestDetailPanel.Open(awardStr, iconId, new CommCallback(TakeAward), mPoint >= mBigChestPoint && mTakedFlag[2] == false);
        }

      
    }
    /// <summary>
    /// Same flow, with key DAY_150_GIFT, index 3 and the large threshold.
    /// </summary>
    void BtnCallback_LargeChest(GameObject go)
    {
        string key = "DAY_150_GIFT";
        mTmpKey = key;

        string awardStr = KGameData.sJsObjData_CustomGiftData[key]["award"].toString();
        int iconId = KGameData.sJsObjData_CustomGiftData[key]["icon_id"].toInt();

        mTakeAwardIdx = 3;

        bool canTake = mPoint >= mLargeChestPoint && mTakedFlag[3] == false;

        if (canTake)
        {
            TakeAward();
        }
        else
        {
            mChestDetailPanel.Open(awardStr, iconId, new CommCallback(TakeAward), mPoint >= mLargeChestPoint && mTakedFlag[3] == false);
        }
    }
    #endregion

    #region 奖励领取
    /// <summary>
    /// Public so the detail panel can call it back. It sends TAKE_DAILY_QUEST_AWARD with a body
    /// built from mTakeAwardIdx and handles the reply in NCDCallback_TakeAward, so mTakeAwardIdx
    /// and mTmpKey must describe the same chest before this runs.
    /// </summary>
    public void TakeAward()
    {
        Debug.Log("take award");
        mConnectPanel.Connect(NetAction.TAKE_DAILY_QUEST_AWARD, GNID_TakeAward,
            NCDCallback_TakeAward);
    }

    /// <summary>
    /// Builds the request body as a JSON object with a single integer type field; for the big chest
    /// that field is 2.
    /// </summary>
    private string GNID_TakeAward()
    {
        SimpleJSON.JSONClass jsClass = new SimpleJSON.JSONClass();
        jsClass["type"].AsInt = mTakeAwardIdx;

        return jsClass.ToJsonString();
    }

    /// <summary>
    /// Handles the claim reply. Only the claimed flags change and mPoint is kept, so
    /// UpdateTakeButton disables the claimed chest while the others keep their state. The award
    /// shown is found through mTmpKey, and the character cache and the inventory reload flag are
    /// refreshed from the same reply.
    /// </summary>
    void NCDCallback_TakeAward(JsonData jsonData)
    {
        //消息框中隐藏宝箱详细信息
        mChestDetailPanel.Close();
        
        //更新标志位
        mTakedFlag = KDataUtil.sDecodeIntData(jsonData["take_flag"].toInt());

        //更新领取界面
        UpdateTakeButton();

        //奖励展示
        KAwardShowUnit.sShowAwardUnit(KGameData.sJsObjData_CustomGiftData[mTmpKey]["award"].toString());

        // Refreshes the shared character data, whose level CheckModuleAvailable and
        // BtnCallback_Enter read for their gates.
        ValvaVio_Caches.sCharData.InitByJsonData(jsonData);

        #region 背包简略信息

        // Marks the cached inventory for reload instead of refreshing it here.
        Summer_Cache.inventoryData.mReloadFlag = true;

        #endregion
    }
    #endregion

    //是否展示领取按钮 并添加动画
    void UpdateTakeButton()
    {
        // The shared hint flag is cleared first and set again by any claimable chest, so after the
        // four blocks it is true exactly when at least one chest can be taken.
        ValvaVio_Caches.sDialyQuestHintFlag = false;

        // Each of the four blocks reuses these locals and expects a child UILabel under the
        // button, plus a child named partical and a TweenPosition under the chest.
        UILabel label;
        GameObject partical;
        TweenPosition tweenPos;

        //小宝箱
        label = mButton_TakeAward_Small.GetComponentInChildren<UILabel>();
        label.text = KMulLanguage.sGetText("S_BUTTON_TAKE");
        partical = mSmallChest.transform.FindChild("partical").gameObject;
        tweenPos = mSmallChest.GetComponentInChildren<TweenPosition>();

        // A chest is inactive when it is claimed or below its threshold. Only a claimed chest gets
        // the taken label, so an unreached chest keeps the take text on a disabled button.
        // Example: threshold 30, mPoint 20, flag false gives a disabled button showing the take
        // text.
        if (mTakedFlag[0] || mPoint < mSmallChestPoint)
        {
            mButton_TakeAward_Small.KSetIsEnable(false);

            if (mTakedFlag[0])
                label.text = KMulLanguage.sGetText("S_BUTTON_TAKED");

            partical.SetActive(false);
            tweenPos.enabled = false;
            // Disabling the tween leaves the chest wherever it stopped, so it is moved back to its
            // rest position.
            tweenPos.gameObject.transform.localPosition = Vector3.zero;
        }
        else
        {
            ValvaVio_Caches.sDialyQuestHintFlag = true;
            mButton_TakeAward_Small.KSetIsEnable(true);

            partical.SetActive(true);
            tweenPos.enabled = true;
            // A claimable chest gets its particles switched on and its position tween played
            // forward.
            tweenPos.Play(true);
        }

        //中宝箱
        label = mButton_TakeAward_Medium.GetComponentInChildren<UILabel>();
        label.text = KMulLanguage.sGetText("S_BUTTON_TAKE");
        partical = mMediumChest.transform.FindChild("partical").gameObject;
        tweenPos = mMediumChest.GetComponentInChildren<TweenPosition>();

        if (mTakedFlag[1] || mPoint < mMediumChestPoint)
        {
            mButton_TakeAward_Medium.KSetIsEnable(false);

            if (mTakedFlag[1])
                label.text = KMulLanguage.sGetText("S_BUTTON_TAKED");

            partical.SetActive(false);
            tweenPos.enabled = false;
            tweenPos.gameObject.transform.localPosition = Vector3.zero;
        }
        else
        {
            ValvaVio_Caches.sDialyQuestHintFlag = true;
            mButton_TakeAward_Medium.KSetIsEnable(true);

            partical.SetActive(true);
            tweenPos.enabled = true;
            tweenPos.Play(true);
        }

        //大宝箱
        partical = mBigChest.transform.FindChild("partical").gameObject;
        tweenPos = mBigChest.GetComponentInChildren<TweenPosition>();
        label = mButton_TakeAward_Big.GetComponentInChildren<UILabel>();
        label.text = KMulLanguage.sGetText("S_BUTTON_TAKE");
        if (mTakedFlag[2] || mPoint < mBigChestPoint)
        {
            mButton_TakeAward_Big.KSetIsEnable(false);

            if (mTakedFlag[2])
                label.text = KMulLanguage.sGetText("S_BUTTON_TAKED");

            partical.SetActive(false);
            tweenPos.enabled = false;
            tweenPos.gameObject.transform.localPosition = Vector3.zero;
        }
        else
        {
            ValvaVio_Caches.sDialyQuestHintFlag = true;
            mButton_TakeAward_Big.KSetIsEnable(true);

            partical.SetActive(true);
            tweenPos.enabled = true;
            tweenPos.Play(true);
        }

        //领取按钮
        partical = mLargeChest.transform.FindChild("partical").gameObject;
        tweenPos = mLargeChest.GetComponentInChildren<TweenPosition>();
        label = mButton_TakeAward_Large.GetComponentInChildren<UILabel>();
        label.text = KMulLanguage.sGetText("S_BUTTON_TAKE");
        if (mTakedFlag[3] || mPoint < mLargeChestPoint)
        {
            mButton_TakeAward_Large.KSetIsEnable(false);

            if (mTakedFlag[3])
                label.text = KMulLanguage.sGetText("S_BUTTON_TAKED");

            partical.SetActive(false);
            tweenPos.enabled = false;
            tweenPos.gameObject.transform.localPosition = Vector3.zero;
        }
        else
        {
            ValvaVio_Caches.sDialyQuestHintFlag = true;
            mButton_TakeAward_Large.KSetIsEnable(true);

            partical.SetActive(true);
            tweenPos.enabled = true;
            tweenPos.Play(true);
        }

        //主界面提示更新
        mMainSceneManager.UpdateModuleNumberHint();
    }

    #region 界面开启
    /// <summary>
    /// The panel is not activated here; it becomes visible only when
    /// NCDCallback_GET_DAILY_QUEST_DATA runs. The quest template is hidden so it never shows as a
    /// row.
    /// </summary>
    public void OpenPanel(CommCallback closeCallback)
    {
        mCloseCallback = closeCallback;
        mQuestUnitBase.SetActive(false);
        // This request sends no body, so the generator argument is null.
        mConnectPanel.Connect(NetAction.GET_DAILY_QUEST_DATA, null, NCDCallback_GET_DAILY_QUEST_DATA);
    }

    /// <summary>
    /// Order matters here: thresholds, points and flags are stored before UpdateTakeButton uses
    /// them, and rows are filled before they are sorted and positioned.
    /// </summary>
    void NCDCallback_GET_DAILY_QUEST_DATA(JsonData data)
    {
        gameObject.SetActive(true);

        // Expects the child path Anchor/Title with a UILabel under it; the title text is fixed
        // here rather than looked up by key.
        UILabel label_Title = transform.FindChild("Anchor").FindChild("Title").GetComponentInChildren<UILabel>();
        label_Title.text = "每日任务";


        //更新各宝箱点数
        mSmallChestPoint = data["small_chest_point"].toInt();
        mMediumChestPoint = data["medium_chest_point"].toInt();
        mBigChestPoint = data["big_chest_point"].toInt();
        mLargeChestPoint = data["large_chest_point"].toInt();

        //当前点数与标志位
        mPoint = data["point"].toInt();
        // Decoded into one flag per chest, indexed 0 to 3 in the same order as the thresholds.
        mTakedFlag = KDataUtil.sDecodeIntData(data["take_flag"].toInt());

        //打开领取面板
        UpdateTakeButton();


        //更新个宝箱描述
        mSmallChest.GetComponentInChildren<UILabel>().text =
            mSmallChestPoint + KMulLanguage.sGetText("S_SCORE_POINT");
        mMediumChest.GetComponentInChildren<UILabel>().text =
             mMediumChestPoint + KMulLanguage.sGetText("S_SCORE_POINT");
        mBigChest.GetComponentInChildren<UILabel>().text =
            mBigChestPoint + KMulLanguage.sGetText("S_SCORE_POINT");
        mLargeChest.GetComponentInChildren<UILabel>().text =
            mLargeChestPoint + KMulLanguage.sGetText("S_SCORE_POINT");

        // point_max is the divisor for the progress bar and the second number in the point label,
        // as in 45/150.
        int totalPoint = data["point_max"].toInt();

        mLabel_Point.text = KMulLanguage.sGetText("S_CUR_SCORE_POINT") + mPoint + "/" + totalPoint;

        //更新进度条
        float scalX = 0.0F;
        // Bar width, in local scale units, at the full score.
        int scaleMax = 470;

        // Computed in integer arithmetic before becoming a float, so the fraction is cut off:
        // mPoint 60 and totalPoint 150 give 60*470/150 = 188, and mPoint 1 gives 470/150 = 3.
        scalX = (mPoint * scaleMax / totalPoint);
        // Only the X scale changes; Y and Z keep their current values.
        mSprPointBar.transform.localScale = KUtil.sResetVectorX(mSprPointBar.transform.localScale, (int)(scalX));

        //更新拖拽面板
        mDragPanel.ResetPosition();

        //更新任务内容
        mQuestData = data["quest_data"];

        // Rows are reused while the quest count stays the same, and rebuilt when it changes.
        if (mListQustObjs.Count != mQuestData.Count)
        {
            // Rebuild path: the old rows are destroyed, and the template is switched on only while
            // copies are made, so each copy starts active; it is switched off again afterwards.
            for (int i = 0; i < mListQustObjs.Count; ++i)
            {
                Destroy(mListQustObjs[i]);
            }
            mListQustObjs.Clear();
            mQuestUnitBase.SetActive(true);

            for (int i = 0; i < mQuestData.Count; ++i)
            {
                // Each copy is parented to the grid and reset to unit scale and zero position; its
                // final Y is set after sorting.
                GameObject tmpObj = Instantiate(mQuestUnitBase) as GameObject;
                tmpObj.transform.parent = mGrid.transform;
                tmpObj.transform.localScale = Vector3.one;
                tmpObj.transform.localPosition = Vector3.zero;

                mListQustObjs.Add(tmpObj);
            }

            mQuestUnitBase.SetActive(false);
        }
        else
        {
            // Reuse path: the existing row objects are kept and refilled below.
            mQuestUnitBase.SetActive(false);
        }

        //重新获取按钮位置

        for (int i = 0; i < mListQustObjs.Count; ++i)
        {
			// Sort key written into the row name.
			int sortKey = 0;
            // Both branches above leave the row count equal to the quest count, so this holds for
            // every row.
            if (i < mQuestData.Count)
            {
                JsonData d = mQuestData[i];

                // A value outside the enum still casts. CheckModuleAvailable then returns {0, 0},
                // so the row sorts with key 50 and its button does nothing.
                QuestType qType = (QuestType)d["quest_type_int"].toInt();
                string questName = KMulLanguage.sGetText("S_DAILY_QUEST_NAME_" + (int)qType);
                // These two types use fixed display names instead of the localized text.
                if (qType == QuestType.PurgatoryChallengeEnd)
                {
                    questName = "千里走单骑";
                }else if (qType == QuestType.Combine)
                {
                    questName = "锻造屋升级";
                }
                // max is the target count, now is the progress, give_point is shown as the row's
                // score, and extra_remain appears in the detail line when it is positive.
                int maxNum = d["max"].toInt();
                int pointNum = d["give_point"].toInt();
                int nowNum = d["now"].toInt();
                int extraRemain = d["extra_remain"].toInt();

                UILabel questTextLabel = mListQustObjs[i].transform.FindChild("Label_Text").GetComponent<UILabel>();
                UILabel rewardPointLabel = mListQustObjs[i].transform.FindChild("Label_Score").GetComponent<UILabel>();

                string strNumAndMax = "(" + nowNum + "/" + maxNum + ")";

                string colorStr = string.Empty,sizeAdj = string.Empty;
                //如果已经完成 显示为完成状态 
                if (nowNum >= maxNum)
                {
                    // For finished rows, the yellow color tag opens before the name and the [-]
                    // after the finished text closes it, replacing the (now/max) count; the score
                    // gets a + prefix. Example: now 3, max 3, give_point 10 shows the finished
                    // text and +10.
                    colorStr = KGameDefine.LABEL_COLOR_YELLOW;
                    strNumAndMax = KMulLanguage.sGetText("S_FINISHED") + "[-]";
					sizeAdj = "+";
                }

                questTextLabel.text = colorStr + questName + " " + strNumAndMax;

                // The score sits inside an NGUI color tag closed by [-]; an unfinished row shows
                // for example 10 with no prefix.
                rewardPointLabel.text = " [00ffff]" + sizeAdj + pointNum + KMulLanguage.sGetText("S_SCORE_POINT") + "[-]";

                UILabel detailLabel = mListQustObjs[i].transform.FindChild("Label_Detail").GetComponent<UILabel>();

                if (extraRemain > 0)
                {
                    // The remaining count is passed as a string argument to the localized hint
                    // text.
                    detailLabel.text = KMulLanguage.sGetText("S_DAILY_QUEST_HINT",string.Empty + extraRemain);
                }
                else
                {
                    detailLabel.text = string.Empty;
                }

                //按钮设置
                UIButton button_Enter = mListQustObjs[i].transform.GetComponentInChildren<UIButton>();

                // The button's name carries the quest type number for BtnCallback_Enter to parse,
                // while the row object is named separately with the sort key.
                button_Enter.gameObject.name = string.Empty + (int)qType;
                UIEventListener.Get(button_Enter.gameObject).onClick = BtnCallback_Enter;

                // Element 0 is 1 when the module is open; element 1 is the level used for the
                // gate.
                int[] moduleAvailable = CheckModuleAvailable(qType);

                if (moduleAvailable[0] == 0)
                {
                    // Locked rows rank lowest, and among them a lower gate ranks higher: a gate of
                    // 19 gives 31, a gate of 29 gives 21. Gates above 50 give negative keys, which
                    // int.Parse reads back.
                    sortKey = 50 - moduleAvailable[1];
                }
                else
                {
                    // Open rows rank as follows: unfinished 500 (recruitment 1000, so it comes
                    // first), finished with extra_remain left 300, and fully finished 100.
                    if (nowNum < maxNum)
                    {
                        sortKey = 500;

                        if (qType == QuestType.DailyHeroTake) //武将招募是增加限时
                        {
                            sortKey = 1000;
                        }
                    }
                    else if (extraRemain > 0)
                    {
                        sortKey = 300;
                    }
                    else
                    {
                        sortKey = 100;
                    }
                }


                // The row's name carries its sort key for the comparator below.
                mListQustObjs[i].gameObject.name = string.Empty + sortKey;

            }
        }

        //排序
        mListQustObjs.Sort(delegate (GameObject left, GameObject right)
        {
            // The comparator returns 1 when left is smaller, which gives descending order by key.
            // List.Sort is not stable, so rows with equal keys have no fixed relative order.
            int leftVal = int.Parse(left.name);
            int rightVal = int.Parse(right.name);

            if (leftVal < rightVal)
                return 1;
            else if (leftVal == rightVal)
                return 0;

            return -1;

        });

        for (int i = 0; i < mListQustObjs.Count; ++i)
        {
            // Rows are stacked top-down, 100 units apart, in sorted order: the third row sits at Y
            // -200, and X and Z are kept.
            mListQustObjs[i].transform.localPosition = KUtil.sResetVectorY(mListQustObjs[i].transform.localPosition, -i * 100);
        }

        //更改深度
        mDragPanel.panel.Refresh();
        // Both the drag panel and this panel's own UIPanel are refreshed after the rows are
        // repositioned.
        gameObject.GetComponent<UIPanel>().Refresh();
    }

    /// <summary>
    /// Returns {open flag, gate level}. StageBattle is always open with gate 0. Every other listed
    /// type reads its config value minus 1 and is open when the character level is at least that.
    /// Example: config 20 gives 19, open from level 19. A type not in the switch returns {0, 0}.
    /// </summary>
    int[] CheckModuleAvailable(QuestType questType)
    {
        int[] retAry = new int[2];

        // Every case that uses these defaults overwrites them first; StageBattle and unlisted
        // types never read them.
        string strJsonKey = "00";
        int needLevel = 1000;

        switch (questType)
        {
            case QuestType.StageBattle:
                retAry[0] = 1;
                retAry[1] = 0;
                break;
            case QuestType.EliteStage: //精英关卡
                strJsonKey = "STAGE_ELITE_LV";
                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                retAry[0] = ValvaVio_Caches.sCharData.mLevel >= needLevel ? 1 : 0;
                retAry[1] = needLevel;

                break;
            case QuestType.ArenaBattle: // 竞技场战斗
                strJsonKey = "ARENA_LV_LIMIT";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                retAry[0] = ValvaVio_Caches.sCharData.mLevel >= needLevel ? 1 : 0;
                retAry[1] = needLevel;
                break;
            case QuestType.Combine: //锻造屋升级
                strJsonKey = "SYNTHESIS_LEVEL";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                retAry[0] = ValvaVio_Caches.sCharData.mLevel >= needLevel ? 1 : 0;
                retAry[1] = needLevel;
                break;
            case QuestType.EquipUp: // 武将装备强化
                strJsonKey = "STRENGTHEN_LEVEL";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                retAry[0] = ValvaVio_Caches.sCharData.mLevel >= needLevel ? 1 : 0;
                retAry[1] = needLevel;

                break;
            case QuestType.FeedPet: // 宠物喂食
                strJsonKey = "PET_LEVEL_LIMIT";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                retAry[0] = ValvaVio_Caches.sCharData.mLevel >= needLevel ? 1 : 0;
                retAry[1] = needLevel;
                break;
            case QuestType.MineExploit: // 采集矿石
            case QuestType.RobMine: // 抢夺矿石
                strJsonKey = "MINE_LV_LIMIT";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                retAry[0] = ValvaVio_Caches.sCharData.mLevel >= needLevel ? 1 : 0;
                retAry[1] = needLevel;


                break;
            case QuestType.PurgatoryChallengeEnd:
                strJsonKey = "TOWER_LV_LIMIT";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                retAry[0] = ValvaVio_Caches.sCharData.mLevel >= needLevel ? 1 : 0;
                retAry[1] = needLevel;
                break;
            case QuestType.DailyHeroTake:
                strJsonKey = "REWARD_SOUL_LEVEL";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                retAry[0] = ValvaVio_Caches.sCharData.mLevel >= needLevel ? 1 : 0;
                retAry[1] = needLevel;
                break;
            case QuestType.RefreshBlackMarket:
                strJsonKey = "BLACKMARKET_LEVEL";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                retAry[0] = ValvaVio_Caches.sCharData.mLevel >= needLevel ? 1 : 0;
                retAry[1] = needLevel;
                break;
            case QuestType.StartTraning: //参与养成
            case QuestType.RobTraningRoom: //养成抢夺
                strJsonKey = "TRAINING_LV_LIMIT";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                retAry[0] = ValvaVio_Caches.sCharData.mLevel >= needLevel ? 1 : 0;
                retAry[1] = needLevel;
                break;
            case QuestType.Translate:
                strJsonKey = "CHANGE_LV_LIMIT";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                retAry[0] = ValvaVio_Caches.sCharData.mLevel >= needLevel ? 1: 0;
                retAry[1] = needLevel;
                break;
            case QuestType.RobAoYiClip:
                strJsonKey = "TREASURE_USE_LEVEL";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                retAry[0] = ValvaVio_Caches.sCharData.mLevel >= needLevel ? 1 : 0;
                retAry[1] = needLevel;
                break;
        }

        return retAry;
    }

    /// <summary>
    /// Parses the quest type from the clicked button's name. StageBattle skips the gate. Every
    /// other case repeats CheckModuleAvailable's level test: on failure it shows the requirement
    /// message and the panel stays open, otherwise it closes this panel and then opens the target
    /// screen. Unlisted values do nothing.
    /// </summary>
    void BtnCallback_Enter(GameObject go)
    {
        QuestType qType = (QuestType)int.Parse(go.name);

        string strJsonKey = "00";
        int needLevel = 1000;

        switch (qType)
        {
            case QuestType.StageBattle:
                // Closing first runs mCloseCallback before the battle entry is started.
                BtnCallback_Close(null);
                mMainSceneManager.BtnCallback_ToBattle(null);
                break;
            case QuestType.EliteStage:
                strJsonKey = "STAGE_ELITE_LV";
                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                if (ValvaVio_Caches.sCharData.mLevel < needLevel)
                {
                    mConnectPanel.mSimpleMessageDialog.SimpleShow(GetUnOpenModuleStr(needLevel));
                    return;
                }
                BtnCallback_Close(null);
                MissionScript.EnterMission(MissionScript.StageMode.ELITE, MissionScript.Difficulty.NORMAL_STAGE);
                break;
            case QuestType.ArenaBattle:
                strJsonKey = "ARENA_LV_LIMIT";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                if (ValvaVio_Caches.sCharData.mLevel < needLevel)
                {
                    mConnectPanel.mSimpleMessageDialog.SimpleShow(GetUnOpenModuleStr(needLevel));
                    return;
                }
                BtnCallback_Close(null);
                mMainSceneManager.OpenSubPanel(KMainSceneManager.SubPanel.ARENA);
                break;
            case QuestType.Combine:
                strJsonKey = "SYNTHESIS_LEVEL";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                if (ValvaVio_Caches.sCharData.mLevel < needLevel)
                {
                    mConnectPanel.mSimpleMessageDialog.SimpleShow(GetUnOpenModuleStr(needLevel));
                    return;
                }
                BtnCallback_Close(null);
                // Upgrade and equipment strengthening open the same FORGE screen, with arguments 1
                // and 0 respectively.
                mMainSceneManager.OpenSubPanel(KMainSceneManager.SubPanel.FORGE, 1);
                break;
            case QuestType.EquipUp:
                strJsonKey = "STRENGTHEN_LEVEL";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                if (ValvaVio_Caches.sCharData.mLevel < needLevel)
                {
                    mConnectPanel.mSimpleMessageDialog.SimpleShow(GetUnOpenModuleStr(needLevel));
                    return;
                }
                BtnCallback_Close(null);
                mMainSceneManager.OpenSubPanel(KMainSceneManager.SubPanel.FORGE, 0);
                break;
            case QuestType.FeedPet:
                strJsonKey = "PET_LEVEL_LIMIT";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                if (ValvaVio_Caches.sCharData.mLevel < needLevel)
                {
                    mConnectPanel.mSimpleMessageDialog.SimpleShow(GetUnOpenModuleStr(needLevel));
                    return;
                }
                BtnCallback_Close(null);
                mMainSceneManager.OpenSubPanel(KMainSceneManager.SubPanel.PET);
                break;
            case QuestType.MineExploit:
            case QuestType.RobMine:
                strJsonKey = "MINE_LV_LIMIT";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() -1;

                if (ValvaVio_Caches.sCharData.mLevel < needLevel)
                {
                    mConnectPanel.mSimpleMessageDialog.SimpleShow(GetUnOpenModuleStr(needLevel));
                    return;
                }
                BtnCallback_Close(null);
                mMainSceneManager.OpenSubPanel(KMainSceneManager.SubPanel.MINEAREA);

                break;
            case QuestType.PurgatoryChallengeEnd:
                strJsonKey = "TOWER_LV_LIMIT";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                if (ValvaVio_Caches.sCharData.mLevel < needLevel)
                {
                    mConnectPanel.mSimpleMessageDialog.SimpleShow(GetUnOpenModuleStr(needLevel));
                    return;
                }
                BtnCallback_Close(null);
                mMainSceneManager.OpenSubPanel(KMainSceneManager.SubPanel.PURGATORY);
                break;
            case QuestType.DailyHeroTake:
                strJsonKey = "REWARD_SOUL_LEVEL";
                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                if (ValvaVio_Caches.sCharData.mLevel < needLevel)
                {
                    mConnectPanel.mSimpleMessageDialog.SimpleShow(GetUnOpenModuleStr(needLevel));
                    return;
                }
                BtnCallback_Close(null);
                mMainSceneManager.OpenSubPanel(KMainSceneManager.SubPanel.LOTTERY);
                break;
            case QuestType.RefreshBlackMarket:
                strJsonKey = "BLACKMARKET_LEVEL";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;
                if (ValvaVio_Caches.sCharData.mLevel < needLevel)
                {
                    mConnectPanel.mSimpleMessageDialog.SimpleShow(GetUnOpenModuleStr(needLevel));
                    return;
                }
                BtnCallback_Close(null);
                mMainSceneManager.OpenSubPanel(KMainSceneManager.SubPanel.BLACK_MARKET);
                break;
            case QuestType.StartTraning: //参与养成
            case QuestType.RobTraningRoom: //养成抢夺
                strJsonKey = "TRAINING_LV_LIMIT";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;

                if (ValvaVio_Caches.sCharData.mLevel < needLevel)
                {
                    mConnectPanel.mSimpleMessageDialog.SimpleShow(GetUnOpenModuleStr(needLevel));
                    return;
                }
                BtnCallback_Close(null);
                mMainSceneManager.OpenSubPanel(KMainSceneManager.SubPanel.TRAINING_ROOM);
                break;
            case QuestType.Translate:
                strJsonKey = "CHANGE_LV_LIMIT";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;
                if (ValvaVio_Caches.sCharData.mLevel < needLevel)
                {
                    mConnectPanel.mSimpleMessageDialog.SimpleShow(GetUnOpenModuleStr(needLevel));
                    return;
                }
                BtnCallback_Close(null);
                mMainSceneManager.OpenSubPanel(KMainSceneManager.SubPanel.TRANLSATE);
                break;
            case QuestType.RobAoYiClip:
                strJsonKey = "TREASURE_USE_LEVEL";

                needLevel = KGameData.sJsObjData_GameStaticValues[strJsonKey].toInt() - 1;
                if (ValvaVio_Caches.sCharData.mLevel < needLevel)
                {
					mConnectPanel.mSimpleMessageDialog.SimpleShow(GetUnOpenModuleStr(needLevel));
                    return;
                }
                BtnCallback_Close(null);
                mMainSceneManager.OpenSubPanel(KMainSceneManager.SubPanel.Rob_AoYi_Clip);
                break;
        }
    }

    /// <summary>
    /// Adds 1 back to the stored gate so the message shows the config value: a needLevel of 19
    /// displays 20.
    /// </summary>
    public static string GetUnOpenModuleStr(int needLevel)
    {
        return KMulLanguage.sGetText("S_MODULE_LEVEL_REQUIRE", string.Empty + (needLevel + 1));
    }
    #endregion

    #region 界面操作
    /// <summary>
    /// Public entry that closes the panel the same way as the close button, including the callback.
    /// </summary>
    public void ClosePanel()
    {
        BtnCallback_Close(null);
    }

    /// <summary>
    /// Hides the panel first, then invokes mCloseCallback if OpenPanel supplied one; the callback
    /// stays set for later closes.
    /// </summary>
    void BtnCallback_Close(GameObject go)
    {
        gameObject.SetActive(false);

        if (mCloseCallback != null)
            mCloseCallback();
    }
    #endregion
}
