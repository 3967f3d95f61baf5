/*
 * A WPF templated control for choosing up to three band ranges, each a start and a stop band
 * picked from fixed lists, and for publishing each range as a comma-joined list of band names.
 * Each slot has a string property (ValueRangeNStart/Stop) and a BandModel property
 * (SelectedItemRangeNStart/Stop) that mirror each other through change callbacks. Choosing an item
 * writes back its Value, refilters the next slot's view and recomputes RangeNBands. The filters
 * chain the slots in index order: range 1 stop, then range 2 start, range 2 stop, range 3 start
 * and range 3 stop each list only bands above the slot before them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GALNONIX.UIControls.Wpf.Models;

namespace GALNONIX.UIControls.Wpf;

/// <summary>
/// Declares the six combo boxes a template is expected to supply, one per start or stop slot of the
/// three ranges.
/// </summary>
[TemplatePart(Name = PART_ComboRange1Start, Type = typeof(ComboBox))]
[TemplatePart(Name = PART_ComboRange1Stop, Type = typeof(ComboBox))]
[TemplatePart(Name = PART_ComboRange2Start, Type = typeof(ComboBox))]
[TemplatePart(Name = PART_ComboRange2Stop, Type = typeof(ComboBox))]
[TemplatePart(Name = PART_ComboRange3Start, Type = typeof(ComboBox))]
[TemplatePart(Name = PART_ComboRange3Stop, Type = typeof(ComboBox))]
public class BandsRangeSelector : Control
{
    #region Constants

    /// <summary>
    /// Template part names, paired with the TemplatePart attributes above so template authors know
    /// which names to use.
    /// </summary>
    private const string PART_ComboRange1Start = "PART_ComboRange1Start";
    private const string PART_ComboRange1Stop = "PART_ComboRange1Stop";
    private const string PART_ComboRange2Start = "PART_ComboRange2Start";
    private const string PART_ComboRange2Stop = "PART_ComboRange2Stop";
    private const string PART_ComboRange3Start = "PART_ComboRange3Start";
    private const string PART_ComboRange3Stop = "PART_ComboRange3Stop";

    #endregion Constants

    #region Dependency Properties

    /// <summary>
    /// Caption texts for the three ranges, plain one-way properties defaulting to empty.
    /// </summary>
    public static readonly DependencyProperty Title1Property = DependencyProperty.Register(
        nameof(Title1), typeof(string), typeof(BandsRangeSelector), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty Title2Property = DependencyProperty.Register(
        nameof(Title2), typeof(string), typeof(BandsRangeSelector), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty Title3Property = DependencyProperty.Register(
        nameof(Title3), typeof(string), typeof(BandsRangeSelector), new PropertyMetadata(string.Empty));

    /// <summary>
    /// Outputs holding the bands of each range joined with commas; they bind two-way by default,
    /// and the callbacks below rewrite them whenever either end of their range changes.
    /// </summary>
    public static readonly DependencyProperty Range1BandsProperty = DependencyProperty.Register(
        nameof(Range1Bands), typeof(string), typeof(BandsRangeSelector), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly DependencyProperty Range2BandsProperty = DependencyProperty.Register(
        nameof(Range2Bands), typeof(string), typeof(BandsRangeSelector), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly DependencyProperty Range3BandsProperty = DependencyProperty.Register(
        nameof(Range3Bands), typeof(string), typeof(BandsRangeSelector), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    /// <summary>
    /// Band names as plain strings, two-way by default so a view model can store and restore a
    /// selection; each change callback resolves the string to a BandModel in that slot's view.
    /// </summary>
    public static readonly DependencyProperty ValueRange1StartProperty = DependencyProperty.Register(
        nameof(ValueRange1Start), typeof(string), typeof(BandsRangeSelector), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            ValueRange1StartPropertyChanged));

    public static readonly DependencyProperty ValueRange1StopProperty = DependencyProperty.Register(
        nameof(ValueRange1Stop), typeof(string), typeof(BandsRangeSelector), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            ValueRange1StopPropertyChanged));

    public static readonly DependencyProperty ValueRange2StartProperty = DependencyProperty.Register(
        nameof(ValueRange2Start), typeof(string), typeof(BandsRangeSelector), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            ValueRange2StartPropertyChanged));

    public static readonly DependencyProperty ValueRange2StopProperty = DependencyProperty.Register(
        nameof(ValueRange2Stop), typeof(string), typeof(BandsRangeSelector), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            ValueRange2StopPropertyChanged));

    public static readonly DependencyProperty ValueRange3StartProperty = DependencyProperty.Register(
        nameof(ValueRange3Start), typeof(string), typeof(BandsRangeSelector), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            ValueRange3StartPropertyChanged));

    public static readonly DependencyProperty ValueRange3StopProperty = DependencyProperty.Register(
        nameof(ValueRange3Stop), typeof(string), typeof(BandsRangeSelector), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            ValueRange3StopPropertyChanged));

    /// <summary>
    /// The chosen BandModel per slot, null when nothing is chosen; each change callback drives the
    /// value string, the next slot's filter and the range text.
    /// </summary>
    public static readonly DependencyProperty SelectedItemRange1StartProperty = DependencyProperty.Register(
        nameof(SelectedItemRange1Start), typeof(BandModel), typeof(BandsRangeSelector), new PropertyMetadata(null,
            SelectedItemRange1StartPropertyChanged));

    public static readonly DependencyProperty SelectedItemRange1StopProperty = DependencyProperty.Register(
        nameof(SelectedItemRange1Stop), typeof(BandModel), typeof(BandsRangeSelector), new PropertyMetadata(null,
            SelectedItemRange1StopPropertyChanged));

    public static readonly DependencyProperty SelectedItemRange2StartProperty = DependencyProperty.Register(
        nameof(SelectedItemRange2Start), typeof(BandModel), typeof(BandsRangeSelector), new PropertyMetadata(null,
            SelectedItemRange2StartPropertyChanged));

    public static readonly DependencyProperty SelectedItemRange2StopProperty = DependencyProperty.Register(
        nameof(SelectedItemRange2Stop), typeof(BandModel), typeof(BandsRangeSelector), new PropertyMetadata(null,
            SelectedItemRange2StopPropertyChanged));

    public static readonly DependencyProperty SelectedItemRange3StartProperty = DependencyProperty.Register(
        nameof(SelectedItemRange3Start), typeof(BandModel), typeof(BandsRangeSelector), new PropertyMetadata(null,
            SelectedItemRange3StartPropertyChanged));

    public static readonly DependencyProperty SelectedItemRange3StopProperty = DependencyProperty.Register(
        nameof(SelectedItemRange3Stop), typeof(BandModel), typeof(BandsRangeSelector), new PropertyMetadata(null,
            SelectedItemRange3StopPropertyChanged));

    /// <summary>
    /// One CollectionViewSource per slot, so each slot carries its own Filter handler even though
    /// the three start views share one collection and the three stop views share another.
    /// </summary>
    public static readonly DependencyProperty ViewSource_Range1StartProperty = DependencyProperty.Register(
        nameof(ViewSource_Range1Start), typeof(CollectionViewSource), typeof(BandsRangeSelector), new PropertyMetadata());
    public static readonly DependencyProperty ViewSource_Range1StopProperty = DependencyProperty.Register(
        nameof(ViewSource_Range1Stop), typeof(CollectionViewSource), typeof(BandsRangeSelector), new PropertyMetadata());
    public static readonly DependencyProperty ViewSource_Range2StartProperty = DependencyProperty.Register(
        nameof(ViewSource_Range2Start), typeof(CollectionViewSource), typeof(BandsRangeSelector), new PropertyMetadata());
    public static readonly DependencyProperty ViewSource_Range2StopProperty = DependencyProperty.Register(
        nameof(ViewSource_Range2Stop), typeof(CollectionViewSource), typeof(BandsRangeSelector), new PropertyMetadata());
    public static readonly DependencyProperty ViewSource_Range3StartProperty = DependencyProperty.Register(
        nameof(ViewSource_Range3Start), typeof(CollectionViewSource), typeof(BandsRangeSelector), new PropertyMetadata());
    public static readonly DependencyProperty ViewSource_Range3StopProperty = DependencyProperty.Register(
        nameof(ViewSource_Range3Stop), typeof(CollectionViewSource), typeof(BandsRangeSelector), new PropertyMetadata());

    #endregion Dependency Properties

    #region Constructors

    /// <summary>
    /// Points the default style key at this type so WPF looks up the control's default template by
    /// its type.
    /// </summary>
    static BandsRangeSelector()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(BandsRangeSelector), new FrameworkPropertyMetadata(typeof(BandsRangeSelector)));
    }


    /// <summary>
    /// The views must exist before any value callback runs, because SetBand and the filters read
    /// them without null checks.
    /// </summary>
    public BandsRangeSelector()
    {
        Init();
    }


    #endregion Constructors

    #region Override methods

    /// <summary>
    /// Enforces on template load that ranges are filled in order: a range whose start or stop is
    /// empty clears itself and every later range.
    /// </summary>
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        // Range 2 incomplete: range 3 is cleared too, even if it was complete. Setting empty
        // strings runs the value callbacks, where SetBand finds no band named "" and so clears the
        // selected items.
        if (string.IsNullOrEmpty(ValueRange2Start) || string.IsNullOrEmpty(ValueRange2Stop))
        {
            ValueRange2Start = string.Empty;
            ValueRange2Stop = string.Empty;
            ValueRange3Start = string.Empty;
            ValueRange3Stop = string.Empty;
        }

        // Range 3 alone incomplete: only its own two slots are cleared, leaving ranges 1 and 2 as
        // they were.
        if (string.IsNullOrEmpty(ValueRange3Start) || string.IsNullOrEmpty(ValueRange3Stop))
        {
            ValueRange3Start = string.Empty;
            ValueRange3Stop = string.Empty;
        }
    }

    #endregion Override methods

    #region Methods

    /// <summary>
    /// Finds the band whose Value equals the given string by ordinal comparison, scanning the
    /// slot's view and not the raw list, so a band hidden by the slot's current filter is not
    /// found. Example: with range 1 start at "20m" (index 9), the range 1 stop view lists only
    /// indexes 10 to 18, so "40m" resolves to null.
    /// </summary>
    private BandModel? SetBand(string? band, CollectionViewSource cvs)
    {
        // Cast with a nullable type lets null entries pass through; they are skipped rather than
        // compared.
        foreach (BandModel? item in cvs.View.Cast<BandModel?>())
            if (item != null && item.Value == band)
                return item;

        // A null result clears the selected item; if that item was set before, its callback then
        // writes an empty string back into the value property.
        return null;
    }

    /// <summary>
    /// Builds the two band lists and attaches them to the six views; it runs once per instance,
    /// from the constructor.
    /// </summary>
    private void Init()
    {
        // Start bands carry indexes 1 to 17. Index order, not list position, is what every filter
        // and GetRangeBands compare.
        ObservableCollection<BandModel> BandsStart = new()
        {
            new BandModel(1,"2200m"),
            new BandModel(2,"630m"),
            new BandModel(3,"560m"),
            new BandModel(4,"160m"),
            new BandModel(5,"80m"),
            new BandModel(6,"60m"),
            new BandModel(7,"40m"),
            new BandModel(8,"30m"),
            new BandModel(9,"20m"),
            new BandModel(10,"17m"),
            new BandModel(11,"15m"),
            new BandModel(12,"12m"),
            new BandModel(13,"10m"),
            new BandModel(14,"8m"),
            new BandModel(15,"6m"),
            new BandModel(16,"5m"),
            new BandModel(17,"4m")
        };

        // Stop bands run from index 2 to 18, one step above the start list at each end, so any
        // start band has at least one stop band above it. Example: start "4m" (17) can still stop
        // at "2m" (18).
        ObservableCollection<BandModel> BandsStop = new()
        {
            new BandModel(2,"630m"),
            new BandModel(3,"560m"),
            new BandModel(4,"160m"),
            new BandModel(5,"80m"),
            new BandModel(6,"60m"),
            new BandModel(7,"40m"),
            new BandModel(8,"30m"),
            new BandModel(9,"20m"),
            new BandModel(10,"17m"),
            new BandModel(11,"15m"),
            new BandModel(12,"12m"),
            new BandModel(13,"10m"),
            new BandModel(14,"8m"),
            new BandModel(15,"6m"),
            new BandModel(16,"5m"),
            new BandModel(17,"4m"),
            new BandModel(18,"2m"),
        };

        // Each slot gets a fresh CollectionViewSource, so a Filter attached to one slot leaves the
        // other slots' views untouched.
        ViewSource_Range1Start = new CollectionViewSource();
        ViewSource_Range1Stop = new CollectionViewSource();

        ViewSource_Range2Start = new CollectionViewSource();
        ViewSource_Range2Stop = new CollectionViewSource();

        ViewSource_Range3Start = new CollectionViewSource();
        ViewSource_Range3Stop = new CollectionViewSource();

        // All three start views share BandsStart and all three stop views share BandsStop; only
        // the Filter handlers differ between slots.
        ViewSource_Range1Start.Source = BandsStart;
        ViewSource_Range1Stop.Source = BandsStop;

        ViewSource_Range2Start.Source = BandsStart;
        ViewSource_Range2Stop.Source = BandsStop;

        ViewSource_Range3Start.Source = BandsStart;
        ViewSource_Range3Stop.Source = BandsStop;
    }

    #endregion Methods

    #region Dependency property

    #region Private Methods

    /// <summary>
    /// Value-to-item direction for range 1 start; the other five value callbacks follow the same
    /// pattern with their own slot's view.
    /// </summary>
    private static void ValueRange1StartPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        BandsRangeSelector bs = (BandsRangeSelector)d;

        // The round trip stops here: when an item callback writes its own Value back, SetBand
        // returns the item already selected, and setting an equal value raises no further change.
        bs.SelectedItemRange1Start = bs.SetBand(e.NewValue as string, bs.ViewSource_Range1Start);
    }

    private static void ValueRange1StopPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        BandsRangeSelector bs = (BandsRangeSelector)d;

        bs.SelectedItemRange1Stop = bs.SetBand(e.NewValue as string, bs.ViewSource_Range1Stop);
    }

    private static void ValueRange2StartPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        BandsRangeSelector bs = (BandsRangeSelector)d;

        bs.SelectedItemRange2Start = bs.SetBand(e.NewValue as string, bs.ViewSource_Range2Start);
    }

    private static void ValueRange2StopPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        BandsRangeSelector bs = (BandsRangeSelector)d;

        bs.SelectedItemRange2Stop = bs.SetBand(e.NewValue as string, bs.ViewSource_Range2Stop);
    }

    private static void ValueRange3StartPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        BandsRangeSelector bs = (BandsRangeSelector)d;

        bs.SelectedItemRange3Start = bs.SetBand(e.NewValue as string, bs.ViewSource_Range3Start);
    }

    private static void ValueRange3StopPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        BandsRangeSelector bs = (BandsRangeSelector)d;

        bs.SelectedItemRange3Stop = bs.SetBand(e.NewValue as string, bs.ViewSource_Range3Stop);
    }

    /// <summary>
    /// Item-to-value direction for range 1 start. The order is: sync the string, narrow range 1
    /// stop to bands above this start, then rebuild the range text.
    /// </summary>
    private static void SelectedItemRange1StartPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        BandsRangeSelector bs = (BandsRangeSelector)d;

        // A cleared item becomes an empty string rather than null, so bindings on the value
        // property never receive null from this path.
        bs.ValueRange1Start = bs.SelectedItemRange1Start?.Value ?? string.Empty;

        // Refilters only range 1 stop. It does not touch SelectedItemRange1Stop, so an earlier
        // stop choice is not cleared here.
        bs.ApplyFilterRange1Stop();

        // Range1Bands stays empty until both ends are chosen; it is rebuilt from the range 1 start
        // view, which has no filter.
        bs.Range1Bands = bs.SelectedItemRange1Start == null || bs.SelectedItemRange1Stop == null ? string.Empty : GetRangeBands(bs.ViewSource_Range1Start, bs.SelectedItemRange1Start, bs.SelectedItemRange1Stop);
    }

    /// <summary>
    /// Re-subscribing the handler keeps exactly one registration, and changing the handlers makes
    /// the view filter again against the current start selection.
    /// </summary>
    private void ApplyFilterRange1Stop()
    {
        ViewSource_Range1Stop.Filter -= FilterRange1Stop;
        ViewSource_Range1Stop.Filter += FilterRange1Stop;

        // The conditional call skips the move when the view has not been created; a stop view puts
        // its current position on its highest band.
        ViewSource_Range1Stop.View?.MoveCurrentToLast();
    }

    /// <summary>
    /// Keeps only stop bands strictly above the chosen start; with no start chosen the list is
    /// empty. Example: start "60m" (6) leaves "40m" (7) through "2m" (18).
    /// </summary>
    private void FilterRange1Stop(object sender, FilterEventArgs e)
    {
        BandModel bm = (BandModel)e.Item;

        if (SelectedItemRange1Start == null)
        {
            e.Accepted = false;
            return;
        }

        e.Accepted = bm.Index > SelectedItemRange1Start.Index;
    }

    /// <summary>
    /// A range 1 stop change also gates range 2, because range 2 start may only offer bands above
    /// this stop.
    /// </summary>
    private static void SelectedItemRange1StopPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        BandsRangeSelector bs = (BandsRangeSelector)d;

        bs.ValueRange1Stop = bs.SelectedItemRange1Stop?.Value ?? string.Empty;

        // Range 2 start is refiltered; its own selected item is left as it is.
        bs.ApplyFilterRange2Start();

        bs.Range1Bands = bs.SelectedItemRange1Start == null || bs.SelectedItemRange1Stop == null ? string.Empty : GetRangeBands(bs.ViewSource_Range1Start, bs.SelectedItemRange1Start, bs.SelectedItemRange1Stop);
    }

    /// <summary>
    /// Like ApplyFilterRange1Stop, but a start view moves its current position to its lowest
    /// remaining band.
    /// </summary>
    private void ApplyFilterRange2Start()
    {
        ViewSource_Range2Start.Filter -= FilterRange2Start;
        ViewSource_Range2Start.Filter += FilterRange2Start;

        ViewSource_Range2Start.View?.MoveCurrentToFirst();
    }

    /// <summary>
    /// Range 2 may only begin above where range 1 ends; nothing is listed until range 1 has a stop.
    /// </summary>
    private void FilterRange2Start(object sender, FilterEventArgs e)
    {
        BandModel bm = (BandModel)e.Item;

        if (SelectedItemRange1Stop == null)
        {
            e.Accepted = false;
            return;
        }

        // Compares indexes across the two lists. Example: range 1 stop "20m" (9) leaves range 2
        // start with "17m" (10) through "4m" (17).
        e.Accepted = bm.Index > SelectedItemRange1Stop.Index;
    }

    /// <summary>
    /// Same pattern for range 2 start: sync the string, narrow range 2 stop, rebuild Range2Bands.
    /// </summary>
    private static void SelectedItemRange2StartPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        BandsRangeSelector bs = (BandsRangeSelector)d;

        bs.ValueRange2Start = bs.SelectedItemRange2Start?.Value ?? string.Empty;

        bs.ApplyFilterRange2Stop();

        bs.Range2Bands = bs.SelectedItemRange2Start == null || bs.SelectedItemRange2Stop == null ? string.Empty : GetRangeBands(bs.ViewSource_Range2Start, bs.SelectedItemRange2Start, bs.SelectedItemRange2Stop);
    }

    /// <summary>
    /// Refreshes the range 2 stop list against the new range 2 start and moves it to its last band.
    /// </summary>
    private void ApplyFilterRange2Stop()
    {
        ViewSource_Range2Stop.Filter -= FilterRange2Stop;
        ViewSource_Range2Stop.Filter += FilterRange2Stop;

        ViewSource_Range2Stop.View?.MoveCurrentToLast();
    }

    /// <summary>
    /// Stop bands for range 2 must lie strictly above range 2 start; the list is empty while that
    /// start is unset.
    /// </summary>
    private void FilterRange2Stop(object sender, FilterEventArgs e)
    {
        BandModel bm = (BandModel)e.Item;

        if (SelectedItemRange2Start == null)
        {
            e.Accepted = false;
            return;
        }

        e.Accepted = bm.Index > SelectedItemRange2Start.Index;
    }

    /// <summary>
    /// A range 2 stop change opens or reshapes range 3 start in the same way range 1 stop does for
    /// range 2.
    /// </summary>
    private static void SelectedItemRange2StopPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        BandsRangeSelector bs = (BandsRangeSelector)d;

        bs.ValueRange2Stop = bs.SelectedItemRange2Stop?.Value ?? string.Empty;

        // Only the filter is refreshed; any range 3 selection made earlier stays unless the range
        // 3 slots change it.
        bs.ApplyFilterRange3Start();

        bs.Range2Bands = bs.SelectedItemRange2Start == null || bs.SelectedItemRange2Stop == null ? string.Empty : GetRangeBands(bs.ViewSource_Range2Start, bs.SelectedItemRange2Start, bs.SelectedItemRange2Stop);
    }

    /// <summary>
    /// Narrows range 3 start to bands above range 2 stop and moves its current position to the
    /// first remaining band.
    /// </summary>
    private void ApplyFilterRange3Start()
    {
        ViewSource_Range3Start.Filter -= FilterRange3Start;
        ViewSource_Range3Start.Filter += FilterRange3Start;

        ViewSource_Range3Start.View?.MoveCurrentToFirst();
    }

    /// <summary>
    /// Range 3 may begin only above the end of range 2; an unset range 2 stop hides every band.
    /// </summary>
    private void FilterRange3Start(object sender, FilterEventArgs e)
    {
        BandModel bm = (BandModel)e.Item;

        if (SelectedItemRange2Stop == null)
        {
            e.Accepted = false;
            return;
        }

        e.Accepted = bm.Index > SelectedItemRange2Stop.Index;
    }

    /// <summary>
    /// Same pattern for range 3 start; it feeds the range 3 stop filter and Range3Bands.
    /// </summary>
    private static void SelectedItemRange3StartPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        BandsRangeSelector bs = (BandsRangeSelector)d;

        bs.ValueRange3Start = bs.SelectedItemRange3Start?.Value ?? string.Empty;

        bs.ApplyFilterRange3Stop();

        bs.Range3Bands = bs.SelectedItemRange3Start == null || bs.SelectedItemRange3Stop == null ? string.Empty : GetRangeBands(bs.ViewSource_Range3Start, bs.SelectedItemRange3Start, bs.SelectedItemRange3Stop);
    }

    /// <summary>
    /// Refilters range 3 stop against the range 3 start; this is the last link in the chain.
    /// </summary>
    private void ApplyFilterRange3Stop()
    {
        ViewSource_Range3Stop.Filter -= FilterRange3Stop;
        ViewSource_Range3Stop.Filter += FilterRange3Stop;

        ViewSource_Range3Stop.View?.MoveCurrentToLast();
    }

    /// <summary>
    /// Unlike the other filters, this one also clears the range 3 stop selection when range 3 start
    /// is unset.
    /// </summary>
    private void FilterRange3Stop(object sender, FilterEventArgs e)
    {
        BandModel bm = (BandModel)e.Item;

        if (SelectedItemRange3Start == null)
        {
            // Setting null runs SelectedItemRange3StopPropertyChanged, which empties
            // ValueRange3Stop and Range3Bands. This happens while the view is being filtered, once
            // for each band it tests.
            SelectedItemRange3Stop = null;
            e.Accepted = false;
            return;
        }

        e.Accepted = bm.Index > SelectedItemRange3Start.Index;
    }

    /// <summary>
    /// Last slot: it syncs the string and rebuilds Range3Bands, but has no later view to filter.
    /// </summary>
    private static void SelectedItemRange3StopPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        BandsRangeSelector bs = (BandsRangeSelector)d;

        bs.ValueRange3Stop = bs.SelectedItemRange3Stop?.Value ?? string.Empty;

        bs.Range3Bands = bs.SelectedItemRange3Start == null || bs.SelectedItemRange3Stop == null ? string.Empty : GetRangeBands(bs.ViewSource_Range3Start, bs.SelectedItemRange3Start, bs.SelectedItemRange3Stop);
    }

    /// <summary>
    /// Builds the comma-joined text of a range by walking the start view from the start band up to
    /// the stop band, matching bands by Index. The stop is appended afterwards if the walk never
    /// reached it.
    /// </summary>
    private static string GetRangeBands(CollectionViewSource cvs, BandModel bmStart, BandModel bmStop)
    {
        bool start = false;
        List<string> result = new();

        // The walk uses the range's start view, so for ranges 2 and 3 only bands their filter lets
        // through can be collected.
        foreach (BandModel bm in cvs.View.Cast<BandModel>())
        {
            // Collection begins at the start band; bands before it are skipped.
            if (bm.Index == bmStart.Index)
                start = true;

            if (start == true)
            {
                if (bm.Value != null)
                    result.Add(bm.Value);
            }

            // The stop band is included before the loop ends. If its index never appears, as with
            // "2m" (18), which is absent from the start list, the walk runs to the end of the
            // view.
            if (bm.Index == bmStop.Index)
                break;
        }

        // Appends a stop that the walk did not reach, without duplicating one it did. Example:
        // start "6m" (15), stop "2m" (18) gives "6m,5m,4m" from the walk, then "2m" is added,
        // giving "6m,5m,4m,2m"; start "20m", stop "15m" gives "20m,17m,15m", with no extra entry.
        if (bmStop.Value != null && !result.Contains(bmStop.Value))
            result.Add(bmStop.Value);

        // The result is comma-separated with no spaces; if the start band is not in the view, only
        // the stop's Value remains.
        return string.Join(",", result);
    }
    #endregion Private Methods

    /// <summary>
    /// Title wrappers only read and write their dependency properties; they trigger no callbacks.
    /// </summary>
    public string Title1
    {
        get { return (string)GetValue(Title1Property); }
        set { SetValue(Title1Property, value); }
    }

    public string Title2
    {
        get { return (string)GetValue(Title2Property); }
        set { SetValue(Title2Property, value); }
    }

    public string Title3
    {
        get { return (string)GetValue(Title3Property); }
        set { SetValue(Title3Property, value); }
    }

    /// <summary>
    /// Read these for the outcome; writing them directly is overwritten the next time either end of
    /// the range changes.
    /// </summary>
    public string Range1Bands
    {
        get { return (string)GetValue(Range1BandsProperty); }
        set { SetValue(Range1BandsProperty, value); }
    }

    public string Range2Bands
    {
        get { return (string)GetValue(Range2BandsProperty); }
        set { SetValue(Range2BandsProperty, value); }
    }

    public string Range3Bands
    {
        get { return (string)GetValue(Range3BandsProperty); }
        set { SetValue(Range3BandsProperty, value); }
    }

    /// <summary>
    /// Setting an item from code goes through the same callbacks as a combo selection, including
    /// the refilter of the next slot.
    /// </summary>
    public BandModel? SelectedItemRange1Start
    {
        get { return (BandModel?)GetValue(SelectedItemRange1StartProperty); }
        set { SetValue(SelectedItemRange1StartProperty, value); }
    }

    public BandModel? SelectedItemRange1Stop
    {
        get { return (BandModel?)GetValue(SelectedItemRange1StopProperty); }
        set { SetValue(SelectedItemRange1StopProperty, value); }
    }

    public BandModel? SelectedItemRange2Start
    {
        get { return (BandModel?)GetValue(SelectedItemRange2StartProperty); }
        set { SetValue(SelectedItemRange2StartProperty, value); }
    }

    public BandModel? SelectedItemRange2Stop
    {
        get { return (BandModel?)GetValue(SelectedItemRange2StopProperty); }
        set { SetValue(SelectedItemRange2StopProperty, value); }
    }

    public BandModel? SelectedItemRange3Start
    {
        get { return (BandModel?)GetValue(SelectedItemRange3StartProperty); }
        set { SetValue(SelectedItemRange3StartProperty, value); }
    }

    public BandModel? SelectedItemRange3Stop
    {
        get { return (BandModel?)GetValue(SelectedItemRange3StopProperty); }
        set { SetValue(SelectedItemRange3StopProperty, value); }
    }

    /// <summary>
    /// Setting a band name here selects the matching band only if the slot's current view lists it;
    /// the comparison is case-sensitive.
    /// </summary>
    public string ValueRange1Start
    {
        get { return (string)GetValue(ValueRange1StartProperty); }
        set { SetValue(ValueRange1StartProperty, value); }
    }

    public string ValueRange1Stop
    {
        get { return (string)GetValue(ValueRange1StopProperty); }
        set { SetValue(ValueRange1StopProperty, value); }
    }

    public string ValueRange2Start
    {
        get { return (string)GetValue(ValueRange2StartProperty); }
        set { SetValue(ValueRange2StartProperty, value); }
    }

    public string ValueRange2Stop
    {
        get { return (string)GetValue(ValueRange2StopProperty); }
        set { SetValue(ValueRange2StopProperty, value); }
    }

    public string ValueRange3Start
    {
        get { return (string)GetValue(ValueRange3StartProperty); }
        set { SetValue(ValueRange3StartProperty, value); }
    }

    public string ValueRange3Stop
    {
        get { return (string)GetValue(ValueRange3StopProperty); }
        set { SetValue(ValueRange3StopProperty, value); }
    }

    /// <summary>
    /// These views are created in Init and are meant to be bound to as items sources; replacing one
    /// drops the band list and any filter attached to it.
    /// </summary>
    public CollectionViewSource ViewSource_Range1Start
    {
        get { return (CollectionViewSource)GetValue(ViewSource_Range1StartProperty); }
        set { SetValue(ViewSource_Range1StartProperty, value); }
    }

    public CollectionViewSource ViewSource_Range1Stop
    {
        get { return (CollectionViewSource)GetValue(ViewSource_Range1StopProperty); }
        set { SetValue(ViewSource_Range1StopProperty, value); }
    }

    public CollectionViewSource ViewSource_Range2Start
    {
        get { return (CollectionViewSource)GetValue(ViewSource_Range2StartProperty); }
        set { SetValue(ViewSource_Range2StartProperty, value); }
    }

    public CollectionViewSource ViewSource_Range2Stop
    {
        get { return (CollectionViewSource)GetValue(ViewSource_Range2StopProperty); }
        set { SetValue(ViewSource_Range2StopProperty, value); }
    }

    public CollectionViewSource ViewSource_Range3Start
    {
        get { return (CollectionViewSource)GetValue(ViewSource_Range3StartProperty); }
        set { SetValue(ViewSource_Range3StartProperty, value); }
    }

    public CollectionViewSource ViewSource_Range3Stop
    {
        get { return (CollectionViewSource)GetValue(ViewSource_Range3StopProperty); }
        set { SetValue(ViewSource_Range3StopProperty, value); }
    }

    #endregion Dependency property
}
