/*
 * A user control that keeps a caption, a selected color stored as a name string and a popup-open
 * flag as dependency properties. Two commands and a click handler change that state: one stores
 * the clicked item's text as the selected color, and the others flip the popup flag.
 * SortedColorList reads every static property of the WPF Colors class by reflection and drops
 * fully transparent entries. It converts each remaining color to HSL with the nested converter and
 * returns the names ordered for display.
 */
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GALNONIX.CommonControls.ColorPicker;

/// <summary>
/// ColorPicker.xaml 的交互逻辑
/// </summary>
public partial class ColorPicker : UserControl
{
	public static readonly DependencyProperty TextProperty =
		DependencyProperty.Register(nameof(Text), typeof(string), typeof(ColorPicker), new PropertyMetadata("ColorPicker"));
	public static readonly DependencyProperty SelectedColorProperty =
		DependencyProperty.Register(nameof(SelectedColor), typeof(string), typeof(ColorPicker), new PropertyMetadata("Black"));
	public static readonly DependencyProperty IsPopupOpenProperty =
        DependencyProperty.Register(nameof(IsPopupOpen), typeof(bool), typeof(ColorPicker), new PropertyMetadata(false));
	public static readonly DependencyProperty ColorListProperty =
        DependencyProperty.Register(nameof(ColorList), typeof(IEnumerable<string>), typeof(ColorPicker), new PropertyMetadata(null));
    public static readonly DependencyProperty IsSortedProperty =
        DependencyProperty.Register(nameof(IsSorted), typeof(bool), typeof(ColorPicker), new PropertyMetadata(true));
    public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register(nameof(ItemsSource), typeof(List<string>), typeof(ColorPicker), new PropertyMetadata(null));

	/// <summary>
	/// Get-only, and set once in the constructor after InitializeComponent has run.
	/// </summary>
	public RelayCommand<object> ColorSelectedCommand { get; }
    public RelayCommand<object> OpenPopupCommand { get; }

    /// <summary>
    /// One named color in HSL form. Hue is in degrees from 0 to 360, and Alpha, Lightness and
    /// Saturation lie between 0 and 1.
    /// </summary>
    public struct HslColor
    {
        public string Name { readonly get; set; }
        public double Alpha;
        public double Hue;
        public double Lightness;
        public double Saturation;
    }

    public static class HslValueConverter
    {
        /// <summary>
        /// Scales each channel to 0..1 and derives lightness, saturation and hue from the largest
        /// and smallest channel. Pure red (255,0,0) gives max 1, min 0 and chroma 1, so L = 0.5. L
        /// is not below 0.5, so S = 1/(2-1-0) = 1, and H = (0-0)/1 × 60 = 0°. Pure blue takes the
        /// last hue branch instead: 4 × 60 = 240°.
        /// </summary>
        public static HslColor RgbToHsl(string name, Color rgbColor)
        {
            var hsl = new HslColor
            {
                Name = name
            };

            var r = rgbColor.R / 255.0;
            var g = rgbColor.G / 255.0;
            var b = rgbColor.B / 255.0;
            var a = rgbColor.A / 255.0;

            var min = Math.Min(r, Math.Min(g, b));
            var max = Math.Max(r, Math.Max(g, b));

            var chroma = max - min;

            // выбор формулы в зависимости от условия
            if (max == min)
            {
                // All channels are equal, so the color is a gray, black or white with no hue or
                // saturation. For example, (128,128,128) returns L ≈ 0.502.
                hsl.Hue = 0;
                hsl.Saturation = 0;
                hsl.Lightness = max;

                return hsl;
            }

            // светлота
            hsl.Lightness = (min + max) / 2;

            // насыщенность
            if (hsl.Lightness < 0.5)
            {
                // The two formulas divide chroma by the distance to black or to white, whichever
                // is nearer, which keeps saturation within 0..1.
                hsl.Saturation = chroma / (max + min);
            }
            else
            {
                hsl.Saturation = chroma / (2 - max - min);
            }

            // оттенок
            if (r == max)
            {
                // The three checks run in sequence, so when two channels tie for max the later
                // branch wins. Both branches give the same angle: yellow (1,1,0) yields 1 from the
                // red branch and 2 + (0-1) = 1 from the green branch, which is 60° either way.
                hsl.Hue = (g - b) / chroma;
            }

            if (g == max)
            {
                hsl.Hue = 2 + (b - r) / chroma;
            }

            if (b == max)
            {
                hsl.Hue = 4 + (r - g) / chroma;
            }

            // перевод оттенка в градусы
            hsl.Hue = hsl.Hue * 60;
            // The red branch can go negative when blue exceeds green. For example, (1,0,0.5) gives
            // -0.5 × 60 = -30, which wraps to 330°.
            if (hsl.Hue < 0)
            {
                hsl.Hue = hsl.Hue + 360;
            }
            hsl.Alpha = a;

            return hsl;
        }
    }

    public ColorPicker()
	{
		InitializeComponent();
		ColorSelectedCommand = new RelayCommand<object>(OnColorSelected);
        OpenPopupCommand = new RelayCommand<object>(OnOpenPopup);
    }

	public string Text
	{
		get => (string)GetValue(TextProperty);
		set => SetValue(TextProperty, value);
	}

	public string SelectedColor
	{
		get => (string)GetValue(SelectedColorProperty);
		set => SetValue(SelectedColorProperty, value);
	}

	public bool IsPopupOpen
	{
		get => (bool)GetValue(IsPopupOpenProperty);
		set => SetValue(IsPopupOpenProperty, value);
	}

    public IEnumerable<string> ColorList
	{
		get => (IEnumerable<string>)GetValue(ColorListProperty);
		set => SetValue(ColorListProperty, value);
	}

    public bool IsSorted
    {
        get => (bool)GetValue(IsSortedProperty);
        set => SetValue(IsSortedProperty, value);
    }

    /// <summary>
    /// Stores the command parameter's string form as SelectedColor, so the parameter must be
    /// non-null.
    /// </summary>
    private void OnColorSelected(object? obj)
    {
        SelectedColor = obj!.ToString()!;
    }

    /// <summary>
    /// Toggles rather than opens, so a second invocation closes the popup.
    /// </summary>
    private void OnOpenPopup(object? obj)
    {
        IsPopupOpen = !IsPopupOpen;
    }

    private void BtnPick_Click(object sender, RoutedEventArgs e)
    {
        IsPopupOpen = !IsPopupOpen;
    }

    /// <summary>
    /// Rebuilds the whole list by reflection on every read; no result is cached.
    /// </summary>
    public List<string> SortedColorList
    {
        get
        {
            var values = new List<HslColor>();
            var colors = typeof(Colors).GetProperties();
            foreach (PropertyInfo property in colors)
            {
                var color = (Color)property.GetValue(null, null)!;

                if (color.A == 0)
                    continue;

                values.Add(HslValueConverter.RgbToHsl(property.Name, color));
            }

            // OrderBy is stable, so the last sort becomes the primary key. Names end up ordered by
            // lightness descending, then by hue, then by saturation for ties.
            var sorted = values.OrderBy(p => p.Saturation).OrderBy(p => p.Hue).OrderByDescending(p => p.Lightness).Select(c => c.Name).ToList();

            return sorted;
        }
    }

    public List<string> ItemsSource
    {
        get => (List<string>)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }
}
