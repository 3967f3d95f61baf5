/*
 * Tags each Serilog event with the managed id of the thread that runs Enrich.
 */
using System.Threading;

using Serilog.Core;
using Serilog.Events;

namespace GALNONIX.Core.Serilog {
    public class ThreadIdEnricher : ILogEventEnricher {
        public ThreadIdEnricher() {
        }

        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory pf) {
            // AddPropertyIfAbsent keeps any ThreadId already set.
            logEvent.AddPropertyIfAbsent(pf.CreateProperty("ThreadId", Thread.CurrentThread.ManagedThreadId));
        }
    }
}
