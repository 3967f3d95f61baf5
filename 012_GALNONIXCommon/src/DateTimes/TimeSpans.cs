namespace GALNONIX.Common.DateTimes
{
    /// <summary>
    /// 017's MySQL Log imports this class with "using static"; it holds no member that code calls.
    /// </summary>
    public static class TimeSpans
    {
    }
}
