/*
 * Holds a set of tooltip settings (delays, balloon style, icon, title, text and which details to
 * show) and reports each change. Every setter compares the new value with the stored one and
 * returns early when they match. Otherwise it stores the value and then raises ToolTipPropChanged
 * with the matching ToolTipChange member, so listeners hear nothing for no-op assignments. The
 * class is marked serializable, and ToolTipPropsConverter lets a property grid expand it into its
 * members.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing;
using System.Xml.Serialization;

namespace GALNONIX.CommonControls.AlertTile
{
    #region Main properties
    /// <summary>
    /// A new instance has every switch on, no icon, an empty title and text, and delays of 5000,
    /// 100 and 100.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ToolTipPropsConverter))]
    public class ToolTipProps
    {
        bool enabled = true;
        string title = String.Empty;
        string text = String.Empty;
        int autoPopDelay = 5000;	// 5 seconds
        int initialDelay = 100;
        int reshowDelay = 100;
        bool isBalloon = true;
        bool showAlways = true;
        bool useAnimation = true;
        bool useFading = true;
        bool showLocation = true;
        bool showDistanceSP = true;
        bool showDistanceLP = true;
        bool showAlerts = true;
        bool showQsl = true;
        bool showB4 = true;

        ToolTipIcon icon = ToolTipIcon.None;

        /// <summary>
        /// Raised only after a setter has stored a changed value, and the argument names which
        /// property changed. With no subscribers the setters still update the field and skip the
        /// call.
        /// </summary>
        public event ToolTipPropChangedEventHandler ToolTipPropChanged;

        public ToolTipProps() { }
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                // Equal values return before anything is written, so assigning the current value
                // raises no event. Setting false twice in a row raises one event.
                if (enabled == value)
                    return;

                enabled = value;

                // The event fires after the field is written, so a handler that reads Enabled
                // already sees the new value.
                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.Enabled);

                return;
            }
        }

        /// <summary>
        /// Excluded from XML serialization, so Title is not written out and an XML-deserialized
        /// object keeps the empty default.
        /// </summary>
        [XmlIgnore]
        public string Title
        {

            get { return title; }
            set
            {
                // Strings compare by value, so an equal but distinct string raises nothing. Null
                // is not rejected: compared with the empty default it counts as a change and is
                // stored as null.
                if (title == value)
                    return;

                title = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.Title);

                return;
            }
        }

        /// <summary>
        /// Like Title, skipped by XmlSerializer, so text is never persisted through XML.
        /// </summary>
        [XmlIgnore]
        public string Text
        {
            get { return text; }
            set
            {
                if (text == value)
                    return;

                text = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.Text);

                return;
            }
        }

        /// <summary>
        /// No range check is made, so zero or negative values are stored and announced as given.
        /// </summary>
        public int AutoPopDelay
        {
            get { return autoPopDelay; }
            set
            {
                if (autoPopDelay == value)
                    return;

                autoPopDelay = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.AutoPopDelay);

                return;
            }
        }
        /// <summary>
        /// Defaults to 100 and, like the other delays, accepts any int.
        /// </summary>
        public int InitialDelay
        {
            get { return initialDelay; }
            set
            {
                if (initialDelay == value)
                    return;

                initialDelay = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.InitialDelay);

                return;
            }
        }
        public int ReshowDelay
        {
            get { return reshowDelay; }
            set
            {
                if (reshowDelay == value)
                    return;

                reshowDelay = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.ReshowDelay);

                return;
            }
        }
        /// <summary>
        /// Each boolean switch below raises only its own ToolTipChange member, so a handler can
        /// react to one switch without rechecking the rest.
        /// </summary>
        public bool IsBalloon
        {
            get { return isBalloon; }
            set
            {
                if (isBalloon == value)
                    return;

                isBalloon = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.IsBalloon);

                return;
            }
        }
        public bool ShowAlways
        {
            get { return showAlways; }
            set
            {
                if (showAlways == value)
                    return;

                showAlways = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.ShowAlways);

                return;
            }
        }
        public bool UseAnimation
        {
            get { return useAnimation; }
            set
            {
                if (useAnimation == value)
                    return;

                useAnimation = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.UseAnimation);

                return;
            }
        }

        public bool UseFading
        {
            get { return useFading; }
            set
            {
                if (useFading == value)
                    return;

                useFading = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.UseFading);

                return;
            }
        }

        public bool ShowLocation
        {
            get { return showLocation; }
            set
            {
                if (showLocation == value)
                    return;

                showLocation = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.ShowLocation);

                return;
            }
        }

        public bool ShowAlerts
        {
            get { return showAlerts; }
            set
            {
                if (showAlerts == value)
                    return;

                showAlerts = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.ShowAlerts);

                return;
            }
        }

        public bool ShowQsl
        {
            get { return showQsl; }
            set
            {
                if (showQsl == value)
                    return;

                showQsl = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.ShowQsl);

                return;
            }
        }

        public bool ShowB4
        {
            get { return showB4; }
            set
            {
                if (showB4 == value)
                    return;

                showB4 = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.ShowB4);

                return;
            }
        }

        /// <summary>
        /// SP and LP are two independent switches with separate change values, so toggling one
        /// never announces the other.
        /// </summary>
        public bool ShowDistanceSP
        {
            get { return showDistanceSP; }
            set
            {
                if (showDistanceSP == value)
                    return;

                showDistanceSP = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.ShowDistanceSP);

                return;
            }
        }

        public bool ShowDistanceLP
        {
            get { return showDistanceLP; }
            set
            {
                if (showDistanceLP == value)
                    return;

                showDistanceLP = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.ShowDistanceLP);

                return;
            }
        }


        /// <summary>
        /// Defaults to ToolTipIcon.None. Any value is stored unchanged, including an integer cast
        /// to the enum that matches no member.
        /// </summary>
        public ToolTipIcon Icon
        {
            get { return icon; }
            set
            {
                if (icon == value)
                    return;

                icon = value;

                if (ToolTipPropChanged != null)
                    ToolTipPropChanged(ToolTipChange.Icon);

                return;
            }
        }
    }
    #endregion
}
