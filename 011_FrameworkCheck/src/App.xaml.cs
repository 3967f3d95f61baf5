/*
 * Stores the startup command-line arguments in a property only this class sets.
 */
using System.Windows;

namespace FrameworkCheck;

public partial class App : Application
{
    public string[] args { get; private set; }
    protected override void OnStartup(StartupEventArgs e)
    {
        args = e.Args;
    }
}
