namespace GALNONIX.Common.Ham
{
    public static class Misc
    {
        /// <summary>
        /// A DT (time offset, seconds) as shown after "DT": a space, the sign and one decimal,
        /// e.g. 0.24 gives " +0.2", -1.26 gives " -1.3" and 0 gives " 0.0".
        /// </summary>
        public static string DTFormatted(double dt)
        {
            return " " + dt.ToString("+0.0;-0.0;0.0", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
