/*
 * Lets a property grid expand ToolTipProps into its members.
 */
using System;
using System.ComponentModel;

namespace GALNONIX.CommonControls.AlertTile
{
    public class ToolTipPropsConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Returns an empty string for any value and destination type, so the collapsed row shows
        /// no summary.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            return string.Empty;
        }
    }
}
