/*
 * A user control that holds a caption, a popup flag and a selected Color. SelectedColor binds
 * two-way by default, so a bound source receives a pick without setting Mode explicitly. The
 * command stores the color of a clicked brush, and the button handler toggles the popup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Input;

namespace GALNONIX.CommonControls.ColorSelector;

/// <summary>
/// ColorSelector.xaml 的交互逻辑
/// </summary>
public partial class ColorSelector : UserControl
{
	public static readonly DependencyProperty TextProperty =
		DependencyProperty.Register(nameof(Text), typeof(string), typeof(ColorSelector), new PropertyMetadata("ColorSelector"));
    /// <summary>
    /// Unlike ColorPicker, this control keeps a Color value rather than a color name. Its default
    /// is Cyan.
    /// </summary>
    public static readonly DependencyProperty SelectedColorProperty =
        DependencyProperty.Register(nameof(SelectedColor), typeof(Color), typeof(ColorSelector), new FrameworkPropertyMetadata(Colors.Cyan, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
    public static readonly DependencyProperty IsPopupOpenProperty =
        DependencyProperty.Register(nameof(IsPopupOpen), typeof(bool), typeof(ColorSelector), new PropertyMetadata(false));

	public RelayCommand<object> PrimColorClickCommand { get; }

    public ColorSelector()
	{
		InitializeComponent();
		PrimColorClickCommand = new RelayCommand<object>(OnPrimColorClick);
    }

	public string Text
	{
		get => (string)GetValue(TextProperty);
		set => SetValue(TextProperty, value);
    }

	public Color SelectedColor
	{
		get => (Color)GetValue(SelectedColorProperty);
		set => SetValue(SelectedColorProperty, value);
	}

	public bool IsPopupOpen
	{
		get => (bool)GetValue(IsPopupOpenProperty);
		set => SetValue(IsPopupOpenProperty, value);
    }

	private void BtnPick_Click(object sender, RoutedEventArgs e)
	{
		IsPopupOpen = !IsPopupOpen;
	}

    /// <summary>
    /// Ignores a null parameter. Any other parameter must be a SolidColorBrush, or the cast throws;
    /// its Color becomes SelectedColor.
    /// </summary>
    private void OnPrimColorClick(object? obj)
    {
        if (obj == null)
            return;

        SolidColorBrush brush = (SolidColorBrush)obj;
        SelectedColor = brush.Color;
    }
}
