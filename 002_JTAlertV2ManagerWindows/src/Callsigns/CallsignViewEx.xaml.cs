/*
 * Holds the settings of a WPF user control as dependency properties, grouped into callsign text,
 * country text, badge, status flags, tooltip, symbols, colors, border switches, stats and blink.
 * Each property is registered once in the static initializer and paired with a wrapper that only
 * forwards to GetValue/SetValue, so a value can come from a binding, a style or direct assignment
 * and otherwise falls back to its registered default. Colors are stored as strings and are turned
 * into brushes only inside ReverseColors, which uses the private colorsReversed flag to alternate
 * the control's Foreground and Background between the two Color1 values. The constructor must run
 * InitializeComponent before the click handler can close PopupTT.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using JTAlertV2.Manager.Windows.Callsigns.Models;

namespace JTAlertV2.Manager.Windows.Callsigns;

public partial class CallsignViewEx
{
    #region Constants and Data

    /// <summary>
    /// Chooses the pair the next non-reset ReverseColors call applies: false applies
    /// Color1Foreground/Color1Background as they are, and true applies them swapped. It starts
    /// false, so the first call after construction applies the normal pair and sets the flag to
    /// true. Only the second call actually swaps.
    /// </summary>
    private bool colorsReversed = false;

    #endregion

    public CallsignViewEx()
    {
        // Loads the control's markup and assigns its named elements, such as PopupTT. Anything
        // that touches those elements, including ButtonBase_OnClick, relies on this having run
        // first.
        InitializeComponent();
    }

    #region DependencyProperties
    
    /// <summary>
    /// An empty PropertyMetadata means an unset Id reads back as Guid.Empty. Each Register call
    /// runs once, in field order, when the class is first used. Registering the same name twice for
    /// this owner type would throw at that point, and nameof keeps every registered name equal to
    /// its wrapper property.
    /// </summary>
    public static readonly DependencyProperty IdProperty = DependencyProperty.Register(nameof(Id), typeof(Guid), typeof(CallsignViewEx), new PropertyMetadata());

    /// <summary>
    /// This wrapper, like every one below, only forwards to GetValue/SetValue. WPF bindings and
    /// styles write the dependency property directly without calling the wrapper. Logic added to a
    /// setter would therefore not run for them; it belongs in a property-changed callback in the
    /// metadata.
    /// </summary>
    public Guid Id // NOSONAR
    {
        get => (Guid)GetValue(IdProperty);
        set => SetValue(IdProperty, value);
    }

    /// <summary>
    /// The three callsign text parts default to string.Empty rather than null, so readers get an
    /// empty string until something is set. FrameworkPropertyMetadata given only a default sets no
    /// options, so these behave like plain PropertyMetadata here.
    /// </summary>
    public static readonly DependencyProperty CallsignTextProperty = // NOSONAR
        DependencyProperty.Register(nameof(CallsignText), typeof(string), typeof(CallsignViewEx), new FrameworkPropertyMetadata(string.Empty));

    public static readonly DependencyProperty CallsignPrefixProperty = // NOSONAR
        DependencyProperty.Register(nameof(CallsignPrefix), typeof(string), typeof(CallsignViewEx), new FrameworkPropertyMetadata(string.Empty));

    public static readonly DependencyProperty CallsignSuffixProperty = // NOSONAR
        DependencyProperty.Register(nameof(CallsignSuffix), typeof(string), typeof(CallsignViewEx), new FrameworkPropertyMetadata(string.Empty));

    /// <summary>
    /// The prefix and suffix switches default to true, so both parts count as visible unless a
    /// caller turns them off.
    /// </summary>
    public static readonly DependencyProperty IsCallsignPrefixVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsCallsignPrefixVisible), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata(true));

    public static readonly DependencyProperty IsCallsignSuffixVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsCallsignSuffixVisible), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata(true));

    /// <summary>
    /// GetValue returns object, and the cast back to string cannot fail on a wrong type because
    /// SetValue rejects values that do not match the registered type. It can still return null if
    /// null was set explicitly.
    /// </summary>
    public string CallsignText // NOSONAR
    {
        get => (string)GetValue(CallsignTextProperty);
        set => SetValue(CallsignTextProperty, value);
    }

    public string CallsignPrefix // NOSONAR
    {
        get => (string) GetValue(CallsignPrefixProperty);
        set => SetValue(CallsignPrefixProperty, value);
    }

    public string CallsignSuffix // NOSONAR
    {
        get => (string)GetValue(CallsignSuffixProperty);
        set => SetValue(CallsignSuffixProperty, value);
    }

    public bool IsCallsignPrefixVisible // NOSONAR
    {
        get => (bool)GetValue(IsCallsignPrefixVisibleProperty);
        set => SetValue(IsCallsignPrefixVisibleProperty, value);
    }

    public bool IsCallsignSuffixVisible // NOSONAR
    {
        get => (bool)GetValue(IsCallsignSuffixVisibleProperty);
        set => SetValue(IsCallsignSuffixVisibleProperty, value);
    }


    /// <summary>
    /// The country text parts mirror the callsign parts: three strings, each defaulting to empty.
    /// </summary>
    public static readonly DependencyProperty CountryTextProperty = // NOSONAR
        DependencyProperty.Register(nameof(CountryText), typeof(string), typeof(CallsignViewEx), new FrameworkPropertyMetadata(string.Empty));

    public static readonly DependencyProperty CountryPrefixProperty = // NOSONAR
        DependencyProperty.Register(nameof(CountryPrefix), typeof(string), typeof(CallsignViewEx), new FrameworkPropertyMetadata(string.Empty));

    public static readonly DependencyProperty CountrySuffixProperty = // NOSONAR
        DependencyProperty.Register(nameof(CountrySuffix), typeof(string), typeof(CallsignViewEx), new FrameworkPropertyMetadata(string.Empty));

    /// <summary>
    /// IsCountryVisible and the two country part switches all default to true. They are separate
    /// properties, and nothing in this code keeps them in step with one another.
    /// </summary>
    public static readonly DependencyProperty IsCountryVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsCountryVisible), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata(true));

    public static readonly DependencyProperty IsCountryPrefixVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsCountryPrefixVisible), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata(true));

    public static readonly DependencyProperty IsCountrySuffixVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsCountrySuffixVisible), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata(true));


    public string CountryText
    {
        get => (string)GetValue(CountryTextProperty);
        set => SetValue(CountryTextProperty, value);
    }

    public string CountryPrefix // NOSONAR
    {
        get => (string)GetValue(CountryPrefixProperty);
        set => SetValue(CountryPrefixProperty, value);
    }

    public string CountrySuffix // NOSONAR
    {
        get => (string)GetValue(CountrySuffixProperty);
        set => SetValue(CountrySuffixProperty, value);
    }

    public bool IsCountryVisible
    {
        get => (bool)GetValue(IsCountryVisibleProperty);
        set => SetValue(IsCountryVisibleProperty, value);
    }

    public bool IsCountryPrefixVisible // NOSONAR
    {
        get => (bool)GetValue(IsCountryPrefixVisibleProperty);
        set => SetValue(IsCountryPrefixVisibleProperty, value);
    }

    public bool IsCountrySuffixVisible // NOSONAR
    {
        get => (bool)GetValue(IsCountrySuffixVisibleProperty);
        set => SetValue(IsCountrySuffixVisibleProperty, value);
    }


    /// <summary>
    /// BadgeText starts empty. The badge has its own text, position and visibility properties,
    /// separate from BadgeType and the per-kind enable switches further down.
    /// </summary>
    public static readonly DependencyProperty BadgeTextProperty = // NOSONAR
        DependencyProperty.Register(nameof(BadgeText), typeof(string), typeof(CallsignViewEx), new FrameworkPropertyMetadata(string.Empty));

    /// <summary>
    /// IsBadgeOnLeft is the only badge setting that defaults to false.
    /// </summary>
    public static readonly DependencyProperty IsBadgeOnLeftProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsBadgeOnLeft), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(false));

    public static readonly DependencyProperty IsBadgeVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsBadgeVisible), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata(true));


    public string BadgeText
    {
        get => (string)GetValue(BadgeTextProperty);
        set => SetValue(BadgeTextProperty, value);
    }

    public bool IsBadgeOnLeft // NOSONAR
    {
        set => SetValue(IsBadgeOnLeftProperty, value);
        get => (bool)GetValue(IsBadgeOnLeftProperty);
    }

    public bool IsBadgeVisible // NOSONAR
    {
        get => (bool)GetValue(IsBadgeVisibleProperty);
        set => SetValue(IsBadgeVisibleProperty, value);
    }


    /// <summary>
    /// The three flag visibility switches default to true. They are distinct from IsLotw, IsEqsl
    /// and IsOnline, which hold the flag state itself.
    /// </summary>
    public static readonly DependencyProperty IsOnlineFlagVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsOnlineFlagVisible), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata(true));

    public static readonly DependencyProperty IsLotwFlagVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsLotwFlagVisible), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata(true));

    public static readonly DependencyProperty IsEqslFlagVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsEqslFlagVisible), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata(true));

    public bool IsOnlineFlagVisible // NOSONAR
    {
        get => (bool)GetValue(IsOnlineFlagVisibleProperty);
        set => SetValue(IsOnlineFlagVisibleProperty, value);
    }

    public bool IsLotwFlagVisible // NOSONAR
    {
        get => (bool)GetValue(IsLotwFlagVisibleProperty);
        set => SetValue(IsLotwFlagVisibleProperty, value);
    }

    public bool IsEqslFlagVisible // NOSONAR
    {
        get => (bool)GetValue(IsEqslFlagVisibleProperty);
        set => SetValue(IsEqslFlagVisibleProperty, value);
    }


    /// <summary>
    /// Every tooltip switch defaults to true. This includes the master IsToolTipEnabled and the
    /// per-section location, station and decode switches.
    /// </summary>
    public static readonly DependencyProperty IsToolTipEnabledProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsToolTipEnabled), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata(true));

    public static readonly DependencyProperty IsToolTipLocationVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsToolTipLocationVisible), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata(true));

    public static readonly DependencyProperty IsToolTipStationVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsToolTipStationVisible), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata(true));

    public static readonly DependencyProperty IsToolTipDecodeVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsToolTipDecodeVisible), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata(true));

    /// <summary>
    /// Placement is kept as the Primitives PlacementMode enum, defaulting to Bottom, so no string
    /// parsing is involved.
    /// </summary>
    public static readonly DependencyProperty ToolTipPlacementProperty = // NOSONAR
        DependencyProperty.Register(nameof(ToolTipPlacement), typeof(PlacementMode), typeof(CallsignViewEx), new PropertyMetadata(PlacementMode.Bottom));

    public bool IsToolTipEnabled // NOSONAR
    {
        get => (bool) GetValue(IsToolTipEnabledProperty);
        set => SetValue(IsToolTipEnabledProperty, value);
    }

    public bool IsToolTipLocationVisible // NOSONAR
    {
        get => (bool)GetValue(IsToolTipLocationVisibleProperty);
        set => SetValue(IsToolTipLocationVisibleProperty, value);
    }

    public bool IsToolTipStationVisible // NOSONAR
    {
        get => (bool)GetValue(IsToolTipStationVisibleProperty);
        set => SetValue(IsToolTipStationVisibleProperty, value);
    }

    public bool IsToolTipDecodeVisible // NOSONAR
    {
        get => (bool)GetValue(IsToolTipDecodeVisibleProperty);
        set => SetValue(IsToolTipDecodeVisibleProperty, value);
    }

    public PlacementMode ToolTipPlacement // NOSONAR
    {
        get => (PlacementMode)GetValue(ToolTipPlacementProperty);
        set => SetValue(ToolTipPlacementProperty, value);
    }


    /// <summary>
    /// The symbol geometries have no default and read as null until a caller assigns one.
    /// </summary>
    public static readonly DependencyProperty LotwSymbolGeometryProperty = // NOSONAR
        DependencyProperty.Register(nameof(LotwSymbolGeometry), typeof(StreamGeometry), typeof(CallsignViewEx), new PropertyMetadata());

    public static readonly DependencyProperty EqslSymbolGeometryProperty =// NOSONAR
        DependencyProperty.Register(nameof(EqslSymbolGeometry), typeof(StreamGeometry), typeof(CallsignViewEx), new PropertyMetadata());

    public static readonly DependencyProperty OnlineSymbolGeometryProperty = // NOSONAR
        DependencyProperty.Register(nameof(OnlineSymbolGeometry), typeof(StreamGeometry), typeof(CallsignViewEx), new PropertyMetadata());

    public StreamGeometry LotwSymbolGeometry // NOSONAR
    {
        get => (StreamGeometry) GetValue(LotwSymbolGeometryProperty);
        set => SetValue(LotwSymbolGeometryProperty, value);
    }

    public StreamGeometry EqslSymbolGeometry // NOSONAR
    {
        get => (StreamGeometry)GetValue(EqslSymbolGeometryProperty);
        set => SetValue(EqslSymbolGeometryProperty, value);
    }

    public StreamGeometry OnlineSymbolGeometry // NOSONAR
    {
        get => (StreamGeometry)GetValue(OnlineSymbolGeometryProperty);
        set => SetValue(OnlineSymbolGeometryProperty, value);
    }


    /// <summary>
    /// BorderWidth is registered as int, so its default must be the int literal 2. A default of 2.0
    /// would fail Register's type check and throw when the class is first loaded. The same rule
    /// ties SymbolSize to the int 7 and NewScale to the double 1.0.
    /// </summary>
    public static readonly DependencyProperty BorderWidthProperty = // NOSONAR
        DependencyProperty.Register(nameof(BorderWidth), typeof(int), typeof(CallsignViewEx), new FrameworkPropertyMetadata(2));

    /// <summary>
    /// Colors are kept as strings, not brushes. Each default is a Colors member passed through
    /// ToString, which produces an #AARRGGBB hex string that ToBrush can parse back into a brush.
    /// </summary>
    public static readonly DependencyProperty BorderColorProperty = // NOSONAR
        DependencyProperty.Register(nameof(BorderColor), typeof(string), typeof(CallsignViewEx), new FrameworkPropertyMetadata(Colors.Silver.ToString()));

    /// <summary>
    /// Color1Background and Color1Foreground are the only colors ReverseColors reads. With the
    /// defaults, White background and Black foreground form the normal pair.
    /// </summary>
    public static readonly DependencyProperty Color1BackgroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(Color1Background), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.White.ToString()));

    public static readonly DependencyProperty Color1ForegroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(Color1Foreground), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.Black.ToString()));

    public static readonly DependencyProperty Color2BackgroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(Color2Background), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.White.ToString()));

    public static readonly DependencyProperty Color2ForegroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(Color2Foreground), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.Black.ToString()));

    /// <summary>
    /// There is one background color for each badge kind, all stored as hex strings. The
    /// foregrounds follow.
    /// </summary>
    public static readonly DependencyProperty BadgeCQBackgroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(BadgeCQBackground), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.Green.ToString()));

    public static readonly DependencyProperty BadgeDXBackgroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(BadgeDXBackground), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.Purple.ToString()));

    public static readonly DependencyProperty Badge73BackgroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(Badge73Background), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.Lime.ToString()));

    public static readonly DependencyProperty BadgePOTABackgroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(BadgePOTABackground), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.DarkRed.ToString()));

    public static readonly DependencyProperty BadgeSOTABackgroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(BadgeSOTABackground), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.DarkGreen.ToString()));

    /// <summary>
    /// Badge foreground defaults are White for CQ and DX, Black for 73, and Yellow for POTA and
    /// SOTA.
    /// </summary>
    public static readonly DependencyProperty BadgeCQForegroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(BadgeCQForeground), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.White.ToString()));

    public static readonly DependencyProperty BadgeDXForegroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(BadgeDXForeground), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.White.ToString()));

    public static readonly DependencyProperty Badge73ForegroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(Badge73Foreground), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.Black.ToString()));

    public static readonly DependencyProperty BadgePOTAForegroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(BadgePOTAForeground), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.Yellow.ToString()));

    public static readonly DependencyProperty BadgeSOTAForegroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(BadgeSOTAForeground), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.Yellow.ToString()));

    /// <summary>
    /// This default is a single CallsignTTipData created once when the class loads. WPF hands that
    /// same instance to every control that never sets TTipData, so changing its members through one
    /// control is seen by all such controls. Assigning a fresh instance to each control keeps them
    /// independent.
    /// </summary>
    public static readonly DependencyProperty TTipDataProperty = // NOSONAR
        DependencyProperty.Register(nameof(TTipData), typeof(CallsignTTipData), typeof(CallsignViewEx), new PropertyMetadata(new CallsignTTipData()));


    /// <summary>
    /// The int cast matches the registered type, and SetValue throws if anything other than an int
    /// is assigned, so this getter always gets an int.
    /// </summary>
    public int BorderWidth // NOSONAR
    {
        get => (int)GetValue(BorderWidthProperty);
        set => SetValue(BorderWidthProperty, value);
    }

    public string BorderColor // NOSONAR
    {
        get => (string) GetValue(BorderColorProperty);
        set => SetValue(BorderColorProperty, value);
    }

    public string Color1Background // NOSONAR
    {
        get => (string) GetValue(Color1BackgroundProperty);
        set => SetValue(Color1BackgroundProperty, value);
    }

    public string Color1Foreground // NOSONAR
    {
        get => (string) GetValue(Color1ForegroundProperty);
        set => SetValue(Color1ForegroundProperty, value);
    }

    public string Color2Background // NOSONAR
    {
        get => (string) GetValue(Color2BackgroundProperty);
        set => SetValue(Color2BackgroundProperty, value);
    }

    public string Color2Foreground // NOSONAR
    {
        get => (string) GetValue(Color2ForegroundProperty);
        set => SetValue(Color2ForegroundProperty, value);
    }

    public string BadgeCQBackground // NOSONAR
    {
        get => (string)GetValue(BadgeCQBackgroundProperty);
        set => SetValue(BadgeCQBackgroundProperty, value);
    }

    public string BadgeDXBackground // NOSONAR
    {
        get => (string)GetValue(BadgeDXBackgroundProperty);
        set => SetValue(BadgeDXBackgroundProperty, value);
    }

    public string Badge73Background // NOSONAR
    {
        get => (string)GetValue(Badge73BackgroundProperty);
        set => SetValue(Badge73BackgroundProperty, value);
    }

    public string BadgePOTABackground // NOSONAR
    {
        get => (string)GetValue(BadgePOTABackgroundProperty);
        set => SetValue(BadgePOTABackgroundProperty, value);
    }

    public string BadgeSOTABackground // NOSONAR
    {
        get => (string)GetValue(BadgeSOTABackgroundProperty);
        set => SetValue(BadgeSOTABackgroundProperty, value);
    }


    public string BadgeCQForeground // NOSONAR
    {
        get => (string)GetValue(BadgeCQForegroundProperty);
        set => SetValue(BadgeCQForegroundProperty, value);
    }

    public string BadgeDXForeground // NOSONAR
    {
        get => (string)GetValue(BadgeDXForegroundProperty);
        set => SetValue(BadgeDXForegroundProperty, value);
    }

    public string Badge73Foreground // NOSONAR
    {
        get => (string)GetValue(Badge73ForegroundProperty);
        set => SetValue(Badge73ForegroundProperty, value);
    }

    public string BadgePOTAForeground // NOSONAR
    {
        get => (string)GetValue(BadgePOTAForegroundProperty);
        set => SetValue(BadgePOTAForegroundProperty, value);
    }

    public string BadgeSOTAForeground // NOSONAR
    {
        get => (string)GetValue(BadgeSOTAForegroundProperty);
        set => SetValue(BadgeSOTAForegroundProperty, value);
    }


    /// <summary>
    /// Unless it has been replaced, this returns the shared default instance described at the
    /// registration above.
    /// </summary>
    public CallsignTTipData TTipData // NOSONAR
    {
        get => (CallsignTTipData)GetValue(TTipDataProperty);
        set => SetValue(TTipDataProperty, value);
    }


    /// <summary>
    /// IsLotw, IsEqsl, IsOnline and IsBadge are registered without a default value, so each starts
    /// as false.
    /// </summary>
    public static readonly DependencyProperty IsLotwProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsLotw), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata());

    public static readonly DependencyProperty IsEqslProperty =
        DependencyProperty.Register(nameof(IsEqsl), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata());

    public static readonly DependencyProperty IsOnlineProperty = 
        DependencyProperty.Register(nameof(IsOnline), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata());

    public static readonly DependencyProperty IsBadgeProperty = 
        DependencyProperty.Register(nameof(IsBadge), typeof(bool), typeof(CallsignViewEx), new FrameworkPropertyMetadata());


    public bool IsLotw
    {
        get => (bool)GetValue(IsLotwProperty);
        set => SetValue(IsLotwProperty, value);
    }

    public bool IsEqsl
    {
        get => (bool)GetValue(IsEqslProperty);
        set => SetValue(IsEqslProperty, value);
    }

    public bool IsOnline
    {
        get => (bool)GetValue(IsOnlineProperty);
        set => SetValue(IsOnlineProperty, value);
    }

    public bool IsBadge
    {
        get => (bool)GetValue(IsBadgeProperty);
        set => SetValue(IsBadgeProperty, value);
    }


    /// <summary>
    /// SymbolSize is an int defaulting to 7. NewScale is a double defaulting to 1.0, so an unset
    /// scale leaves sizes unchanged when multiplied by it.
    /// </summary>
    public static readonly DependencyProperty SymbolSizeProperty = // NOSONAR
        DependencyProperty.Register(nameof(SymbolSize), typeof(int), typeof(CallsignViewEx), new FrameworkPropertyMetadata(7));

    public static readonly DependencyProperty NewScaleProperty = // NOSONAR
        DependencyProperty.Register(nameof(NewScale), typeof(double), typeof(CallsignViewEx), new FrameworkPropertyMetadata(1.0));

    /// <summary>
    /// ContentWidth is stored as text with the default word Auto, not as a number or a GridLength.
    /// </summary>
    public static readonly DependencyProperty ContentWidthProperty = // NOSONAR
        DependencyProperty.Register(nameof(ContentWidth), typeof(string), typeof(CallsignViewEx), new PropertyMetadata("Auto"));


    public int SymbolSize // NOSONAR
    {
        get => (int) GetValue(SymbolSizeProperty);
        set => SetValue(SymbolSizeProperty, value);
    }

    public double NewScale // NOSONAR
    {
        get => (double) GetValue(NewScaleProperty);
        set => SetValue(NewScaleProperty, value);
    }

    public string ContentWidth // NOSONAR
    {
        get => (string) GetValue(ContentWidthProperty);
        set => SetValue(ContentWidthProperty, value);
    }


    /// <summary>
    /// BadgeType defaults to BadgeType.None, which is kept apart from the IsBadge flag and
    /// IsBadgeVisible.
    /// </summary>
    public static readonly DependencyProperty BadgeTypeProperty = // NOSONAR
        DependencyProperty.Register(nameof(BadgeType), typeof(BadgeType), typeof(CallsignViewEx), new PropertyMetadata(BadgeType.None));


    public BadgeType BadgeType // NOSONAR
    {
        get => (BadgeType)GetValue(BadgeTypeProperty);
        set => SetValue(BadgeTypeProperty, value);
    }

    /// <summary>
    /// All five badge kind switches default to true, so every badge kind is allowed unless a caller
    /// turns it off.
    /// </summary>
    public static readonly DependencyProperty IsBadgeCQEnabledProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsBadgeCQEnabled), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(true));

    public static readonly DependencyProperty IsBadgeDXEnabledProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsBadgeDXEnabled), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(true));

    public static readonly DependencyProperty IsBadge73EnabledProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsBadge73Enabled), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(true));

    public static readonly DependencyProperty IsBadgePOTAEnabledProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsBadgePOTAEnabled), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(true));

    public static readonly DependencyProperty IsBadgeSOTAEnabledProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsBadgeSOTAEnabled), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(true));


    public bool IsBadgeCQEnabled // NOSONAR
    {
        get => (bool)GetValue(IsBadgeCQEnabledProperty);
        set => SetValue(IsBadgeCQEnabledProperty, value);
    }

    public bool IsBadgeDXEnabled // NOSONAR
    {
        get => (bool)GetValue(IsBadgeDXEnabledProperty);
        set => SetValue(IsBadgeDXEnabledProperty, value);
    }

    public bool IsBadge73Enabled // NOSONAR
    {
        get => (bool)GetValue(IsBadge73EnabledProperty);
        set => SetValue(IsBadge73EnabledProperty, value);
    }

    public bool IsBadgePOTAEnabled // NOSONAR
    {
        get => (bool)GetValue(IsBadgePOTAEnabledProperty);
        set => SetValue(IsBadgePOTAEnabledProperty, value);
    }

    public bool IsBadgeSOTAEnabled // NOSONAR
    {
        get => (bool)GetValue(IsBadgeSOTAEnabledProperty);
        set => SetValue(IsBadgeSOTAEnabledProperty, value);
    }


    /// <summary>
    /// The border switches do not share one default: CQ and DX start true, while 73, POTA and SOTA
    /// start false.
    /// </summary>
    public static readonly DependencyProperty IsBorderCQEnabledProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsBorderCQEnabled), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(true));

    public static readonly DependencyProperty IsBorderDXEnabledProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsBorderDXEnabled), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(true));

    public static readonly DependencyProperty IsBorder73EnabledProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsBorder73Enabled), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(false));

    public static readonly DependencyProperty IsBorderPOTAEnabledProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsBorderPOTAEnabled), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(false));

    public static readonly DependencyProperty IsBorderSOTAEnabledProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsBorderSOTAEnabled), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(false));


    public bool IsBorderCQEnabled // NOSONAR
    {
        get => (bool) GetValue(IsBorderCQEnabledProperty);
        set => SetValue(IsBorderCQEnabledProperty, value);
    }

    public bool IsBorderDXEnabled // NOSONAR
    {
        get => (bool) GetValue(IsBorderDXEnabledProperty);
        set => SetValue(IsBorderDXEnabledProperty, value);
    }

    public bool IsBorder73Enabled // NOSONAR
    {
        get => (bool) GetValue(IsBorder73EnabledProperty);
        set => SetValue(IsBorder73EnabledProperty, value);
    }

    public bool IsBorderPOTAEnabled // NOSONAR
    {
        get => (bool) GetValue(IsBorderPOTAEnabledProperty);
        set => SetValue(IsBorderPOTAEnabledProperty, value);
    }

    public bool IsBorderSOTAEnabled // NOSONAR
    {
        get => (bool) GetValue(IsBorderSOTAEnabledProperty);
        set => SetValue(IsBorderSOTAEnabledProperty, value);
    }

    /// <summary>
    /// FontWeight is a struct, and the default here is FontWeights.Thin, not the usual Normal.
    /// </summary>
    public static readonly DependencyProperty CallsignFontWeightProperty = // NOSONAR
        DependencyProperty.Register(nameof(CallsignFontWeight), typeof(FontWeight), typeof(CallsignViewEx), new PropertyMetadata(FontWeights.Thin));

    public FontWeight CallsignFontWeight // NOSONAR
    {
        get => (FontWeight)GetValue(CallsignFontWeightProperty);
        set => SetValue(CallsignFontWeightProperty, value);
    }

    /// <summary>
    /// The stats panel defaults to hidden, and AllowStatsDisplay also defaults to false. The count,
    /// time and level items inside it default to visible, so hiding the panel does not reset them.
    /// </summary>
    public static readonly DependencyProperty IsStatsPanelVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsStatsPanelVisible), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(false));

    public static readonly DependencyProperty IsStatsCountVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsStatsCountVisible), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(true));

    public static readonly DependencyProperty IsStatsTimeVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsStatsTimeVisible), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(true));

    public static readonly DependencyProperty IsStatsLevelVisibleProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsStatsLevelVisible), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(true));


    public bool IsStatsPanelVisible // NOSONAR
    {
        get => (bool) GetValue(IsStatsPanelVisibleProperty);
        set => SetValue(IsStatsPanelVisibleProperty, value);
    }

    public bool IsStatsCountVisible // NOSONAR
    {
        get => (bool) GetValue(IsStatsCountVisibleProperty);
        set => SetValue(IsStatsCountVisibleProperty, value);
    }

    public bool IsStatsTimeVisible // NOSONAR
    {
        get => (bool) GetValue(IsStatsTimeVisibleProperty);
        set => SetValue(IsStatsTimeVisibleProperty, value);
    }

    public bool IsStatsLevelVisible // NOSONAR
    {
        get => (bool) GetValue(IsStatsLevelVisibleProperty);
        set => SetValue(IsStatsLevelVisibleProperty, value);
    }


    /// <summary>
    /// Stats colors follow the same string convention as the other colors and default to White
    /// background with Black foreground.
    /// </summary>
    public static readonly DependencyProperty StatsBackgroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(StatsBackground), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.White.ToString()));

    public static readonly DependencyProperty StatsForegroundProperty = // NOSONAR
        DependencyProperty.Register(nameof(StatsForeground), typeof(string), typeof(CallsignViewEx), new PropertyMetadata(Colors.Black.ToString()));

    /// <summary>
    /// StatsViewCount and StatsLevelValue both default to 1, not 0.
    /// </summary>
    public static readonly DependencyProperty StatsViewCountProperty = // NOSONAR
        DependencyProperty.Register(nameof(StatsViewCount), typeof(int), typeof(CallsignViewEx), new PropertyMetadata(1));

    /// <summary>
    /// No default is given, so StatsDateTime reads as default(DateTime), which is
    /// DateTime.MinValue, and StatsTimeSpan reads as TimeSpan.Zero until they are set.
    /// </summary>
    public static readonly DependencyProperty StatsDateTimeProperty = // NOSONAR
        DependencyProperty.Register(nameof(StatsDateTime), typeof(DateTime), typeof(CallsignViewEx), new PropertyMetadata());

    public static readonly DependencyProperty StatsTimeSpanProperty = // NOSONAR
        DependencyProperty.Register(nameof(StatsTimeSpan), typeof(TimeSpan), typeof(CallsignViewEx), new PropertyMetadata());

    public static readonly DependencyProperty StatsLevelValueProperty = // NOSONAR
        DependencyProperty.Register(nameof(StatsLevelValue), typeof(int), typeof(CallsignViewEx), new PropertyMetadata(1));

    public static readonly DependencyProperty AllowStatsDisplayProperty = // NOSONAR
        DependencyProperty.Register(nameof(AllowStatsDisplay), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(false));



    public string StatsBackground // NOSONAR
    {
        get => (string) GetValue(StatsBackgroundProperty);
        set => SetValue(StatsBackgroundProperty, value);
    }

    public string StatsForeground // NOSONAR
    {
        get => (string) GetValue(StatsForegroundProperty);
        set => SetValue(StatsForegroundProperty, value);
    }

    public int StatsViewCount // NOSONAR
    {
        get => (int) GetValue(StatsViewCountProperty);
        set => SetValue(StatsViewCountProperty, value);
    }

    public DateTime StatsDateTime // NOSONAR
    {
        get => (DateTime) GetValue(StatsDateTimeProperty);
        set => SetValue(StatsDateTimeProperty, value);
    }

    public TimeSpan StatsTimeSpan // NOSONAR
    {
        get => (TimeSpan) GetValue(StatsTimeSpanProperty);
        set => SetValue(StatsTimeSpanProperty, value);
    }

    public int StatsLevelValue // NOSONAR
    {
        get => (int) GetValue(StatsLevelValueProperty);
        set => SetValue(StatsLevelValueProperty, value);
    }

    public bool AllowStatsDisplay // NOSONAR
    {
        get => (bool) GetValue(AllowStatsDisplayProperty);
        set => SetValue(AllowStatsDisplayProperty, value);
    }


    /// <summary>
    /// IsBlink is a plain bool defaulting to false. This code contains no timer or animation that
    /// reads it.
    /// </summary>
    public static readonly DependencyProperty IsBlinkProperty = // NOSONAR
        DependencyProperty.Register(nameof(IsBlink), typeof(bool), typeof(CallsignViewEx), new PropertyMetadata(false));

    public bool IsBlink // NOSONAR
    {
        get => (bool) GetValue(IsBlinkProperty);
        set => SetValue(IsBlinkProperty, value);
    }


    #endregion


    #region Event Handlers

    private void MenuItem_Click(object sender, RoutedEventArgs e) // NOSONAR
    {

    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Writes a color pair into the control's own Foreground and Background. With reset true it
    /// always applies the normal Color1 pair and clears the flag. Otherwise it applies the pair
    /// chosen by colorsReversed and then flips the flag, so calls alternate: starting from false,
    /// call one gives normal, call two gives swapped and call three gives normal again. The brushes
    /// are set as local values, so they override styled or inherited Foreground/Background.
    /// </summary>
    public void ReverseColors(bool reset = false)
    {
        // This path returns before the flip at the end. After a reset, the next call therefore
        // applies the normal pair once more, and only the call after that swaps.
        if (reset)
        {
            Foreground = ToBrush(Color1Foreground);
            Background = ToBrush(Color1Background);
            colorsReversed = false;
            return;
        }
        
        // In the swapped case the Color1Background string becomes the Foreground brush and
        // Color1Foreground becomes the Background. With the defaults that gives a White foreground
        // on a Black background.
        if (colorsReversed)
        {
            Foreground = ToBrush(Color1Background);
            Background = ToBrush(Color1Foreground);
        }
        else
        {
            Foreground = ToBrush(Color1Foreground);
            Background = ToBrush(Color1Background);
        }

        // The flag is flipped after the brushes are applied, so it always describes the pair the
        // next call will use, not the pair now shown.
        colorsReversed = !colorsReversed;
    }

    /// <summary>
    /// A null or empty string yields a null brush instead of an exception, and assigning that null
    /// to Foreground or Background sets no brush. Any other string goes through a new
    /// BrushConverter on each call. Named colors such as Red and hex strings in the form produced
    /// by Colors.X.ToString both parse. An unrecognised string makes ConvertFromString throw, and
    /// that exception passes straight out of ReverseColors.
    /// </summary>
    private static Brush ToBrush(string color) =>
        string.IsNullOrEmpty(color) ? null : (Brush) new BrushConverter().ConvertFromString(color);


    /// <summary>
    /// Closes the popup named PopupTT by setting IsOpen to false. The popup is an element from the
    /// markup, so this relies on InitializeComponent having run in the constructor.
    /// </summary>
    private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
    {
        PopupTT.IsOpen = false;
    }
    

    #endregion
}
