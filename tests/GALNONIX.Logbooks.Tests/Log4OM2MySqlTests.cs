/*
 * Runs the shared Log4OM logbook checks against a MySQL table. The constructor rebuilds the table
 * with two rows, writes the v1 config carrying the receiver's UDP port, and opens the logbook on
 * the connection string. The tests count and find QSOs, apply the worked-before filters, send a
 * QSO as ADIF over UDP, and copy the table into SQLite through the base class helpers.
 */
using GALNONIX.Logbooks;
using MySql.Data.MySqlClient;

/// <summary>
/// Log4OM's MySQL log on the MariaDB that .ci/run starts on 127.0.0.1 (database logbooks_test,
/// user logbooks); QSOs go to Log4OM's UDP inbound port.
/// </summary>
public class Log4OM2MySqlTests : Log4OMTests<GALNONIX.Logbooks.Log4OM2.MySQL.Log>
{
    const string ConnString = "Server=127.0.0.1;Port=3306;Database=logbooks_test;Uid=logbooks;Pwd=logbooks;SslMode=None";

    /// <summary>
    /// Dropped and recreated at every construction, so each test starts from the same two rows;
    /// QSO_DATE holds date and time, while TIME_ON keeps the time as text.
    /// </summary>
    const string Log =
        "DROP TABLE IF EXISTS log4om;" +
        "CREATE TABLE log4om (Id INT AUTO_INCREMENT PRIMARY KEY, `CALL` VARCHAR(20), DXCC INT, CONT VARCHAR(2), STATE VARCHAR(20), CNTY VARCHAR(40), CQZ INT, PFX VARCHAR(10), GRIDSQUARE VARCHAR(8), BAND VARCHAR(8), FREQ DOUBLE, MODE VARCHAR(10), SUBMODE VARCHAR(10), QSO_DATE DATETIME, TIME_ON VARCHAR(6), LOTW_QSL_RCVD VARCHAR(1), EQSL_QSL_RCVD VARCHAR(1), QSL_RCVD VARCHAR(1), STATION_CALLSIGN VARCHAR(20));" +
        "INSERT INTO log4om (`CALL`, DXCC, CONT, STATE, CQZ, PFX, GRIDSQUARE, BAND, FREQ, MODE, QSO_DATE, TIME_ON, LOTW_QSL_RCVD, STATION_CALLSIGN) VALUES " +
        "('K1ABC', 291, 'NA', 'CT', 5, 'K1', 'FN31PR', '20m', 14074, 'FT8', '2021-03-05 14:30:00', '143000', 'Y', 'VK2XYZ')," +
        "('DL1XYZ', 230, 'EU', '', 14, 'DL', 'JO62', '40m', 7074, 'FT8', '2022-01-02 10:00:00', '100000', '', 'VK2XYZ');";

    public Log4OM2MySqlTests()
    {
        using (var conn = new MySqlConnection(ConnString))
        {
            conn.Open();
            new MySqlCommand(Log, conn).ExecuteNonQuery();
        }
        // The log path is left empty because the logbook opens the connection string itself; the
        // config gives LogQSO the receiver's port.
        TestEnv.WriteLog4OMv1Config("", log4om.Port);
        log = new GALNONIX.Logbooks.Log4OM2.MySQL.Log(ConnString);
    }

    [Fact]
    public void CountsFindsLastAndExistingQsos()
    {
        ILogbook book = log;
        Assert.Equal(2, book.RecordCount());
        Assert.True(book.IsValidSchema());
        // LastQSO takes the latest QSO_DATE, and FREQ 7074 is read back divided by 1000, as 7.074.
        Assert.Equal("DL1XYZ,FT8,40m,7.074,20220102,100000", book.LastQSO().ToString());
        Assert.Equal("K1ABC,FT8,20m,14.074,20210305,143000", book.LastQSO("K1ABC").ToString());
        Assert.True(book.QSOExists(TestEnv.Record("K1ABC", "20m", "FT8", "14.074", "20210305", "143000")));
        // Same call, band, date and time but another mode, so mode is part of the match.
        Assert.False(book.QSOExists(TestEnv.Record("K1ABC", "20m", "FT4", "14.074", "20210305", "143000")));
    }

    [Fact]
    public void WorkedB4HonoursBandModeGridAndAge()
    {
        ILogbook book = log;
        // Band and mode each narrow the match; the last argument alone turns the answer to false
        // at 36500, while 30 still finds the row.
        Assert.Equal((true, 1), book.WorkedB4("K1ABC", "20m", "FT8", "FN31AA", 30));
        Assert.Equal((false, 0), book.WorkedB4("K1ABC", "40m", "FT8", "", 0));
        Assert.Equal((false, 0), book.WorkedB4("K1ABC", "20m", "CW", "", 0));
        Assert.Equal((false, 0), book.WorkedB4("K1ABC", "", "", "", 36500));
    }

    [Fact]
    public async Task LogQsoSendsAdifAndToSqliteCopiesTheLog()
    {
        // Only set fields are sent, each followed by a space; an unset DXCC still goes out as 0.
        var (sent, _) = await LogQso(new LogRecord { CALL = "W1AW", QSO_DATE = "20210305", MODE = "FT8", CQZ = 5 });
        Assert.Equal("<ADIF_VER:5>3.0.8<EOH><CALL:4>W1AW <QSO_DATE:8>20210305 <MODE:3>FT8 <DXCC:1>0 <CQZ:1>5 <EOR>\n", sent);

        // Two rows are copied: the grid is cut to four characters, FREQ 7074 becomes 7074000, and
        // the date loses its time.
        Assert.Equal((2, "DL1XYZ|230|14|JO62|40m|7074000|20220102"),
            ToSqlite("SELECT CALL||'|'||DXCC||'|'||CQZ||'|'||GRIDSQUARE||'|'||BAND||'|'||FREQ||'|'||QSO_DATE FROM log WHERE CALL = 'DL1XYZ'"));
    }
}
