/*
 * Shows one rob target and starts a rob on click. Init reads one list entry: either an NPC with a
 * seed or a player with char_uid, plus level, name, strength, protection time and hero ids. It
 * fills the labels and hero grids and binds the rob button. A click checks protection timestamps
 * before passing clip id, NPC flag, seed and uid to the callback from the battle panel.
 */
using UnityEngine;

public class SKTreasureBattlePlayer : MonoBehaviour
{
    public KConnectPanel mConnectPanel;
    public UILabel labelLevel, labelName, labelFight, labelRate;
    public UIButton btnRob;
    private int clip_id;
    private bool is_npc;
    private long char_uid;
    private long seed;

    public InventoryGrid[] heroGrid;
    private StartBattleRobClipDelegate _callBackBattle;
    private int safe_time;

    #region INITFUNC
    void Awake()
    {
        btnRob.KSetButtonLabel(KMulLanguage.sGetText("S_TREASURE_ROB_CLIP"));
    }
    public void Init(int clip_id,CYRORIA.JsonData data,StartBattleRobClipDelegate callBackBattle)
    {
        this.clip_id = clip_id;
        _callBackBattle = callBackBattle;
        // Slots are reused across lists, so every field is reset to keep a previous target's seed
        // or uid from carrying over.
        is_npc = false;
        seed = 0;
        char_uid = 0;
        safe_time = 0;
        if (data.Contains("is_npc") && data["is_npc"].toBool())
        {
            is_npc = true;
            seed = data["seed"].toLong();
        }
        else if(data.Contains("char_uid"))
        {
            char_uid = data["char_uid"].toLong();
        }
        if (data.Contains("safe_time"))
        {
            safe_time = data["safe_time"].toInt();
        }
        // The level is shown one higher than sent: char_level 0 displays "Lv1".
        labelLevel.text = KGameDefine.LABEL_COLOR_YELLOW + "Lv" + (data["char_level"].toInt( ) + 1);
        labelName.text = data["char_name"].toString();
        labelFight.text = KGameDefine.LABEL_COLOR_YELLOW + data["battle_strength"].toInt().ToString();
        labelRate.text = InventoryClip.sGetRobRate(clip_id,is_npc);
        int i = 0;
        // hero_arr may not exceed heroGrid in length; any grids past it are set to NONE.
        for (; i < data["hero_arr"].Count; ++i)
        {
            int t_id = data["hero_arr"][i].toInt();
            int rare = SKHeroData.sGetHeroRare(t_id);
            heroGrid[i].SetInventoryData(KGameDefine.InventoryType.HERO, t_id, rare);
        }
        for (; i < heroGrid.Length; ++i)
        {
            heroGrid[i].SetInventoryData(KGameDefine.InventoryType.NONE, 0);
        }
        UIEventListener.Get(btnRob.gameObject).onClick = OnClikBtnRob;
    }
    #endregion

    #region OnEvent
    public void OnClikBtnRob(GameObject gObj)
    {
        // Only player targets are checked. A future safe_time shows a message with only a close
        // handler, and no battle starts.
        if (!is_npc && safe_time > XSGameUtil.sGetNowTimestamp())
        {
            KCoreManager.GetInst().mConnectPanel.messageDialog.Show(KMulLanguage.sGetText("S_TREASURE_ROB_WARN_0"), CallBackClose, null);
            return;
        }
        // While the cached saftTime is in the future, the dialog lets the user go on with
        // CallBackBattle or cancel with CallBackClose.
        if (!is_npc &&  Sky_Caches.treasureCache.saftTime > XSGameUtil.sGetNowTimestamp())
        {
            KCoreManager.GetInst().mConnectPanel.messageDialog.Show(KMulLanguage.sGetText("S_TREASURE_ROB_WARN_1"), CallBackBattle, CallBackClose);
        }
        else
        {
            CallBackBattle();
        }
    }
    public void CallBackBattle()
    {
        if (_callBackBattle != null)
        {
            _callBackBattle(clip_id, is_npc, seed, char_uid);
        }
    }
    /// <summary>
    /// Empty on purpose; used as the dialog's dismiss handler.
    /// </summary>
    public void CallBackClose()
    { }
    #endregion

}
