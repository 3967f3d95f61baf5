using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GALNONIX.Common.Ham
{
    public static class Band
    {
        /// <summary>
        /// Lower and upper edge in MHz of each ADIF band name.
        /// </summary>
        static readonly Dictionary<string, (double, double)> bandLimitsMhz = new Dictionary<string, (double, double)>
        {
            {"2190m", (0.1357, 0.1378)}, {"630m", (0.472, 0.479)}, {"160m", (1.8, 2.0)}, {"80m", (3.5, 4.0)},
            {"60m", (5.06, 5.45)}, {"40m", (7.0, 7.3)}, {"30m", (10.1, 10.15)}, {"20m", (14.0, 14.35)},
            {"17m", (18.068, 18.168)}, {"15m", (21.0, 21.45)}, {"12m", (24.89, 24.99)}, {"10m", (28.0, 29.7)},
            {"6m", (50.0, 54.0)}, {"4m", (70.0, 71.0)}, {"2m", (144.0, 148.0)}, {"1.25m", (222.0, 225.0)},
            {"70cm", (420.0, 450.0)}, {"33cm", (902.0, 928.0)}, {"23cm", (1240.0, 1300.0)}, {"13cm", (2300.0, 2450.0)}
        };

        /// <summary>
        /// The band name of a frequency in Hz, e.g. 14 074 000 gives "20m"; a frequency outside
        /// every band gives an empty string.
        /// </summary>
        public static string BandString(ulong hz)
        {
            var mhz = hz / 1000000d;
            foreach (var band in bandLimitsMhz)
            {
                if (mhz >= band.Value.Item1 && mhz <= band.Value.Item2)
                    return band.Key;
            }
            return string.Empty;
        }

        /// <summary>
        /// As BandString(ulong); a negative frequency lies in no band.
        /// </summary>
        public static string BandString(long hz) => hz < 0 ? string.Empty : BandString((ulong)hz);

        /// <summary>
        /// The band name without its unit, e.g. "20m" becomes "20" and "70cm" becomes "70".
        /// </summary>
        public static string BandNoSuffix(string band)
        {
            return band == null ? string.Empty : Regex.Replace(band.Trim(), "[A-Za-z]+$", string.Empty);
        }

        /// <summary>
        /// Band edges in MHz, (0, 0) when the band name is unknown. The name is not case sensitive.
        /// </summary>
        public static (double lowMhz, double highMhz) BandLimitsMhz(string band)
        {
            return band != null && bandLimitsMhz.TryGetValue(band.Trim().ToLowerInvariant(), out var limits) ? limits : (0d, 0d);
        }

        /// <summary>
        /// Band edges in kHz, (0, 0) when the band name is unknown.
        /// </summary>
        public static (double lowKhz, double highKhz) BandLimitsKhz(string band)
        {
            var (low, high) = BandLimitsMhz(band);
            return (System.Math.Round(low * 1000d, 3), System.Math.Round(high * 1000d, 3));
        }
    }
}
