/*
 * Wraps a single Label and a ToolTip, both built by InitializeComponent, inside an auto-sizing
 * UserControl that the label fills. Text, TextAlign and the TextChanged event are routed to the
 * inner Label. The tooltip properties are routed to the ToolTip component, which attaches its text
 * to that Label rather than to this control.
 */
namespace GALNONIX.CommonControls.LabelEx
{
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.ComponentModel;

    /// <summary>
    /// <para>Enhanced Custom Label. Derived from UserControl</para>
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(Label))]
    public partial class LabelEx : UserControl
    {
        /// <summary>
        /// Copy of the last value given to ToolTipText. The getter returns this field instead of
        /// asking the ToolTip, and it stays null until first set.
        /// </summary>
        private string toolTipText;


        #region " Constructors "
        /// <summary>
        /// Constructor
        /// </summary>
        public LabelEx() : base()
        {
            // Must run first: it creates Label and ToolTip, and every property and event accessor
            // here dereferences them.
            InitializeComponent();
        }
        #endregion

        #region " Properties - Custom Groupings "
        /// <summary>
        /// TextChanged
        /// </summary>
        [Browsable(true)]
        public new event EventHandler TextChanged
        {
            // Handlers go onto the inner Label, so they fire when Text is set and receive that
            // Label as sender, not this control.
            add { Label.TextChanged += value; }
            remove { Label.TextChanged -= value; }
        }

        /// <summary>
        /// Label Text
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text { get => Label.Text; set => Label.Text = value; }

        /// <summary>
        /// Label Alignment
        /// </summary>
        public virtual ContentAlignment TextAlign { get => Label.TextAlign; set => Label.TextAlign = value; }
        #endregion

        #region " Properties - ToolTips "
        /// <summary>
        /// Icon used in ToolTip Baloon
        /// </summary>
        public ToolTipIcon ToolTipIcon { get => ToolTip.ToolTipIcon; set => ToolTip.ToolTipIcon = value; }

        /// <summary>
        /// If ToolTip.IsBaloon
        /// </summary>
        public Boolean ToolTipIsBalloon { get => ToolTip.IsBalloon; set => ToolTip.IsBalloon = value; }

        /// <summary>
        /// ToolTipText for Label object
        /// </summary>
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public string ToolTipText { get => toolTipText; set { toolTipText = value; ToolTip.SetToolTip(Label, value); } }

        /// <summary>
        /// Title for Baloon ToolTip
        /// </summary>
        public string ToolTipTitle { get => ToolTip.ToolTipTitle; set => ToolTip.ToolTipTitle = value; }
        #endregion
    }
}
