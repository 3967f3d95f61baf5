/*
 * Holds the bindable state of the activity display: a header row, nineteen band rows plus a footer
 * row, and text lines for solar data, update time, load and filters. SetNewData takes at least 19
 * count strings for one mode and hands them out in a fixed order, 2200m at index 0, 2m at index 17
 * and the footer at 18. SetStatus splits a three-part comma string and routes the pieces to the
 * private parsers for update time, solar indices and load. SetAllCells resets every row except the
 * header. Every property setter goes through SetProperty, so replacing a row object counts as a
 * change too.
 */
using GALNONIX.Core;
using JTAlertV2.Manager.Windows.Activity.Models;
using JTAlertV2.Manager.Windows.Helpers;
using System;
using System.Diagnostics;

namespace JTAlertV2.Manager.Windows.Activity
{
	public class ActivityData : BindableBase
	{
		/// <summary>
		/// Read by SetLoad only when a status arrives, so switching it does not change the Load
		/// text until the next SetStatus call.
		/// </summary>
		private bool isTesting = false;
		private string solarData = "Solar data pending";
		private string thisUpdate = "Update pending";
		private string filters = string.Empty;
		private string load = string.Empty;
		/// <summary>
		/// Built with the "Tx" and "Rx" labels and never touched by SetAllCells or SetNewData, so
		/// those labels stay put.
		/// </summary>
		private ActivityBandData bandHeader = new ActivityBandData("Tx", "Rx");
		private ActivityBandData band2200m = new ActivityBandData();
		private ActivityBandData band630m = new ActivityBandData();
		private ActivityBandData band560m = new ActivityBandData();
		private ActivityBandData band160m = new ActivityBandData();
		private ActivityBandData band80m = new ActivityBandData();
		private ActivityBandData band60m = new ActivityBandData();
		private ActivityBandData band40m = new ActivityBandData();
		private ActivityBandData band30m = new ActivityBandData();
		private ActivityBandData band20m = new ActivityBandData();
		private ActivityBandData band17m = new ActivityBandData();
		private ActivityBandData band15m = new ActivityBandData();
		private ActivityBandData band12m = new ActivityBandData();
		private ActivityBandData band10m = new ActivityBandData();
		private ActivityBandData band8m = new ActivityBandData();
		private ActivityBandData band6m = new ActivityBandData();
		private ActivityBandData band5m = new ActivityBandData();
		private ActivityBandData band4m = new ActivityBandData();
		private ActivityBandData band2m = new ActivityBandData();
		/// <summary>
		/// Takes data[18] in SetNewData and is reset along with the bands by SetAllCells.
		/// </summary>
		private ActivityBandData bandFooter = new ActivityBandData();

		public bool IsTesting
		{
			get { return isTesting; }
			set { SetProperty(ref isTesting, value); }
		}

		public string Load
		{
			get { return load; }
			set { SetProperty(ref load, value); }
		}

		public string Filters
		{
			get { return filters; }
			set { SetProperty(ref filters, value); }
		}

		public string SolarData
		{
			get { return solarData; }
			set { SetProperty(ref solarData, value); }
		}

		public string ThisUpdate
		{
			get { return thisUpdate; }
			set { SetProperty(ref thisUpdate, value); }
		}
		
		public ActivityBandData BandHeader
		{
			get { return bandHeader; }
			set { SetProperty(ref bandHeader, value); }
		}

		public ActivityBandData Band2200m
		{
			get { return band2200m; }
			set { SetProperty(ref band2200m, value); }
		}
		public ActivityBandData Band630m
		{
			get { return band630m; }
			set { SetProperty(ref band630m, value); }
		}
		public ActivityBandData Band560m
		{
			get { return band560m; }
			set { SetProperty(ref band560m, value); }
		}
		public ActivityBandData Band160m
		{
			get { return band160m; }
			set { SetProperty(ref band160m, value); }
		}
		public ActivityBandData Band80m
		{
			get { return band80m; }
			set { SetProperty(ref band80m, value); }
		}
		public ActivityBandData Band60m
		{
			get { return band60m; }
			set { SetProperty(ref band60m, value); }
		}
		public ActivityBandData Band40m
		{
			get { return band40m; }
			set { SetProperty(ref band40m, value); }
		}
		public ActivityBandData Band30m
		{
			get { return band30m; }
			set { SetProperty(ref band30m, value); }
		}
		public ActivityBandData Band20m
		{
			get { return band20m; }
			set { SetProperty(ref band20m, value); }
		}
		public ActivityBandData Band17m
		{
			get { return band17m; }
			set { SetProperty(ref band17m, value); }
		}
		public ActivityBandData Band15m
		{
			get { return band15m; }
			set { SetProperty(ref band15m, value); }
		}
		public ActivityBandData Band12m
		{
			get { return band12m; }
			set { SetProperty(ref band12m, value); }
		}
		public ActivityBandData Band10m
		{
			get { return band10m; }
			set { SetProperty(ref band10m, value); }
		}
		public ActivityBandData Band8m
		{
			get { return band8m; }
			set { SetProperty(ref band8m, value); }
		}
		public ActivityBandData Band6m
		{
			get { return band6m; }
			set { SetProperty(ref band6m, value); }
		}
		public ActivityBandData Band5m
		{
			get { return band5m; }
			set { SetProperty(ref band5m, value); }
		}
		public ActivityBandData Band4m
		{
			get { return band4m; }
			set { SetProperty(ref band4m, value); }
		}
		public ActivityBandData Band2m
		{
			get { return band2m; }
			set { SetProperty(ref band2m, value); }
		}
		public ActivityBandData BandFooter
		{
			get { return bandFooter; }
			set { SetProperty(ref bandFooter, value); }
		}

		/// <summary>
		/// Pushes the same value into every cell of each band row and the footer, while the header
		/// keeps its labels; the default empty string blanks the table.
		/// </summary>
		public void SetAllCells(string value = "")
		{
			Band2200m.SetAllCells(value);
			Band630m.SetAllCells(value);
			Band560m.SetAllCells(value);
			Band160m.SetAllCells(value);
			Band80m.SetAllCells(value);
			Band60m.SetAllCells(value);
			Band40m.SetAllCells(value);
			Band30m.SetAllCells(value);
			Band20m.SetAllCells(value);
			Band17m.SetAllCells(value);
			Band15m.SetAllCells(value);
			Band12m.SetAllCells(value);
			Band10m.SetAllCells(value);
			Band8m.SetAllCells(value);
			Band6m.SetAllCells(value);
			Band5m.SetAllCells(value);
			Band4m.SetAllCells(value);
			Band2m.SetAllCells(value);
			BandFooter.SetAllCells(value);
		}

		/// <summary>
		/// Expects exactly three '|' pieces, e.g. "120|5|2" becomes "SFI 120, A 5, K 2"; any other
		/// count blanks the line rather than showing partial values.
		/// </summary>
		private void SetSolar(string data)
		{
			string[] data2 = data.Split('|');
			if(data2.Length != 3)
			{
				this.SolarData = string.Empty;
				return;
			}

			SolarData = $"SFI {data2[0]}, A {data2[1]}, K {data2[2]}";
		}

		/// <summary>
		/// Expects exactly two '|' pieces and uses only the second, cut to five characters by
		/// StringLib.Left and suffixed with " utc"; any other count blanks the line.
		/// </summary>
		private void SetUpdate(string data)
		{
			string[] data2 = data.Split('|');
			if (data2.Length != 2)
			{
				this.ThisUpdate = string.Empty;
				return;
			}

			ThisUpdate = GALNONIX.Common.Strings.StringLib.Left(data2[1], 5) + " utc";
		}

		/// <summary>
		/// Turns the '|' separators into ", ", so "1|2" shows as "Load (1, 2)" while testing;
		/// outside testing the line is cleared.
		/// </summary>
		private void SetLoad(string data)
		{
			this.Load = isTesting ? $"Load ({data.Replace("|", ", ")})" : string.Empty;
		}
		
		/// <summary>
		/// The index order of data must match the band order below. Arrays shorter than 19 are
		/// ignored as a whole, leaving the previous counts on screen, and entries past index 18 are
		/// ignored. A null array throws on Length.
		/// </summary>
		public void SetNewData(ModeType modeType, string[] data)
		{
			if (data.Length < 19) return;

			Band2200m.SetCounts(modeType, data[0]);
			Band630m.SetCounts(modeType, data[1]);
			Band560m.SetCounts(modeType, data[2]);
			Band160m.SetCounts(modeType, data[3]);
			Band80m.SetCounts(modeType, data[4]);
			Band60m.SetCounts(modeType, data[5]);
			Band40m.SetCounts(modeType, data[6]);
			Band30m.SetCounts(modeType, data[7]);
			Band20m.SetCounts(modeType, data[8]);
			Band17m.SetCounts(modeType, data[9]);
			Band15m.SetCounts(modeType, data[10]);
			Band12m.SetCounts(modeType, data[11]);
			Band10m.SetCounts(modeType, data[12]);
			Band8m.SetCounts(modeType, data[13]);
			Band6m.SetCounts(modeType, data[14]);
			Band5m.SetCounts(modeType, data[15]);
			Band4m.SetCounts(modeType, data[16]);
			Band2m.SetCounts(modeType, data[17]);

			BandFooter.SetCounts(modeType, data[18]);
		}

		/// <summary>
		/// The status must split into exactly three comma parts, in the order update, solar, load;
		/// any other count changes nothing. Because the split is on ',', no part may itself contain
		/// a comma, which is why the inner fields are separated with '|'.
		/// </summary>
		public void SetStatus(string status)
		{
			string[] parts = status.Split(',');
			if(parts.Length == 3)
			{
				SetUpdate(parts[0]);
				SetSolar(parts[1]);
				SetLoad(parts[2]);
			}
		
		}
	}
}
