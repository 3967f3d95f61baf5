using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace GALNONIX.Common.Resources
{
    /// <summary>
    /// A drop-down of the named WPF colours, each with a swatch. SelectedColor is the colour as
    /// "#AARRGGBB" text (a name such as "RoyalBlue" is accepted too); a colour that has no name is
    /// added to the list as it is. The mouse wheel never changes the colour while the list is
    /// closed: it scrolls the options panel instead.
    /// </summary>
    public class NoScrollColorPicker : ComboBox
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            "SelectedColor", typeof(string), typeof(NoScrollColorPicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        public NoScrollColorPicker()
        {
            foreach (PropertyInfo p in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
                Items.Add(new NamedColor(p.Name, ((Color)p.GetValue(null)).ToString()));

            SelectedValuePath = nameof(NamedColor.Value);
            ItemTemplate = SwatchTemplate();
            SelectionChanged += (s, e) =>
            {
                if (SelectedValue is string value && value != SelectedColor)
                    SelectedColor = value;
            };
        }

        public string SelectedColor
        {
            get => (string)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (IsDropDownOpen)
                base.OnMouseWheel(e);
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (NoScrollColorPicker)d;
            Color color;
            try
            {
                if (!(e.NewValue is string text) || !(ColorConverter.ConvertFromString(text) is Color c))
                    return;
                color = c;
            }
            catch (FormatException)
            {
                // Text that names no colour leaves the selection as it is.
                return;
            }

            string value = color.ToString();
            if (!picker.Items.Cast<NamedColor>().Any(c => c.Value == value))
                picker.Items.Insert(0, new NamedColor(value, value));
            picker.SelectedValue = value;
        }

        private static DataTemplate SwatchTemplate()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

            var swatch = new FrameworkElementFactory(typeof(Rectangle));
            swatch.SetValue(WidthProperty, 24d);
            swatch.SetValue(HeightProperty, 12d);
            swatch.SetValue(MarginProperty, new Thickness(0, 0, 4, 0));
            swatch.SetValue(Shape.StrokeProperty, Brushes.Gray);
            swatch.SetBinding(Shape.FillProperty, new Binding(nameof(NamedColor.Value)));
            panel.AppendChild(swatch);

            var name = new FrameworkElementFactory(typeof(TextBlock));
            name.SetBinding(TextBlock.TextProperty, new Binding(nameof(NamedColor.Name)));
            panel.AppendChild(name);

            return new DataTemplate { VisualTree = panel };
        }

        private class NamedColor
        {
            public NamedColor(string name, string value)
            {
                Name = name;
                Value = value;
            }

            public string Name { get; }
            public string Value { get; }
        }
    }
}
