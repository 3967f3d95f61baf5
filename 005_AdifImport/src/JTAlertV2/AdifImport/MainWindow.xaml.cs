using System.Windows;

namespace JTAlertV2.AdifImport
{
    public partial class MainWindow : Window
    {
        public MainWindow(MainWindowVM vm)
        {
            InitializeComponent();
            DataContext = vm;
            // The Closing event runs the view model's closing command (saves the config).
            Closing += (_, _) => vm.WindowClosingCommand.Execute(null);
        }
    }
}
