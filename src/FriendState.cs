/// <summary>
/// NOT_RELATION is 5, not 0. An unset FriendState reads as SELF_FRD_REQUEST_SENDED.
/// </summary>
public enum FriendState {
	/// <summary>
	/// 自己申请的好友
	/// </summary>
	SELF_FRD_REQUEST_SENDED,
	/// <summary>
	/// 对方申请的好友
	/// </summary>
	OPPOSITE_FRD_REQUEST_SENDED,
	/// <summary>
	/// 自己的黑名单
	/// </summary>
	IN_SELF_BLACK_LILST,
	/// <summary>
	/// 正式好友
	/// </summary>
	IS_FRIEND,
	/// <summary>
	/// 对方的黑名单
	/// </summary>
	IN_OPPOSITE_BLACK_LIST,
	/// <summary>
	/// 没有任何关系
	/// </summary>
	NOT_RELATION,
}
