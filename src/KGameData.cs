/*
 * Loads each static table from Resources/Data as parsed JsonData into public statics, and copies
 * CharLevelUpExp into an int array indexed by zero-based level. sLoadAll must run before anything
 * reads these fields; KCoreManager calls it on its first Awake and then sets a static flag, so
 * later scenes reuse the loaded tables.
 */
using CYRORIA;
using UnityEngine;

/// <summary>The static game-data tables, read from Resources/Data/*.json.</summary>
public class KGameData
{
    public static JsonData sJsObjData_GameStaticValues;
    public static JsonData sJSData_MissionData;
    public static JsonData sJSData_MissionHardData;
    public static JsonData sJSData_DungeonData;
    public static JsonData sJSData_EnemyData;
    public static JsonData sJSData_StartReward;
    public static JsonData sJSData_VipData;
    public static JsonData sJsData_AchievementData;
    public static JsonData sJsObjData_CustomGiftData;
    public static JsonData sJSData_EquipInfo;
    public static int[] sCharLevelUpExp;

    public static JsonData sLoadTable(string name)
    {
        // name is relative to Resources/Data and has no extension, e.g. "MissionData" loads
        // Resources/Data/MissionData.
        TextAsset asset = Resources.Load<TextAsset>("Data/" + name);
        return JsonData.Parse(asset.text);
    }

    public static void sLoadAll()
    {
        sJsObjData_GameStaticValues = sLoadTable("GameStaticValues");
        sJSData_MissionData = sLoadTable("MissionData");
        sJSData_MissionHardData = sLoadTable("MissionHardData");
        sJSData_DungeonData = sLoadTable("DungeonData");
        sJSData_EnemyData = sLoadTable("EnemyData");
        sJSData_StartReward = sLoadTable("StartReward");
        sJSData_VipData = sLoadTable("VipData");
        sJsData_AchievementData = sLoadTable("AchievementData");
        sJsObjData_CustomGiftData = sLoadTable("CustomGiftData");
        sJSData_EquipInfo = sLoadTable("EquipInfo");
        JsonData exp = sLoadTable("CharLevelUpExp");
        // The array is as long as the table, so valid levels run from 0 to Count - 1.
        sCharLevelUpExp = new int[exp.Count];
        for (int i = 0; i < exp.Count; i++)
        {
            sCharLevelUpExp[i] = exp[i].toInt();
        }
    }

    /// <summary>Exp needed at the zero-based level.</summary>
    public static int sGetLevelUpExp(int level)
    {
        // Level is zero-based like KCharData.mLevel: a character shown as "Lv3" has mLevel 2 and
        // reads sCharLevelUpExp[2].
        return sCharLevelUpExp[level];
    }
}
