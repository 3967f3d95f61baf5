using System.Diagnostics.CodeAnalysis;
using NLog;

namespace JTAlertV2.Services.DxLab;

/// <summary>
/// Deserialized from the Init JSON. Properties missing from the JSON keep the defaults shown.
/// </summary>
[ExcludeFromCodeCoverage]
public class DxLabServiceArgs
{
    /// <summary>
    ///     Timeout, in seconds, for the DDE commands.
    /// </summary>
    public int Timeout { get; set; } = 5;
    /// <summary>
    ///     Enables debug logging.
    /// </summary>
    public bool Debug { get; set; } = false;

    /// <summary>
    /// Dumps the arguments to NLog
    /// </summary>
    public void DumpArgs(Logger log)
    {
        log.Debug("Timeout   : {Timeout}", Timeout);
        log.Debug("Debug     : {Debug}", Debug);
    }
}
