/*
 * Adds the event timestamp's UTC time of day as UtcTime, with hundredths of a second.
 */
using Serilog.Core;
using Serilog.Events;

namespace GALNONIX.Core.Serilog {
    public class UtcTimeEnricher : ILogEventEnricher {
        public UtcTimeEnricher() {
        }

        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory pf) {
            // ff truncates, so 14:05:09.4567 UTC becomes 14:05:09.45; HH gives a 24-hour clock.
            logEvent.AddPropertyIfAbsent(pf.CreateProperty("UtcTime", logEvent.Timestamp.UtcDateTime.ToString("HH:mm:ss.ff")));
        }
    }
}
