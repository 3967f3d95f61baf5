/*
 * Shows a window that reports the running .NET version, framework description, OS and OS
 * architecture, with a 32- or 64-bit label taken from the pointer size. If the App holds any
 * command-line arguments, the window is hidden from the screen and taskbar, and the application
 * shuts down on its own after five seconds.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using static System.Environment;

namespace FrameworkCheck;


/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : Window
{
    public MainWindow ()
    {
        string[]? args = (System.Windows.Application.Current as App)?.args;
        InitializeComponent();

        if(args is not null && args.Length > 0)
        {
            this.Visibility = System.Windows.Visibility.Hidden;
            this.ShowInTaskbar = false;
        }

        // If the pointer size is neither 4 nor 8, this single space stays, so the title and
        // message text keep their spacing.
        var bits = " ";
        if (IntPtr.Size == 4)
        {
            bits = " (x86 32bit) ";
        }
        if (IntPtr.Size == 8)
        {
            bits = " (x64 64bit) ";
        }
        this.Title = "JTAlert Framework Check " + bits;
        this.txtMessage.Text = "Good news. A suitable NET 6 Desktop Runtime" + bits + "required by this version of JTAlert is already installed on your PC";

        this.txtVersion.Text = Environment.Version.ToString();
        this.txtFramework.Text = System.Runtime.InteropServices.RuntimeInformation.FrameworkDescription;
        this.txtOS.Text = System.Runtime.InteropServices.RuntimeInformation.OSDescription;
        this.txtArchitecture.Text = System.Runtime.InteropServices.RuntimeInformation.OSArchitecture.ToString();

        if (args is not null && args.Length > 0)
        {
            // Execute is async void and is not awaited, so the constructor returns at once while
            // the delay runs.
            Execute(Exit, 5000);
        }

    }

    private async void Execute(Action action, int timeoutInMilliseconds)
    {
        await Task.Delay(timeoutInMilliseconds);
        action.Invoke();
    }

    private void Exit()
    {
        // Runs Shutdown on the window's UI thread through its Dispatcher.
        this.Dispatcher.Invoke(() =>
        {
            System.Windows.Application.Current.Shutdown();
        });
    }
}
