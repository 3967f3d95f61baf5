/*
 * Default messaging display colours. Window, edit and grid line values are read from the Windows
 * system brushes when the class is first used, and sent and received messages get fixed colours.
 */
using System.Windows;

namespace JTAlertV2.Manager.Windows.Messaging;
public static class ColorDefaults
{
    // ***************************************************
    // Messaging Display
    // ***************************************************
    public static readonly string WindowForeground = SystemColors.WindowTextBrush.ToString();
    public static readonly string WindowBackground = SystemColors.WindowBrush.ToString();
    public static readonly string EditForeground = SystemColors.WindowTextBrush.ToString();
    public static readonly string EditBackground = SystemColors.WindowBrush.ToString();
    public static readonly string GridLines = SystemColors.ControlLightBrush.ToString();

    /// <summary>
    /// These are named colours, not hex, so the code that parses these strings must accept both
    /// forms.
    /// </summary>
    public static readonly string SentMsgForeground = "Black";
    public static readonly string SentMsgBackground = "Gainsboro";
    public static readonly string RcvdMsgForeground = "White";
    public static readonly string RcvdMsgBackground = "RoyalBlue";

}
