/// <summary>
/// 活动类型
/// </summary>
public enum RatioActivtyType
{
    /// <summary>
    /// Members take implicit values 0 to 5 in order, so reordering changes their numbers.
    /// </summary>
    MineAreaGetMoneyRatio,
    EquipUpMoneyRatio,
    TranslateMoneyRatio,
    Normal_Stage_GetExp_Ratio,
    Normal_Stage_GetMoney_Ratio,
    CombineRatio
}
