using CYRORIA;

/// <summary>
/// 便于一些处理战斗结算UI后的操作回调
/// </summary>
public delegate void ResultCallBackDelegate(SKBattleUIMenuResult menu , JsonData resultData);
