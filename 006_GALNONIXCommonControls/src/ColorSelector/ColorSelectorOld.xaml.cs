/*
 * A WPF user control lets a user pick a color, keeping it as text in the SelectedColor dependency
 * property. Relay commands set that text from a command parameter or toggle IsPopupOpen, and a
 * button click toggles the same flag. A left click on the image reads the pixel under the cursor
 * and writes its color text into SelectedColor.
 */
using CommunityToolkit.Mvvm.Input;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GALNONIX.CommonControls.ColorSelector;

public partial class ColorSelectorOld : UserControl
{
    public ColorSelectorOld()
    {
        InitializeComponent();

        // The command properties are get-only, so they can only be assigned here.
        ColorSelectedCommand = new RelayCommand<object>(OnColorSelected);
        PrimColorClickCommand = new RelayCommand<string>(OnPrimColorClick);
        OpenPopupCommand = new RelayCommand<object>(OnOpenPopup);
    }

    public RelayCommand<string> PrimColorClickCommand { get; }
    public RelayCommand<object> ColorSelectedCommand { get; }
    public RelayCommand<object> OpenPopupCommand { get; }

    void OnPrimColorClick(string color)
    {
        // The parameter string is stored unchanged, with no check that it names a color.
        SelectedColor = color;
    }

    /// <summary>
    /// Contains Text value
    /// </summary>
    public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register("Text", typeof(string), typeof(ColorSelectorOld),
            new PropertyMetadata("ColorSelector"));

    /// <summary>
    /// Gets/Sets Text value
    /// </summary>
    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    /// <summary>
    /// Contains Selected color Value
    /// </summary>
    public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor",
        typeof(string), typeof(ColorSelectorOld),
        new PropertyMetadata("Black"));

    /// <summary>
    /// Gets/Sets Selected Color Value
    /// </summary>
    public string SelectedColor
    {
        get => (string)GetValue(SelectedColorProperty);
        set => SetValue(SelectedColorProperty, value);
    }

    /// <summary>
    /// Contains Popup Control IsOpen property value
    /// </summary>
    public static readonly DependencyProperty IsPopupOpenProperty =
        DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(ColorSelectorOld),
            new PropertyMetadata(false));

    /// <summary>
    /// Gets/Sets Popup Control IsOpen property
    /// </summary>
    public bool IsPopupOpen
    {
        get => (bool)GetValue(IsPopupOpenProperty);
        set => SetValue(IsPopupOpenProperty, value);
    }

    void OnColorSelected(object obj)
    {
        SelectedColor = obj.ToString();
    }

    void OnOpenPopup(object obj)
    {
        // Each call flips the flag, so two calls leave the popup as it was.
        IsPopupOpen = !IsPopupOpen;
    }

    private void BtnPick_Click(object sender, RoutedEventArgs e)
    {
        IsPopupOpen = !IsPopupOpen;
    }

    private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // The position is relative to the image and truncated toward zero, so 12.7 becomes pixel
        // column 12.
        var x = (int)(Mouse.GetPosition(img).X);
        var y = (int)(Mouse.GetPosition(img).Y);
        var cl = GetPixel(img.Source, x, y);
        // Color.ToString gives hex text with alpha first, and alpha is always FF here because
        // GetPixel builds an opaque color.
        SelectedColor = cl.ToString();
    }
    private static Color GetPixel(ImageSource source, int x, int y)
    {
        var bitmap = source as BitmapSource;
        var cb = new CroppedBitmap(bitmap, new Int32Rect(x, y, 1, 1));

        // One pixel's worth of bytes: 32 bits per pixel gives 4 bytes, 24 gives 3.
        byte[] pixel = new byte[(int)bitmap.Format.BitsPerPixel / 8];

        // The crop is one pixel wide, so the stride equals the byte count of that single pixel.
        cb.CopyPixels(pixel, (int)(bitmap.Format.BitsPerPixel / 8), 0);


        // The bytes are read in blue, green, red order, and any alpha byte is ignored.
        return Color.FromRgb(pixel[2], pixel[1], pixel[0]);
    }
}
