/*
 * Pairs an IconType value with its display name and an optional WPF geometry for drawing it.
 */
using System.Windows.Media;

namespace JTAlertV2.Manager.Windows.Callsigns.Models
{
    public class IconTypeModel
    {
        public IconType    Value    { get; set; }
        public string      Name     { get; set; } = string.Empty;
        public StreamGeometry? Geometry { get; set; }
    }
}
