using System.Resources;
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Callsigns.Controls
{
    /// <summary>
    /// Interaction logic for UCCallsignToolTip.xaml
    /// </summary>
    public partial class UCCallsignToolTip : UserControl
    {
        /// <summary>
        /// Loads the XAML layout: the call details (CallInfo) framed in the window's colours.
        /// </summary>
        public UCCallsignToolTip()
        {
            InitializeComponent();
        }
    }
}
