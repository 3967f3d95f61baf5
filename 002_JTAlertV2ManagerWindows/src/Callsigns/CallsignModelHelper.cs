/*
 * Turns one pipe-delimited decode record into a CallVM and then works out how that view model is
 * shown. ConvertStringToCallsignModel checks the field count and the UTC timestamp, builds the
 * decode, status, alert and color parts from fixed field positions, then assigns badge and border
 * styling from the message text and the configuration. RefreshCallVM reads what that parse stored,
 * together with the current config, display type and view type, and recomputes fonts, texts,
 * colors, blinking, icons and visibilities, so the parse must run first. The many small extension
 * predicates only read the parsed flags and values. Shared static state is the culture separators
 * and temp file path set once at type initialization, plus one BadDecodesHelper instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using GALNONIX.Common.Strings;
using JTAlertV2.Manager.Windows.Callsigns.Config;
using JTAlertV2.Manager.Windows.Callsigns.Helpers;
using JTAlertV2.Manager.Windows.Callsigns.Models;
using JTAlertV2.Manager.Windows.Callsigns.ViewModels;

namespace JTAlertV2.Manager.Windows.Callsigns
{
   /// <summary>
   /// Helper to take a string of data and convert it into a
   /// strongly typed Callsign View Model
   /// </summary>
   public static class CallsignModelHelper
   {
      /// <summary>
      /// Read only by IsHf, which compares band text exactly and with case, so a band written as
      /// "20M", or any band not listed here, counts as not HF when choosing whether to show bearing
      /// instead of grid.
      /// </summary>
      private static readonly string[] HfBands = { "2200m", "2190m", "630m", "560m", "160m", "80m", "60m", "40m", "30m", "20m", "17m", "15m", "12m", "10m" };

      /// <summary>
      /// Temp file path set once in the static constructor; ConvertStringToCallsignModel appends
      /// every raw low-confidence record to it.
      /// </summary>
      private static readonly string DecodesFile;

      /// <summary>
      /// Taken from the currency number format of whichever thread culture is current when the type
      /// is first touched; later culture changes do not update these values.
      /// </summary>
      public static string DecimalSeparator;
      public static string ThousandsSeparator;

      /// <summary>
      /// A single helper shared by every caller of WriteBadDecodesFileEntry for the life of the
      /// process.
      /// </summary>
      private static readonly BadDecodesHelper _bdh = new BadDecodesHelper();

      static CallsignModelHelper()
      {
         // The culture is that of the thread that triggers type initialization, not necessarily
         // the UI thread.
         CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;

         DecimalSeparator = cultureInfo.NumberFormat.CurrencyDecimalSeparator;
         ThousandsSeparator = cultureInfo.NumberFormat.CurrencyGroupSeparator;

         // The file name carries the Globals.Instance value, so each distinct value gets its own
         // file in the temp folder; it is deleted here so the file starts fresh when the type
         // loads, and File.Delete raises no error when the file does not exist.
         DecodesFile = System.IO.Path.Combine(Path.GetTempPath(), $"~Decodes_All_{JTAlertV2.Core.Globals.Instance}.txt");
         File.Delete(DecodesFile);
      }

      // Filter Methods //
      #region Filter Methods

      /// <summary>
      /// Determine if this View Model should be shown
      /// Based on the current Filter options
      /// </summary>
      public static bool IsFiltered(this CallVM cm, FilterState filter)
      {
         return false;
      }

      #endregion

      // Alert Methods //
      #region Alert Methods

      public static bool IsAlertAny(this CallVM cm)
      {
         // ORs fifteen AlertState flags, the ones parsed from fields 56 to 70; the separate
         // IsAlert*, IsAtno* and IsIgnored flags do not count here.
         return (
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
            cm.AlertState.IsOwnCall
         );
      }

      public static bool IsAlertNone(this CallVM cm)
      {
         return !IsAlertAny(cm);
      }

      public static bool IsAlertDxcc(this CallVM cm)
      {
         return (cm.AlertState.IsDxcc);
      }

      public static bool IsAlertUSState(this CallVM cm)
      {
         return (cm.AlertState.IsUSState);
      }

      public static bool IsAlertVEProv(this CallVM cm)
      {
         return (cm.AlertState.IsVEProv);
      }

      public static bool IsAlertContinent(this CallVM cm)
      {
         return (cm.AlertState.IsContinent);
      }

      public static bool IsAlertCQZone(this CallVM cm)
      {
         return (cm.AlertState.IsCQZone);
      }

      public static bool IsAlertITUZone(this CallVM cm)
      {
         return (cm.AlertState.IsITUZone);
      }

      public static bool IsAlertGrid(this CallVM cm)
      {
         return (cm.AlertState.IsGrid);
      }

      public static bool IsAlertFFMAGrid(this CallVM cm, HashSet<string> ffmaGrids)
      {
         // Both conditions must hold, so a grid found in the supplied set still gives false unless
         // the grid alert flag from field 61 is set; membership uses the set's own comparer.
         return ffmaGrids.Contains(cm.Decode.Grid) && cm.AlertState.IsGrid;
      }

      public static bool IsAlertPrefix(this CallVM cm)
      {
         return (cm.AlertState.IsPrefix);
      }

      public static bool IsAlertMarathon(this CallVM cm)
      {
         // True when either the marathon entity flag or the marathon zone flag is set.
         return (cm.AlertState.IsMthonDxcc || cm.AlertState.IsMthonZone);
      }

      public static bool IsAlertWantedCall(this CallVM cm)
      {
         return (
            cm.AlertState.IsWantedCall1 ||
            cm.AlertState.IsWantedCall2 ||
            cm.AlertState.IsWantedCall3
         );
      }

      public static bool IsAlertWantedCall1(this CallVM cm)
      {
         return (cm.AlertState.IsWantedCall1);
      }

      public static bool IsAlertWantedCall2(this CallVM cm)
      {
         return (cm.AlertState.IsWantedCall2);
      }

      public static bool IsAlertWantedCall3(this CallVM cm)
      {
         return (cm.AlertState.IsWantedCall3);
      }

      public static bool IsAlertDirectedCQ(this CallVM cm)
      {
         return (cm.AlertState.IsDirectedCQ);
      }

      public static bool IsCaller(this CallVM cm)
      {
         return (cm.AlertState.IsOwnCall);
      }

      #endregion

      // Status Methods //
      #region Status Methods

      public static bool IsB4(this CallVM cm)
      {
         return (cm.Status.IsB4);
      }

      #endregion

      // Decode Methods //
      #region Decode Methods

      public static bool IsDecodeDX(this CallVM cm)
      {
         // InitDecodeData stores 0 when an entity number fails to parse, so an unknown value on
         // either side makes both IsDecodeDX and IsDecodeLocal false rather than guessing; with
         // 223 and 291 this returns true, with 291 and 291 false.
         if (cm.Decode.Dxcc == 0 || cm.Decode.MyDxcc == 0)
         {
            return false;
         }
         return cm.Decode.Dxcc != cm.Decode.MyDxcc;
      }

      public static bool IsDecodeLocal(this CallVM cm)
      {
         // Same zero guard as IsDecodeDX, so at most one of the two can be true, and both are
         // false when either entity is unknown.
         if (cm.Decode.Dxcc == 0 || cm.Decode.MyDxcc == 0)
         {
            return false;
         }
         return cm.Decode.Dxcc == cm.Decode.MyDxcc;
      }

      public static bool IsDecodeCQ(this CallVM cm, bool includeDirected = false, bool includeRR73 = false)
      {
         // Within this file IsCQ and IsCQDX are set only in the enabled branches of SetBadgeProps,
         // so these answers follow the badge configuration that was active when the record was
         // parsed.
         return cm.IsCQ ||
            (includeDirected && cm.IsCQDX) ||
            (includeRR73 && cm.BadgeType == BadgeType.RR73);
      }

      public static bool IsDecodeCQAlerted(this CallVM cm, bool includeDirected = false, bool includeRR73 = false)
      {
         // Needs at least one flag counted by IsAlertAny and either CQ flag; a plain CQ and a
         // directed CQ both qualify.
         return IsAlertAny(cm) && (cm.IsCQ || cm.IsCQDX);
      }

      public static bool IsDecodeCQDX(this CallVM cm)
      {
         return cm.IsCQDX;
      }

      #endregion

      // Status Methods //
      #region Status Methods

      public static bool Is73(this CallVM cm)
      {
         return cm.BadgeType == BadgeType.RR73;
      }

      public static bool IsPOTA(this CallVM cm)
      {
         return cm.BadgeType == BadgeType.POTA;
      }

      public static bool IsSOTA(this CallVM cm)
      {
         return cm.BadgeType == BadgeType.SOTA;
      }

      public static bool IsWeakSignal(this CallVM cm, int threshold)
      {
         // -999 is the value InitDecodeData stores when the SNR field fails to parse, so an
         // unknown SNR is neither weak nor strong. With threshold -15, a DB of -18 or -15 is weak
         // and -10 is strong.
         if (cm.Decode.DB == -999)
         {
            return false;
         }
         return cm.Decode.DB <= threshold;
      }
      public static bool IsStrongSignal(this CallVM cm, int threshold)
      {
         if (cm.Decode.DB == -999)
         {
            return false;
         }
         return cm.Decode.DB > threshold;
      }

      public static bool IsLotw(this CallVM cm)
      {
         return cm.Status.IsLotw;
      }

      public static bool IsEqsl(this CallVM cm)
      {
         return cm.Status.IsEqsl;
      }

      public static bool IsLongDistance(this CallVM cm, int threshold)
      {
         // A failed distance parse stores -999, so it only passes a threshold of -999 or lower;
         // with threshold 5000, exactly 5000 counts.
         return cm.Decode.Distance >= threshold;
      }

      public static bool IsPortable(this CallVM cm)
      {
         if (cm.CallsignText != null)
         {
            // Plain EndsWith checks are case-sensitive, so only the uppercase /P, /R and /M
            // endings count and a null callsign gives false.
            if (cm.CallsignText.EndsWith("/P") || cm.CallsignText.EndsWith("/R") || cm.CallsignText.EndsWith("/M"))
            {
               return true;
            }
         }
         return false;
      }

      public static bool IsLowConfidence(this CallVM cm)
      {
         return cm.Decode.LowConfidence;
      }

      /// <summary>
      /// Adds the CallVM to the bad-decodes record
      /// </summary>
      public static void WriteBadDecodesFileEntry(this CallVM cm)
      {
         // Only forwards to the shared helper; what gets recorded is decided there.
         _bdh.AddRecord(cm);
      }
      #endregion

      /// <summary>
      /// Convert a string of |-delimited data into a strongly-typed CallVM model
      /// </summary>
      public static CallVM ConvertStringToCallsignModel(string text, CallsignsConfig config, out DateTime datetime)
      {
         // The out value must be assigned on every path, including the early null returns below.
         datetime = default;
         // Pipe-delimited string data
         string[] s = text.Split('|');
         // The highest field index read by the Init methods is 80, so this check keeps every field
         // access below inside the array; shorter records give null with a default datetime.
         if (s.Length < 85)
         {
            return null;
         }

         // A fresh id for each conversion, separate from Decode.Id, which comes from field 80.
         Guid id = Guid.NewGuid();

         // convert UTC date string and time string into a DateTime
         try
         {
            // Fields 7 and 8 are joined with a space and must match yyyy-MM-dd HH:mm:ss exactly;
            // AssumeUniversal reads them as UTC, so UtcDateTime keeps the same clock time, and any
            // mismatch throws and makes the method return null.
            DateTimeOffset dto = DateTimeOffset.ParseExact($"{s[7]} {s[8]}", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
            datetime = dto.UtcDateTime;
         }
         catch (Exception)
         {
            // Date and time are invalid
            return null;
         }

         // InitCallsignStatus receives the parsed datetime, so the timestamp must be parsed before
         // these builders run.
         DecodeData decodeData = InitDecodeData(s);
         CallsignStatus callsignStatus = InitCallsignStatus(s, datetime);
         AlertState alertState = InitAlertState(s);
         ColorStatus colorStatus = InitColorStatus(s);

         // The "0#" sections pad to two digits and the third section covers zero: 5 gives "+05",
         // -7 gives "-07", 0 gives "00", and the -999 fallback gives "-999"; RefreshCallVM later
         // replaces this with an unpadded form.
         string prefix = decodeData.DB.ToString("+0#;-0#;00");
         string suffix = string.Empty;

         // Only a starting value; RefreshCallVM resets Status.Text from the grid or the bearing.
         callsignStatus.Text = decodeData.Grid;

         CallVM cm = new CallVM
         {
            Id = id,
            Decode = decodeData,
            AlertState = alertState,
            Status = callsignStatus,
            Color = colorStatus,
            CallsignText = decodeData.Callsign,
            CallsignPrefix = prefix,
            CallsignSuffix = suffix,
            CountryText = decodeData.CountryShort,
            CountryPrefix = string.Empty,
            CountrySuffix = string.Empty
         };

         // Runs after the object is built because it reads AlertState.IsDirectedCQ and writes into
         // the Color instance already attached to cm.
         SetBadgeProps(cm, s, decodeData.Message, config);
         if (cm.Decode.LowConfidence)
         {
            // The raw record, not the parsed model, is written; File.AppendAllText creates the
            // file if the constructor's delete removed it.
            File.AppendAllText(DecodesFile, text + Environment.NewLine);
         }
         return cm;
      }
      #region Private Methods

      /// <summary>
      /// Set badge based a priority
      /// </summary>
      /// <param name="cm"></param>
      /// <param name="s"></param>
      /// <param name="message"></param>
      /// <param name="config"></param>
      private static void SetBadgeProps(CallVM cm, string[] s, string message, CallsignsConfig config)
      {
         // isCQ and is73 come only from the message text, while the DX, POTA and SOTA choices come
         // from field 15.
         bool isCQ = message.Left(3) == "CQ ";
         bool is73 = message.Right(3) == " 73" || message.Right(5) == " RR73" || message.Right(5) == " TU73";
         string special = s[15];
         // Longer values are cut to four characters with Left, so a longer value that begins with
         // POTA or SOTA still matches below, and a bare "CQ" counts as no special at all.
         if (special.Length > 4)
         {
            special = special.Left(4);
         }
         if (special == "CQ")
         {
            special = string.Empty;
         }
         // Any non-blank special sets isDX, so a POTA or SOTA value also passes the DX tests and
         // the later branch decides the outcome.
         bool isDX = !string.IsNullOrWhiteSpace(special);
         bool isPOTA = special == "POTA";
         bool isSOTA = special == "SOTA";
         // Branches run in a fixed order and each later match overwrites the earlier one, giving
         // the priority 73, CQ, DX1 or DX2, POTA, SOTA. Example: message beginning "CQ ", special
         // "POTA", DX1 and POTA enabled and the directed flag set; the CQ branch runs, then DX1
         // sets text "POTA", then the POTA branch leaves text "PO", type POTA, IsCQDX true.
         cm.BadgeType = BadgeType.None;
         if (config.Badge.IsEnabled)
         {
            if (is73 && config.Badge.Is73Enabled)
            {
               cm.BadgeType = BadgeType.RR73;
               cm.BadgeText = "73";
               cm.Color.BadgeBackground = config.Color.Badge73Background;
               cm.Color.BadgeForeground = config.Color.Badge73Foreground;
            }
            if (isCQ && config.Badge.IsCQEnabled)
            {
               cm.BadgeType = BadgeType.CQ;
               cm.BadgeText = "CQ";
               cm.IsCQ = true;
               cm.IsCQDX = false;
               cm.Color.BadgeBackground = config.Color.BadgeCQBackground;
               cm.Color.BadgeForeground = config.Color.BadgeCQForeground;

            }
            // DX1 and DX2 are chosen by the directed-CQ alert flag from field 70, so at most one
            // of the two runs for a record.
            if (isDX && config.Badge.IsDX1Enabled && cm.AlertState.IsDirectedCQ)
            {
               cm.BadgeText = special;
               cm.BadgeType = BadgeType.DX;
               cm.IsCQ = false;
               cm.IsCQDX = true;
               cm.Color.BadgeBackground = config.Color.BadgeDX1Background;
               cm.Color.BadgeForeground = config.Color.BadgeDX1Foreground;
            }
            if (isDX && config.Badge.IsDX2Enabled && !cm.AlertState.IsDirectedCQ)
            {
               cm.BadgeText = special;
               cm.BadgeType = BadgeType.DX;
               cm.IsCQ = false;
               cm.IsCQDX = true;
               cm.Color.BadgeBackground = config.Color.BadgeDX2Background;
               cm.Color.BadgeForeground = config.Color.BadgeDX2Foreground;
            }
            if (isPOTA && config.Badge.IsPOTAEnabled)
            {
               cm.BadgeText = "PO";
               cm.BadgeType = BadgeType.POTA;
               cm.IsCQ = false;
               cm.IsCQDX = true;
               cm.Color.BadgeBackground = config.Color.BadgePOTABackground;
               cm.Color.BadgeForeground = config.Color.BadgePOTAForeground;
            }
            if (isSOTA && config.Badge.IsSOTAEnabled)
            {
               cm.BadgeText = "SO";
               cm.BadgeType = BadgeType.SOTA;
               cm.IsCQ = false;
               cm.IsCQDX = true;
               cm.Color.BadgeBackground = config.Color.BadgeSOTABackground;
               cm.Color.BadgeForeground = config.Color.BadgeSOTAForeground;
            }
         }
         // Color overwrite
         cm.Color.Border = System.Windows.Media.Colors.Silver.ToString();
         // Border colors follow the same order and reuse the badge background colors, but they
         // depend only on the Border settings, so a border can be colored while badges are off;
         // with nothing matching, the Silver default set just above stays.
         if (config.Border.IsEnabled)
         {
            if (is73 && config.Border.Is73Enabled)
            {
               cm.Color.Border = config.Color.Badge73Background;
            }
            if (isCQ && config.Border.IsCQEnabled)
            {
               cm.Color.Border = config.Color.BadgeCQBackground;
            }
            if (isDX && config.Border.IsDX1Enabled && cm.AlertState.IsDirectedCQ)
            {
               cm.Color.Border = config.Color.BadgeDX1Background;

            }
            if (isDX && config.Border.IsDX2Enabled && !cm.AlertState.IsDirectedCQ)
            {
               cm.Color.Border = config.Color.BadgeDX2Background;

            }
            if (isPOTA && config.Border.IsPOTAEnabled)
            {
               cm.Color.Border = config.Color.BadgePOTABackground;
            }
            if (isSOTA && config.Border.IsSOTAEnabled)
            {
               cm.Color.Border = config.Color.BadgeSOTABackground;
            }
         }
      }

      /// <summary>
      /// Maps fixed field positions to decode values. Entity numbers fall back to 0 and the other
      /// numbers to -999, which the predicates above treat as unknown.
      /// </summary>
      private static DecodeData InitDecodeData(string[] s)
      {
         string callsign = s[0].Trim();
         bool lowConfidence = s[9] == "1";
         string message = s[30].Trim();
         // The message is already trimmed, so a double space can never be at index 0; "CQ XX1XX
         // AA00  extra" is cut to "CQ XX1XX AA00", and a message with no double space is kept
         // whole.
         int posDbl = message.IndexOf("  ", StringComparison.InvariantCultureIgnoreCase);
         message = posDbl > 0 ? message.Substring(0, posDbl) : message;
         string country = s[20];
         string countryShort = s[19];
         string state = s[22];
         string prov = s[23];
         string grid = s[26];
         // Parsed with invariant rules but formatted with the current culture, so 14074000 shows
         // as "14,074,000" under en-US; a non-numeric or empty field 75 throws here, and that
         // exception is not caught inside ConvertStringToCallsignModel.
         string freq = $"{Convert.ToDouble(s[75], CultureInfo.InvariantCulture):#,##0.##}";
         // A field value of "0" is stored as an empty continent.
         string cont = s[21] == "0" ? string.Empty : s[21];// Continent abbreviation, "EU" and such
         string prefix = s[27];
         string band = s[74];
         string mode = s[34];
         // The TryParse result is ignored, so a bad field 80 leaves Guid.Empty.
         Guid.TryParse(s[80], out Guid id);
         // Int32.TryParse without arguments uses the current culture; only DT below is parsed with
         // invariant rules and allows thousands separators.
         if (!Int32.TryParse(s[54], out int dxcc))
         {
            dxcc = 0;
         }
         if (!Int32.TryParse(s[55], out int mydxcc))
         {
            mydxcc = 0;
         }
         if (!Int32.TryParse(s[31], out int df))
         {
            df = -999;
         }
         if (!Int32.TryParse(s[32], out int db))
         {
            db = -999;
         }
         if (!Double.TryParse(s[33], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double dt))
         {
            dt = -999;
         }
         if (!Int32.TryParse(s[28], out int distance))
         {
            distance = -999;
         }
         if (!Int32.TryParse(s[24], out int cqz))
         {
            cqz = -999;
         }
         if (!Int32.TryParse(s[25], out int ituz))
         {
            ituz = -999;
         }
         if (!Int32.TryParse(s[29], out int bearing))
         {
            bearing = -999;
         }
         if (!Int32.TryParse(s[52], out int mthonzone))
         {
            mthonzone = -999;
         }

         string mthonCountry = s[51];

         DecodeData dd = new DecodeData
         {
            Callsign = callsign,
            LowConfidence = lowConfidence,
            Message = message,
            Id = id,
            Dxcc = dxcc,
            MyDxcc = mydxcc,
            Country = country,
            CountryShort = countryShort,
            Grid = grid,
            State = state,
            Prov = prov,
            Cont = cont,
            CQZ = cqz,
            ITUZ = ituz,
            Prefix = prefix,
            MthonCountry = mthonCountry,
            MthonZone = mthonzone,
            DF = df,
            DB = db,
            DT = dt,
            Band = band,
            Mode = mode,
            Freq = freq,
            Distance = distance,
            Bearing = bearing
         };
         return dd;
      }

      /// <summary>
      /// Fields 1 to 6 hold the alert and low-confidence colors, each passed through
      /// ReplaceCaseInsensitive to turn a "0x" prefix into "#".
      /// </summary>
      private static ColorStatus InitColorStatus(string[] s)
      {
         ColorStatus cs = new ColorStatus
         {
            Alert1Foreground = s[1].ReplaceCaseInsensitive("0x", "#"),
            Alert1Background = s[2].ReplaceCaseInsensitive("0x", "#"),
            Alert2Foreground = s[3].ReplaceCaseInsensitive("0x", "#"),
            Alert2Background = s[4].ReplaceCaseInsensitive("0x", "#"),
            LowConfidenceForeground = s[5].ReplaceCaseInsensitive("0x", "#"),
            LowConfidenceBackground = s[6].ReplaceCaseInsensitive("0x", "#")
         };

         // Alert3 starts as a copy of Alert1; RefreshCallVM reassigns all Alert3 values later.
         cs.Alert3Foreground = cs.Alert1Foreground;
         cs.Alert3Background = cs.Alert1Background;
         return cs;
      }

      /// <summary>
      /// IsB4 comes from field 36 holding any text, not from a flag, so it can be true while B4Date
      /// stays MinValue when that text fails to parse; this is why RefreshCallVM checks B4Date
      /// before using it.
      /// </summary>
      private static CallsignStatus InitCallsignStatus(string[] s, DateTime datetime)
      {
         bool isLotw = s[10] == "1";
         bool isEqsl = s[11] == "1";
         bool isOqrs = s[12] == "1";
         bool isOnline = s[13] == "1";
         string b4DateText = string.IsNullOrWhiteSpace(s[36]) ? string.Empty : s[36];
         string lolwDateText = string.IsNullOrWhiteSpace(s[76]) ? string.Empty : s[76];
         string eqslText = string.IsNullOrWhiteSpace(s[77]) ? string.Empty : s[77];
         string oqrsDateText = string.IsNullOrWhiteSpace(s[78]) ? string.Empty : s[78];
         bool isB4 = !string.IsNullOrWhiteSpace(b4DateText);
         DateTime b4Date = ParseDateString(b4DateText);
         DateTime lolwDate = ParseDateString(lolwDateText);
         DateTime eqslDate = ParseDateString(eqslText);
         DateTime oqrsDate = ParseDateString(oqrsDateText);

         CallsignStatus cs = new CallsignStatus
         {
            DecodeCount = 1,
            CalledCount = 0,
            DateTime = datetime,
            Age = "0s",
            IsB4 = isB4,
            IsLotw = isLotw,
            IsEqsl = isEqsl,
            IsOqrs = isOqrs,
            IsOnline = isOnline,
            LotwDateText = lolwDateText,
            EqslDateText = eqslText,
            OqrsDateText = oqrsDateText,
            B4DateText = b4DateText,
            B4Date = b4Date,
            LotwDate = lolwDate,
            EqslDate = eqslDate,
            OqrsDate = oqrsDate
         };
         return cs;
      }

      /// <summary>
      /// Blank or unparsable input gives DateTime.MinValue, the value RefreshCallVM treats as no
      /// date.
      /// </summary>
      private static DateTime ParseDateString(string s)
      {
         if (string.IsNullOrWhiteSpace(s))
         {
            return DateTime.MinValue;
         }
         try
         {
            // Eleven characters fits the four-digit year, three-letter invariant month
            // abbreviation and two-digit day form that RefreshCallVM also writes; any other length
            // is tried as the numeric yyyy-MM-dd form, and a wrong length for either pattern
            // throws and falls to the catch.
            return s.Length == 11
               ? DateTimeOffset.ParseExact(s, "yyyy-MMM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).UtcDateTime
               : DateTimeOffset.ParseExact(s, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).UtcDateTime;
         }
         catch (Exception)
         {
            return DateTime.MinValue;
         }
      }

      private static AlertState InitAlertState(string[] s)
      {
         // Fields 57 to 70 become the Is* flags that IsAlertAny and the single-flag predicates
         // read; fields 38 to 50 fill the separate IsAlert* set, 71 to 73 the ATNO flags used for
         // blinking, and 79 the ignored flag.
         bool isWantedCall1 = s[57] == "1";
         bool isWantedCall2 = s[58] == "1";
         bool isWantedCall3 = s[59] == "1";
         bool isPrefix = s[60] == "1";
         bool isGrid = s[61] == "1";
         bool isUSState = s[62] == "1";
         bool isVEProv = s[63] == "1";
         bool isDxcc = s[64] == "1";
         bool isCQZone = s[65] == "1";
         bool isITUZone = s[66] == "1";
         bool isContinent = s[67] == "1";
         bool isMthonDxcc = s[68] == "1";
         bool isMthonZone = s[69] == "1";
         bool isDirectedCQ = s[70] == "1";
         bool isAlertDxcc = s[38] == "1";
         bool isAlertState = s[39] == "1";
         bool isAlertProv = s[40] == "1";
         bool isAlertCont = s[41] == "1";
         bool isAlertCQZ = s[42] == "1";
         bool isAlertITUZ = s[43] == "1";
         bool isAlertGrid = s[44] == "1";
         bool isAlertPrefix = s[45] == "1";
         bool isAlertMarathonCountry = s[46] == "1";
         bool isAlertMarathonZone = s[47] == "1";
         bool isAlertWantedCall1 = s[48] == "1";
         bool isAlertWantedCall2 = s[49] == "1";
         bool isAlertWantedCall3 = s[50] == "1";
         bool isAtnoDxcc = s[71] == "1";
         bool isAtnoState = s[72] == "1";
         bool isAtnoProv = s[73] == "1";
         // Unlike the other flags, this tests against the exact text "False", so "0", an empty
         // field or "false" all count as the own call.
         bool isOwnCall = s[56] != "False";

         bool isIgnored = s[79] == "1";

         AlertState ds = new AlertState
         {
            IsOwnCall = isOwnCall,
            IsWantedCall1 = isWantedCall1,
            IsWantedCall2 = isWantedCall2,
            IsWantedCall3 = isWantedCall3,
            IsPrefix = isPrefix,
            IsGrid = isGrid,
            IsUSState = isUSState,
            IsVEProv = isVEProv,
            IsDxcc = isDxcc,
            IsCQZone = isCQZone,
            IsITUZone = isITUZone,
            IsContinent = isContinent,
            IsMthonDxcc = isMthonDxcc,
            IsMthonZone = isMthonZone,
            IsDirectedCQ = isDirectedCQ,
            IsAlertDxcc = isAlertDxcc,
            IsAlertState = isAlertState,
            IsAlertProv = isAlertProv,
            IsAlertCont = isAlertCont,
            IsAlertCQZ = isAlertCQZ,
            IsAlertITUZ = isAlertITUZ,
            IsAlertGrid = isAlertGrid,
            IsAlertPrefix = isAlertPrefix,
            IsAlertMarathonCountry = isAlertMarathonCountry,
            IsAlertMarathonZone = isAlertMarathonZone,
            IsAlertWantedCall1 = isAlertWantedCall1,
            IsAlertWantedCall2 = isAlertWantedCall2,
            IsAlertWantedCall3 = isAlertWantedCall3,
            IsAtnoDxcc = isAtnoDxcc,
            IsAtnoState = isAtnoState,
            IsAtnoProv = isAtnoProv,
            IsIgnored = isIgnored
         };
         return ds;
      }

      #endregion

      /// <summary>
      /// Each display property is reset before it is conditionally set, so calling this again after
      /// a config change gives the same result as a first call. It relies on Decode, Status, Color
      /// and AlertState filled by ConvertStringToCallsignModel.
      /// </summary>
      public static void RefreshCallVM(CallVM cm, CallsignsConfig config, CallDisplayType callDisplayType, ViewType viewType)
      {
         cm.ContentWidth = config.Display.ContentWidth;
         // Two is taken off the configured gap, so a gap of 6 gives 4.
         cm.ContentGap = config.Display.ContentGap - 2;

         cm.CallsignFontWeight = config.Font.CallsignWeight;
         cm.CountryFontWeight = config.Font.CountryWeight;
         cm.StatusFontWeight = config.Font.StatusWeight;

         SetFontSizes(cm, config.Display.ContentSize);
         // The bearing replaces the grid only when a bearing parsed (the -999 fallback fails the
         // >= 0 test) and the band range fits; with range Hf, band "20m" and bearing 245 the text
         // becomes "245°", while band "6m" keeps the grid.
         string grid = cm.Decode.Grid;
         // Replace grid with bearing?
         if (config.Display.IsBearingInsteadOfGrid && cm.Decode.Bearing >= 0)
         {
            bool isHF = IsHf(cm.Decode.Band);
            if (config.Display.BearingBandRangeType == BandRangeType.All ||
                config.Display.BearingBandRangeType == BandRangeType.Hf && isHF ||
                config.Display.BearingBandRangeType == BandRangeType.Vhf && !isHF)
            {
               grid = cm.Decode.Bearing + "°";
            }
         }
         // Unpadded SNR: 5 gives "+5", -12 gives "-12", 0 gives "0", replacing the two-digit form
         // set at parse time.
         cm.CallsignPrefix = cm.Decode.DB.ToString("+#;-#;0");

         // CALLSIGN Prefix
         if (cm.Status.IsB4 && config.Display.IsB4InsteadOfSnr)
         {
            // B4 replaces SNR
            cm.CallsignPrefix = "B4";
         }
         cm.CallsignSuffix = string.Empty;

         // COUNTRY Text
         cm.CountryText = cm.Decode.CountryShort;
         // Entity codes 1 and 291 add the bracketed province or state when present, 6 and 110 add
         // fixed tags, and all others show the short name; for 291 with an empty state the text is
         // the short name plus a trailing space.
         if (callDisplayType == CallDisplayType.CallsignCountryStatus || callDisplayType == CallDisplayType.CallsignCountry)
         {
            string prov = string.IsNullOrEmpty(cm.Decode.Prov) ? string.Empty : "[" + cm.Decode.Prov + "]";
            string state = string.IsNullOrEmpty(cm.Decode.State) ? string.Empty : "[" + cm.Decode.State + "]";
            cm.CountryText = cm.Decode.Dxcc switch
            {
               1 => cm.Decode.CountryShort + " " + prov,
               6 => cm.Decode.CountryShort + " [AK]",
               110 => cm.Decode.CountryShort + " [HI]",
               291 => cm.Decode.CountryShort + " " + state,
               _ => cm.Decode.CountryShort
            };
         }

         cm.CountrySuffix = string.Empty;
         // The grid or bearing moves into the country suffix only in CallsignCountry mode and only
         // for stations not worked before.
         if (callDisplayType == CallDisplayType.CallsignCountry && !cm.Status.IsB4)
         {
            // Move grid to suffix
            cm.CountrySuffix = grid;
         }
         // Uses the same yyyy-MMM-dd invariant form that ParseDateString accepts for
         // eleven-character input.
         if (config.Display.IsB4DateInsteadOfCountry && cm.Status.IsB4 && cm.Status.B4Date != DateTime.MinValue)
         {
            cm.CountryText = cm.Status.B4Date.ToString("yyyy-MMM-dd", CultureInfo.InvariantCulture);
         }
         // COLORS
         cm.Color.Alert3Foreground = cm.Color.Alert1Foreground;
         // The order matters: Alert3 copies Alert1, single-alert mode then copies Alert1 into
         // Alert2 and Alert3, and CallsignStatus mode finally copies Alert2 into Alert3, which in
         // single-alert mode is again Alert1.
         cm.Color.Alert3Background = cm.Color.Alert1Background;
         if (!config.Display.IsDualAlerting)
         {
            // Override Alert2 with Alert1
            cm.Color.Alert2Foreground = cm.Color.Alert1Foreground;
            cm.Color.Alert2Background = cm.Color.Alert1Background;
            cm.Color.Alert3Foreground = cm.Color.Alert1Foreground;
            cm.Color.Alert3Background = cm.Color.Alert1Background;
         }
         if (callDisplayType == CallDisplayType.CallsignStatus)
         {
            // Override DX display with Status colors
            cm.Color.Alert3Foreground = cm.Color.Alert2Foreground;
            cm.Color.Alert3Background = cm.Color.Alert2Background;
         }

         // BLINKING
         cm.IsBlink = false;
         // Blinking needs both the alert flag and the matching ATNO flag for the same entity,
         // state or province; any one matching pair is enough.
         if (config.Display.IsAllowBlinking)
         {
            if (cm.AlertState.IsDxcc && cm.AlertState.IsAtnoDxcc)
            {
               cm.IsBlink = true;
            }
            if (cm.AlertState.IsUSState && cm.AlertState.IsAtnoState)
            {
               cm.IsBlink = true;
            }
            if (cm.AlertState.IsVEProv && cm.AlertState.IsAtnoProv)
            {
               cm.IsBlink = true;
            }
         }
         // ICONS
         cm.IconType = IconType.None;
         // The main icon shows only if the chosen status flag is true, otherwise IconType.None
         // stays; an IconType not listed here throws ArgumentOutOfRangeException.
         switch (config.Icon.MainIcon)
         {
            // -- Main status Icons --
            case IconType.Lotw:
               if (cm.Status.IsLotw)
               {
                  cm.IconType = IconType.Lotw;
               }
               break;

            case IconType.Eqsl:
               if (cm.Status.IsEqsl)
               {
                  cm.IconType = IconType.Eqsl;
               }
               break;

            case IconType.Oqrs:
               if (cm.Status.IsOqrs)
               {
                  cm.IconType = IconType.Oqrs;
               }
               break;

            case IconType.Online:
               if (cm.Status.IsOnline)
               {
                  cm.IconType = IconType.Online;
               }
               break;

            case IconType.B4:
               if (cm.Status.IsB4)
               {
                  cm.IconType = IconType.B4;
               }
               break;

            case IconType.None:
               break;

            default:
               throw new ArgumentOutOfRangeException();
         }

         // -- Secondary status Icons
         cm.BadgeVisibility = Visibility.Hidden;
         // A badge shows only when one was assigned and badges are on, and a low-confidence decode
         // hides it in every case.
         if (cm.BadgeType != BadgeType.None && config.Badge.IsEnabled)
         {
            cm.BadgeVisibility = Visibility.Visible;
         }
         if (cm.Decode.LowConfidence)
         {
            cm.BadgeVisibility = Visibility.Hidden;
         }

         cm.Status.LotwVisibility = Visibility.Hidden;
         if (cm.Status.IsLotw && config.Icon.IsStatusLotw)
         {
            cm.Status.LotwVisibility = Visibility.Visible;
         }

         cm.Status.EqslVisibility = Visibility.Hidden;
         if (cm.Status.IsEqsl && config.Icon.IsStatusEqsl)
         {
            cm.Status.EqslVisibility = Visibility.Visible;
         }

         cm.Status.OqrsVisibility = Visibility.Hidden;
         if (cm.Status.IsOqrs && config.Icon.IsStatusOqrs)
         {
            cm.Status.OqrsVisibility = Visibility.Visible;
         }

         cm.Status.OnlineVisibility = Visibility.Hidden;
         if (cm.Status.IsOnline && config.Icon.IsStatusOnline)
         {
            cm.Status.OnlineVisibility = Visibility.Visible;
         }

         cm.Status.B4Visibility = Visibility.Hidden;
         if (cm.Status.IsB4 && config.Icon.IsStatusB4)
         {
            cm.Status.B4Visibility = Visibility.Visible;
         }

         cm.Status.CalledCountVisibility = Visibility.Hidden;
         // CalledCount starts at 0, so this icon stays hidden until some other code raises the
         // count; DecodeCount starts at 1 and so passes its test at once.
         if (cm.Status.CalledCount > 0 && config.Icon.IsCalledCount)
         {
            cm.Status.CalledCountVisibility = Visibility.Visible;
         }

         cm.Status.DecodeCountVisibility = Visibility.Hidden;
         if (cm.Status.DecodeCount > 0 && config.Icon.IsDecodeCount)
         {
            cm.Status.DecodeCountVisibility = Visibility.Visible;
         }

         // Calculate our status last, so we can override it, if needed

         //  grid can be overridden w/age, b4date,
         cm.Status.Text = grid;
         // Later rules overwrite earlier ones: grid or bearing, then age for persisted entries,
         // then distance in the Distance_Decodes view, then B4 age in the Decodes_B4 view.
         // Distance needs a positive value, so the -999 fallback keeps the earlier text; 1609 km
         // shows as "1,000 mi" when miles are chosen.
         if (config.Display.IsAgeInsteadOfGrid && cm.IsPersisted)
         {
            cm.Status.Text = cm.Status.Age;
         }
         if (viewType == ViewType.Distance_Decodes && config.Display.IsDistanceInsteadOfGrid && cm.Decode.Distance > 0)
         {
            // distance can be overridden w/B4date
            cm.Status.Text = config.Display.IsDistanceMiles
               ? KmToMiles(cm.Decode.Distance).ToString("N0") + " mi"
               : cm.Decode.Distance.ToString("N0") + " km";
         }
         if (viewType == ViewType.Decodes_B4 &&
             config.Display.IsB4DateInsteadOfGrid &&
             cm.Status.IsB4 &&
             cm.Status.B4Date != DateTime.MinValue)
         {
            cm.Status.Text = DateAge(cm.Status.B4Date);
         }
      }

      /// <summary>
      /// Use factor multiplier to convert km to miles
      /// </summary>
      public static int KmToMiles(int km)
      {
         // Math.Round with digits uses banker's rounding, so an exact half goes to the even
         // integer; 100 km gives 62.137, shown as 62.
         return (int)Math.Round(km * 0.62137119, 0);
      }

      /// <summary>
      /// Default and Normal share one set of sizes, and each step up or down moves every size by
      /// one; an unlisted SizeType throws ArgumentOutOfRangeException.
      /// </summary>
      public static void SetFontSizes(ISizeable cm, SizeType sizeType)
      {
         switch (sizeType)
         {
            case SizeType.Default:
            case SizeType.Normal:
               cm.CallsignFontSize = 12;
               cm.SubCallsignFontSize = 10;
               cm.BadgeFontSize = 8;
               cm.CountryFontSize = 10;
               cm.StatusFontSize = 10;
               cm.IconSize = 7;
               cm.StatusIconSize = 6;
               break;

            case SizeType.Smallest:
               cm.CallsignFontSize = 10;
               cm.SubCallsignFontSize = 8;
               cm.BadgeFontSize = 6;
               cm.CountryFontSize = 8;
               cm.StatusFontSize = 8;
               cm.IconSize = 5;
               cm.StatusIconSize = 4;
               break;

            case SizeType.Small:
               cm.CallsignFontSize = 11;
               cm.SubCallsignFontSize = 9;
               cm.BadgeFontSize = 7;
               cm.CountryFontSize = 9;
               cm.StatusFontSize = 9;
               cm.IconSize = 6;
               cm.StatusIconSize = 5;
               break;

            case SizeType.Large:
               cm.CallsignFontSize = 13;
               cm.SubCallsignFontSize = 11;
               cm.BadgeFontSize = 9;
               cm.CountryFontSize = 11;
               cm.StatusFontSize = 11;
               cm.IconSize = 8;
               cm.StatusIconSize = 7;
               break;

            case SizeType.Largest:
               cm.CallsignFontSize = 14;
               cm.SubCallsignFontSize = 12;
               cm.BadgeFontSize = 10;
               cm.CountryFontSize = 12;
               cm.StatusFontSize = 12;
               cm.IconSize = 9;
               cm.StatusIconSize = 8;
               break;

            default:
               throw new ArgumentOutOfRangeException();
         }
      }

      public static void SetFontSizes(ISizeable cm, int size)
      {
         // Sizes scale linearly from the given offset: 0 gives 13, 10, 8, 10, 10, 7 and 6, and 2
         // gives 15, 12, 10, 12, 12, 9 and 8.
         cm.CallsignFontSize = 13 + size;
         cm.SubCallsignFontSize = 10 + size;
         cm.BadgeFontSize = 8 + size;
         cm.CountryFontSize = 10 + size;
         cm.StatusFontSize = 10 + size;
         cm.IconSize = 7 + size;
         cm.StatusIconSize = 6 + size;
      }

      private static bool IsHf(string band)
      {
         // LINQ Contains uses default string equality, so matching is exact and case-sensitive,
         // and a null band gives false.
         return HfBands.Contains(band);
      }

      /// <summary>
      /// Used to format the B4Date as an age in days
      /// </summary>
      public static string DateAge(DateTime dt)
      {
         // TimeSpan.Days keeps only whole days, so 400.7 days shows as "400 days"; B4Date is
         // already UTC, matching UtcNow, and a date in the future gives a negative count.
         DateTime now = DateTime.UtcNow;
         TimeSpan ts = now - dt;
         return $"{ts.Days:N0} days";
      }
   }
}
