using System.Windows;
using System.Windows.Controls;

namespace GALNONIX.Common.Resources
{
    /// <summary>
    /// An expander for one section of an options popup, titled HeaderText. When EnableOnCheck is
    /// bound (a check box's IsChecked), the section is enabled only while it is checked, or only
    /// while it is not when EnableOnCheckInverted is set; unbound, the section stays enabled.
    /// </summary>
    public class ExpanderGrid : Expander
    {
        public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register(
            "HeaderText", typeof(string), typeof(ExpanderGrid), new PropertyMetadata(null, (d, e) => ((ExpanderGrid)d).Header = e.NewValue));

        public static readonly DependencyProperty EnableOnCheckProperty = DependencyProperty.Register(
            "EnableOnCheck", typeof(bool?), typeof(ExpanderGrid), new PropertyMetadata(null, OnEnableChanged));

        public static readonly DependencyProperty EnableOnCheckInvertedProperty = DependencyProperty.Register(
            "EnableOnCheckInverted", typeof(bool), typeof(ExpanderGrid), new PropertyMetadata(false, OnEnableChanged));

        public string HeaderText
        {
            get => (string)GetValue(HeaderTextProperty);
            set => SetValue(HeaderTextProperty, value);
        }

        public bool? EnableOnCheck
        {
            get => (bool?)GetValue(EnableOnCheckProperty);
            set => SetValue(EnableOnCheckProperty, value);
        }

        public bool EnableOnCheckInverted
        {
            get => (bool)GetValue(EnableOnCheckInvertedProperty);
            set => SetValue(EnableOnCheckInvertedProperty, value);
        }

        private static void OnEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var expander = (ExpanderGrid)d;
            expander.IsEnabled = expander.EnableOnCheck == null || (expander.EnableOnCheck == true) != expander.EnableOnCheckInverted;
        }
    }
}
