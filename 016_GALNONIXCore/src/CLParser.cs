using System;
using System.Collections.Generic;

namespace GALNONIX.Core {
    /// <summary>
    /// Command-line switches read by key: /key=value, -key=value or --key=value (':' may stand
    /// for '='; a value with spaces is quoted). Keys ignore case; an absent key reads as an empty
    /// string; a later switch wins; other arguments are ignored.
    /// </summary>
    public class CLParser {
        private readonly Dictionary<string, string> switches = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public CLParser(IEnumerable<string> args) {
            foreach (string arg in args) {
                string text = arg.Trim();
                if (!(text.StartsWith("/") || text.StartsWith("-"))) continue;
                text = text.TrimStart('-', '/');
                int at = text.IndexOfAny(new[] { '=', ':' });
                if (at <= 0) continue;
                switches[text.Substring(0, at)] = text.Substring(at + 1).Trim('"');
            }
        }

        public string this[string key] {
            get { return switches.TryGetValue(key, out string value) ? value : string.Empty; }
        }
    }
}
