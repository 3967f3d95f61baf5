/*
 * Adds the event timestamp's UTC calendar day as UtcDate, formatted yyyy-MM-dd.
 */
using Serilog.Core;
using Serilog.Events;

namespace GALNONIX.Core.Serilog {
    public class UtcDateEnricher : ILogEventEnricher {
        public UtcDateEnricher() {
        }

        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory pf) {
            // An event at 01:30 local time with offset +02:00 falls on the previous UTC day.
            logEvent.AddPropertyIfAbsent(pf.CreateProperty("UtcDate", logEvent.Timestamp.UtcDateTime.ToString("yyyy-MM-dd")));
        }
    }
}
