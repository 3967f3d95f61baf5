/*
 * Keeps per-band activity counts for eighteen bands plus a total, and a blink flag for each band,
 * all as properties that raise change notifications through SetProperty. Add parses a
 * comma-separated line of "x|count" fields and adds the counts to the current values, while
 * SetNewData copies the counts from another instance. SetAnimation is meant to be called once per
 * cycle with fresh counts. It runs a small per-band state machine in SetBlink that uses the
 * private counters to turn each blink flag on when a band reaches the threshold, then off again
 * after a set number of cycles.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Shared;

public class ActivityBandHeat : ObservableObject
{
    /// <summary>
    /// Per-band blink counters for SetBlink. They start at -1, the same "already blinked" state, so
    /// a band that is already hot on the first cycle does not blink. Its heat must first drop below
    /// the threshold, which resets the counter to 0.
    /// </summary>
    private int _blink2200mCount = -1;
    private int _blink630mCount = -1;
    private int _blink560mCount = -1;
    private int _blink160mCount = -1;
    private int _blink80mCount = -1;
    private int _blink60mCount = -1;
    private int _blink40mCount = -1;
    private int _blink30mCount = -1;
    private int _blink20mCount = -1;
    private int _blink17mCount = -1;
    private int _blink15mCount = -1;
    private int _blink12mCount = -1;
    private int _blink10mCount = -1;
    private int _blink8mCount = -1;
    private int _blink6mCount = -1;
    private int _blink5mCount = -1;
    private int _blink4mCount = -1;
    private int _blink2mCount = -1;

    /// <summary>
    /// Band counts in the same order as the fields that Add and ToString read and write; total is
    /// read from its own field, not summed from the bands.
    /// </summary>
    private int band2200m;
    private int band630m;
    private int band560m;
    private int band160m;
    private int band80m;
    private int band60m;
    private int band40m;
    private int band30m;
    private int band20m;
    private int band17m;
    private int band15m;
    private int band12m;
    private int band10m;
    private int band8m;
    private int band6m;
    private int band5m;
    private int band4m;
    private int band2m;
    private int total;

    private bool blink2200m;
    private bool blink630m;
    private bool blink560m;
    private bool blink160m;
    private bool blink80m;
    private bool blink60m;
    private bool blink40m;
    private bool blink30m;
    private bool blink20m;
    private bool blink17m;
    private bool blink15m;
    private bool blink12m;
    private bool blink10m;
    private bool blink8m;
    private bool blink6m;
    private bool blink5m;
    private bool blink4m;
    private bool blink2m;

    public int Band2200m { get => band2200m; set => SetProperty(ref band2200m, value); }
    public int Band630m { get => band630m; set => SetProperty(ref band630m, value); }
    public int Band560m { get => band560m; set => SetProperty(ref band560m, value); }
    public int Band160m { get => band160m; set => SetProperty(ref band160m, value); }
    public int Band80m { get => band80m; set => SetProperty(ref band80m, value); }
    public int Band60m { get => band60m; set => SetProperty(ref band60m, value); }
    public int Band40m { get => band40m; set => SetProperty(ref band40m, value); }
    public int Band30m { get => band30m; set => SetProperty(ref band30m, value); }
    public int Band20m { get => band20m; set => SetProperty(ref band20m, value); }
    public int Band17m { get => band17m; set => SetProperty(ref band17m, value); }
    public int Band15m { get => band15m; set => SetProperty(ref band15m, value); }
    public int Band12m { get => band12m; set => SetProperty(ref band12m, value); }
    public int Band10m { get => band10m; set => SetProperty(ref band10m, value); }
    public int Band8m { get => band8m; set => SetProperty(ref band8m, value); }
    public int Band6m { get => band6m; set => SetProperty(ref band6m, value); }
    public int Band5m { get => band5m; set => SetProperty(ref band5m, value); }
    public int Band4m { get => band4m; set => SetProperty(ref band4m, value); }
    public int Band2m { get => band2m; set => SetProperty(ref band2m, value); }
    public int Total { get => total; set => SetProperty(ref total, value); }

    public bool Blink2200m { get => blink2200m; set => SetProperty(ref blink2200m, value); }
    public bool Blink630m { get => blink630m; set => SetProperty(ref blink630m, value); }
    public bool Blink560m { get => blink560m; set => SetProperty(ref blink560m, value); }
    public bool Blink160m { get => blink160m; set => SetProperty(ref blink160m, value); }
    public bool Blink80m { get => blink80m; set => SetProperty(ref blink80m, value); }
    public bool Blink60m { get => blink60m; set => SetProperty(ref blink60m, value); }
    public bool Blink40m { get => blink40m; set => SetProperty(ref blink40m, value); }
    public bool Blink30m { get => blink30m; set => SetProperty(ref blink30m, value); }
    public bool Blink20m { get => blink20m; set => SetProperty(ref blink20m, value); }
    public bool Blink17m { get => blink17m; set => SetProperty(ref blink17m, value); }
    public bool Blink15m { get => blink15m; set => SetProperty(ref blink15m, value); }
    public bool Blink12m { get => blink12m; set => SetProperty(ref blink12m, value); }
    public bool Blink10m { get => blink10m; set => SetProperty(ref blink10m, value); }
    public bool Blink8m { get => blink8m; set => SetProperty(ref blink8m, value); }
    public bool Blink6m { get => blink6m; set => SetProperty(ref blink6m, value); }
    public bool Blink5m { get => blink5m; set => SetProperty(ref blink5m, value); }
    public bool Blink4m { get => blink4m; set => SetProperty(ref blink4m, value); }
    public bool Blink2m { get => blink2m; set => SetProperty(ref blink2m, value); }


    /// <summary>
    /// Resets only the counts and Total; blink flags and blink counters keep their values.
    /// </summary>
    public void Clear()
    {
        Band2200m = 0;
        Band630m = 0;
        Band560m = 0;
        Band160m = 0;
        Band80m = 0;
        Band60m = 0;
        Band40m = 0;
        Band30m = 0;
        Band20m = 0;
        Band17m = 0;
        Band15m = 0;
        Band12m = 0;
        Band10m = 0;
        Band8m = 0;
        Band6m = 0;
        Band5m = 0;
        Band4m = 0;
        Band2m = 0;
        Total = 0;
    }

    /// <summary>
    /// Counts are added to the existing values, so call Clear first to get the counts of a single
    /// line rather than a running sum.
    /// </summary>
    public void Add(string data)
    {
        var temp = data.Split(',');

        // At least 19 fields are needed, one per band plus the total. Fields past index 18 are
        // ignored.
        if (temp.Length < 19)
        {
            throw new Exception("Invalid Activity data  : " + data);
        }

        Band2200m += GetRxCount(temp[0]);
        Band630m += GetRxCount(temp[1]);
        Band560m += GetRxCount(temp[2]);
        Band160m += GetRxCount(temp[3]);
        Band80m += GetRxCount(temp[4]);
        Band60m += GetRxCount(temp[5]);
        Band40m += GetRxCount(temp[6]);
        Band30m += GetRxCount(temp[7]);
        Band20m += GetRxCount(temp[8]);
        Band17m += GetRxCount(temp[9]);
        Band15m += GetRxCount(temp[10]);
        Band12m += GetRxCount(temp[11]);
        Band10m += GetRxCount(temp[12]);
        Band8m += GetRxCount(temp[13]);
        Band6m += GetRxCount(temp[14]);
        Band5m += GetRxCount(temp[15]);
        Band4m += GetRxCount(temp[16]);
        Band2m += GetRxCount(temp[17]);
        // Total comes from field 18 of the input, so it need not equal the sum of the band fields.
        Total += GetRxCount(temp[18]);
    }

    /// <summary>
    /// Writes the counts as plain integers in the order Add reads them, but without the "x|" part
    /// of each field.
    /// </summary>
    public override string ToString()
    {
        return
            $"{Band2200m},{Band630m},{Band560m},{Band160m},{Band80m},{Band60m},{Band40m},{Band30m},{Band20m},{Band17m},{Band15m},{Band12m},{Band10m},{Band8m},{Band6m},{Band5m},{Band4m},{Band2m},{Total}";
    }

    /// <summary>
    /// Returns the number after the single '|' in a field, so "a|7" gives 7.
    /// </summary>
    private static int GetRxCount(string val)
    {
        var temp = val.Split('|');

        // A field with no '|' or with more than one gives 0, so "7" and "a|7|b" both count as
        // nothing.
        if (temp.Length != 2)
        {
            return 0;
        }

        // Text after the '|' that is not an integer, including an empty string, throws
        // FormatException.
        return Convert.ToInt32(temp[1]);
    }

    /// <summary>
    /// A null source leaves all counts unchanged; only counts and Total are copied, not blink
    /// state.
    /// </summary>
    public void SetNewData(ActivityBandHeat heatData)
    {
        if (heatData == null)
        {
            return;
        }

        Band2200m = heatData.Band2200m;
        Band630m = heatData.Band630m;
        Band560m = heatData.Band560m;
        Band160m = heatData.Band160m;
        Band80m = heatData.Band80m;
        Band60m = heatData.Band60m;
        Band40m = heatData.Band40m;
        Band30m = heatData.Band30m;
        Band20m = heatData.Band20m;
        Band17m = heatData.Band17m;
        Band15m = heatData.Band15m;
        Band12m = heatData.Band12m;
        Band10m = heatData.Band10m;
        Band8m = heatData.Band8m;
        Band6m = heatData.Band6m;
        Band5m = heatData.Band5m;
        Band4m = heatData.Band4m;
        Band2m = heatData.Band2m;
        Total = heatData.Total;
    }

    /// <summary>
    /// Takes heat from heatData but updates this instance's own blink flags and counters. The
    /// current flag is passed in as isBlinking, which is how each band keeps its state from one
    /// call to the next.
    /// </summary>
    public void SetAnimation(ActivityBandHeat heatData, int blinkHeatThreshold, int blinkMaxCycles)
    {
        Blink2200m =
            SetBlink(heatData.Band2200m, Blink2200m, ref _blink2200mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink630m = SetBlink(heatData.Band630m, Blink630m, ref _blink630mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink560m = SetBlink(heatData.Band560m, Blink560m, ref _blink560mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink160m = SetBlink(heatData.Band160m, Blink160m, ref _blink160mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink80m = SetBlink(heatData.Band80m, Blink80m, ref _blink80mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink60m = SetBlink(heatData.Band60m, Blink60m, ref _blink60mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink40m = SetBlink(heatData.Band40m, Blink40m, ref _blink40mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink30m = SetBlink(heatData.Band30m, Blink30m, ref _blink30mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink20m = SetBlink(heatData.Band20m, Blink20m, ref _blink20mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink17m = SetBlink(heatData.Band17m, Blink17m, ref _blink17mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink15m = SetBlink(heatData.Band15m, Blink15m, ref _blink15mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink12m = SetBlink(heatData.Band12m, Blink12m, ref _blink12mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink10m = SetBlink(heatData.Band10m, Blink10m, ref _blink10mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink8m = SetBlink(heatData.Band8m, Blink8m, ref _blink8mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink6m = SetBlink(heatData.Band6m, Blink6m, ref _blink6mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink5m = SetBlink(heatData.Band5m, Blink5m, ref _blink5mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink4m = SetBlink(heatData.Band4m, Blink4m, ref _blink4mCount, blinkHeatThreshold, blinkMaxCycles);
        Blink2m = SetBlink(heatData.Band2m, Blink2m, ref _blink2mCount, blinkHeatThreshold, blinkMaxCycles);
    }

    /// <summary>
    /// Example with threshold 10 and max 3, starting with the counter at 0. Heat 12 on a flag that
    /// is not blinking sets the counter to 1 and returns true. The next three calls at heat 12 move
    /// the counter to 2 and 3, both true, then to 4, which is more than 3. That resets it to -1 and
    /// returns false, and it stays false while heat stays at or above 10.
    /// </summary>
    private static bool SetBlink(int heat, bool isBlinking, ref int blinkCount, int blinkHeatThreshold,
        int blinkMaxCycles)
    {
        if (heat >= blinkHeatThreshold)
        {
            if (isBlinking)
            {
                blinkCount++;

                if (blinkCount > blinkMaxCycles)
                {
                    blinkCount = -1;
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // A counter of -1 means this run of high heat has already blinked its cycles.
                if (blinkCount == -1)
                {
                    return false; // we've already done the blinks, so no more
                }
                else
                {
                    blinkCount++;
                    return true;
                }
            }
        }
        else
        {
            // Heat below the threshold ends the run: the counter goes to 0 so the next rise can
            // start blinking again.
            blinkCount = 0;
            return false;
        }
    }
}
