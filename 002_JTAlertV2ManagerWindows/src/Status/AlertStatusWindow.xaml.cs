/*
 * Alert status window that makes its own view model from the given config and messenger.
 */
using GALNONIX.Core;
using JTAlertV2.Manager.Windows.AlertStatus;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Status
{
    public partial class AlertStatusWindow : Window
    {
        public AlertStatusWindow(AlertStatusConfig config, IMessenger messenger)
        {
            InitializeComponent();
            // Set after InitializeComponent, so the bindings declared in XAML resolve against this
            // view model.
            DataContext = new AlertStatusWindowVM(config, messenger);
        }
    }
}
