/// <summary>
/// Network result codes; ERR_CODE_NONE is 0 and the error cases follow in order.
/// </summary>
public enum NetErrResult {
	ERR_CODE_NONE,
	ERR_CODE_FAILED,
	ERR_CODE_TO_UPDATE_PROGRAM,
	ERR_CODE_TO_UPDATE_RES,
	ERR_CODE_RE_LOGIN,
	ERR_CODE_BACK_TO_SIGNIN,
	ERR_CODE_SERVER_IS_STOP,
	ERR_CODE_CANNOT_CONNECT_TO_HOST,
	ERR_CODE_FORBIDE,
}
