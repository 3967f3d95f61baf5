/*
 * Turns pipe-delimited decode records into CallsignModel objects and gives predicates that sort a
 * model by its alert flags, badge, signal strength, distance and callsign form.
 * ConvertStringToCallsignModel splits the text and parses the timestamp. It then builds tooltip
 * data, an AlertState and the model, and picks a badge through checks where a later match
 * overwrites an earlier one. The predicates only read fields that conversion fills, so they rely
 * on its conventions: -999 for a dB value that did not parse, and 0 for a distance or DXCC that
 * did not parse.
 */
using System.Globalization;

using GALNONIX.Common.Strings;

using JTAlertV2.Manager.Windows.Callsigns;
using JTAlertV2.Manager.Windows.Callsigns.Config;
using JTAlertV2.Manager.Windows.Callsigns.Models;

namespace JTAlertV2.Manager;

public static class CallsignModelHelper
{
    /// <summary>
    /// Read from the thread culture in the static constructor; ThousandsSeparator replaces commas
    /// in the distance text during conversion.
    /// </summary>
    public static string DecimalSeparator;
    public static string ThousandsSeparator;

    /// <summary>
    /// Runs once, before the type is first used, so a later change of the thread culture does not
    /// reach these fields.
    /// </summary>
    static CallsignModelHelper()
    {
        var culture = Thread.CurrentThread.CurrentCulture;
        DecimalSeparator = culture.NumberFormat.CurrencyDecimalSeparator;
        ThousandsSeparator = culture.NumberFormat.CurrencyGroupSeparator;
    }

    /// <summary>
    /// True when at least one of the fifteen AlertState flags is set, own-call and directed-CQ
    /// included; only a model with every flag false counts as not alerted.
    /// </summary>
    public static bool IsAlertAny(CallsignModel cm)
    {
        var isAlert =
        cm.AlertState.IsContinent ||
        cm.AlertState.IsCQZone ||
        cm.AlertState.IsDxcc ||
        cm.AlertState.IsGrid ||
        cm.AlertState.IsITUZone ||
        cm.AlertState.IsMthonDxcc ||
        cm.AlertState.IsMthonZone ||
        cm.AlertState.IsPrefix ||
        cm.AlertState.IsUSState ||
        cm.AlertState.IsVEProv ||
        cm.AlertState.IsWantedCall1 ||
        cm.AlertState.IsWantedCall2 ||
        cm.AlertState.IsWantedCall3 ||
        cm.AlertState.IsDirectedCQ ||
        cm.AlertState.IsOwnCall;

        return isAlert;
    }

    public static bool IsAlertNone(CallsignModel cm) => !IsAlertAny(cm);

    public static bool IsAlertDxcc(CallsignModel cm) => cm.AlertState.IsDxcc;
    public static bool IsAlertUSState(CallsignModel cm) => cm.AlertState.IsUSState;
    public static bool IsAlertVEProv(CallsignModel cm) => cm.AlertState.IsVEProv;
    public static bool IsAlertContinent(CallsignModel cm) => cm.AlertState.IsContinent;
    public static bool IsAlertCQZone(CallsignModel cm) => cm.AlertState.IsCQZone;
    public static bool IsAlertITUZone(CallsignModel cm) => cm.AlertState.IsITUZone;
    public static bool IsAlertGrid(CallsignModel cm) => cm.AlertState.IsGrid;
    /// <summary>
    /// Needs both the grid alert flag and the tooltip grid being in the given set, matched by the
    /// set's own comparer.
    /// </summary>
    public static bool IsAlertFFMAGrid(CallsignModel cm, HashSet<string> ffmaGrids) => ffmaGrids.Contains(cm.TTipData.Grid) && cm.AlertState.IsGrid;
    public static bool IsAlertPrefix(CallsignModel cm) => cm.AlertState.IsPrefix;
    public static bool IsAlertMarathon(CallsignModel cm) => cm.AlertState.IsMthonDxcc || cm.AlertState.IsMthonZone;
    public static bool IsAlertWantedCall(CallsignModel cm) => cm.AlertState.IsWantedCall1 || cm.AlertState.IsWantedCall2 || cm.AlertState.IsWantedCall3;
    public static bool IsAlertWantedCall1(CallsignModel cm) => cm.AlertState.IsWantedCall1;
    public static bool IsAlertWantedCall2(CallsignModel cm) => cm.AlertState.IsWantedCall2;
    public static bool IsAlertWantedCall3(CallsignModel cm) => cm.AlertState.IsWantedCall3;
    public static bool IsAlertDirectedCQ(CallsignModel cm) => cm.AlertState.IsDirectedCQ;
    public static bool IsCaller(CallsignModel cm) => cm.AlertState.IsOwnCall;
    /// <summary>
    /// Both DXCC codes must be nonzero, since 0 is what a failed parse leaves, so a model with an
    /// unknown entity is neither DX nor local.
    /// </summary>
    public static bool IsDecodeDX(CallsignModel cm) => (cm.Dxcc != 0 && cm.MyDxcc != 0) && cm.Dxcc != cm.MyDxcc;
    public static bool IsDecodeLocal(CallsignModel cm) => (cm.Dxcc != 0 && cm.MyDxcc != 0) && cm.Dxcc == cm.MyDxcc;
    /// <summary>
    /// A plain CQ always matches; directed CQs and 73 badges match only when the matching flag is
    /// passed. IsCQ and IsCQDX come from badge selection, so a POTA or SOTA badge counts as
    /// directed.
    /// </summary>
    public static bool IsDecodeCQ(CallsignModel cm, bool includeDirected = false, bool includeRR73 = false) => cm.IsCQ || (includeDirected && cm.IsCQDX) || (includeRR73 && cm.BadgeType == BadgeType._73);
    /// <summary>
    /// Needs any alert flag plus either a plain or a directed CQ.
    /// </summary>
    public static bool IsDecodeCQAlerted(CallsignModel cm, bool includeDirected = false, bool includeRR73 = false) => IsAlertAny(cm) && (cm.IsCQ || cm.IsCQDX);
    public static bool IsDecodeCQDX(CallsignModel cm) => cm.IsCQDX;
    public static bool Is73(CallsignModel cm) => cm.BadgeType == BadgeType._73;
    public static bool IsPOTA(CallsignModel cm) => cm.BadgeType == BadgeType.POTA;
    public static bool IsSOTA(CallsignModel cm) => cm.BadgeType == BadgeType.SOTA;
    /// <summary>
    /// -999 marks a dB field that did not parse, so such a model is neither weak nor strong; with
    /// threshold -15, -20 and -15 are weak and -10 is strong.
    /// </summary>
    public static bool IsWeakSignal(CallsignModel cm, int threshold) => cm.DB == -999 ? false : cm.DB <= threshold;
    public static bool IsStrongSignal(CallsignModel cm, int threshold) => cm.DB == -999 ? false : cm.DB > threshold;
    public static bool IsLotw(CallsignModel cm) => cm.IsLotw;
    public static bool IsEqsl(CallsignModel cm) => cm.IsEqsl;
    /// <summary>
    /// A distance that did not parse is 0, so with threshold 0 every model counts as long distance.
    /// </summary>
    public static bool IsLongDistance(CallsignModel cm, int threshold) => cm.Distance >= threshold;
    /// <summary>
    /// Case-sensitive check on the end of the full callsign text: "K1ABC/P" matches, "K1ABC/p" does
    /// not.
    /// </summary>
    public static bool IsPortable(CallsignModel cm) => cm.CallsignText.EndsWith("/P") || cm.CallsignText.EndsWith("/R") || cm.CallsignText.EndsWith("/M");

    /// <summary>
    /// Returns null when the record has fewer than 81 fields (the highest index read is 80) or when
    /// the date and time fields do not parse; the out values then keep their empty defaults.
    /// Otherwise call, ip, port, data and dt are copied from fields 0, 16, 17, 18 and 33, and
    /// datetime holds the parsed UTC time.
    /// </summary>
    public static CallsignModel ConvertStringToCallsignModel(string text, CallsignsConfig config, out string call, out string ip, out string port, out string data, out string dt, out DateTime datetime)
    {
        call = string.Empty;
        ip = string.Empty;
        port = string.Empty;
        data = string.Empty;
        dt = string.Empty;
        // Every out parameter must be assigned before any return, the early null returns included.
        datetime = new DateTime();

        var viewCollection = text.Split("|");
        if (viewCollection.Length < 81)
            return null;

        try
        {
            // Fields 12 and 13, joined with a space, must match yyyy-MM-dd HH:mm:ss exactly;
            // AssumeUniversal reads the value as UTC, so UtcDateTime gives the same clock time
            // back.
            datetime = DateTimeOffset.ParseExact(
                $"{viewCollection[12]} {viewCollection[13]}",
                      "yyyy-MM-dd HH:mm:ss",
                      CultureInfo.InvariantCulture,
                      DateTimeStyles.AssumeUniversal)
                      .UtcDateTime;
        }
        catch (Exception)
        {
            return null;
        }

        var callsign = viewCollection[8];
        var callsignPrefix = viewCollection[9];
        var tempDB = viewCollection[32];

        // The suffix is the callsign itself unless the prefix field holds non-whitespace text, in
        // which case it becomes the fixed text "B4".
        var callsignsuffix = callsign;
        if (!string.IsNullOrWhiteSpace(callsignPrefix))
        {
            callsignsuffix = "B4";
        }

        ip = viewCollection[16];
        port = viewCollection[17];
        data = viewCollection[18];

        var uid = Guid.NewGuid();
        // Date fields that are empty or whitespace only become empty strings.
        var lotwDate = !string.IsNullOrWhiteSpace(viewCollection[35]) ? viewCollection[35] ?? string.Empty : string.Empty;
        var eqslDate = !string.IsNullOrWhiteSpace(viewCollection[76]) ? viewCollection[76] ?? string.Empty : string.Empty;
        var oqrsDate = !string.IsNullOrWhiteSpace(viewCollection[78]) ? viewCollection[78] ?? string.Empty : string.Empty;

        call = viewCollection[0];

        const int count = 99;
        // The trimmed decode is cut at its first double space, so "CQ K1ABC FN42  x" becomes "CQ
        // K1ABC FN42". That message alone then decides the plain-CQ and sign-off checks.
        var decodeTrim = viewCollection[30].Trim();
        int doubleSpacePos = decodeTrim.IndexOf("  ");
        if (doubleSpacePos > 0)
            decodeTrim = decodeTrim.Substring(0, doubleSpacePos);
        var isCQ = decodeTrim.Left(3) == "CQ ";
        var is73 = decodeTrim.Right(3) == " 73" || decodeTrim.Right(5) == " RR73" || decodeTrim.Right(5) == " TU73";

        // A bare "CQ" in field 15 is cleared, so only a real direction token such as "DX" or
        // "POTA" marks the decode as directed.
        if (viewCollection[15] == "CQ")
            viewCollection[15] = string.Empty;

        var isCQDX = false;
        if (!string.IsNullOrWhiteSpace(viewCollection[15]))
            isCQDX = true;

        // A failed parse leaves 0 for the distance and both DXCC codes.
        int.TryParse(viewCollection[53], out int distance);
        int.TryParse(viewCollection[54], out int dxcc);
        int.TryParse(viewCollection[55], out int myDXCC);

        if (!int.TryParse(viewCollection[32], out int db))
            db = -999; // Magic number for empty value

        // Commas become the culture's group separator; "1,234" becomes "1.234" under a culture
        // that groups with periods.
        var distanceText = viewCollection[28]
                                            .Replace(",", ThousandsSeparator);

        // Field 75 is parsed with the invariant culture and printed with the current culture's
        // grouping and at most two decimals, so 14074.5 shows as "14,074.5" under en-US.
        var freqText = $"{Convert.ToDouble(viewCollection[75], System.Globalization.CultureInfo.InvariantCulture):#,##0.##}";

        var cttip = new CallsignTTipData()
        {
            Callsign = call,
            Title = viewCollection[19],
            Country = viewCollection[20],
            Dxcc = dxcc.ToString(),
            Cont = viewCollection[21] == "0" ? string.Empty : viewCollection[21],
            State = viewCollection[22],
            Prov = viewCollection[23],
            CQZ = viewCollection[24],
            ITUZ = viewCollection[25],
            Grid = viewCollection[26],
            Prefix = viewCollection[27],
            Distance = distanceText,
            Bearing = viewCollection[29],
            Decode = decodeTrim,
            DF = viewCollection[31],
            DB = viewCollection[32],
            DT = viewCollection[33],
            Mode = viewCollection[34],
            LotwDate = lotwDate,
            EqslDate = eqslDate,
            OqrsDate = oqrsDate,
            B4Date = viewCollection[36],
            LastQso = viewCollection[37],
            Band = viewCollection[74],
            Freq = freqText,
            IsAlertDxcc = viewCollection[38] == "True",
            IsAlertState = viewCollection[39] == "True",
            IsAlertProv = viewCollection[40] == "True",
            IsAlertCont = viewCollection[41] == "True",
            IsAlertCQZ = viewCollection[42] == "True",
            IsAlertITUZ = viewCollection[43] == "True",
            IsAlertGrid = viewCollection[44] == "True",
            IsAlertPrefix = viewCollection[45] == "True",
            IsAlertMarathonCountry = viewCollection[46] == "True",
            IsAlertMarathonZone = viewCollection[47] == "True",
            IsWantedCall1 = viewCollection[48] == "True",
            IsWantedCall2 = viewCollection[49] == "True",
            IsWantedCall3 = viewCollection[50] == "True",
            MarathonCountry = viewCollection[51],
            MarathonZone = viewCollection[52],
            IsLotw = viewCollection[6] == "True",
            IsEqsl = viewCollection[7] == "True",
            IsOqrs = viewCollection[77] == "True",
            IsOnline = viewCollection[11] == "True",
            IsAtnoDxcc = viewCollection[71] == "True" && config.IsAllowTooltipAtnoLabel,
            IsAtnoState = viewCollection[72] == "True" && config.IsAllowTooltipAtnoLabel,
            IsAtnoProv = viewCollection[73] == "True" && config.IsAllowTooltipAtnoLabel,
            Count = count,
        };

        // IsOwnCall is true for any value other than exactly "False", including an empty field;
        // every other flag needs exactly "True".
        var alertState = new AlertState()
        {
            IsOwnCall = viewCollection[56] != "False",
            IsWantedCall1 = viewCollection[57] == "True",
            IsWantedCall2 = viewCollection[58] == "True",
            IsWantedCall3 = viewCollection[59] == "True",
            IsPrefix = viewCollection[60] == "True",
            IsGrid = viewCollection[61] == "True",
            IsUSState = viewCollection[62] == "True",
            IsVEProv = viewCollection[63] == "True",
            IsDxcc = viewCollection[64] == "True",
            IsCQZone = viewCollection[65] == "True",
            IsITUZone = viewCollection[66] == "True",
            IsContinent = viewCollection[67] == "True",
            IsMthonDxcc = viewCollection[68] == "True",
            IsMthonZone = viewCollection[69] == "True",
            IsDirectedCQ = viewCollection[70] == "True",
        };

        // Each call gets a fresh Guid, so converting the same text twice gives two distinct
        // models; the view count starts at 1.
        var cm = new CallsignModel
        {
            Id = uid,

            AlertState = alertState,
            TTipData = cttip,

            DB = db,
            Color1Foreground = viewCollection[1].Replace("0x", "#", StringComparison.OrdinalIgnoreCase),
            Color1Background = viewCollection[2].Replace("0x", "#", StringComparison.OrdinalIgnoreCase),
            Color2Foreground = viewCollection[79].Replace("0x", "#", StringComparison.OrdinalIgnoreCase),
            Color2Background = viewCollection[80].Replace("0x", "#", StringComparison.OrdinalIgnoreCase),
            IsBlink = viewCollection[3] == "True",

            CallsignText = call,
            CallsignPrefix = tempDB,
            CallsignSuffix = callsignsuffix,

            CountryText = viewCollection[4],
            CountryPrefix = viewCollection[5],
            CountrySuffix = callsign,

            IsOwnCallAlert = viewCollection[14] != "False",
            IsLotw = viewCollection[6] == "True",
            IsEqsl = viewCollection[7] == "True",
            IsOnline = viewCollection[11] == "True",

            StatsViewCount = 1,
            StatsDateTime = datetime,

            Distance = distance,
            Dxcc = dxcc,
            MyDxcc = myDXCC
        };

        // The checks run in order 73, plain CQ, directed CQ, POTA, SOTA, and the last match wins.
        // For "CQ POTA K1ABC FN42" with field 15 "POTA" and both options on, the badge goes CQ,
        // then DirectedCQ "POTA", then POTA "PO". A 73 decode alone leaves IsCQ and IsCQDX unset.
        cm.BadgeType = BadgeType.Default;

        // check first for special 73 decode!
        if (is73)
        {
            cm.BadgeType = BadgeType._73;
            cm.BadgeText = "73";
        }

        if (isCQ)
        {
            // plain ol' CQ found
            cm.BadgeType = BadgeType.CQ;
            cm.BadgeText = "CQ";
            cm.IsCQ = true;
            cm.IsCQDX = false;
        }

        // Cutting to four characters makes the badge text at most four long, and makes a longer
        // token that starts with POTA or SOTA pass the exact comparisons below.
        if (viewCollection[15].Length > 4)
            viewCollection[15] = viewCollection[15].Left(4);

        // check for configuration to see if we should overlay the badge
        if (isCQDX && config.IsBadgeDXEnabled)
        {
            // directed CQ found
            cm.BadgeText = viewCollection[15];
            cm.BadgeType = BadgeType.DirectedCQ;
            cm.IsCQ = false;
            cm.IsCQDX = true;
        }

        if ((viewCollection[15] == "POTA" && config.IsBadgePOTAEnabled))
        {
            cm.BadgeText = "PO";
            cm.BadgeType = BadgeType.POTA;
            cm.IsCQ = false;
            cm.IsCQDX = true;
        }

        if ((viewCollection[15] == "SOTA" && config.IsBadgeSOTAEnabled))
        {
            cm.BadgeText = "SO";
            cm.BadgeType = BadgeType.SOTA;
            cm.IsCQ = false;
            cm.IsCQDX = true;
        }


        dt = viewCollection[33];

        return cm;
    }

}
