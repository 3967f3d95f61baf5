namespace Decodes
{
    /// <summary>
    /// What a saved file holds, so open and save requests reach the right loader.
    /// </summary>
    public enum FileType
    {
        Filter,
        Layout
    }

    public enum ExportType
    {
        Adi
    }

    public enum DialogType
    {
        Save,
        Open,
        Delete
    }

    public enum DbConnActionType
    {
        Open,
        Close
    }

    /// <summary>
    /// The one column filter of DecodesHistoryFilter in force; None when no column filter is set.
    /// </summary>
    public enum FilterColumn
    {
        None,
        Callsign,
        Dxcc,
        State,
        Cnty,
        Continent,
        Grid,
        CqZone,
        ItuZone,
        Prefix
    }

    public enum StatsQueryType
    {
        Dxcc,
        State,
        Continent,
        Cqzone,
        Ituzone,
        Cnty,
        Gridsquare,
        Prefix,
        Callsign
    }

    /// <summary>
    /// Index into DataGridColProperties.List: every column property, ITUZ included. The order must
    /// stay as it is, because the list is filled with Insert at these values.
    /// </summary>
    public enum DataGridCol
    {
        InstanceName,
        CQType,
        Callsign,
        Date,
        Time,
        ModeVal,
        BandVal,
        Dxcc,
        Cont,
        State,
        Grid,
        Prefix,
        CQZ,
        ITUZ,
        Mthon,
        WantedCall,
        Lotw,
        Eqsl,
        Rating,
        DxccName,
        StateName,
        DBVal,
        DTVal,
        DF,
        QRG,
        DistanceVal,
        BearingVal,
        Exchange
    }
}
