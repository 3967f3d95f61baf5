/*
 * Shared constants for service endpoints, limits and default UDP ports, plus small helpers used
 * across the manager. The helpers build a default dump folder under the user's local application
 * data, encode a field as a length-prefixed tag, and read or write configuration objects. A
 * configuration is read from its BSON file only. When written, it goes to BSON and also to a JSON
 * copy beside it.
 */
using System;
using System.IO;
using GALNONIX.Common.Serialization;

namespace JTAlertV2.Manager;

public static class Common
{
    /// <summary>
    /// Changing one of these values changes the default wherever it is read.
    /// </summary>
    public const string HamSpotsIP = "203.0.113.10";

    public const string UpdatesUrl = "https://updates.example/php/getUpdatesV7.php";

    public const string OnlineCallUrl = "http://data.spots.example/php/chk1.php";
    public const string OnlineCallsUrl = "http://data.spots.example/php/chkEx.php";
    public const int MaxInstances = 15;
    public const double WsjtxReplyDataAgeLimitMinutes = 30;
    public const int MaxDTSamples = 50;

    public const int DefaultBandDataPort1 = 59621;
    public const int DefaultBandDataPort2 = 59622;
    public const int DefaultBandDataPort3 = 59631;
    public const int DefaultBandDataPort4 = 59632;

    public const int DefaultTextMessagesPort1 = 59603;
    public const int DefaultTextMessagesPort2 = 59604;
    public const int DefaultTextMessagesPort3 = 59613;
    public const int DefaultTextMessagesPort4 = 59614;
    public const int DefaultHamSpotsPort1 = 59605;
    public const int DefaultHamSpotsPort2 = 59606;
    public const int DefaultHamSpotsPort3 = 59615;
    public const int DefaultHamSpotsPort4 = 59616;
    
    public const string QrzXmlHttpUrl   = "http://xmldata.qrz.com/xml/current/";
    public const string QrzXmlHttpsUrl  = "https://xmldata.qrz.com/xml/current/";
    public const string HamQthXmlUrl    = "https://www.hamqth.com/xml.php";
    
    public const string QrzLogUrl       = "http://logbook.qrz.com/api";
    public const string ClubLogUrl      = "https://clublog.org/realtime.php";
    public const string EqslLogUrl      = "http://www.eqsl.cc/qslcard/importADIF.cfm";
    public const string HamQthLogUrl    = "https://www.hamqth.com/qso_realtime.php";
    public const string HrdLogUrl       = "http://robot.hrdlog.net/NewEntry.aspx";
    public const string ClubLogApi      = "YOUR_CLUBLOG_API_KEY";

    
    
    /// <summary>
    /// Builds the path on each call and does not create the folder, so callers must create it
    /// before writing into it.
    /// </summary>
    public static DirectoryInfo DefaultDebugDir
    {
        get
        {
            string localAppPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            DirectoryInfo logsDir = new(Path.Combine(localAppPath, "VelsaVo", "Dump"));
            return logsDir;
        }
    }

    /// <summary>
    /// Produces a length-prefixed tag, e.g. field "CALL" and value "K1ABC" give
    /// "&lt;CALL:5&gt;K1ABC". The length counts .NET characters, and a null value throws.
    /// </summary>
    public static string DdeEncodeField(string field, string value)
    {
        return $"<{field}:{value.Length}>{value}";
    }

    public static T ReadConfigFile<T>(FileInfo configFile) where T:new()
    {
        return Bson.ReadFromFile<T>(configFile, false, false);
    }

    /// <summary>
    /// A null config writes nothing, so existing files are left as they were.
    /// </summary>
    public static void WriteConfigFile<T>(FileInfo configFile, T config)
    {
        if (config == null)
            return;

        Bson.WriteToFile(configFile, config);
        // The JSON copy takes the full BSON file name plus ".json", e.g. "cfg.bin" gives
        // "cfg.bin.json".
        Json.WriteToFile(new FileInfo(configFile.FullName+".json"), config);
    }
}
