/*
 * Runs the menu shown after a battle. Reset hides it and clears it, and ShowBattleResult then
 * reads the server's result JSON to choose the win or lose layout, animate the experience bar and
 * build the reward items. Outside replays it also delays a level-up dialog by 1.5 seconds with
 * input switched off. SKBattleDataManager.RunResultCallBack is handed this menu and the result,
 * and MissionResultCallBack has that same (menu, result) shape; it fills the result text and the
 * next or retry button, and retryType records which of the two was chosen. Recommendation buttons,
 * reward items and the reward chest send their clicks back into this component, which then changes
 * scene, shows item info or sends a server request.
 */
using System;
using UnityEngine;
using CYRORIA;

public class SKBattleUIMenuResult : MonoBehaviour
{

    /// <summary>
    /// Local y that ShowLose gives resultNormal. ShowWin puts it at the origin, so with this value
    /// of 0 both layouts sit in the same place.
    /// </summary>
    public const float loseResutlPosY = 0;
    /// <summary>
    /// Local y that PlayExpActionBar moves labelResult to when the experience bar is shown.
    /// </summary>
    public const float labelResultPosLow = 86;

    public KConnectPanel connectPanel;
    public GameObject menu;
    public GameObject resultNormal;
    public GameObject resultWin;
    public GameObject resultLose;
    public UIButton btnReplay;
    public UIButton btnNext;
    public UIButton btnOK;
    public UILabel labelReplay;
    public UILabel labelNext;
    public UILabel labelOK;

    /// <summary>
    /// Button backgrounds whose sprite name ShowWin and ShowLose set, so the buttons match the
    /// result.
    /// </summary>
    public UISprite []btnSpriteArr;
    /// <summary>
    /// Init binds each of these to BtnEventRecommend. That method parses the clicked GameObject's
    /// name as an integer and acts on 0 to 4, so the names must be numeric: any other number does
    /// nothing, and a non-numeric name makes int.Parse throw.
    /// </summary>
    public UIEventListener[] recommendArr;
    public UILabel[] labelRecArr;
    /// <summary>
    /// Template that ShowReward clones once for each reward entry.
    /// </summary>
    public GameObject invent;
    public UIDraggablePanel rewardPanel;    
    public UIGrid rewardGrid;

    public UILabel labelResult;

    public SKRecommend recommend_left;
    public SKRecommend recommend_right;

    //战斗奖励
    public GameObject[] rewardList;
    public GotInvenInfoScript inventInfo;

    /// <summary>
    /// Reward list from the last result. Once set, ShowReward builds nothing more until Reset clears
    /// it, so a second call cannot duplicate the reward items.
    /// </summary>
    private JsonData _inventJsonArr;

    //宝箱界面
    public GameObject rewardChest;

    /// <summary>
    /// -1 after Reset, 1 after SetRetry and 2 after SetNext; whichever of the two runs last decides
    /// the value.
    /// </summary>
    public int retryType;

    public UICamera uiCamera;

    public SKActionBar expActionBar;

    /// <summary>
    /// Turns off mouse and touch on uiCamera. ShowBattleResult calls this before the level-up
    /// delay, and ShowLevelUp turns input back on.
    /// </summary>
    public void InputDisable()
    {
        uiCamera.useMouse = false;
        uiCamera.useTouch = false;
    }

    public void InputEnable()
    {
        uiCamera.useMouse = true;
        uiCamera.useTouch = true;
    }

	/// <summary>
	/// Runs on every Reset. Because onClick is assigned with = rather than +=, each recommendation
	/// button keeps exactly one handler no matter how many times Reset runs.
	/// </summary>
	void Init()
    {
        labelReplay.text = KMulLanguage.sGetText("S_BATTLE_REPLAY");
        labelOK.text = KMulLanguage.sGetText("S_CONFIRM");

        KMulLanguage.sSetLabelText(labelRecArr, new string[] { 
            "S_BATTLE_REC_0",
            "S_BATTLE_REC_1",
            "S_BATTLE_REC_2",
            "S_BATTLE_REC_3",
            "S_BATTLE_REC_4",
        });

        for (int i = 0; i < recommendArr.Length; i++)
        {
            recommendArr[i].onClick = BtnEventRecommend;
        }
    }

    /// <summary>
    /// Call this before ShowBattleResult, so the tweens replay from the start, the buttons and
    /// layouts are hidden and the previous battle's reward items are gone.
    /// </summary>
    public void Reset()
    {
        Init();
        // The menu starts at zero scale with its tween rewound, so the opening animation plays
        // again the next time the menu is activated.
        menu.transform.localScale = Vector3.zero;
        UITweener tweener = menu.GetComponent<UITweener>();
        tweener.enabled = true;
        tweener.Reset();

        recommend_left.Reset();
        recommend_right.Reset();

        resultWin.SetActive(false);
        resultLose.SetActive(false);
        // SetNext or SetRetry shows this button again if the battle's handler asks for it.
        btnNext.gameObject.SetActive(false);
        menu.SetActive(false);


        UITweener tweenerChest = rewardChest.GetComponent<UITweener>();
        tweenerChest.enabled = true;
        tweenerChest.Reset();
        rewardChest.SetActive(false);

        // The previous battle's reward items go, so ShowReward builds this battle's.
        if (rewardList != null)
        {
            for (int i = 0; i < rewardList.Length; i++)
            {
                Destroy(rewardList[i]);
            }
        }
        _inventJsonArr = null;

        // Neither the next action nor the retry action is chosen yet.
        retryType = -1;
    }

    /// <summary>
    /// resultData must contain is_win. The layout is set before RunResultCallBack, so the handler
    /// can override the result text and the next button. ShowRecommend runs after the callback, so
    /// any recommendation slots set up inside it are included.
    /// </summary>
    public void ShowBattleResult(JsonData resultData)
    {
        bool win = resultData["is_win"].toBool();
        bool isReplay = SKBattleDataManager.sIsReplay();

        if (win)
        {
            ShowWin();
        }
        else
        {
            ShowLose();
        }

        PlayExpActionBar(resultData);

        // Replays build no reward items and never show the level-up dialog.
        if (!isReplay)
        { 
            ShowReward(resultData);
        }

        if (!isReplay && resultData.Contains("level_up"))
        {
            // Input stays off until ShowLevelUp runs, so no button can be pressed while the dialog
            // is pending. The iTween oncomplete calls ShowLevelUp on this GameObject after the 1.5
            // s tween and passes resultData to it.
            InputDisable();
            iTween.MoveTo(gameObject, iTween.Hash("time", 1.5f, "oncomplete", "ShowLevelUp", "oncompleteparams", resultData));
        }

        SKBattleDataManager.RunResultCallBack(this, resultData);

        ShowRecommend();
    }

    /// <summary>
    /// Does nothing unless add_exp, old_exp and old_level are all present and old_level indexes
    /// sCharLevelUpExp. The bar value counts each level gained as 1.0 and adds the fill of the
    /// final level.
    /// </summary>
    public void PlayExpActionBar(JsonData json)
    {
        if (json.Contains("add_exp") && json.Contains("old_exp") && json.Contains("old_level"))
        {
            int addExp = json["add_exp"].toInt();
            int oldExp = json["old_exp"].toInt();
            int curLv = json["old_level"].toInt();
            // An old level past the table's end has no threshold to divide by, so the bar is
            // skipped.
            if (curLv >= KGameData.sCharLevelUpExp.Length)
                return;
            int maxExp = KGameData.sCharLevelUpExp[curLv];
            float startValue = (float)oldExp / (float)maxExp;
            // Example with 100 needed at level 3 and 200 at level 4: old_exp 80, add_exp 150 and
            // old_level 3 give a start of 0.8. One pass leaves 130 at level 4, so the end is 1 +
            // 130/200 = 1.65.
            float endValue = 0f;
            // Each pass spends exactly what is left of the current level; it stops at the table's last level.
            while (oldExp + addExp >= maxExp && curLv + 1 < KGameData.sCharLevelUpExp.Length)
            {
                addExp -= (maxExp - oldExp);
                oldExp = 0;
                curLv++;
                maxExp = KGameData.sCharLevelUpExp[curLv];
                endValue++;
            }
            // If the loop stops at the table's last level, the remainder is not capped, so this
            // fraction can exceed 1.
            endValue += (float)(oldExp + addExp) / (float)maxExp;

            expActionBar.gameObject.SetActive(true);
            expActionBar.Play(startValue, endValue, 0.7f, null);
            Vector3 p_labelResultPos = labelResult.transform.localPosition;
            // Only y changes, and Reset does not move the label back.
            labelResult.transform.localPosition = new Vector3(p_labelResultPos.x, labelResultPosLow, p_labelResultPos.z);
        }
    }

    public void SetResultText(string text)
    {
        labelResult.text = text;
    }

    /// <summary>
    /// Shows the shared next button with the next-battle text when hasNext is true. SetRetry uses
    /// the same button and label with retryType 1.
    /// </summary>
    public void SetNext(bool hasNext)
    {
        retryType = 2;
        btnNext.gameObject.SetActive(hasNext);
        labelNext.text = KMulLanguage.sGetText("S_BATTLE_NEXT");
    }

    public void SetRetry(bool retry)
    {
        retryType = 1;
        btnNext.gameObject.SetActive(retry);
        labelNext.text = KMulLanguage.sGetText("S_BATTLE_RETRY");
    }

    /// <summary>
    /// Overrides the label text set by SetNext or SetRetry, so call it after them.
    /// </summary>
    public void SetLabelNext(string name)
    {
        labelNext.text = name;
    }

    /// <summary>
    /// iTween calls this on oncomplete. obj is the resultData passed as oncompleteparams, and its
    /// level_up entry feeds the level-up frame, whose OK button leads to LevelUpOKCallBack.
    /// </summary>
    void ShowLevelUp(object obj)
    {
        InputEnable();
        JsonData json = (JsonData)obj;
        connectPanel.mLevelupFrame.SetMessageList(json["level_up"], LevelUpOKCallBack);
    }

    void LevelUpOKCallBack()
    {
        StartNewGuide(KNewbieTeachManager.KNewbieTeach.New_Battle_NextBattle);
    }

    /// <summary>
    /// Plays the win sound, shows the win layout with resultNormal at the origin and gives every
    /// result button the sprite used for wins; ShowLose mirrors this with its own sprite and
    /// position.
    /// </summary>
    private void ShowWin()
    {
        SKSoundManager.sPlaySE(BattleSE.Win);

        menu.SetActive(true);
        resultWin.SetActive(true);
        resultNormal.transform.localPosition = Vector3.zero;
        for ( int i = 0; i < btnSpriteArr.Length; i++ )
        {
            btnSpriteArr[i].spriteName = "16";
        }
    }

    /// <summary>
    /// Buttons 0 to 4 lead to the inventory, skill, pet, black market and forge panels. In a
    /// mission battle, every case except 3 sets MissionScript's window and re-enters the mission at
    /// the current difficulty. Otherwise the matching main-scene sub-panel is selected and the main
    /// scene is loaded.
    /// </summary>
    void BtnEventRecommend( GameObject gObj )
    {
        // Restores the default time scale before any scene change.
        SKTimeScale.ResetDefault();

        int index = int.Parse(gObj.name);
        switch ( index )
        {
            case 0:
			if ( SKBattleDataManager.battle_type == NetActionBattle.MISSION )
                {
                    MissionScript.windowStatus = AttributeManager.WindowStatus.WINDOW_INVENTORY;
				MissionScript.EnterMission( MissionScript.stage_difficulty );
                }
                else
                {
                    KMainSceneManager.sSetInitSubPanel( KMainSceneManager.SubPanel.INVENTORY );
                    KLoadManager.GoSceneWithLoading(
                    XS_Scene.GAME_MAIN, 
                    null,
                    new KNetLoader_ToMainScene()
                        );
                }
                break;
            case 1:
			if ( SKBattleDataManager.battle_type == NetActionBattle.MISSION )
                {
                    MissionScript.windowStatus = AttributeManager.WindowStatus.WINDOW_SKILL;
				MissionScript.EnterMission( MissionScript.stage_difficulty );
                }
                else
                {
                    KMainSceneManager.sSetInitSubPanel( KMainSceneManager.SubPanel.SKILL );
                    KLoadManager.GoSceneWithLoading(
                    XS_Scene.GAME_MAIN, 
                    null,
                    new KNetLoader_ToMainScene()
                        );
                }
                break;
            case 2:
			if ( SKBattleDataManager.battle_type == NetActionBattle.MISSION )
                {
                    MissionScript.windowStatus = AttributeManager.WindowStatus.WINDOW_PET;
				MissionScript.EnterMission( MissionScript.stage_difficulty );
                }
                else
                {
                    KMainSceneManager.sSetInitSubPanel( KMainSceneManager.SubPanel.PET );
                    KLoadManager.GoSceneWithLoading(
                    XS_Scene.GAME_MAIN, 
                    null,
                    new KNetLoader_ToMainScene()
                        );
                }
                break;
            case 3:
                // Case 3 goes to the main scene whatever the battle type is.
                KMainSceneManager.sSetInitSubPanel( KMainSceneManager.SubPanel.BLACK_MARKET );
                KLoadManager.GoSceneWithLoading(
                XS_Scene.GAME_MAIN, 
                null,
                new KNetLoader_ToMainScene()
                    );
                break;
            case 4:
			if ( SKBattleDataManager.battle_type == NetActionBattle.MISSION )
                {
                    MissionScript.windowStatus = AttributeManager.WindowStatus.WINDOW_FORGE;
				MissionScript.EnterMission( MissionScript.stage_difficulty );
                }
                else
                {
                    KMainSceneManager.sSetInitSubPanel( KMainSceneManager.SubPanel.FORGE );
                    KLoadManager.GoSceneWithLoading(
                    XS_Scene.GAME_MAIN, 
                    null,
                    new KNetLoader_ToMainScene()
                        );
                }
                break;
        }
    }

    private void ShowLose()
    {
        SKSoundManager.sPlaySE( BattleSE.Lose );

        menu.SetActive(true);
        resultLose.SetActive(true);
        resultNormal.transform.localPosition = new Vector3(0, loseResutlPosY, 0 );
        for ( int i = 0; i < btnSpriteArr.Length; i++ )
        {
            btnSpriteArr[i].spriteName = "22";
        }
    }

    /// <summary>
    /// Each side is shown only when its own CanShow agrees, so one side, both or neither may
    /// appear.
    /// </summary>
    private void ShowRecommend()
    {
        if ( recommend_left.CanShow() )
        {
            recommend_left.Show();
        }

        if ( recommend_right.CanShow() )
        {
            recommend_right.Show();
        }
    }

    public void SetRecommend(SKRecommend.TYPE left, SKRecommend.TYPE right, bool showNow)
    {
    }

    /// <summary>
    /// Leaves both slots untouched when SKBattleDataManager says to hide recommendations. With
    /// fewer than 5 skills the pair is fixed: Equip on the left and Skill_Empty on the right.
    /// Otherwise two random types are drawn for the character's level, and the first goes to the
    /// right slot.
    /// </summary>
    public void SetRecmmendLose(int skillNum, int heroArrNum)
    {
        if(SKBattleDataManager.IsNotShowRecommend())
        {
            return;
        }

        int curLv = ValvaVio_Caches.sCharData.mLevel;

        if (skillNum < 5)
        {            
            recommend_left.Init( SKRecommend.TYPE.Equip );
            recommend_right.Init( SKRecommend.TYPE.Skill_Empty);
            return;
        }

        SKRecommend.TYPE[] recommendArr = SKRecommend.GetRandom(curLv, 2);

        recommend_right.Init(recommendArr[0]);
        recommend_left.Init(recommendArr[1]);
    }

    /// <summary>
    /// An is_full entry takes priority over reward: a full bag only shows a message and builds
    /// nothing. Otherwise each reward entry becomes a clone of invent under rewardGrid.
    /// </summary>
    private void ShowReward(JsonData result)
    {
        if (result.Contains("is_full"))
        {
            connectPanel.messageDialog.Show(KMulLanguage.sGetText("S_BATTLE_PACKAGE_FULL"), OKCallBack);
            return;
        }

        if (!result.Contains("reward")) return;

        if (_inventJsonArr != null) return;

        _inventJsonArr = result["reward"];
        int count = _inventJsonArr.Count;
        rewardList = new GameObject[count];

        for (int i = 0; i < count; ++i)
        {
            GameObject gobj = GameObject.Instantiate(invent) as GameObject;
            rewardList[i] = gobj;
            // The index stored in the name is how ShowInventInfo finds the entry's data again.
            gobj.name = "" + i;
            gobj.SetActive(true);

            // Setting the parent keeps the world transform, so the local scale and position are
            // reset afterwards to sit the clone on the grid.
            gobj.transform.parent = rewardGrid.transform;
            gobj.transform.localScale = Vector3.one;
            gobj.transform.localPosition = Vector3.zero;

            UIEventListener.Get(gobj).onClick = ShowInventInfo;

            InventoryGrid grid = gobj.GetComponent<InventoryGrid>();
            grid.SetInventoryData(_inventJsonArr[i]);

            gobj = null;
        }

        // Centres up to four cells by shifting the grid left by half of shownCount - 1 cell
        // widths. Example: cellWidth 100 with 3 rewards gives x = -100; 6 rewards count as 4 and
        // give -150.
        int shownCount = Math.Min(4, count);
        rewardGrid.transform.localPosition = new Vector3(-1 * rewardGrid.cellWidth / 2 * (shownCount - 1), 0, 0);
    }

    void OKCallBack()
    {
    }

    /// <summary>
    /// The clicked item's name is its index into _inventJsonArr, as set in ShowReward.
    /// </summary>
    void ShowInventInfo(GameObject gobj)
    {
        int index = int.Parse(gobj.name);
        connectPanel.mGotInvenInfo.SetInvenInfo(_inventJsonArr[index]);
    }

    /// <summary>
    /// Request action and payload stored by SetRewardChest and sent again on each chest click.
    /// </summary>
    private NetAction _action;
    private string _sendJson;

    /// <summary>
    /// A null sendJson leaves the chest hidden and unbound. Otherwise each click sends the stored
    /// action through connectPanel.Connect, and the chest hides on either success or failure.
    /// </summary>
    public void SetRewardChest(NetAction action, string sendJson)
    {
        if (sendJson == null)
            return;

        _action = action;
        _sendJson = sendJson;

        rewardChest.SetActive(true);
        UIEventListener.Get(rewardChest).onClick = RewardChestOnClik;
    }

    void RewardChestOnClik(GameObject obj)
    {
        RewardChestConnect();
    }

    void RewardChestConnect()
    {
        // The payload is supplied through RewardChestSendJson, so Connect reads _sendJson when it
        // asks for it.
        connectPanel.Connect(_action, RewardChestSendJson, RewardChestSuccess, RewardChestFailed);
    }

    string RewardChestSendJson()
    {
        return _sendJson;
    }

    /// <summary>
    /// reward_type 1 shows the award text taken from the static mission data for the returned stage
    /// and m_id. Type 2 shows the full-bag message. Any other type only hides the chest.
    /// </summary>
    void RewardChestSuccess(JsonData jsonData)
    {
        rewardChest.SetActive(false);

        int type = jsonData["reward_type"].toInt();
        switch (type)
        {
            case 1: //randomReward
                int stage = jsonData["stage"].toInt();
                int missionID = jsonData["m_id"].toInt();
                string data = KGameData.sJSData_MissionData[stage]["missions"][missionID]["m_award_data"].toString();
                KAwardShowUnit.sShowAwardUnit(data);
                break;
            case 2: //packageFull
                connectPanel.mSimpleMessageDialog.SimpleShow(KMulLanguage.sGetText("S_BATTLE_PACKAGE_FULL"));
                break;
        }
    }

    void RewardChestFailed()
    {
        rewardChest.SetActive(false);
    }

    /// <summary>
    /// On a win the text lists the experience and money gained. If ap is present it adds the AP
    /// change, and cost_ap must then be present too; get_star adds a star line, and next_mission
    /// shows the next button and stores the next battle. On a loss the retry button is shown along
    /// with whichever experience and AP lines exist.
    /// </summary>
    public static void MissionResultCallBack(SKBattleUIMenuResult menu, JsonData resultData)
    {
        bool win = resultData["is_win"].toBool();
        if (win)
        {
            int addExp = resultData["add_exp"].toInt();
            int addMoney = resultData["money"].toInt();
            // In NGUI label markup, [-] ends the colour opened just before the value.
            string buf = KMulLanguage.sGetText("S_EXP_T") + ": " + KGameDefine.LABEL_COLOR_EXP + "+" + addExp + "[-]\n"
                       + KGameDefine.MONEY_NAME + ": " + KGameDefine.LABEL_COLOR_MONEY + "+" + addMoney + "[-]\n";
            if (resultData.Contains("ap"))
            {
                int curAp = resultData["ap"].toInt();
                int cosetAp = resultData["cost_ap"].toInt();
                // Example: ap 50 with cost_ap 10 shows 50 -> 40.
                buf += KGameDefine.AP_NAME + ": " + KGameDefine.LABEL_COLOR_AP + curAp + " -> " + (curAp - cosetAp) + "[-]";
            }
            if (resultData.Contains("get_star"))
            {
                int addStar = resultData["get_star"].toInt();
                buf += "\n" + "初次通过获得" + KGameDefine.RED_WORD + addStar + "[-]个星星";
            }
            menu.SetResultText( buf );
            // Stage and mission come from the request sent to start the battle. For example, stage
            // 2 and m_id 5 report the level as 2-5 to Umeng analytics outside replays.
            int stage = SKBattleDataManager.netSendJson["stage"].AsInt;
            int missionID = SKBattleDataManager.netSendJson["m_id"].AsInt;

            if (resultData.Contains("next_mission"))
            {
                menu.SetNext(true);
                SKBattleDataManager.sSetNextBattleData(resultData["next_mission"]);
            }

            if (!SKBattleDataManager.sIsReplay())
            {
                if (resultData.Contains("chest_id") && KCoreManager.GetInst().mConnectPanel != null)
                {
                    KCoreManager.GetInst().mConnectPanel.mSimpleMessageDialog.SimpleShow("奖励宝箱已放入礼包界面");
                }

                Umeng.GA.FinishLevel(stage + "-" + missionID);
            }
        }
        else
        {
            menu.SetRetry(true);
            string buf = string.Empty;
            if (resultData.Contains("add_exp"))
            {
                int addExp = resultData["add_exp"].toInt();
                buf += KMulLanguage.sGetText("S_EXP_T") + ": " + KGameDefine.LABEL_COLOR_EXP + "+" + addExp + "[-]\n";
            }
            if (resultData.Contains("ap"))
            {
                int curAp = resultData["ap"].toInt();
                int cosetAp = resultData["cost_ap"].toInt();
                buf += KGameDefine.AP_NAME + ": " + KGameDefine.LABEL_COLOR_AP + curAp + " -> " + (curAp - cosetAp);
            }
            menu.SetResultText( buf );

            if (!SKBattleDataManager.sIsReplay())
            {
                int stage = SKBattleDataManager.netSendJson["stage"].AsInt;
                int missionID = SKBattleDataManager.netSendJson["m_id"].AsInt;
                Umeng.GA.FailLevel(stage + "-" + missionID);
            }
        }
    }


    /// <summary>
    /// Closes the guide step just before step (step - 1 on the enum's value) and then opens step.
    /// Only New_Battle_NextBattle gets a trigger object, the next button, and no objects are
    /// locked.
    /// </summary>
    public void StartNewGuide(KNewbieTeachManager.KNewbieTeach step){
        KCoreManager.inst.mConnectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(step-1);

        GameObject triggerObj = null;
        string[] lockObjStr = null;
        bool waitForTrigger = false;
        switch (step)
        {
            case KNewbieTeachManager.KNewbieTeach.New_Battle_NextBattle:
                triggerObj = btnNext.gameObject;
                break;
        }
        KCoreManager.inst.mConnectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(step, lockObjStr, triggerObj, waitForTrigger);
    }
}
