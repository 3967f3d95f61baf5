/*
 * Runs the shared Log4OM logbook checks against the QSO table of a Log4OM v2 SQLite file. Each
 * test builds a fresh temporary file with three rows, writes a config carrying only the receiver's
 * UDP port, and opens the logbook on the file. The tests cover counting, finding last and existing
 * QSOs, worked-before filters, the ADIF datagram sent by LogQSO, copying into another SQLite file,
 * and the per-call history.
 */
using GALNONIX.Logbooks;

/// <summary>
/// Log4OM v2: the QSO table of a SQLite log; QSOs go to Log4OM's UDP inbound port.
/// </summary>
public class Log4OM2SQLiteTests : Log4OMTests<GALNONIX.Logbooks.Log4OM2.SQLite.Log>
{
    /// <summary>
    /// The same call appears twice on different bands and modes, so LastQSO, WorkedB4 and
    /// QsoHistory can tell the rows apart; the country column holds DXCC numbers as text.
    /// </summary>
    const string Log =
        "CREATE TABLE QSO (ORG_CALL TEXT, QSO_MODE TEXT, QSO_SUBMODE TEXT, QSO_BAND TEXT, QSO_QRG REAL, QSO_DATETIME DATETIME, POSSIBLE_CTY_ORG TEXT, POSSIBLE_CONTINENT TEXT, POSSIBLE_STATE TEXT, POSSIBLE_COUNTY TEXT, POSSIBLE_CQ INTEGER, POSSIBLE_PREF TEXT, GRIDSQUARE TEXT, LOTW_RCVD TEXT, EQSL_RCVD TEXT, OQRS_RCVD TEXT, STATION_CALLSIGN TEXT, COMMENT TEXT);" +
        "INSERT INTO QSO VALUES ('K1ABC', 'FT8', '', '20m', 14074, '2021-03-05 14:30:00', '291', 'NA', 'CT', '', 5, 'K1', 'FN31PR', 'Y', '', '', 'VK2XYZ', '')," +
        "('K1ABC', 'FT4', '', '40m', 7047.5, '2021-04-10 09:00:00', '291', 'NA', 'CT', '', 5, 'K1', 'FN31PR', '', '', '', 'VK2XYZ', '')," +
        "('DL1XYZ', 'FT8', '', '20m', 14074, '2022-01-02 10:00:00', '230', 'EU', '', '', 14, 'DL', 'JO62', '', 'YES', '', 'VK2XYZ', '');";

    public Log4OM2SQLiteTests()
    {
        // Each test gets its own file; the base class Dispose clears the connection pools and then
        // deletes it.
        file = TestEnv.NewSqlite(Log);
        TestEnv.WriteLog4OMv1Config("", log4om.Port);
        log = new GALNONIX.Logbooks.Log4OM2.SQLite.Log(file);
    }

    [Fact]
    public void CountsFindsLastAndExistingQsos()
    {
        ILogbook book = log;
        Assert.Equal(3, book.RecordCount());
        Assert.True(book.IsValidSchema());
        Assert.Equal("DL1XYZ,FT8,20m,14.074,20220102,100000", book.LastQSO().ToString());
        // The call's latest row by QSO_DATETIME wins: 7047.5 reads back as 7.0475, and the time of
        // day becomes 090000.
        Assert.Equal("K1ABC,FT4,40m,7.0475,20210410,090000", book.LastQSO("K1ABC").ToString());
        Assert.True(book.QSOExists(TestEnv.Record("K1ABC", "20m", "FT8", "14.074", "20210305", "143000")));
        // Same time one day later: QSOExists compares the date, not only call, band and mode.
        Assert.False(book.QSOExists(TestEnv.Record("K1ABC", "20m", "FT8", "14.074", "20210306", "143000")));
    }

    [Fact]
    public void WorkedB4HonoursBandModeGridAndAge()
    {
        ILogbook book = log;
        Assert.Equal((true, 1), book.WorkedB4("K1ABC", "20m", "FT8", "", 0));
        Assert.Equal((false, 0), book.WorkedB4("K1ABC", "40m", "FT8", "", 0));
        Assert.Equal((false, 0), book.WorkedB4("K1ABC", "20m", "FT4", "", 0));
        // With band and mode empty, both rows of the call count, giving 2.
        Assert.Equal((true, 2), book.WorkedB4("K1ABC", "", "", "FN31AA", 30));
        // A null grid gives the same answer as an empty one.
        Assert.Equal((true, 1), book.WorkedB4("K1ABC", "20m", "FT8", null, 0));
        Assert.Equal((false, 0), book.WorkedB4("K1ABC", "", "", "", 36500));
        Assert.Equal((false, 0), book.WorkedB4("W1AW", "", "", "", 0));

        // A band without limits matches on the stored band name alone.
        using (var db = new GALNONIX.Common.DB.SQLite(file))
            db.ExecuteNonQuery("INSERT INTO QSO (ORG_CALL, QSO_MODE, QSO_BAND, QSO_DATETIME) VALUES ('W1AW', 'FT8', '9cm', '2021-01-01 10:00:00');");
        // The row is written through a separate connection that is closed before WorkedB4 runs,
        // and the logbook's next query finds it.
        Assert.Equal((true, 1), book.WorkedB4("W1AW", "9cm", "", "", 0));
    }

    [Fact]
    public async Task LogQsoSendsAdifToLog4OM()
    {
        var (sent, result) = await LogQso(new LogRecord { CALL = "W1AW", QSO_DATE = "20210305", TIME_ON = "143000", FREQ = "14.074", BAND = "20m", MODE = "FT8", DXCC = 291, CQZ = 5, ITUZ = 8 });
        // The datagram starts with a header ending in <EOH> and closes the record with a
        // lower-case <eor>.
        Assert.StartsWith("XXXXDATA<EOH>", sent);
        Assert.EndsWith("<CALL:4>W1AW <QSO_DATE:8>20210305 <TIME_ON:6>143000 <FREQ:6>14.074 <BAND:3>20m <MODE:3>FT8 <DXCC:3>291 <CQZ:1>5 <ITUZ:1>8 <eor>", sent);
        // The message joins a fixed prefix with the text the receiver answered.
        Assert.Equal("Log entry success:OK", result.Message);
    }

    [Fact]
    public void ToSqliteAndHistoryReadTheWholeLog()
    {
        // Only the FT4 row is read. DXCC comes from the text column, the grid is cut to four
        // characters, 7047.5 becomes 7047500, and an empty LOTW_RCVD leaves the last field empty.
        Assert.Equal((3, "K1ABC|291|5|FN31|40m|7047500|20210410|"),
            ToSqlite("SELECT CALL||'|'||DXCC||'|'||CQZ||'|'||GRIDSQUARE||'|'||BAND||'|'||FREQ||'|'||QSO_DATE||'|'||LOTW_QSL_RCVD FROM log WHERE MODE = 'FT4'"));

        // The call is given in lower case and still finds both upper-case rows.
        QsoHistory history = ((ILogbook)log).QsoHistory("k1abc");
        Assert.Equal(2, history.Mode.Any);
        Assert.Equal(1, history.Band.B40.Digital);
        Assert.Equal(new[] { "20m", "40m" }, history.BandsWorked.Callsign.Any);
        // Only the 20m row has LOTW_RCVD "Y", so only 20m counts as confirmed; the "YES" in
        // EQSL_RCVD belongs to another call.
        Assert.Equal(new[] { "20m" }, history.BandsConfirmed.Callsign.Any);
    }
}
