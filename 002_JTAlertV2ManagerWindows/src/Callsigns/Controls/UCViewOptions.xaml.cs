using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace JTAlertV2.Manager.Windows.Callsigns.Controls
{
    /// <summary>
    /// Interaction logic for UCViewOptions.xaml
    /// </summary>
    public partial class UCViewOptions : UserControl
    {
        public UCViewOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting Handled drops the typed text, so only input that parses as an int reaches the
        /// box; a lone minus sign or letter is rejected.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !int.TryParse(e.Text, out _);
        }

        /// <summary>
        /// Each heading click flips only its own popup; StaysOpen is False, so an outside click
        /// also closes it.
        /// </summary>
        private void Popup_Distance_Click(object sender, RoutedEventArgs e)
        {
            // Toggle the popup open/closed
            Popup_Distance.IsOpen = !Popup_Distance.IsOpen;
        }

        private void Popup_SNR_Click(object sender, RoutedEventArgs e)
        {
            // Toggle the popup open/closed
            Popup_SNR.IsOpen = !Popup_SNR.IsOpen;
        }

        private void Popup_Callers_Click(object sender, RoutedEventArgs e)
        {
            // Toggle the popup open/closed
            Popup_Callers.IsOpen = !Popup_Callers.IsOpen;
        }

        private void Popup_CQ_Click(object sender, RoutedEventArgs e)
        {
            // Toggle the popup open/closed
            Popup_CQ.IsOpen = !Popup_CQ.IsOpen;
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// A sort or tooltip combo holds its view model command in Tag; a choice made by the user
        /// (the combo is loaded) runs it with the chosen index, so the new order applies at once.
        /// </summary>
        private void Command_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox { IsLoaded: true, Tag: ICommand command } cbo && command.CanExecute(cbo.SelectedIndex))
            {
                command.Execute(cbo.SelectedIndex);
            }
        }


    }
}
