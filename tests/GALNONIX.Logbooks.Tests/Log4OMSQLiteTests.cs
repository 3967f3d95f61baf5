/*
 * Runs the shared Log4OM logbook checks against TABLE1 of a Log4OM v1 SQLite file that is found
 * through the config. Each test builds a fresh two-row file and writes its path and the receiver's
 * UDP port into config.xml before creating the logbook. The tests cover counting, lookups,
 * QsoLoggedCheck, worked-before filters, the ADIF sent by LogQSO, and copying into another SQLite
 * file.
 */
using GALNONIX.Logbooks;

/// <summary>
/// Log4OM v1: TABLE1 of the SQLite file its config.xml names; QSOs go to its UDP inbound port.
/// </summary>
public class Log4OMSQLiteTests : Log4OMTests<Log4OMSQLite>
{
    /// <summary>
    /// Bands are stored in upper case, frequency as text, and date and time in separate text
    /// columns; one STATE value carries a bracketed suffix.
    /// </summary>
    const string Log =
        "CREATE TABLE TABLE1 (id INTEGER PRIMARY KEY, CALL TEXT, DXCC TEXT, CONT TEXT, STATE TEXT, CNTY TEXT, CQZ INTEGER, PFX TEXT, APP_PFXOLD TEXT, GRIDSQUARE TEXT, BAND TEXT, FREQ TEXT, MODE TEXT, SUBMODE TEXT, QSO_DATE TEXT, TIME_ON TEXT, LOTW_QSL_RCVD TEXT, EQSL_QSL_RCVD TEXT, QSL_RCVD TEXT, STATION_CALLSIGN TEXT);" +
        "INSERT INTO TABLE1 (CALL, DXCC, CONT, STATE, CQZ, PFX, APP_PFXOLD, GRIDSQUARE, BAND, FREQ, MODE, QSO_DATE, TIME_ON, LOTW_QSL_RCVD, STATION_CALLSIGN) VALUES " +
        "('K1ABC', '291', 'NA', 'CT (Hartford)', 5, 'K1', 'W1', 'FN31PR', '20M', '14074', 'FT8', '20210305', '143000', 'Y', 'VK2XYZ')," +
        "('DL1XYZ', '230', 'EU', '', 14, 'DL1', '', 'JO62', '40M', '7074', 'FT8', '20210410', '090000', '', 'VK2XYZ');";

    public Log4OMSQLiteTests()
    {
        file = TestEnv.NewSqlite(Log);
        // The config names the file, because Log4OMSQLite takes no arguments and has to find its
        // log through config.xml.
        TestEnv.WriteLog4OMv1Config(file.FullName, log4om.Port);
        log = new Log4OMSQLite();
    }

    [Fact]
    public void CountsFindsLastAndExistingQsos()
    {
        ILogbook book = log;
        Assert.Equal(2, book.RecordCount());
        Assert.True(book.IsValidSchema());
        // The band comes back in lower case, and 7074 becomes 7.074.
        Assert.Equal("DL1XYZ,FT8,40m,7.074,20210410,090000", book.LastQSO().ToString());
        Assert.Equal("K1ABC,FT8,20m,14.074,20210305,143000", book.LastQSO("K1ABC").ToString());
        Assert.True(book.QSOExists(TestEnv.Record("K1ABC", "20m", "FT8", "14.074", "20210305", "143000")));
        Assert.False(book.QSOExists(TestEnv.Record("K1ABC", "20m", "FT8", "14.074", "20210305", "150000")));
        // QsoLoggedCheck reports success for a QSO in the log and failure for a call that is not
        // there.
        Assert.True(book.QsoLoggedCheck(TestEnv.Record("K1ABC", "20m", "FT8", "14.074", "20210305", "143000"), 0).Success);
        Assert.False(book.QsoLoggedCheck(TestEnv.Record("W1AW", "20m", "FT8", "14.074", "20210305", "143000"), 0).Success);
    }

    [Fact]
    public void WorkedB4HonoursBandModeGridAndDate()
    {
        ILogbook book = log;
        Assert.Equal((true, 1), book.WorkedB4("K1ABC", "20m", "FT8", "", 0));
        Assert.Equal((false, 0), book.WorkedB4("K1ABC", "40m", "FT8", "", 0));
        Assert.Equal((false, 0), book.WorkedB4("K1ABC", "20m", "CW", "", 0));
        // Here the last argument has the same form as QSO_DATE: 20210101 still finds the row,
        // while 20210401 does not.
        Assert.Equal((true, 1), book.WorkedB4("K1ABC", "", "", "FN31AA", 20210101));
        Assert.Equal((true, 1), book.WorkedB4("K1ABC", "20m", "FT8", null, 0));
        Assert.Equal((false, 0), book.WorkedB4("K1ABC", "", "", "", 20210401));
        Assert.Equal((false, 0), book.WorkedB4("W1AW", "", "", "", 0));
    }

    [Fact]
    public async Task LogQsoSendsAdifToLog4OM()
    {
        var (sent, result) = await LogQso(new LogRecord { CALL = "W1AW", QSO_DATE = "20210305", TIME_ON = "143000", FREQ = "14.074", BAND = "20m", MODE = "FT8", TX_PWR = "100W", DXCC = 291, CQZ = 5 });
        // This ADIF puts no spaces between fields, cuts TX_PWR "100W" to its digits, and writes
        // CQZ before DXCC.
        Assert.Equal("<ADIF_VER:5>3.0.8<EOH><CALL:4>W1AW<QSO_DATE:8>20210305<TIME_ON:6>143000<FREQ:6>14.074<BAND:3>20m<MODE:3>FT8<TX_PWR:3>100<CQZ:1>5<DXCC:3>291<EOR>", sent);
        Assert.True(result.Success);
        // The message adds a fixed prefix to the receiver's reply.
        Assert.Equal("Log4OM replied with: OK", result.Message);
    }

    [Fact]
    public void ToSqliteCopiesTheLog()
    {
        // STATE loses its bracketed suffix, BAND is lower-cased, FREQ 14074 becomes 14074000, and
        // the grid is cut to four characters.
        Assert.Equal((2, "K1ABC|291|CT|5|K1|W1|FN31|20m|14074000|20210305|Y"),
            ToSqlite("SELECT CALL||'|'||DXCC||'|'||STATE||'|'||CQZ||'|'||PFX||'|'||APP_PFXOLD||'|'||GRIDSQUARE||'|'||BAND||'|'||FREQ||'|'||QSO_DATE||'|'||LOTW_QSL_RCVD FROM log WHERE CALL = 'K1ABC'"));
    }
}
