public enum NoticeShowType
{
    /// <summary>
    /// TIMES is the only member, so it is 0 and also the default.
    /// </summary>
    TIMES, //! 定时显示
}
