/*
 * Holds the Tx and Rx text for eight mode columns of one band as observable properties, so bound
 * views update when a cell changes. Cells start as "---" and can be filled or cleared together
 * through SetAllCells. SetCounts fills one mode's pair: it takes a mode resolved by
 * StringToModeType and a "tx|rx" string, and shortens each count through FormatCount before
 * storing it.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using JTAlertV2.Manager.Windows.Activity.Models;

namespace JTAlertV2.Manager.Windows.Activity
{
    public partial class ActivityBandData : ObservableObject
    {
        public ActivityBandData()
        {
            // Shows the "---" placeholder in every cell until real counts arrive.
            SetAllCells("---");
        }

        public ActivityBandData(string tx, string rx)
        {
            SetAllCells(tx, rx);
        }

        /// <summary>
        /// Each annotated field gets a generated public property (mode1Tx becomes Mode1Tx) that
        /// raises change notifications, and the methods below write those properties rather than
        /// the fields so bindings see each update.
        /// </summary>
        [ObservableProperty]
        private string mode1Tx;
        [ObservableProperty]
        private string mode1Rx;
        [ObservableProperty]
        private string mode2Tx;
        [ObservableProperty]
        private string mode2Rx;
        [ObservableProperty]
        private string mode3Tx;
        [ObservableProperty]
        private string mode3Rx;
        [ObservableProperty]
        private string mode4Tx;
        [ObservableProperty]
        private string mode4Rx;
        [ObservableProperty]
        private string mode5Tx;
        [ObservableProperty]
        private string mode5Rx;
        [ObservableProperty]
        private string mode6Tx;
        [ObservableProperty]
        private string mode6Rx;
        [ObservableProperty]
        private string mode7Tx;
        [ObservableProperty]
        private string mode7Rx;
        [ObservableProperty]
        private string mode8Tx;
        [ObservableProperty]
        private string mode8Rx;

        public void SetAllCells(string tx, string rx)
        {
            Mode1Tx = tx;
            Mode1Rx = rx;

            Mode2Tx = tx;
            Mode2Rx = rx;

            Mode3Tx = tx;
            Mode3Rx = rx;

            Mode4Tx = tx;
            Mode4Rx = rx;

            Mode5Tx = tx;
            Mode5Rx = rx;

            Mode6Tx = tx;
            Mode6Rx = rx;

            Mode7Tx = tx;
            Mode7Rx = rx;

            Mode8Tx = tx;
            Mode8Rx = rx;
        }

        /// <summary>
        /// With no argument this blanks all sixteen cells with the empty string.
        /// </summary>
        public void SetAllCells(string value = "")
        {
            SetAllCells(value, value);
        }
      
        /// <summary>
        /// Expects data in two parts split on '|', Tx first and Rx second: "12|1500" stores Tx "12"
        /// and Rx "+1K" for the chosen mode. Any other number of parts returns without touching a
        /// cell.
        /// </summary>
        public void SetCounts(ModeType modeType, string data)
        {
            var values = data.Split('|');
            if (values.Length != 2)
                return;

            switch (modeType)
            {
                // Unknown, which StringToModeType returns for unrecognised names, leaves every
                // cell with its current text.
                case ModeType.Unknown:
                    break;
                case ModeType.JT65:
                    Mode1Tx = FormatCount(values[0]);
                    Mode1Rx = FormatCount(values[1]);
                    break;
                case ModeType.JT9:
                    Mode2Tx = FormatCount(values[0]);
                    Mode2Rx = FormatCount(values[1]);
                    break;
                case ModeType.FT4:
                    Mode3Tx = FormatCount(values[0]);
                    Mode3Rx = FormatCount(values[1]);
                    break;
                case ModeType.FT8:
                    Mode4Tx = FormatCount(values[0]);
                    Mode4Rx = FormatCount(values[1]);
                    break;
                case ModeType.FST4:
                    Mode5Tx = FormatCount(values[0]);
                    Mode5Rx = FormatCount(values[1]);
                    break;
                case ModeType.Q65:
                    Mode6Tx = FormatCount(values[0]);
                    Mode6Rx = FormatCount(values[1]);
                    break;
                case ModeType.FT2:
                    Mode7Tx = FormatCount(values[0]);
                    Mode7Rx = FormatCount(values[1]);
                    break;
                // Any ModeType value without a case above throws instead of being ignored, and no
                // case writes the Mode8 cells.
                default:
                    throw new ArgumentOutOfRangeException(nameof(modeType), modeType, null);
            }
        }

        /// <summary>
        /// Text that fails int parsing, and the exact text "0", become empty. Counts below 1000 are
        /// returned as given, and larger ones are bucketed by thousand: "2500" gives "+2K", and
        /// anything from 9000 up, such as "12000", gives "+9K".
        /// </summary>
        private static string FormatCount(string s)
        {
            var is1000 = int.TryParse(s, out int num1000);

            if (!is1000 || s == "0")
                return string.Empty;

            if (num1000 < 1000)
                return s;

            if (num1000 < 2000)
                return "+1K";

            if (num1000 < 3000)
                return "+2K";

            if (num1000 < 4000)
                return "+3K";

            if (num1000 < 5000)
                return "+4K";

            if (num1000 < 6000)
                return "+5K";

            if (num1000 < 7000)
                return "+6K";

            if (num1000 < 8000)
                return "+7K";

            if (num1000 < 9000)
                return "+8K";

            return "+9K";
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "ft8" or " FT8" maps to Unknown, which
        /// SetCounts ignores.
        /// </summary>
        public static ModeType StringToModeType(string mode)
        {
            switch (mode)
            {
                case "JT65":
                    return ModeType.JT65;
                case "JT9":
                    return ModeType.JT9;
                case "FT8":
                    return ModeType.FT8;
                case "FT4":
                    return ModeType.FT4;
                case "FST4":
                    return ModeType.FST4;
                case "Q65":
                    return ModeType.Q65;
                case "FT2":
                    return ModeType.FT2;
                default:
                    return ModeType.Unknown;
            }
        }
    }
}
