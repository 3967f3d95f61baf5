/*
 * Keeps five band groupings keyed 0 to 4, each with a title, a lowest and a highest band, and a
 * minimum distance. Replacing the whole dictionary goes through SetProperty, but changing an entry
 * through the indexer does not.
 */
using System.Collections.Generic;

using GALNONIX.Core;
using JTAlertV2.Manager.Windows.Callsigns.Models;

namespace JTAlertV2.Manager.Windows.Callsigns;

public class BandRanges : BindableBase
{
	/// <summary>
	/// Capacity 5 matches the five keys the constructor fills.
	/// </summary>
	private Dictionary<int, RangeLimit> limit = new(5);

	public BandRanges()
	{
		// Keys run from the lowest band group to the highest, and each entry starts with a
		// MinDistance of 1000.
		this.Limit[0] = new() { Title = "VLow", MinDistance = 1000, Low = BandType.B2200m, High = BandType.B560m };
		this.Limit[1] = new() { Title = "Low", MinDistance = 1000, Low = BandType.B160m, High = BandType.B80m };
		this.Limit[2] = new() { Title = "Med", MinDistance = 1000, Low = BandType.B60m, High = BandType.B20m };
		this.Limit[3] = new() { Title = "High", MinDistance = 1000, Low = BandType.B17m, High = BandType.B10m };
		this.Limit[4] = new() { Title = "VHigh", MinDistance = 1000, Low = BandType.B8m, High = BandType.B2m };
	}

	public Dictionary<int, RangeLimit> Limit
	{
		get => this.limit;
		set => this.SetProperty(ref this.limit, value);
	}
}
