/*
 * Lists rob targets for one treasure clip and starts rob battles against them. OpenPanel reuses
 * the battle list cached in Sky_Caches.treasureCache, or requests it through mConnectPanel. The
 * reply is cached, fills the SKTreasureBattlePlayer slots, opens a newbie guide step and refreshes
 * the remaining-rob label. Init must run first to supply the clip id and connect panel.
 * StartBattle checks AP and the VIP rob limit, raises the shared robCount and hands off to
 * SKBattleDataManager. When the battle ends, the main scene reloads with the rob clip sub panel
 * selected.
 */
using UnityEngine;

public class SKTreasureBattle : MonoBehaviour ,KSubPanelBase
{
    public KConnectPanel mConnectPanel;
    private CommCallback mCloseCallback;

    private int battle_clip_id;
    public UILabel labelActionNum, labelApCost;
    public UIButton btnClose, btnRefresh;
    public UIDraggablePanel battlePanel;
    public SKTreasureBattlePlayer[] battlePlayer;

    public void Init(KConnectPanel connectPanel, int clip_id)
    {
        // The clip id is replaced on every call, but listeners and the cost label are set only
        // while mConnectPanel is still null, so repeated Init calls only change the clip.
        battle_clip_id = clip_id;
        if (mConnectPanel == null)
        {
            mConnectPanel = connectPanel;
            UIEventListener.Get(btnClose.gameObject).onClick = BtnCloseEvent;
            UIEventListener.Get(btnRefresh.gameObject).onClick = BtnRefreshEvent;
            labelApCost.text = KMulLanguage.sGetText("S_TREASURE_AP_COST") + ": " + KGameData.sJsObjData_GameStaticValues["TREASURE_BATTLE_COST"].toInt();
        }
    }
    private void BtnCloseEvent(GameObject gObj)
    {
        ClosePanel();
    }
    private void BtnRefreshEvent(GameObject gObj)
    {
        ConnectToGetBattleList();
    }

    //////////partfuncs
    public void OpenPanel(CommCallback closeCallback)
    {
        mCloseCallback = closeCallback;
        // The cache is filled by NetCallback_GetBattleList, so reopening the panel shows the last
        // list without a request.
        CYRORIA.JsonData data = Sky_Caches.treasureCache.battleClipJson;
        if (data != null)
        {
            //NOTE: 缓存
            NetCallback_GetBattleList(data);
        }
        else
            ConnectToGetBattleList();
    }
    public void ClosePanel()
    {
        this.gameObject.SetActive(false);
        Sky_Caches.treasureCache.ClearBattleClipID();
    }
    public void ConnectToGetBattleList()
    {
        // The callback takes rob_count from the reply only while robCount is below zero.
        Sky_Caches.treasureCache.ResetRobCount();
        mConnectPanel.Connect(
            NetAction.GET_TREASURE_CLIP_BATTLE_LIST,
            NetSendBattle, this.NetCallback_GetBattleList
        );
    }
    public string NetSendBattle()
    {
        SimpleJSON.JSONClass ans = new SimpleJSON.JSONClass();
        // Request body, for example {"clip_id":12}.
        ans["clip_id"].AsInt = battle_clip_id;
        return ans.ToJsonString();
    }
    private void NetCallback_GetBattleList(CYRORIA.JsonData data)
    {
        // Every reply is cached, even one without "list"; in that case the panel is not activated
        // here.
        Sky_Caches.treasureCache.battleClipJson = data;
        if (data.Contains("list"))
        {
            this.gameObject.SetActive(true);
            InitBattleList(data["list"]);
            // This guide step focuses the first slot's rob button, so at least one slot is
            // expected.
            StartNewGuide(KNewbieTeachManager.KNewbieTeach.New_TreasureClip_Rob_Npc);

        }
        // On the cached path, a non-negative local robCount, including increments from
        // StartBattle, is kept over the stored value.
        if (Sky_Caches.treasureCache.robCount < 0 && data.Contains("rob_count"))
        {
            Sky_Caches.treasureCache.robCount = data["rob_count"].toInt();
        }
        InitActionNum();
    }
    public void InitBattleList(CYRORIA.JsonData data)
    {
        battlePanel.ResetPosition();
        int len = data.Count;
        // Assumes the server list is no longer than battlePlayer, or indexing throws. Slots beyond
        // the list are hidden.
        for (int i = 0; i < len; ++i)
        {
            battlePlayer[i].gameObject.SetActive(true);
            battlePlayer[i].Init(battle_clip_id, data[i],StartBattle);
        }
        for (int i = len; i < battlePlayer.Length; ++i)
        {
            battlePlayer[i].gameObject.SetActive(false);
        }
    }
    public void InitActionNum()
    {
        // The limit comes from the VIP table row for the player's VIP level. With a limit of 10
        // and robCount 3, the label reads "7/10" after the colour tag.
        int maxActionNum = KGameData.sJSData_VipData[ValvaVio_Caches.sKCharInfo.mVipLevel]["trea_rob_num"].toInt();
        labelActionNum.text =  KGameDefine.LABEL_COLOR_AP+ (maxActionNum - Sky_Caches.treasureCache.robCount) + "/" + maxActionNum;
    }

    public void StartBattle(int clip_id, bool is_npc, long seed, long op_uid)
    {
        // Both checks show a message and return before robCount is touched; AP is checked before
        // the rob limit.
        if (ValvaVio_Caches.sCharData.mAP < KGameData.sJsObjData_GameStaticValues["TREASURE_BATTLE_COST"].toInt())
        {
            mConnectPanel.mSimpleMessageDialog.SimpleShow(KMulLanguage.sGetText("S_ROB_AP_LIMIT") );
            return;
        }
        if (Sky_Caches.treasureCache.robCount >= KGameData.sJSData_VipData[ValvaVio_Caches.sKCharInfo.mVipLevel]["trea_rob_num"].toInt())
        {
            mConnectPanel.mSimpleMessageDialog.SimpleShow(KMulLanguage.sGetText("S_TREASURE_ROB_WARN_2"));
            return;
        }
        // Counted locally before the battle, so the limit check and label reflect the attempt
        // without refetching.
        Sky_Caches.treasureCache.robCount++;
        SKBattleDataManager.StartTreasureClipRobBattle(mConnectPanel, clip_id, is_npc, seed, op_uid, BattleResult, BattleEndCallback);
    }

    public void BattleResult(SKBattleUIMenuResult menu,CYRORIA.JsonData json)
    {
        string ans = string.Empty;
        // On success the clip id is cleared; on failure the result menu offers a retry with a "rob
        // again" label.
        if (json["success"].toBool())
        {
            Sky_Caches.treasureCache.ClearBattleClipID();
        }
        else
        {
            ans = KMulLanguage.sGetText("S_TREASURE_ROB_FAIL");
            menu.SetRetry(true);
            menu.SetLabelNext(KMulLanguage.sGetText("S_TREASURE_ROB_AGAIN"));
        }
        if (json.Contains("add_exp"))
        {
            // Money is read only when add_exp is present; each "[-]" closes the colour tag opened
            // before the value.
            ans += KMulLanguage.sGetText("S_EXP_T")+ ": " + KGameDefine.LABEL_COLOR_EXP+"+" + json["add_exp"].toInt()+"[-]\n";
            ans += KGameDefine.MONEY_NAME + ": " + KGameDefine.LABEL_COLOR_MONEY + "+" + json["money"].toInt() + "[-]\n";
        }
        if (json.Contains("ap"))
        {
            int ap = json["ap"].toInt();
            int costAp = json["cost_ap"].toInt();
            // Shown as before and after, for example ap 50 and cost_ap 6 give "50 -> 44".
            ans += KGameDefine.AP_NAME + ": " + KGameDefine.LABEL_COLOR_AP + ap + " -> " + (ap - costAp);
        }
        menu.SetResultText(ans);
    }

    private void BattleEndCallback(object obj)
    {
        // Set before loading so the main scene opens back on the rob clip sub panel.
        KMainSceneManager.sSetInitSubPanel(KMainSceneManager.SubPanel.Rob_AoYi_Clip);
        KLoadManager.GoSceneWithLoading(XS_Scene.GAME_MAIN, null, new KNetLoader_ToMainScene());
    }

    public void StartNewGuide(KNewbieTeachManager.KNewbieTeach step)
    {
        // Closes the guide for the step before this one, which relies on the enum's member order.
        mConnectPanel.mNewbieTeachManager.TryToCloseNewbieTeachWithPlusStep(step - 1);
        GameObject focusObj = null;
        string[] msgArr = null;
        bool focusDoClick = true;
        switch (step)
        {
            case KNewbieTeachManager.KNewbieTeach.New_TreasureClip_Rob_Npc:
                // Only this step sets a focus object; any other step opens with no focus and no
                // messages.
                focusObj = battlePlayer[0].btnRob.gameObject;
                break;
        }
        mConnectPanel.mNewbieTeachManager.TryToOpenNewbieTeach(step, msgArr, focusObj, focusDoClick);
    }
}
