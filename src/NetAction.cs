/// <summary>
/// Identifiers for the network actions the client uses. They are grouped into regions covering
/// login, shops, friends, mining, gifts, achievements, activities, purgatory, battle, skills,
/// inventory, pets, training, rankings, treasure, match betting, expeditions and exchanges. No
/// member has an explicit value, so each one takes the next integer, starting with LOGIN at 0.
/// Inserting, removing or reordering a member shifts every later value, which matters wherever
/// these numbers are sent or stored. KLoadingNetLoader.GetNetActionID returns one of these to
/// choose which request a loading step makes.
/// </summary>
public enum NetAction
{
	LOGIN, // 游戏端login  
	/// <summary>
	/// 第三方平台登录验证
	/// </summary>
	THIRD_SDK_LOGIN,
	REGISTER,
	CREATE_CHAR,
	GET_CHARS_INFO,
	CHECK_USER_CHAR_EXIST,
	QUICK_REGISTER,
	GET_USER_INFO_FOR_MAINSCENE,

    /// <summary>
    /// 发送全服公告
    /// </summary>
    SEND_GLOBAL_MESSAGE,

	/// <summary>
	/// 摇钱树摇动
	/// </summary>
	MONEY_TREE_SHAKE,

	/// <summary>
	/// 获取黑市信息
	/// </summary>
	GET_BLACK_MARKET_DATA,

	/// <summary>
	/// 刷新黑市信息
	/// </summary>
	BLACK_MARKET_RESTOCK,
	/// <summary>
	/// 购买黑市货物
	/// </summary>
	BLACK_MARKET_BUY,

	/// <summary>
	/// 签到翻牌
	/// </summary>
	SIGNIN_FLIP_CARD,

	/// <summary>
	/// 获取签到信息
	/// </summary>
	GET_SIGNIN_DATA,

	/// <summary>
	///请求充值 
	/// </summary>
	CHARGE,
	/// <summary>
	/// 服务器主动推送元宝数量
	/// </summary>
	GET_NOW_GOLD,

	PRE_CHARGE,

	TAKE_VIP_AWARD,

	/// <summary>
	/// 经验杂货铺，金币杂货铺
	/// </summary>
	GET_ITEM_STORE_DATA,
	/// <summary>
	/// 经验杂货铺，金币杂货铺
	/// </summary>
	ITEM_STORE_BUY,

	/// <summary>
	/// 购买体力值
	/// </summary>
	BUY_AP,

	// 抽奖
	LOTTERY,

	#region 好友
	/// <summary>
	/// 好友操作
	/// </summary>
	FRIEND_NET_REQUEST,
	GET_MY_FRIEND_DATA,
	GET_OTHER_CHAR_DATA,
	GET_NET_FRIEND_DATA,
	GET_MAILBOX_DATA,
	SEND_FRIEND_MESSAGE,
	DELETE_MAIL_RECORD,
	GET_NET_FRIEND_CHAR_INFO,
	#endregion

	#region 主界面
	ACTIVITY_TAKE_DAILY_AP_RECOVER,
	#endregion

	#region 矿场
	GET_EXPLOIT_AREA_DATA,
	START_EXPLOIT,
	REFRESH_EXPLOT_LEVEL,
	GET_EXPLOIT_MONEY,
	GET_MINE_AREA_CHAR_DETAIL,
	#endregion

	#region 通过心跳自动刷新信息
	/// <summary>
	/// 自动刷新计数器,设置特定计数器为0
	/// </summary>
	BACKGROUND_RESET_COUNTER_TO_ZERO,
	/// <summary>
	/// 自动刷新主界面信息
	/// </summary>
	BACKGROUND_UPDATE_MAINSCENE,
	#endregion

	SEND_BUG_OR_ADVICE_REPORT,

	DELETE_ALL_MAIL_BY_TYPE,

	#region 礼包
	GET_GIFT_DATA,
	TAKE_GIFT,
	TAKE_ALL_GIFT,
	#endregion

	#region 成就
	GET_ACHIEVEMENT_DATA,
	TAKE_ACHIEVEMENT_AWARD,
	#endregion

	#region 开服活动
	GET_ACTIVITY_DATA,
	
	ACTIVITY_LEVEL_UP_GET_DATA,
	ACTIVITY_LEVEL_UP_TAKE,
	
	ACTIVITY_INVITE_FRIEND_CONFIRM_CODE,
	ACTIVITY_INVITE_FRIEND_TAKE,
	
	ACTIVITY_SIGNIN_SIGN,
	ACTIVITY_SIGNIN_FIX,
	ACTIVITY_SIGNIN_TAKE,
	
	ACTIVITY_LAOHUJI_CHANGE,
	
	ACTIVITY_GOLD_CONSUME_TAKE,
	#endregion
	
	#region 炼狱
	GET_PURGATORY_DATA,
	/// <summary>
	/// VIP跳关
	/// </summary>
	PURGATORY_SKIP_LEVEL,
	/// <summary>
	/// 达到3星，VIP
	/// </summary>
	PURGATORY_AUTO_BATTLE,
	/// <summary>
	/// VIP，设置起始关卡
	/// </summary>
	PURGATORY_SET_START_LEVEL,
	PURGATORY_TAKE_EXP_AWARD,
	#endregion

	#region 玩家跟本地连接
	GET_LOTTERY_DATA,
	TAKE_FIRST_CHARGE_AWARD,

	/// <summary>
	/// 更改战斗时的荣誉应援设置
	/// </summary>
	SET_WIN_ROAR,

	TAKE_30_DAY_GIFT,

	CHANGE_PASSWORD, 

	GET_PURGATORY_RANK,

	#region 日常任务
	GET_DAILY_QUEST_DATA,
	TAKE_DAILY_QUEST_AWARD,
	#endregion
	
	DO_EXCHANGE_GIFT,
	#region 关卡战斗
	// 打开关卡列表界面
	GET_BATTLE_DATA,
	/// <summary>
	/// 战斗协议
	/// </summary>
	GAME_BATTLE_START,
	GAME_BATTLE_RESULT,
	
	GAME_LORD,
	#endregion
	#region 技能系统
	GAME_SKILL,
	
	GAME_SKILL_CHANGE_SLOT,
	GAME_SKILL_REFRESH,
	GAME_SKILL_EXPAND,
	#endregion
	
	#region 任务与偷袭
	GAME_MISSION,
	GAME_MISSION_GET_REWARD,
	GAME_MISSION_ROB,
	#endregion
	#region 物品
	GAME_WHOLE_INVENTORY,
	
	GAME_EQUIPMENT,
	GAME_UNLOAD,
	
	GAME_INVENTORY_SELL,
	GAME_INVENTORY_EXPAND,
	GAME_INVENTORY_SORT,
	#endregion
	
	#region 宝箱
	GAME_CHEST_OPEN,
	#endregion
	
	#region 排位系统
	GAME_ARENA,
	GAME_ARENA_ZERO,
	#endregion
	
	#region 武器与道具
	GAME_EQUIP_UP,
	GAME_MULTI_EQUIP_UP,
	GAME_HERO_UP,
	GAME_HERO_UP_PROTECTED,
	GAME_EQUIP_REFRESH,
	GAME_EQUIP_MAGIC,
	GAME_HERO_REFRESH,
	#endregion
	
	#region 佣兵系统
	GAME_MERCENARY_GET,
	GAME_MERCENARY_SET,
	#endregion
	
	#region 宝石
	GAME_GEM_MAKE,
	GAME_GEM_SET,
	GAME_GEM_DIG,
	#endregion
	
	#region 宠物
	GAME_PET,
	GAME_PET_FOOD_REFRESH,
	GAME_PET_FEED,
	GAME_PET_FOOD_ADD,
	GAME_PET_RESET_CD,
	GAME_PET_SKILL_REFRESH,
	GAME_PET_SKILL_LOCK,
	GAME_PET_SKILL_UNLOCK,
	#endregion
	
	#region 英雄修炼
	GAME_TRAINING_GET_CHAR,
	GAME_TRAINING_GET_ROOM,
	GAME_TRAINING_OCCUPY,
	GAME_TRAINING_FINISH,
	GAME_TRAINING_PROTECT,
	#endregion
	
	#region 排行榜
	GAME_RANK_VIEW,
	#endregion
	
	#region 任务
	GAME_MISSION_VIEW,
	#endregion
	
	#region 月卡
	GAME_MONTH,
	GAME_MONTH_CHARGE,
	GAME_MONTH_GET_GOLD,
	#endregion
	
	#region 荣誉商店
	GAME_HEROPOINT_GET,
	GAME_HEROPOINT_BUY,
	GAME_HEROPOINT_REFRESH,
	#endregion
	
	#region 装备推导
	GAME_EQUIP_VIEW_OPEN,
	GAME_EQUIP_VIEW_HERO,
	#endregion
	#region 宝物系统
	GET_TREASURE_CLIP_LIST,
	GET_TREASURE_CLIP_BATTLE_LIST,
	TREASURE_CLIP_COMBINE,
	TREASURE_CLIP_SAFE_BUY,
	GET_TREASURE_LIST,
	GET_TREASURE_EQUIPT,
	GET_TREASURE_INCREASE,
	GET_TREASURE_ADVANCE,
	TREASURE_SORT_OUT,
	#endregion
	#region 成长基金
	GAME_GROWPLAN_GET,
	GAME_GROWPLAN_BUY,
	GAME_GROWPLAN_GET_REWARD,
	#endregion
	#region 一键装备
	GAME_EQUIP_ALL,
	#endregion
	#region 天下第一击
	MATCH_GET_INFO,
	MATCH_SIGN_UP,
	MATCH_GET_BATTLE_DATA,
	MATCH_UPDATE_DATA,
	MATCH_GET_MYBATTLE,
	MATCH_GET_MYBET,
	MATCH_BET,
	#endregion
	
	#region 充值返点
	ACTIVITY_GOLD_CHARGE_TAKE,
	ACTIVITY_GET_CHARGE_RANK_DATA,
	SEND_EMAIL_TO_GM,
	#endregion

	#region 英雄触发
	GAME_HERO_GRADE_UP,
	#endregion

	#region 斗技场
	GAME_ARENA_ENEMY,
	GAME_ARENA_REFRESH,
	#endregion

	#region 一键刷军工装备
	GAME_FORGE_EQUIP_REFRESH_ADD,
	#endregion

	#region 一键出售
	GAME_SELL_ALL,
	#endregion

	#region 一键宠物
	GAME_PET_FEED_ALL,
	GAME_PET_CD_ALL,
	#endregion

	#region 多人副本
	GET_EXPEDITION_DATA,
	EXPEDITION_UPDATE_ATTR_DATA,
	EXPEDITION_REFRESH_SKILL_DATA,
	EXPEDITION_SET_SKILL_DATA,
	EXPEDITION_SET_HERO,
	EXPEDITION_OPEN_CHEST,
	EXPEDITION_SHOP_BUY,
	EXPEDITION_SHOP_REFRESH,
	EXPEDITION_RESTART,
	
	#endregion

	#region 商店里的血玉商店
	EXPEDITION_GET_SHOP_DATA,
	#endregion

	#region 荣誉兑换
	GAME_FAME_EXCHANGE_ENTER,
	GAME_FAME_EXCHANGE_BUY,
	GAME_FAME_EXCHANGE_REFRESH,
	#endregion

	#region 荣誉点兑换
	HERO_POINT_EXCHANGE_ENTER,
	HERO_POINT_EXCHANGE_BUY,
	HERO_POINT_EXCHANGE_REFRESH,
	#endregion

	#region 羁绊领取
	GAME_STAR_RWARD_GET,
	#endregion

    #region 抽卡兑换卖出卡片
    LOTTERY_SELL_HERO,
    #endregion

	#region 碎片兑换
	GAME_FRAGMENT_EXCHANGE,
	#endregion

	#region 投放礼包
	ACTIVITY_BUY_LIMIT_GIFT,

	#endregion
	#endregion
}
