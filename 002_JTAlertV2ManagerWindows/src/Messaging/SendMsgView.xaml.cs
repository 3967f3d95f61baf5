/*
 * Holds named-colour defaults for sent and received message text, background and border, with one
 * set for a dark theme and one for a light theme, plus a record pairing a callsign with a name.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using NLog;

namespace JTAlertV2.Manager.Windows.Messaging;
public static class ColorDefaultsDark
{
    public static readonly string SentMsgForeground = "Black";
    public static readonly string SentMsgBackground = "Gainsboro";
    public static readonly string SentMsgBorder = "Gainsboro";
    public static readonly string RcvdMsgForeground = "Wheat";   
    /// <summary>
    /// In the dark set each border repeats its background, so borders don't stand out from the
    /// fill; the light set uses Silver borders instead.
    /// </summary>
    public static readonly string RcvdMsgBackground ="DarkBlue";
    public static readonly string RcvdMsgBorder = "DarkBlue";
    
}

public static class ColorDefaultsLight
{
    public static readonly string SentMsgForeground = "Black";
    public static readonly string SentMsgBackground = "Gainsboro";    
    public static readonly string SentMsgBorder = "Silver";
    
    public static readonly string RcvdMsgForeground = "White";
    public static readonly string RcvdMsgBackground = "RoyalBlue";
    public static readonly string RcvdMsgBorder = "Silver";
}

public record ContactRecord(string Callsign, string Name);
