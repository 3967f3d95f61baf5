/*
 * Keeps one entry per callsign for decodes from the last 48 hours. The entries are saved as JSON
 * in the temp folder and mirrored as a pipe-separated text table under local application data. The
 * constructor reloads the JSON, skips expired entries and rebuilds the table. Each AddRecord call
 * inserts or refreshes one callsign, rewrites the JSON with the unexpired entries and rewrites the
 * whole table sorted by time. Both file names include Globals.Instance, so each instance keeps its
 * own pair of files.
 */
#region Headers.

using GALNONIX.Common.Serialization;
using JTAlertV2.Core;
using JTAlertV2.Manager.Windows.Callsigns.ViewModels;

#endregion Headers.

namespace JTAlertV2.Manager.Windows.Callsigns.Helpers
{
    public class BadDecodesHelper
    {
        #region Private Fields.

        private const int MaxHours = 48;
        private const char Sep = '|';

        /// <summary>
        /// Keyed by callsign. Nothing here removes entries, so expired ones stay in memory and are
        /// only left out when the files are written.
        /// </summary>
        private readonly Dictionary<string, BadDecode> _dict = [];
        private readonly string _jsonFile;
        private readonly string _txtFile;

        #endregion Private Fields.

        #region Public constructors.

        public BadDecodesHelper ( )
        {
            _jsonFile = Path.Combine(Path.GetTempPath(),
                                     $"~BadDecodes_{Globals.Instance}.tmp");

            _txtFile =
                Path.Combine(
                             Environment.GetFolderPath(Environment
                                                          .SpecialFolder
                                                          .LocalApplicationData),
                             "VelsaVo",
                             "debug",
                             $"~BadDecodes_{Globals.Instance}.txt");

            // If the text table has been removed, the JSON history is deleted too, so entries are
            // reloaded only while the table they were written to still exists.
            if ( !File.Exists(_txtFile) )
            {
                if ( File.Exists(_jsonFile) )
                {
                    File.Delete(_jsonFile);
                }
            }

            List<BadDecode>? list = Json.ReadFromFile<List<BadDecode>>(new
                                       FileInfo(_jsonFile), true);
            // Sorting oldest first makes the rebuilt table chronological.
            List<BadDecode> list2 =
                list.OrderBy(o => o.DateTime).ToList();
            // Resets the text file to just the header before the surviving entries are appended.
            WriteFileHeader();

            foreach ( BadDecode entry in list2 )
            {
                // Expired entries go neither into the dictionary nor into the table, and the next
                // AddRecord drops them from the JSON as well.
                if ( IsExpired(entry) )
                {
                    continue;
                }

                AddDictEntry(entry);
                WriteFileEntry(entry);
            }
        }

        #endregion Public constructors.

        #region Public methods.

        /// <summary>
        /// A null callsign is ignored. Otherwise the entry is inserted or updated, and then both
        /// files are rewritten in full from the dictionary.
        /// </summary>
        public void AddRecord ( CallVM cm )
        {
            if ( cm.Decode.Callsign == null )
            {
                return;
            }

            if ( _dict.ContainsKey(cm.Decode.Callsign) )
            {
                UpdateDictEntry(cm);
            }
            else
            {
                AddDictEntry(cm);
            }

            WriteFileHeader();
            List<BadDecode> list = [];

            // Only entries within 48 hours reach disk. For example, at 12:00 UTC an entry stamped
            // 48 hours and 1 minute earlier is 48.02 hours old and is left out.
            foreach ( KeyValuePair<string, BadDecode> item in _dict )
            {
                if ( !IsExpired(item.Value) )
                {
                    list.Add(item.Value);
                }
            }

            // The JSON keeps dictionary order; only the text table is sorted by time.
            Json.WriteToFile(new FileInfo(_jsonFile), list, true);
            List<BadDecode> list2 =
                list.OrderBy(o => o.DateTime).ToList();

            foreach ( BadDecode item2 in list2 )
            {
                WriteFileEntry(item2);
            }
        }

        #endregion Public methods.

        #region Private methods.

        private void AddDictEntry ( BadDecode badDecode )
        {
            _dict.Add(badDecode.Callsign, badDecode);
        }

        /// <summary>
        /// Stores the status time converted to UTC, so the expiry check and the table's UTC columns
        /// use the same clock.
        /// </summary>
        private void AddDictEntry ( CallVM cm )
        {
            if ( cm.Decode.Callsign == null )
            {
                return;
            }

            _dict.Add(cm.Decode.Callsign,
                      new BadDecode(cm.Decode.Callsign,
                                    cm.Status.DateTime.ToUniversalTime(),
                                    cm.Status.DecodeCount,
                                    cm.Decode.DF,
                                    cm.Decode.Dxcc,
                                    cm.Decode.Grid,
                                    cm.Decode.Message));
        }

        /// <summary>
        /// The test is strictly greater than 48.0, so an entry exactly 48 hours old is still kept.
        /// </summary>
        private static bool IsExpired ( BadDecode badDecode )
        {
            double totalHours =
                (DateTime.UtcNow - badDecode.DateTime.ToUniversalTime())
                .TotalHours;

            return totalHours > 48.0;
        }

        /// <summary>
        /// Changes the stored object in place, so the key stays and only the fields change.
        /// AddRecord calls it only after confirming the key exists.
        /// </summary>
        private void UpdateDictEntry ( CallVM cm )
        {
            if ( cm.Decode.Callsign == null )
            {
                return;
            }

            _dict[cm.Decode.Callsign].DateTime =
                cm.Status.DateTime.ToUniversalTime();
            _dict[cm.Decode.Callsign].Count = cm.Status.DecodeCount;
            _dict[cm.Decode.Callsign].Df = cm.Decode.DF;
            _dict[cm.Decode.Callsign].Dxcc = cm.Decode.Dxcc;
            _dict[cm.Decode.Callsign].Grid = cm.Decode.Grid;
            _dict[cm.Decode.Callsign].Decode = cm.Decode.Message;
        }

        /// <summary>
        /// Builds one row of the table. DF and DXCC are right-aligned to 4 characters, callsign is
        /// left-aligned to 8 and count is right-aligned to 3. For example, DF -5 renders as "  -5".
        /// Longer values widen their column instead of being cut.
        /// </summary>
        private void WriteFileEntry ( BadDecode badDecode )
        {
            string value = badDecode.DateTime.ToString("yyyy-MM-dd");
            string value2 = badDecode.DateTime.ToString("HH:mm:ss");

            string text = $"{value} {'|'} {value2} {'|'} {badDecode.Df,4} {'|'} " +
                $"{badDecode.Callsign,-8} {'|'} {badDecode.Count,3} {'|'} " +
                $"{badDecode.Dxcc,4} {'|'} {badDecode.Grid,4} {'|'} " +
                $"{badDecode.Decode}";

            File.AppendAllText(_txtFile, text + Environment.NewLine);
        }

        /// <summary>
        /// Overwrites the whole file with the header, which is why every caller then appends all
        /// rows again. The label widths match WriteFileEntry, for example "Date utc   " is 11
        /// characters, the same as a 10-character date plus a space.
        /// </summary>
        private void WriteFileHeader ( )
        {
            string contents =
                $"Date utc   {'|'} " +
                $"Time utc {'|'} DF   {'|'} Callsign {'|'} Cnt {'|'} Dxcc {'|'} " +
                $"Grid {'|'} Decode" + Environment.NewLine;

            File.WriteAllText(_txtFile, contents);
        }

        #endregion Private methods.
    }
}
