/*
 * View model that exposes the settings window's config after setting its window icon for the given
 * application type.
 */
using JTAlertV2.Manager.Windows.Helpers;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Manager.Windows.SettingsManage.Config;

namespace JTAlertV2.Manager.Windows.SettingsManage;
public class SettingsManageWindowVM
{
    public SettingsManageWindowVM(SettingsManageConfig config, JTAppType jtAppType)
    {
        Config = config;
        // Sets the icon on the caller's own config object, so every holder of that config sees it.
        Config.Window.Icon = IconHelper.WindowIcon(jtAppType);
    }

    public SettingsManageConfig Config { get; }
}
