using UnityEngine;
using CYRORIA;
using SimpleJSON;

/// <summary>
/// Starts mission, elite and treasure-raid battles: keeps the battle type, the request and the callbacks,
/// sends GAME_BATTLE_START and loads the BATTLE scene. There this component (on the result menu's object)
/// shows the result of the reply (the fight itself is not played) and wires next, replay and OK.
/// </summary>
public class SKBattleDataManager : MonoBehaviour
{
    public static NetActionBattle battle_type;
    public SKBattleUIHeroList heroList;
    public static JSONNode netSendJson;
    private static ResultCallBackDelegate sResultCallBack;
    private static CommCallbackSysObj sEndCallBack;
    private static JsonData sResultData;
    private static JsonData sNextMission;
    private static bool sReplay;

    public static bool sIsReplay()
    {
        return sReplay;
    }

    public static bool IsNotShowRecommend()
    {
        return sReplay;
    }

    public static void RunResultCallBack(SKBattleUIMenuResult menu, JsonData resultData)
    {
        if (sResultCallBack != null)
        {
            sResultCallBack(menu, resultData);
        }
    }

    /// <summary>next_mission of a won mission: {"stage":s,"m_id":m}, fought by the next button.</summary>
    public static void sSetNextBattleData(JsonData nextMission)
    {
        sNextMission = nextMission;
    }

    public static void StartMissionBattle(KConnectPanel connectPanel, int stage, int mission, int difficulty, ResultCallBackDelegate result)
    {
        JSONClass req = new JSONClass();
        req["stage"].AsInt = stage;
        req["m_id"].AsInt = mission;
        req["diff"].AsInt = difficulty;
        sStart(connectPanel, NetActionBattle.MISSION, req, result, null);
    }

    public static void StartEliteBattle(KConnectPanel connectPanel, int stage, ResultCallBackDelegate result, CommCallbackSysObj end)
    {
        JSONClass req = new JSONClass();
        req["stage"].AsInt = stage;
        sStart(connectPanel, NetActionBattle.ELITE, req, result, end);
    }

    public static void StartTreasureClipRobBattle(KConnectPanel connectPanel, int clipId, bool isNpc, long seed, long opUid, ResultCallBackDelegate result, CommCallbackSysObj end)
    {
        JSONClass req = new JSONClass();
        req["clip_id"].AsInt = clipId;
        req["is_npc"].AsInt = isNpc ? 1 : 0;
        req["seed"].AsLong = seed;
        req["op_uid"].AsLong = opUid;
        sStart(connectPanel, NetActionBattle.TREASURE_CLIP_ROB, req, result, end);
    }

    static void sStart(KConnectPanel connectPanel, NetActionBattle type, JSONNode req, ResultCallBackDelegate result, CommCallbackSysObj end)
    {
        req["type"].AsInt = (int)type;
        battle_type = type;
        netSendJson = req;
        sResultCallBack = result;
        sEndCallBack = end;
        sSend(connectPanel);
    }

    static void sSend(KConnectPanel connectPanel)
    {
        connectPanel.Connect(NetAction.GAME_BATTLE_START, sGetSendJson, sOnBattleStart);
    }

    static string sGetSendJson()
    {
        return netSendJson.ToJsonString();
    }

    static void sOnBattleStart(JsonData resultData)
    {
        sResultData = resultData;
        sNextMission = null;
        sReplay = false;
        Application.LoadLevel(XS_Scene.BATTLE.ToString());
    }

    void Start()
    {
        SKBattleUIMenuResult menu = GetComponent<SKBattleUIMenuResult>();
        UIEventListener.Get(menu.btnOK.gameObject).onClick = BtnOKEvent;
        UIEventListener.Get(menu.btnNext.gameObject).onClick = BtnNextEvent;
        UIEventListener.Get(menu.btnReplay.gameObject).onClick = BtnReplayEvent;
        if (sResultData == null)
        {
            return;
        }
        InitHeroList();
        menu.Reset();
        bool win = sResultData["is_win"].toBool();
        if (!win)
        {
            menu.SetRecmmendLose(sResultData["skill_num"].toInt(), sResultData["hero_num"].toInt());
        }
        // reward_chest: a chest to open (GAME_CHEST_OPEN with the battle request) on a first win.
        menu.SetRewardChest(NetAction.GAME_CHEST_OPEN, win && !sReplay && sResultData.Contains("reward_chest") ? netSendJson.ToJsonString() : null);
        menu.ShowBattleResult(sResultData);
    }

    /// <summary>
    /// One portrait a hero of the hero cache's team, in a row from the layout's one (which shows the first);
    /// the reply's dead_heroes (hero ids) are greyed.
    /// </summary>
    void InitHeroList()
    {
        Vector3 pos = heroList.transform.localPosition;
        JsonData dead = sResultData["dead_heroes"];
        for (int i = 0; i < Sky_Caches.heroCache.GetHeroNum(); i++)
        {
            SKBattleUIHeroList hero = i == 0 ? heroList : heroList.CreateClone();
            int heroId = Sky_Caches.heroCache.GetHeroData(i).hero_id;
            hero.InitHeroIcon(heroId);
            hero.SetPos(pos.x + i * 100, pos.y);
            bool alive = true;
            for (int j = 0; j < dead.Count; j++)
            {
                alive &= dead[j].toInt() != heroId;
            }
            if (alive)
            {
                hero.SetAlive();
            }
            else
            {
                hero.SetDead();
            }
        }
    }

    void BtnOKEvent(GameObject gObj)
    {
        if (sEndCallBack != null)
        {
            sEndCallBack(sResultData);
        }
        else
        {
            MissionScript.EnterMission(MissionScript.stage_difficulty);
        }
    }

    // retryType 2: the next mission; 1: the same battle again.
    void BtnNextEvent(GameObject gObj)
    {
        SKBattleUIMenuResult menu = GetComponent<SKBattleUIMenuResult>();
        if (menu.retryType == 2)
        {
            StartMissionBattle(menu.connectPanel, sNextMission["stage"].toInt(), sNextMission["m_id"].toInt(), netSendJson["diff"].AsInt, sResultCallBack);
        }
        else
        {
            sSend(menu.connectPanel);
        }
    }

    void BtnReplayEvent(GameObject gObj)
    {
        sReplay = true;
        Application.LoadLevel(XS_Scene.BATTLE.ToString());
    }
}
