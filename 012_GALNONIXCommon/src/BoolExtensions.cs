namespace GALNONIX.Common
{
    public static class BoolExtensions
    {
        /// <summary>
        /// "Yes" for true, "No" for false.
        /// </summary>
        public static string YesNo(this bool value)
        {
            return value ? "Yes" : "No";
        }
    }
}
