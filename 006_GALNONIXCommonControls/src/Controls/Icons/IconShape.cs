using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace GALNONIX.CommonControls.Controls.Icons;

/// <summary>
/// A 16 x 16 vector icon drawn from a path on a 24 x 24 grid, filled with the text colour of the
/// element that holds it (e.g. the button's Foreground).
/// </summary>
public abstract class IconShape : Shape
{
    private readonly Geometry geometry;

    protected IconShape(string pathData)
    {
        geometry = Geometry.Parse(pathData);
        geometry.Freeze();
        Width = 16;
        Height = 16;
        Stretch = Stretch.Uniform;
        SetBinding(FillProperty, new Binding { Path = new PropertyPath(TextElement.ForegroundProperty), RelativeSource = RelativeSource.Self });
    }

    protected override Geometry DefiningGeometry => geometry;
}

/// <summary>
/// A question mark inside a ring.
/// </summary>
public class HelpCircleOutline : IconShape
{
    public HelpCircleOutline()
        : base("M12,2 A10,10 0 1 0 12,22 A10,10 0 1 0 12,2 Z M12,4 A8,8 0 1 1 12,20 A8,8 0 1 1 12,4 Z " +
               "M8.5,9.5 A3.5,3.5 0 1 1 13,12.9 L13,14.5 L11,14.5 L11,11.5 A1.8,1.8 0 1 0 10.5,9.5 Z " +
               "M11,16 L13,16 L13,18 L11,18 Z")
    {
    }
}

/// <summary>
/// A push pin, head up and point down.
/// </summary>
public class Pin : IconShape
{
    public Pin()
        : base("M8,2 L16,2 L16,4 L15,4 L15,10 L18,13 L18,15 L13,15 L13,21 L12,23 L11,21 L11,15 L6,15 L6,13 L9,10 L9,4 L8,4 Z")
    {
    }
}
