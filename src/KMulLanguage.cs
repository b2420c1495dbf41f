/*
 * Loads the Text table with LitJson into a string dictionary, replacing the earlier entries, and
 * looks texts up by key. When arguments are given, the text is formatted with string.Format. The
 * name helpers build keys from a prefix and a number; sGetHeroName(12), for example, reads
 * HERO_NAME_12.
 */
using System.Collections.Generic;
using CYRORIA;
using UnityEngine;

/// <summary>The text table (Resources/Data/Text.json); a missing key reads "_abc_".</summary>
public class KMulLanguage
{
    private static Dictionary<string, string> sTexts = new Dictionary<string, string>();

    public static void sLoad()
    {
        LitJson.JsonData table = LitJson.JsonMapper.ToObject(Resources.Load<TextAsset>("Data/Text").text);
        sTexts.Clear();
        foreach (string key in table.Keys)
        {
            // The cast requires every value in the table to be a JSON string.
            sTexts[key] = (string)table[key];
        }
    }

    public static string sGetText(string key, params object[] args)
    {
        string text;
        if (!sTexts.TryGetValue(key, out text))
        {
            return "_abc_";
        }
        // Without arguments the text is returned as it is, so braces in it stay literal; with
        // arguments they must match its format placeholders.
        return args == null || args.Length == 0 ? text : string.Format(text, args);
    }

    public static string sGetStageName(int stage)
    {
        return sGetText("STAGE_NAME_" + stage);
    }

    public static string sGetEnemyName(int enemyId)
    {
        return sGetText("ENEMY_NAME_" + enemyId);
    }

    public static string sGetHeroName(int heroId)
    {
        return sGetText("HERO_NAME_" + heroId);
    }

    public static string sGetAchievementName(int typeId)
    {
        return sGetText("ACHIEVEMENT_NAME_" + typeId);
    }

    public static void sSetLabelText(UILabel[] labels, string[] keys)
    {
        // keys must have at least as many entries as labels; each label takes the key at its own
        // index.
        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].text = sGetText(keys[i]);
        }
    }
}
