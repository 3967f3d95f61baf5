using System.Collections.Generic;

namespace GALNONIX.Logbooks
{
    /// <summary>
    /// Items of type T per band name (e.g. "20m").
    /// </summary>
    public class Bands<T> : Dictionary<string, List<T>>
    {
    }
}
