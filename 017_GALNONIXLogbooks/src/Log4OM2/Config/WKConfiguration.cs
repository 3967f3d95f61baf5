/*
 * Holds a set of settings as plain get/set properties. The empty constructor sets nothing, so
 * numbers start at zero, flags at false, and strings and WkMacros at null.
 */
using System.Collections.Generic;

namespace GALNONIX.Logbooks.Log4OM2.Config
{
    public class WKConfiguration
    {
        public WKConfiguration()
        {
        }

        public bool KeepOnTop { get; set; }
        /// <summary>
        /// Typed as object, so the entries have no fixed shape, and the list stays null until a
        /// caller assigns one.
        /// </summary>
        public List<object> WkMacros { get; set; }
        public string LastMacroFile { get; set; }
        public double WordsPerMinute { get; set; }
        public bool AutoConnect { get; set; }
        public string ComPort { get; set; }
        public int WK_ModeReg { get; set; }
        public int WK_Speed { get; set; }
        public int WK_Sidetone { get; set; }
        public int WK_Weight { get; set; }
        public int WK_LeadIn { get; set; }
        public int WK_Tail { get; set; }
        public int WK_WpmMin { get; set; }
        public int WK_WpmMax { get; set; }
        public int WK_X2mode { get; set; }
        public int WK_Kcomp { get; set; }
        public int WK_Farns { get; set; }
        public int WK_SampAdj { get; set; }
        public int WK_DitDahRatio { get; set; }
        public int WK_PinCfg { get; set; }
        public int WK_X1mode { get; set; }
    }
}
