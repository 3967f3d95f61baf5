using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace GALNONIX.Common.Resources
{
    /// <summary>
    /// The spot fetcher's download state (its name: None, Finished, Downloading, Uploading or
    /// Failure) as an icon for a 24 x 20 canvas: a filled cloud with a tick, a down or up arrow, or
    /// a cross cut out of it; None and unknown states give the plain cloud. Usable in place as
    /// Converter={res:DXFetcherIconConverter}.
    /// </summary>
    public class DXFetcherIconConverter : MarkupExtension, IValueConverter
    {
        private const string Cloud = "F0 M6,16 A4,4 0 0 1 6,8 A6,6 0 0 1 17,6 A5,5 0 0 1 19,16 Z";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string mark = value?.ToString() switch
            {
                "Finished" => " M8,12 L9,11 L11,13 L15,8 L16,9 L11,15 Z",
                "Downloading" => " M11,7 L13,7 L13,11 L15,11 L12,15 L9,11 L11,11 Z",
                "Uploading" => " M12,7 L15,11 L13,11 L13,15 L11,15 L11,11 L9,11 Z",
                "Failure" => " M9,8 L12,10.5 L15,8 L16,9 L13.5,11.5 L16,14 L15,15 L12,12.5 L9,15 L8,14 L10.5,11.5 L8,9 Z",
                _ => string.Empty
            };
            return Geometry.Parse(Cloud + mark);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => Binding.DoNothing;

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
