using System;

namespace GALNONIX.Logbooks
{
    /// <summary>
    /// Result of a worked-before query, raised through LogBook.QsoB4Checked. Date holds what the
    /// logbook's WorkedB4 returns as its second value.
    /// </summary>
    public class QsoB4CheckResult
    {
        public bool Result { get; set; }
        public int Date { get; set; }
        public TimeSpan Elapsed { get; set; }
    }
}
