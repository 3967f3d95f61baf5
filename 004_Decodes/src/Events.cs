#region using directives

using System;
using System.Windows.Forms;

using Easy.MessageHub;

using static GALNONIX.Common.DecodesLib;

#endregion

namespace Decodes
{
    #region SettingsChangedEvent
    /// <summary>
    /// Settings or hidden lists changed; Refilter asks the main window to run its query again.
    /// </summary>
    public sealed class EventSettingsChanged
    {
        #region Public Getters and Setters
        public bool Refilter { get; set; }
        #endregion
    }
    #endregion

    #region DbConnActionRequiredEvent
    /// <summary>
    /// Asks every holder of a database connection to close it (before the files are copied or
    /// trimmed) or to open it again afterwards.
    /// </summary>
    public sealed class EventDbConnActionRequired
    {
        #region Public Getters and Setters
        public string Source { get; set; } = string.Empty;
        public DbConnActionType DbConnActionType { get; set; }
        public bool RefreshStats { get; set; }
        #endregion

        /// <summary>
        /// Runs work while the holders have closed their connections, and has them open again
        /// afterwards, also when work fails.
        /// </summary>
        public static T WhileClosed<T>(IMessageHub hub, string source, bool refreshStats, Func<T> work)
        {
            hub.Publish(new EventDbConnActionRequired { Source = source, DbConnActionType = DbConnActionType.Close });
            try
            {
                return work();
            }
            finally
            {
                hub.Publish(new EventDbConnActionRequired { Source = source, DbConnActionType = DbConnActionType.Open, RefreshStats = refreshStats });
            }
        }
    }
    #endregion

    #region RefreshMRUEvent
    /// <summary>
    /// Saved filter or layout files changed on disk; the recent-file menus are read again.
    /// </summary>
    public sealed class EventRefreshMRU
    {
    }
    #endregion

    #region DBStatsUpdatedEvent
    /// <summary>
    /// New counts for the statistics views; a view whose counts are null keeps what it shows.
    /// </summary>
    public sealed class EventDBStatsUpdated
    {
        #region Public Getters and Setters
        public DbStatsCounts Total { get; set; }
        public DbStatsCounts Today { get; set; }
        public DbStatsCounts Yesterday { get; set; }
        public DbStatsCounts Filter { get; set; }
        #endregion
    }
    #endregion

    #region DHFilterAppliedEvent
    /// <summary>
    /// Carries the filter now applied to the main grid.
    /// </summary>
    public sealed class EventDHFilterApplied
    {
        #region Public Getters and Setters
        public DecodesHistoryFilter DecodesHistoryFilter { get; set; }
        #endregion
    }
    #endregion

    #region StatsSettingsChangedEvent
    /// <summary>
    /// Which rows the statistics views show.
    /// </summary>
    public sealed class EventStatsSettingsChanged
    {
        #region Public Getters and Setters
        public bool VisiblePeriodRow { get; set; }
        public bool VisibleCallsignsRow { get; set; }
        public bool VisibleCountriesRow { get; set; }
        public bool VisibleStatesRow { get; set; }
        public bool VisibleProvincesRow { get; set; }
        public bool VisibleContinentsRow { get; set; }
        public bool VisibleCQZonesRow { get; set; }
        public bool VisibleITUZonesRow { get; set; }
        public bool VisibleCntysRow { get; set; }
        public bool VisibleGridsquaresRow { get; set; }
        public bool VisiblePrefixesRow { get; set; }
        #endregion
    }
    #endregion

    #region ColumnsChangedEvent
    /// <summary>
    /// Carries the main grid's columns to the dialogs that list them.
    /// </summary>
    public sealed class EventColumnsChanged
    {
        #region Public Getters and Setters
        public DataGridViewColumnCollection DgvCols { get; set; }
        #endregion
    }
    #endregion
}
