/*
 * Shows one band's activity in a user control whose inputs are dependency properties: a title, a
 * highlight flag, colour and mode-visibility state, and the ActivityBandData whose cells it
 * displays. Each CLR property only forwards to GetValue and SetValue, so a value set by a XAML
 * binding behaves the same as one assigned in code.
 */
using System.Windows;
using System.Windows.Controls;
using JTAlertV2.Shared;

namespace JTAlertV2.Manager.Windows.Activity
{
    /// <summary>
    /// Interaction logic for ActivityBandEx.xaml
    /// </summary>
    public partial class ActivityBandEx : UserControl
    {
        public ActivityBandEx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// WPF bindings write the dependency property directly and skip these wrappers, so logic
        /// placed in a getter or setter would not run for bound values.
        /// </summary>
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        /// Registered with plain PropertyMetadata, so unlike the other four properties it binds
        /// one-way unless the binding asks for TwoWay.
        /// </summary>
        public bool IsHighlighted
        {
            get => (bool)GetValue(IsHighlightedProperty);
            set => SetValue(IsHighlightedProperty, value);
        }

        public ColorsState Color
        {
            get => (ColorsState)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        public ActivityModesState ModeVisible
        {
            get => (ActivityModesState)GetValue(ModeVisibleProperty);
            set => SetValue(ModeVisibleProperty, value);
        }

        public ActivityBandData Data
        {
            get => (ActivityBandData)GetValue(DataProperty);
            set => SetValue(DataProperty, value); 
        }
        
        #region DependencyProperties

        /// <summary>
        /// BindsTwoWayByDefault makes a binding that has no explicit Mode push changes back to its
        /// source.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(string), typeof(ActivityBandEx),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty IsHighlightedProperty = DependencyProperty.Register(
            nameof(IsHighlighted), typeof(bool), typeof(ActivityBandEx), new PropertyMetadata(false));

        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            nameof(Color), typeof(ColorsState), typeof(ActivityBandEx),
            new FrameworkPropertyMetadata(new ColorsState(),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty ModeVisibleProperty = DependencyProperty.Register(
            nameof(ModeVisible), typeof(ActivityModesState), typeof(ActivityBandEx),
            new FrameworkPropertyMetadata(new ActivityModesState(),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// The default ActivityBandData is created once, in the metadata. Every control whose Data
        /// is never set therefore shares that one instance, which shows "---" in each cell.
        /// </summary>
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(
            nameof(Data), typeof(ActivityBandData), typeof(ActivityBandEx),
            new FrameworkPropertyMetadata(new ActivityBandData(),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        #endregion
    }
}
