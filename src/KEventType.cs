/// <summary>
/// Event kinds for panels and features, including the ACT_-prefixed activity entries, numbered from
/// 0 in order.
/// </summary>
public enum KEventType { 
    Achievement,
    VIP,
    MonthlylCard,
    GiftPanel,
    TraningOver,
    LotteryPanel,
    Dayt30Gift,
    DailyQuest,
    FirstChargeGift,
    ACT_RecoverAP,
    ACT_LevelUp,
    ACT_InviteFriend,
    ACT_Signin,
    ACT_ConsumeGold,
    ACT_GrowPlan,
    ACT_ChargeGold,
}
