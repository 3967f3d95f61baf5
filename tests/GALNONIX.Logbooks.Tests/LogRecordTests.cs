/*
 * Checks LogRecord.ToAdif. Set fields are written in a fixed order, TX_PWR is cut to its number,
 * and DXCC 0 is written while -1 is dropped. A CQZ of zero stays out until it is set.
 */
using GALNONIX.Logbooks;

public class LogRecordTests
{
    [Fact]
    public void ToAdifWritesSetFieldsDxccZeroButNoZoneZero()
    {
        var record = new LogRecord { CALL = "K1ABC", QSO_DATE = "20210305", BAND = "20m", TX_PWR = "100 W", COUNTRY = "United States" };
        Assert.Equal("<CALL:5>K1ABC <QSO_DATE:8>20210305 <BAND:3>20m <TX_PWR:3>100 <DXCC:1>0 <COUNTRY:13>United States <EOR>\n", record.ToAdif());
        record.DXCC = -1;
        record.CQZ = 5;
        Assert.Equal("<CALL:5>K1ABC <QSO_DATE:8>20210305 <BAND:3>20m <TX_PWR:3>100 <CQZ:1>5 <EOR>\n", record.ToAdif());
    }
}
