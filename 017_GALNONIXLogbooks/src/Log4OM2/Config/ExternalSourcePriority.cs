/*
 * Holds three integer priorities named for Wsjtx, Dxc and Callbook sources. Json.NET reads and
 * writes them under the numeric keys "1", "2" and "3" rather than under the property names.
 */
using Newtonsoft.Json;

namespace GALNONIX.Logbooks.Log4OM2.Config
{
    public class ExternalSourcePriority
    {
        private int _externalSourcePriorityWsjtx;
        private int _externalSourcePriorityDxc;
        private int _externalSourcePriorityCallbook;

        public ExternalSourcePriority()
        {
        }

        /// <summary>
        /// Renaming the property leaves the JSON unchanged. Changing this key string means existing
        /// JSON with key "1" no longer fills the property, so it stays 0.
        /// </summary>
        [JsonProperty("1")]
        public int ExternalSourcePriorityWsjtx
        {
            get { return _externalSourcePriorityWsjtx; }
            set { _externalSourcePriorityWsjtx = value; }
        }

        [JsonProperty("2")]
        public int ExternalSourcePriorityDxc
        {
            get { return _externalSourcePriorityDxc; }
            set { _externalSourcePriorityDxc = value; }
        }

        [JsonProperty("3")]
        public int ExternalSourcePriorityCallbook
        {
            get { return _externalSourcePriorityCallbook; }
            set { _externalSourcePriorityCallbook = value; }
        }
    }
}
