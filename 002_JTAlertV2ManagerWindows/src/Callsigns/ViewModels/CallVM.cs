/*
 * Holds everything shown for one callsign entry. This includes the callsign and country text split
 * into prefix and suffix pieces, the CQ, persisted and blink flags, badge and icon, and fixed font
 * and icon sizes. It also holds nested decode, alert, status and colour objects, each created with
 * the instance. The constructor gives every instance a fresh Guid. UpdateFrom pulls a chosen
 * subset of another instance's values into this one, including its Id, so an existing entry can
 * take on a newer entry's identity and figures.
 */
using System;
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.Callsigns.Models;
using System.Windows;

namespace JTAlertV2.Manager.Windows.Callsigns.ViewModels;

public class CallVM : ISizeable
{
    public Guid Id { get; set; }
    public string CallsignText { get; set; }
    public string CallsignPrefix { get; set; }
    public string CallsignSuffix { get; set; }
    public string CountryText { get; set; }
    public string CountryPrefix { get; set; }
    public string CountrySuffix { get; set; }
    public bool IsCQDX { get; set; }
    public bool IsCQ { get; set; }
    public bool IsPersisted { get; set; }
    public bool IsBlink { get; set; }
    public string ContentWidth { get; set; }
    public int ContentGap { get; set; }
    public BadgeType BadgeType { get; set; }
    public IconType IconType { get; set; }
    public string BadgeText { get; set; } = string.Empty;
    public Visibility BadgeVisibility { get; set; } = Visibility.Collapsed;

    public DecodeData Decode { get; set; } = new();
    public AlertState AlertState { get; set; } = new();
    public CallsignStatus Status { get; set; } = new();
    public ColorStatus Color { get; set; } = new();

    /// <summary>
    /// ViewType is a field rather than a property, and UpdateFrom does not copy it.
    /// </summary>
    public ViewType ViewType;

    // Font-related properties
    public System.Windows.FontWeight CallsignFontWeight { get; set; } = System.Windows.FontWeights.Bold;
    public System.Windows.FontWeight CountryFontWeight { get; set; } = System.Windows.FontWeights.Medium;
    public System.Windows.FontWeight StatusFontWeight { get; set; } = System.Windows.FontWeights.Medium;

    public double CallsignFontSize { get; set; } = 12;
    public double SubCallsignFontSize { get; set; } = 10;
    public double BadgeFontSize { get; set; } = 8;
    public double CountryFontSize { get; set; } = 10;
    public double StatusFontSize { get; set; } = 10;

    public int IconSize { get; set; } = 7;
    public int StatusIconSize { get; set; } = 6;

    public CallVM()
    {
        Id = Guid.NewGuid();
    }

    public override string ToString()
    {
        // The Id and status time are included, so two entries with the same callsign text still
        // print differently.
        return $"{CallsignText} {Id} {Status.DateTime}";
    }

    /// <summary>
    /// Writes into the existing Status and Decode objects field by field instead of swapping the
    /// references, so anything holding those objects keeps the same ones. CallsignText,
    /// CountryText, the CQ, persisted and blink flags, AlertState, Color, BadgeVisibility, the icon
    /// type and the font settings keep their current values.
    /// </summary>
    public void UpdateFrom(CallVM cm)
    {
        // After this, this instance and the source share one Id.
        Id = cm.Id;
        Status.DateTime = cm.Status.DateTime;
        Status.DecodeCount = cm.Status.DecodeCount;
        Status.CalledCount = cm.Status.CalledCount;
        Status.DbHigh = cm.Status.DbHigh;
        Status.DbLow = cm.Status.DbLow;
        Status.DtHigh = cm.Status.DtHigh;
        Status.DtLow = cm.Status.DtLow;
        BadgeType = cm.BadgeType;
        BadgeText = cm.BadgeText;
        Decode.Message = cm.Decode.Message;
        Decode.DB = cm.Decode.DB;
        Decode.DF = cm.Decode.DF;
        Decode.DT = cm.Decode.DT;
        Decode.Mode = cm.Decode.Mode;
        Decode.Band = cm.Decode.Band;
        Decode.Freq = cm.Decode.Freq;
        CallsignPrefix = cm.CallsignPrefix;
        CountryPrefix = cm.CountryPrefix;
        CallsignSuffix = cm.CallsignSuffix;
        CountrySuffix = cm.CountrySuffix;

    }
}
