namespace GALNONIX.Logbooks
{
    /// <summary>
    /// Framing of a QSO sent to Log4OM v1 by UDP: LogQso38 opens the message as an ADIF 3.0.8 header
    /// (guess from the name), the fields follow, EOR closes the record.
    /// </summary>
    public static class LogBookCommands
    {
        public const string LogQso38 = "<ADIF_VER:5>3.0.8<EOH>";
        public const string EOR = "<EOR>";
    }
}
