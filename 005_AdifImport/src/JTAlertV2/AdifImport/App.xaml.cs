using System.Windows;
using CommandLine;

namespace JTAlertV2.AdifImport
{
    /// <summary>
    /// Parses the command line (AppOptions) and starts the import; a bad command line ends the
    /// program with exit code 1.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            Parser.Default.ParseArguments<AppOptions>(e.Args)
                .WithParsed(opts =>
                {
                    // The view model imports and then shuts the program down, with or without a window.
                    var vm = new MainWindowVM(opts);
                    if (!opts.NoUi)
                        new MainWindow(vm).Show();
                })
                .WithNotParsed(_ => Shutdown(1));
        }
    }
}
