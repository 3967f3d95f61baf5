/*
 * Gathers the display text, DXCC numbers, flags, icon and badge choices, tooltip data, alert
 * flags, status and colour state for one callsign entry. Its nested objects start non-null.
 */
using System;

using JTAlertV2.Manager.Windows.Callsigns.Models;

namespace JTAlertV2.Manager.Windows.Callsigns;

public class CallsignModel
{
	public ViewType ViewType;
	/// <summary>
	/// Assigns a new Guid so each instance starts with its own Id, though the public setter lets it
	/// be replaced.
	/// </summary>
	public CallsignModel()
	{
		Id = Guid.NewGuid();
	}

	public Guid Id { get; set; }

	public string? CallsignText { get; set; }

	public string? CallsignPrefix { get; set; }

	public string? CallsignSuffix { get; set; }

	public string? CountryText { get; set; }

	public string? CountryPrefix { get; set; }

	public string? CountrySuffix { get; set; }

	public int Dxcc { get; set; }

	public int MyDxcc { get; set; }

	public bool AllowStatsDisplay { get; set; }

	public bool IsCQDX { get; set; }

	public bool IsCQ { get; set; }

	public bool IsBlink { get; set; }

	public IconType IconType { get; set; }

	public BadgeType BadgeType { get; set; }

	public string BadgeText { get; set; } = string.Empty;

	/// <summary>
	/// TTipData, AlertState, Status and Color are created eagerly, so they can be read without null
	/// checks unless a caller sets them to null.
	/// </summary>
	public CallsignTTipData TTipData { get; set; } = new CallsignTTipData();

	public AlertState AlertState { get; set; } = new AlertState();

	public CallsignStatus Status { get; set; } = new CallsignStatus();

	public ColorStatus Color { get; set; } = new ColorStatus();

	/// <summary>
	/// Joins the callsign, Id and Status.DateTime with spaces, so a null CallsignText leaves a
	/// leading space.
	/// </summary>
	public override string ToString()
	{
		return $"{CallsignText} {Id} {Status.DateTime}";
	}
}
