using System.Collections.Generic;
using CYRORIA;
using UnityEngine;

/// <summary>Advice card on the result screen after a loss, naming the shortcut to take.</summary>
public class SKRecommend : MonoBehaviour
{
    public enum TYPE
    {
        Equip,
        Skill_Empty,
        Skill,
        Pet,
        Shop,
        Forge,
    }

    public UILabel label;
    private TYPE _type;
    private bool _hasType;
    private static System.Random sRandom = new System.Random();

    /// <summary>count different types among those open at the zero-based level (pet, shop, forge have level gates).</summary>
    public static TYPE[] GetRandom(int level, int count)
    {
        JsonData v = KGameData.sJsObjData_GameStaticValues;
        List<TYPE> list = new List<TYPE> { TYPE.Equip, TYPE.Skill };
        if (level >= v["PET_LEVEL_LIMIT"].toInt() - 1) list.Add(TYPE.Pet);
        if (level >= v["BLACKMARKET_LEVEL"].toInt() - 1) list.Add(TYPE.Shop);
        if (level >= v["STRENGTHEN_LEVEL"].toInt() - 1) list.Add(TYPE.Forge);
        TYPE[] ans = new TYPE[count];
        for (int i = 0; i < count; ++i)
        {
            int k = sRandom.Next(list.Count);
            ans[i] = list[k];
            list.RemoveAt(k);
        }
        return ans;
    }

    public void Init(TYPE type)
    {
        _type = type;
        _hasType = true;
    }

    public void Reset()
    {
        _hasType = false;
        gameObject.SetActive(false);
    }

    public bool CanShow()
    {
        return _hasType;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        label.text = KMulLanguage.sGetText("S_RECOMMEND_" + _type);
    }
}
