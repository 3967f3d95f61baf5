using System.Collections.Generic;
using NLog;

namespace JTAlertV2.Manager.JTAlert
{
    /// <summary>
    /// Settings Maintenance takes from its Init JSON. Delay and Interval are seconds (the same
    /// defaults as EnvironmentArgs): the first run comes Delay after Init, then one every Interval.
    /// </summary>
    public class MaintenanceArgs
    {
        public List<FilesToDelete>? FilesToDelete { get; set; }
        public int Delay { get; set; } = 120;
        public int Interval { get; set; } = 3600;
        public bool Debug { get; set; }

        public void DumpArgs(Logger log)
        {
            log.Debug("Interval  : {Interval}", Interval);
            log.Debug("Delay     : {Delay}", Delay);
            log.Debug("Debug     : {Debug}", Debug);

            foreach (var item in FilesToDelete ?? new List<FilesToDelete>())
            {
                log.Debug("  Files   : {FilesToDelete}", item);
            }
        }
    }
}
