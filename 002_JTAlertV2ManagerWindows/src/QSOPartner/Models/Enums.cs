/*
 * Declares the QSO-partner enums. BandCfmState, PropagationPathType, BandType and QSOStatus attach
 * Description strings and name Helpers.EnumDescriptionTypeConverter as their TypeConverter.
 * ControlType, Placement and LogFieldId carry neither.
 */
using System.ComponentModel;

namespace JTAlertV2.Manager.Windows.QSOPartner.Models;

public enum ControlType
{
    TextBox,
    ComboBox,
}

[TypeConverter(typeof(Helpers.EnumDescriptionTypeConverter))]
public enum BandCfmState
{
    /// <summary>
    /// None's description is a single space; the other states use the lowercase initial of their
    /// name.
    /// </summary>
    [Description(" ")] 
    None,
    [Description("w")] 
    Worked,
    [Description("c")] 
    Confirmed,
    [Description("v")] 
    Verified,
}

[TypeConverter(typeof(Helpers.EnumDescriptionTypeConverter))]
public enum PropagationPathType
{
    [Description(" ")]
    None,
    [Description("Short")]
    Short,
    [Description("Long")]
    Long
}

[TypeConverter(typeof(Helpers.EnumDescriptionTypeConverter))]
public enum BandType
{
    /// <summary>
    /// Unknown is the zero value, and the bands after it run from longest to shortest wavelength.
    /// </summary>
    [Description(" ")] 
    Unknown,
    /// <summary>
    /// Members start with B because identifiers can't begin with a digit; the description holds the
    /// plain band name.
    /// </summary>
    [Description("2200m")] 
    B2200m,
    [Description("630m")] 
    B630m,
    [Description("560m")] 
    B560m,
    [Description("160m")] 
    B160m,
    [Description("80m")] 
    B80m,
    [Description("60m")] 
    B60m,
    [Description("40m")] 
    B40m,
    [Description("30m")] 
    B30m,
    [Description("20m")] 
    B20m,
    [Description("17m")] 
    B17m,
    [Description("15m")] 
    B15m,
    [Description("12m")] 
    B12m,
    [Description("10m")] 
    B10m,
    [Description("8m")] 
    B8m,
    [Description("6m")] 
    B6m,
    [Description("5m")] 
    B5m,
    [Description("4m")] 
    B4m,
    [Description("2m")] 
    B2m,
}

[TypeConverter(typeof(Helpers.EnumDescriptionTypeConverter))]
public enum QSOStatus
{
    [Description("")] 
    Unknown,
    [Description("First QSO")] 
    FirstQSO,
    [Description("Worked B4")] 
    WorkedB4,
    [Description("New Band Mode")] 
    NewBandMode,
    [Description("New Mode Band")] 
    NewModeBand,
    [Description("New Band & Mode")] 
    NewBandAndMode
}

/// <summary>
/// Adds four corner positions to the four sides.
/// </summary>
public enum Placement
{
    Left,
    Right,
    Top,
    TopLeft,
    TopRight,
    Bottom,
    BottomLeft,
    BottomRight,
}

public enum LogFieldId
{
    /// <summary>
    /// None is the zero value, so a default LogFieldId names no field.
    /// </summary>
    None,

    Name,
    QTH,
    Grid,
    Power,
    Country,
    Dxcc,
    State,
    CQZone,
    ITUZone,
    Continent,
    Comments,
    QSLMessage,
    Path,
    Heading,
    Distance,
    RstS,
    RstR,
    ExchS,
    ExchR
}
