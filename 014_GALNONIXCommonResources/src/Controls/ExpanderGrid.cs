using System.Windows;
using System.Windows.Controls;

namespace GALNONIX.Common.Resources
{
    /// <summary>
    /// An expander for one section of an options popup, titled HeaderText.
    /// </summary>
    public class ExpanderGrid : Expander
    {
        public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register(
            "HeaderText", typeof(string), typeof(ExpanderGrid), new PropertyMetadata(null, (d, e) => ((ExpanderGrid)d).Header = e.NewValue));

        public string HeaderText
        {
            get => (string)GetValue(HeaderTextProperty);
            set => SetValue(HeaderTextProperty, value);
        }
    }
}
