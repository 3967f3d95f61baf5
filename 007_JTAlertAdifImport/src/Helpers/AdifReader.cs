/*
 * Streams an ADIF file line by line, cuts it into records at each <eor> tag, and turns each record
 * into an AdifRecord with its band, mode, state and QSL fields adjusted. The log source is read
 * once, from the header text up to <eoh>, and kept in SourceType. SourceType then decides how the
 * QSL fields of every later record are rewritten and counted. The line, record and QSL counters
 * grow as the caller pulls records, so they are complete only after the enumeration has run to its
 * end.
 */
using JTAlert.AdifImport.Models;
using GALNONIX.Common.Ham;
using GALNONIX.Common;
using GALNONIX.Common.Strings;
using System.ComponentModel;
using System.IO;
using System.Text;
using static GALNONIX.Common.Strings.MiscLib;

namespace JTAlert.AdifImport.Helpers;

internal class AdifReader
{
    private readonly FileInfo _file;
    /// <summary>
    /// Set when the first line holding &lt;eoh&gt; arrives, so the header is parsed only once; a
    /// file without &lt;eoh&gt; leaves SourceType at Unknown.
    /// </summary>
    private bool _headerChecked;
    private bool _isFirstRecord;

    public AdifReader(FileInfo file)
    {
        _file = file;
        _isFirstRecord = true;
        FileSize = file.GetBytesReadable(true);
    }

    public string FileSize { get; }
    public IEnumerable<AdifRecord> ReadFileEnumerable(Encoding encoding)
    {
        // The method is lazy: the file opens when enumeration starts and closes when it finishes
        // or when the caller stops early.
        using var reader = new StreamReader(_file.FullName, encoding);
        var sb = new StringBuilder();
        string? line = null;
        while (!reader.EndOfStream)
        {
            line = reader.ReadLine();

            LineCount++;
            if (line is null)
                continue;

            // Lines are joined with no separator, so a value that runs over several lines loses
            // its line breaks.
            sb.Append(line);

            if (!_headerChecked && line.IndexOf("<eoh>", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                _headerChecked = true;
                // sb still holds every line from the start of the file, so the whole header is
                // scanned. It is not cleared here, so the header text also leads the first
                // record's string.
                GetSourceType(sb.ToString());
            }

            if (line.IndexOf("<eor>", StringComparison.OrdinalIgnoreCase) < 0)
                continue;

            RecordCount++;
            var record = sb.ToString();
            sb.Clear();
            // Each record is converted before it is yielded, so the counters rise as the caller
            // pulls. Text after the last <eor> is never returned.
            yield return ConvertToAdifRecord(record);
        }
    }

    public long LineCount { get; private set; }
    public long RecordCount { get; private set; }
    public string? ProgramId { get; private set; }
    public int LotwCnt { get; private set; }
    public int EqslCnt { get; private set; }
    public int CardCnt { get; private set; }
    public int QrzCnt { get; private set; }
    public int SatCnt { get; private set; }
    public string? FirstQso { get; private set; }
    public string? LastQso { get; private set; }
    public AdifSourceType SourceType { get; private set; }
    

    private AdifRecord ConvertToAdifRecord(string record)
    {
        // Only the tag names are upper-cased here, so NAME, QTH, ADDRESS and CNTY keep the letter
        // case of their values. All other fields are read from the fully upper-cased copy.
        var record1 = record.ReplaceCaseInsensitive("<name", "<NAME")
            .ReplaceCaseInsensitive("<cnty", "<CNTY")
            .ReplaceCaseInsensitive("<qth", "<QTH")
            .ReplaceCaseInsensitive("<address", "<ADDRESS") + "??????";
        var line = record.ToUpper();
        var data = new AdifRecord
        {
            QSO_DATE = AdifLib.AdiGetField("QSO_DATE", line),
            TIME_ON = AdifLib.AdiGetField("TIME_ON", line),
            CALL = AdifLib.AdiGetField("CALL", line),
            MODE = AdifLib.AdiGetField("MODE", line),
            SUBMODE = AdifLib.AdiGetField("SUBMODE", line),
            PROP_MODE = AdifLib.AdiGetField("PROP_MODE", line),
            SAT_NAME = AdifLib.AdiGetField("SAT_NAME", line),
            PFX = AdifLib.AdiGetField("PFX", line),
            FREQ = AdifLib.AdiGetField("FREQ", line),
            BAND = AdifLib.AdiGetField("BAND", line),
            GRIDSQUARE = AdifLib.AdiGetField("GRIDSQUARE", line),
            VUCC_GRIDS = AdifLib.AdiGetField("VUCC_GRIDS", line),
            DXCC = AdifLib.AdiGetField("DXCC", line),
            CNTY = AdifLib.AdiGetField("CNTY", record1),
            CONT = AdifLib.AdiGetField("CONT", line),
            IOTA = AdifLib.AdiGetField("IOTA", line),
            STATE = AdifLib.AdiGetField("STATE", line),
            VE_PROV = AdifLib.AdiGetField("VE_PROV", line),
            CQZ = AdifLib.AdiGetField("CQZ", line),
            ITUZ = AdifLib.AdiGetField("ITUZ", line),
            QSL_RCVD = AdifLib.AdiGetField("QSL_RCVD", line),
            LOTW_QSL_RCVD = AdifLib.AdiGetField("LOTW_QSL_RCVD", line),
            EQSL_QSL_RCVD = AdifLib.AdiGetField("EQSL_QSL_RCVD", line),
            APP_QRZLOG_QSLDATE = AdifLib.AdiGetField("APP_QRZLOG_QSLDATE", line),
            NAME = AdifLib.AdiGetField("NAME", record1),
            QTH = AdifLib.AdiGetField("QTH", record1),
            ADDRESS = AdifLib.AdiGetField("ADDRESS", record1),
            STATION_CALLSIGN = AdifLib.AdiGetField("STATION_CALLSIGN", line)
        };

        // clear entity/location for /MM stations
        if (data.CALL.EndsWith("/MM"))
        {
            // CALL comes from the upper-cased text, so a lower-case /mm suffix matches too; such
            // records get DXCC "0" and empty location fields.
            data.DXCC = "0";
            data.CNTY = string.Empty;
            data.CONT = string.Empty;
            data.STATE = string.Empty;
            data.VE_PROV = string.Empty;
            data.IOTA = string.Empty;
        }

        // fix for auto Canadian provinces for LOGic
        if (SourceType == AdifSourceType.LOGic)
        {
            // This tag is spelled with a space instead of an underscore. Only a non-blank value
            // replaces the VE_PROV read earlier.
            var x = AdifLib.AdiGetField("VE PROV", line);
            if (!string.IsNullOrWhiteSpace(x))
                data.VE_PROV = x;
        }

        // if null then get band by freq
        if (string.IsNullOrEmpty(data.BAND))
            data.BAND = Band
                .BandString((ulong)(NumberLib.ParseDoubleSafe(data.FREQ) * 1000000));

        // fix for submodes as mode
        if (data.SUBMODE == "FT4")
            data.MODE = "FT4";
        // As with FT4 above, each matching submode replaces MODE. SUBMODE comes from the
        // upper-cased text, so lower-case input still matches these upper-case literals.
        if (data.SUBMODE == "FST4")
            data.MODE = "FST4";
        if (data.SUBMODE == "FT2")
            data.MODE = "FT2";
        if (data.SUBMODE == "Q65")
            data.MODE = "Q65";

        // DXCC "6" and "110" set STATE to AK and HI, overwriting any state already in the record.
        if (data.DXCC == "6")
            data.STATE = "AK";
        if (data.DXCC == "110")
            data.STATE = "HI";

        // just fill in ve_prov info if available
        if (data.DXCC == "1" && !string.IsNullOrWhiteSpace(data.VE_PROV) && string.IsNullOrWhiteSpace(data.STATE))
            data.STATE = data.VE_PROV;

        // setup during import
        switch (SourceType)
        {
            // The QSL_RCVD value moves into LOTW_QSL_RCVD and is then cleared. LotwCnt rises for
            // every record, whatever that value is, and UpdateCounters skips its own LoTW check
            // for this source so no record is counted twice.
            case AdifSourceType.Lotw:
                data.LOTW_QSL_RCVD = data.QSL_RCVD;
                data.QSL_RCVD = string.Empty;
                LotwCnt++;
                UpdateCounters(data);
                break;
            case AdifSourceType.Qrz:
                // Records without a QRZ QSL date stay unchanged. Records with one get QSL_RCVD "Y"
                // and count in QrzCnt, and UpdateCounters skips CardCnt for this source so they
                // are not also counted as cards.
                if (string.IsNullOrWhiteSpace(data.APP_QRZLOG_QSLDATE))
                {
                    UpdateCounters(data);
                    break;
                }
                data.QSL_RCVD = "Y";
                QrzCnt++;
                UpdateCounters(data);
                break;
            case AdifSourceType.Unknown:
            case AdifSourceType.Eqsl:
            case AdifSourceType.LOGic:
                UpdateCounters(data);
                break;
            default:
                // A value outside the five enum members throws, which ends the enumeration.
                throw new InvalidEnumArgumentException();
        }

        return data;
    }

    private void GetSourceType(string line)
    {
        // The header is checked for QRZ, then LoTW, then LOGic, in any letter case, and each tag
        // must carry exactly the length shown. A later match overrides an earlier one, and with no
        // match SourceType stays Unknown.
        ProgramId = AdifLib.AdiGetField("PROGRAMID", line);
        if (line.IndexOf("<PROGRAMID:10>QRZLogbook", StringComparison.OrdinalIgnoreCase) >= 0)
            SourceType = AdifSourceType.Qrz;
        if (line.IndexOf("<PROGRAMID:4>LoTW", StringComparison.OrdinalIgnoreCase) >= 0)
            SourceType = AdifSourceType.Lotw;
        if (line.IndexOf("<PROGRAMID:5>LOGic", StringComparison.OrdinalIgnoreCase) >= 0)
            SourceType = AdifSourceType.LOGic;
    }

    private void UpdateCounters(AdifRecord record)
    {
        // Each field is compared exactly with "Y" or "SAT". Because the values come from
        // upper-cased text, a lower-case "y" or "sat" counts too.
        if (
            SourceType != AdifSourceType.Lotw &&
            !string.IsNullOrEmpty(record.LOTW_QSL_RCVD) &&
            record.LOTW_QSL_RCVD == "Y"
        )
            LotwCnt++;
        if (
            !string.IsNullOrEmpty(record.EQSL_QSL_RCVD) &&
            record.EQSL_QSL_RCVD == "Y"
        )
            EqslCnt++;
        if (
            SourceType != AdifSourceType.Qrz &&
            !string.IsNullOrEmpty(record.QSL_RCVD) &&
            record.QSL_RCVD == "Y"
        )
            CardCnt++;
        if (!string.IsNullOrEmpty(record.PROP_MODE) && record.PROP_MODE == "SAT")
            SatCnt++;
    }
}
