/*
 * Supplies product, version, build and runtime details for display. They are read once from the
 * entry assembly's file version info when the view model is built. The config and messenger passed
 * in are only stored, and the messenger is not used here.
 */
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Core;
using NLog;

namespace JTAlertV2.Manager.Windows.AlertStatus;

public class AlertStatusWindowVM : DependencyObject, IVersionInfo
{
    private static readonly Logger Nlog = MyNLogger.LogManager(typeof(AlertStatusWindowVM).FullName!);
    private readonly FileVersionInfo fvi;

    public AlertStatusWindowVM(AlertStatusConfig config, IMessenger messenger)
    {
        Config = config;
        Messenger = messenger;

        fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly()!.Location);
    }

    private IMessenger Messenger { get; }
    public AlertStatusConfig Config { get; }
    public string ProductName => fvi.ProductName;
    public string ProductVersion => $"{fvi.ProductMajorPart}.{fvi.ProductMinorPart}.{fvi.ProductBuildPart}";

    /// <summary>
    /// The private part is padded to four digits, so 7 becomes "0007".
    /// </summary>
    public string Build => $"{fvi.FilePrivatePart:0000}";

    public string BuildType => GALNONIX.Common.Mixed.Common.ArchitectureType();

    /// <summary>
    ///     Gets the .net.
    /// </summary>
    /// <value>The .net.</value>
    public string Runtime => RuntimeInformation.FrameworkDescription;
}
