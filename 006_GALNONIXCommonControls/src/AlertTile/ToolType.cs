/*
 * Declares the enums shared by the alert tile controls. For each settings group it also declares a
 * change enum paired with a delegate that carries one member, so a settings object can report
 * which single property changed. ToolTipChange and its delegate are the pair ToolTipProps raises.
 * Borders, data, flags, flashing, level bars, status, text and the tile follow the same
 * enum-plus-delegate shape.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace GALNONIX.CommonControls.AlertTile
{
    /// <summary>
    /// Two-letter codes with implicit values 0 to 6 in declaration order.
    /// </summary>
    public enum Continent
    {
        AF,     // Africa
        AN,     // Antarctica
        AS,     // Asia
        EU,     // Europe
        NA,     // North America
        OC,     // Oceania
        SA,     // South America
    }

    /// <summary>
    /// One member per ToolTipProps property, and each property's setter passes its own member.
    /// </summary>
    public enum ToolTipChange
    {
        Enabled,
        Title,
        Text,
        Icon,
        IsBalloon,
        AutoPopDelay,
        InitialDelay,
        ReshowDelay,
        ShowAlways,
        UseAnimation,
        UseFading,
        ShowLocation,
        ShowDistanceSP,
        ShowDistanceLP,
        ShowAlerts,
        ShowQsl,
        ShowB4
    }
    /// <summary>
    /// Handlers get only which property changed, not its value, so they must read the value back
    /// from the settings object.
    /// </summary>
    public delegate void ToolTipPropChangedEventHandler(ToolTipChange propertyname);

    public enum CountryPrefixType
    {
        None,          // default
        State,         // US State
        Signal,
    }


    /// <summary>
    /// The nine fixed positions run row by row, left to right, so TopLeft is 0 and BottomRight is
    /// 8. UserDefined follows at 9.
    /// </summary>
    public enum ContentPosition    // Position of the main panel content inside the panel
    {
        TopLeft,
        TopCenter,
        TopRight,

        MiddleLeft,
        MiddleCenter,
        MiddleRight,

        BottomLeft,
        BottomCenter,
        BottomRight,

        UserDefined
    }

    public enum BorderChange
    {
        Enabled,
        Visible,
        Width,
        Margin,
        Padding,
        Color
    }
    public delegate void BorderPropsChangedEventHandler(BorderChange propertyname);

    public enum DataChange
    {
        Callsign,
        Country,
        Level,
        Signal,
        Mode,
        Continent,
        County,
        StateCode,
        StateName,
        CqZone,
        ItuZone,
        Grid,
        Prefix,
        Marathon,
        DistanceSP,
        DistanceLP,
        BearingSP,
        BearingLP,
        IsCq,
        IsB4,
        IsEqsl,
        IsLotw,
        TxtMsgOn,
        B4Date,
        LotwDate,
        Keyword,
        Alert,
        DecodeText,
        TimeStamp,

        /// <summary>
        /// Every field at once; the tile then rebuilds only its status line.
        /// </summary>
        ALL,
    }
    public delegate void DataPropsChangedEventHandler(DataChange propertyname);

    public enum FlagPos
    { 
      Top, 
      Middle, 
      Bottom 
    }

    /// <summary>
    /// Blank lines split the shapes into three groups. Values are implicit and run from 0 for
    /// FlagTopLeft to 12 for Star6Point.
    /// </summary>
    public enum FlagType
    {
        FlagTopLeft,
        FlagTopRight,
        FlagBotLeft,
        FlagBotRight,
        TriangleUp,
        TriangleDown,
        TriangleLeft,
        TriangleRight,

        Circle,
        Rectangle,
        Diamond,

        Star5Point,
        Star6Point,
    }

    /// <summary>
    /// Besides fixed corners and sides, a position can sit at the head or tail of the callsign or
    /// country text. UserDefined is last, at value 10.
    /// </summary>
    public enum FlagPosition
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        SideLeft,
        SideRight,
        CallsignHead,
        CallsignTail,
        CountryHead,
        CountryTail,

        UserDefined
    }

    public enum FlagChange
    {
        Color,
        Shape,
        Size,
        FlagSize,
        Position,
        Padding,
        Resize,
        Visible,
        GPath,

        /// <summary>
        /// Every setting at once; like Visible, it only repaints the flag.
        /// </summary>
        ALL,
    }
    public delegate void FlagPropsChangedEventHandler(FlagChange propertyname);

    public enum FlashChange
    {
        Enabled,
        Interval,
    }
    public delegate void FlashPropsChangedEventHandler(FlashChange propertyname);

    public enum LevelChange
    {
        Value,
        Visible,
        ForeColor,
        BackColor,
        Orientation,
        Position,
        Style,
        Padding,
        Segments,
    }

    public enum LevelOrientation
    {
        Horizontal,
        Vertical
    }

    public enum LevelStyle
    {
        Flat,
        Ramp
    }
    public delegate void LevelPropChangedEventHandler(LevelChange propertyname);

    /// <summary>
    /// Values are explicit, so casting a stored 0 to 3 yields the same mode even if members are
    /// reordered. Other ints cast without error but match no member.
    /// </summary>
    public enum Mode
    {
        JT4 = 0,      // JT4
        JT9 = 1,      // JT9
        JT65 = 2,     // JT65
        MSK144 = 3,
    }

    public enum MenuItems
    {
        QsoHistory,
        LogLookup,
        PathfinderLookup,
        QrzLookup,
        AddWantedCall,
        DelWantedCall,
        AddIgnoredCall,
        DelIgnoredCall,
        CallToClipboard,
        TxtMsgCall,
    }

    public enum StatusChange
    {
        Visible,
        Text,
        ForeColor,
        BackColor,
        Font,
        Position,
        Padding,
        ShowB4,
        ShowCq,
        ShowMode,
        ShowLotw,
        ShowEqsl,
        ShowState,
        ShowSignal,
        ShowTxtMsg,
    }
    public delegate void StatusPropChangedEventHandler(StatusChange propertyname);


    public enum TextChange
    {
        Text,
        ForeColor,
        BackColor,
        Font,
        Padding,
        Visible,
        AutoSize,
        Position,
    }
    public delegate void TextPropsChangedEventHandler(TextChange propertyname);

    public enum TileChange
    {
        Color,
        GradientColor1,
        GradientColor2,
        GradientBackground,
        Size,
        Location,
        LayoutName,
    }
    public delegate void TilePropsChangedEventHandler(TileChange propertyname);

    /// <summary>
    /// None is 0, so a default-initialized AlertType means no alert.
    /// </summary>
    public enum AlertType    // Alert types
    {
        None,
        OwnCall,
        CQ,
        Dxcc,
        Continent,
        CqZone,
        State,
        Marathon,
        Grid,
        Prefix,
        Callsign,
        County,
        Keyword
    }

    /// <summary>
    /// Two-letter codes in alphabetical order with implicit values, so AK is 0 and WY is 49.
    /// Inserting a code renumbers every member after it.
    /// </summary>
    public enum USState
    {
        AK,
        AL,
        AR,
        AZ,
        CA,
        CO,
        CT,
        DE,
        FL,
        GA,
        HI,
        IA,
        ID,
        IL,
        IN,
        KS,
        KY,
        LA,
        MA,
        MD,
        ME,
        MI,
        MN,
        MO,
        MS,
        MT,
        NC,
        ND,
        NE,
        NH,
        NJ,
        NM,
        NV,
        NY,
        OH,
        OK,
        OR,
        PA,
        RI,
        SC,
        SD,
        TN,
        TX,
        UT,
        VA,
        VT,
        WA,
        WI,
        WV,
        WY
    }
}
