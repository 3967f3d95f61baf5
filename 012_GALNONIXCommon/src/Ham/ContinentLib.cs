using System.Collections.Generic;

namespace GALNONIX.Common.Ham
{
    public static class ContinentLib
    {
        /// <summary>
        /// A new list on each call, so a caller may change it: entry 0 is the empty "not set"
        /// continent, then the seven continents in code order.
        /// </summary>
        public static IList<Continent> List => new List<Continent>
        {
            new Continent(string.Empty, string.Empty),
            new Continent("AF", "Africa"),
            new Continent("AN", "Antarctica"),
            new Continent("AS", "Asia"),
            new Continent("EU", "Europe"),
            new Continent("NA", "North America"),
            new Continent("OC", "Oceania"),
            new Continent("SA", "South America")
        };
    }
}
