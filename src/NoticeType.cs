public enum NoticeType
{
    /// <summary>
    /// DETAIL is 0, the default, and REAL_TIME is 1.
    /// </summary>
    DETAIL, //! 新服活动模式
    REAL_TIME, //! 充值限购模式
}
