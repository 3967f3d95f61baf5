using System.Windows;
using System.Windows.Media;
using JTAlertV2.Manager.Windows.Models;

namespace JTAlertV2.Manager.Windows.Helpers;

/// <summary>
/// The window icon tells the decoder program apart by colour: blue for WSJT-X, green for JTDX and
/// orange for MSHV. Each call draws a new frozen image, so windows on other threads can use it.
/// </summary>
public static class IconHelper
{
    public static ImageSource WindowIcon(JTAppType jtAppType)
    {
        Brush fill = jtAppType switch
        {
            JTAppType.Jtdx => Brushes.SeaGreen,
            JTAppType.Mshv => Brushes.DarkOrange,
            _ => Brushes.RoyalBlue
        };

        var drawing = new GeometryDrawing(fill, new Pen(Brushes.White, 1),
            new RectangleGeometry(new Rect(0, 0, 16, 16), 3, 3));
        var image = new DrawingImage(drawing);
        image.Freeze();
        return image;
    }
}
