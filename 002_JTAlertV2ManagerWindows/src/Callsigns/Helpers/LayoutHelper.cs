/*
 * Helpers for callsign-window layouts. They turn a layout file path into a display name, copy the
 * layout-related settings out of a CallsignsConfig, and save or load a LayoutConfig through the
 * core configuration reader and writer. They also choose which style applies to a band, checking
 * band flags on CallsBandsState by reflection.
 */
#region Headers.

using System.Reflection;
using GALNONIX.Common.Mixed.Strings;
using JTAlertV2.Manager.Windows.Callsigns.Config;

#endregion Headers.

namespace JTAlertV2.Manager.Windows.Callsigns.Helpers
{
    public static class LayoutHelper
    {
        #region Public Fields.

        public static string LayoutDir;

        #endregion Public Fields.

        #region Public methods.

        /// <summary>
        /// Null or empty input gives an empty string. Otherwise every ".layout" is removed first,
        /// then the folder and last extension are stripped. For example, "Night.layout.bak" becomes
        /// "Night.bak" and then "Night".
        /// </summary>
        public static string NameOfLayoutFile ( string layoutFile )
        {
            if ( string.IsNullOrEmpty(layoutFile) )
            {
                return string.Empty;
            }

            string? text = Path
                           .GetFileNameWithoutExtension(
                                                        StringLib
                                                           .ReplaceCaseInsensitive(layoutFile,
                 ".layout", string.Empty));

            return text;
        }

        /// <summary>
        /// Copies only the window, panel and row/column size settings into a new LayoutConfig.
        /// Other callsigns settings are not part of a layout.
        /// </summary>
        public static LayoutConfig GetLayoutConfig (
            CallsignsConfig callsignsConfig )
        {
            var layoutConfig =
                new LayoutConfig
                {
                    Window            = callsignsConfig.Window,
                    Panels            = callsignsConfig.Panels,
                    ColumnLeftWidth   = callsignsConfig.ColumnLeftWidth,
                    ColumnRightWidth  = callsignsConfig.ColumnRightWidth,
                    RowTopHeight      = callsignsConfig.RowTopHeight,
                    RowBottomHeight   = callsignsConfig.RowBottomHeight
                };

            return layoutConfig;
        }

        /// <summary>
        /// A layout file is a config file (BSON with a .json copy), read back only when it exists.
        /// </summary>
        public static void WriteLayoutFile ( LayoutConfig config, FileInfo file )
        {
            JTAlertV2.Core.Configuration.WriteConfigFile(file, config);
        }

        public static LayoutConfig? ReadLayoutFile ( FileInfo file )
        {
            return file.Exists ? JTAlertV2.Core.Configuration.ReadConfigFile<LayoutConfig>(file) : null;
        }

        /// <summary>
        /// Checks Bands1, then Bands2, then Bands3 for a true flag on the property named "Band"
        /// plus the band text. For example, band "20m" looks up Band20m. The first set flag returns
        /// Style1, Style2 or Style3; if none is set, or no such property exists, Style0 is
        /// returned.
        /// </summary>
        internal static string GetLayoutName ( LayoutState layout, string band )
        {
            string bName = "Band" + band;

            PropertyInfo[] pInfo = typeof(CallsBandsState).GetProperties();

            foreach ( PropertyInfo prop in pInfo )
            {
                string name = prop.Name;

                if ( name != bName )
                {
                    continue;
                }

                // A null value counts as false, and the cast throws if the property is not a bool.
                if ( (bool)(prop.GetValue(layout.Bands1, null) ?? false) )
                {
                    return layout.Style1;
                }

                // Property names are unique, so once the name matches, the loop ends whether or
                // not the flag was set.
                break;
            }

            foreach ( PropertyInfo prop2 in pInfo )
            {
                string name2 = prop2.Name;

                if ( name2 != bName )
                {
                    continue;
                }

                if ( (bool)(prop2.GetValue(layout.Bands2, null) ?? false) )
                {
                    return layout.Style2;
                }

                break;
            }

            foreach ( PropertyInfo prop3 in pInfo )
            {
                string name3 = prop3.Name;

                if ( name3 != bName )
                {
                    continue;
                }

                if ( (bool)(prop3.GetValue(layout.Bands3, null) ?? false) )
                {
                    return layout.Style3;
                }

                break;
            }

            return layout.Style0;
        }

        #endregion Public methods.
    }
}
