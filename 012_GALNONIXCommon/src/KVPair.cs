using System;

namespace GALNONIX.Common
{
    /// <summary>
    /// An id and the text shown for it.
    /// </summary>
    [Serializable]
    public class KVPair
    {
        public int Key { get; set; }

        public string Value { get; set; } = string.Empty;
    }
}
