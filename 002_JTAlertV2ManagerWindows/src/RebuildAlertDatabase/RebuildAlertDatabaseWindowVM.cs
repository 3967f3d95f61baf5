/*
 * View model that exposes the rebuild window's config after setting its window icon for the given
 * application type.
 */
using JTAlertV2.Manager.Windows.Helpers;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Manager.Windows.RebuildAlertDatabase.Config;

namespace JTAlertV2.Manager.Windows.RebuildAlertDatabase;
public class RebuildAlertDatabaseWindowVM
{
    public RebuildAlertDatabaseWindowVM(RebuildAlertDatabaseConfig config, JTAppType jtAppType)
    {
        Config = config;
        // Sets the icon on the caller's own config object, so every holder of that config sees it.
        Config.Window.Icon = IconHelper.WindowIcon(jtAppType);
    }

    public RebuildAlertDatabaseConfig Config { get; }
}
