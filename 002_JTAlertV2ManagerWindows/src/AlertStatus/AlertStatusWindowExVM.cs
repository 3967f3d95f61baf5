/*
 * View model for the extended alert status window: it holds the alert status config for binding,
 * takes the default weak-reference messenger, sets the window icon from the application type and
 * reads file version information from the entry assembly.
 */
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Core;
using JTAlertV2.Manager.Windows.Helpers;
using JTAlertV2.Manager.Windows.Models;
using NLog;

namespace JTAlertV2.Manager.Windows.AlertStatus;

#nullable disable

/// <summary>
/// ViewModel for the alert status window
/// </summary>
public class AlertStatusWindowExVM : DependencyObject, IVersionInfo
{
    #region Properties

    private IMessenger Messenger { get; }
    public AlertStatusConfig Config { get; }

    #endregion

    #region version info

    public string ProductName { get; }
    public string ProductVersion { get; }
    public string Build { get; }
    public string BuildType { get; }

    #endregion

    #region Constructor

    public AlertStatusWindowExVM(AlertStatusConfig config, JTAppType jtAppType)
    {
        Config = config;
        Messenger = WeakReferenceMessenger.Default;

        // This writes into the passed-in config object, so the icon chosen for jtAppType is what
        // any binding to Config.Window.Icon sees.
        Config.Window.Icon = IconHelper.WindowIcon(jtAppType);

        fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
    }

    #endregion
    private static readonly Logger Nlog = MyNLogger.LogManager(typeof(AlertStatusWindowVM).FullName);

    private readonly FileVersionInfo fvi;
}
