using System.Windows;

namespace GALNONIX.Common.Resources
{
    /// <summary>
    /// The shared keys the windows' XAML names (FontSize, FontHeight, Label.OptionPopup,
    /// Button.NoFocusRect, CheckBox.Core.Style, Background.StatusBar, Foreground.Core); a window
    /// merges a new instance into its own resources.
    /// </summary>
    public partial class CoreResources : ResourceDictionary
    {
        public CoreResources()
        {
            InitializeComponent();
        }
    }
}
