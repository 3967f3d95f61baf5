/*
 * View model that receives the query configuration and a messenger through its constructor and
 * reads file version data when it is created.
 */
using System.Diagnostics;
using System.Reflection;
using System.Windows;

using CommunityToolkit.Mvvm.Messaging;

using GALNONIX.Common.Mixed;
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Core;

using NLog;

namespace JTAlertV2.Manager.Windows.DBQuery;

public class DBQueryWindowVM : DependencyObject, IVersionInfo
{
    private static readonly Logger Nlog = MyNLogger.LogManager(typeof(DBQueryWindowVM).FullName!);

    public DBQueryWindowVM(DBQueryConfig config, IMessenger messenger)
    {
        Config = config;
        Messenger = messenger;

        // Version data is read from the file of the process's entry assembly, so it describes the
        // launching executable rather than the assembly that holds this class.
        fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly()!.Location);
    }

    public DBQueryConfig Config { get; }

    private IMessenger Messenger { get; }

    private readonly FileVersionInfo fvi;

    public string ProductName { get; }
    public string ProductVersion { get; }
    public string Build { get; }
    public string BuildType { get; }
}
