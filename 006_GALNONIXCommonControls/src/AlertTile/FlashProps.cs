/*
 * Holds a flashing switch and its interval. Each setter stores only on change and raises
 * FlashPropsChanged with the matching FlashChange member. Flashing starts disabled with an
 * interval of 500.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;

namespace GALNONIX.CommonControls.AlertTile
{
    [Serializable]
    [TypeConverter(typeof(FlagPropsConverter))]
    public class FlashProps
    {
        private bool enabled = false;
        private int interval = 500;

        // Events
        public event FlashPropsChangedEventHandler FlashPropsChanged;

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value) { return; }

                enabled = value;
                if (FlashPropsChanged != null) { FlashPropsChanged(FlashChange.Enabled); }
            }
        }

        public int Interval
        {
            get { return interval; }
            set
            {
                // Interval has no range check, so 0 or negative values are stored and reported
                // like any other.
                if (interval == value) { return; }

                interval = value;
                if (FlashPropsChanged != null) { FlashPropsChanged(FlashChange.Interval); }
            }
        }
    }

    public class FlashPropsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return string.Empty;
        }
    }
}
