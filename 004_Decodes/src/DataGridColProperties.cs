/*
 * Builds the fixed catalogue of grid column definitions, each with a name, short header text,
 * tooltip text, a description looked up from DecodeRecord's attributes, and header and cell
 * alignment. The constructor fills List in one pass, placing each entry at the position given by
 * its DataGridCol value, so an entry sits at the index of its enum value. Descriptions come from a
 * single reflection pass over DecodeRecord, and each column then fetches its own text by a
 * DecodeRecord member name.
 */
namespace Decodes
{
    using GALNONIX.Common;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class DataGridColProperties
    {
        #region Properties ================================================
        /// <summary>
        /// Starts empty; the constructor below fills it.
        /// </summary>
        public List<DataGridColProperty> List { get; set; } = new List<DataGridColProperty>();
        #endregion


        #region Constructors ================================================
        /// <summary>
        /// Each new instance builds its own full list; nothing is cached or shared between
        /// instances.
        /// </summary>
        public DataGridColProperties()
        {
            // Fetched once and reused by every DiscriptionValue call below, rather than reflecting
            // over DecodeRecord once per column.
            var Descriptors = ReflectionHelper.GetDescriptionAttributes(typeof(DecodeRecord));

            // Each Insert needs its index to be no greater than the current Count, so the
            // DataGridCol values must run 0, 1, 2 and so on in the order of these calls; an index
            // past Count throws ArgumentOutOfRangeException and a smaller one shifts earlier
            // entries up. Arguments go name, header, tooltip, then description, so the third
            // string here is the tooltip.
            List.Insert((int)DataGridCol.InstanceName, new DataGridColProperty("InstanceName", "Src", "Source (WSJT-X rig-name)", ReflectionHelper.DiscriptionValue(Descriptors, "InstanceName"), DataGridViewContentAlignment.MiddleLeft, DataGridViewContentAlignment.MiddleLeft));
            // The lookup key need not match the column Name: the CQType column reads the
            // description of the DecodeRecord member CQVal.
            List.Insert((int)DataGridCol.CQType, new DataGridColProperty("CQType", "CQ", "CQ Type", ReflectionHelper.DiscriptionValue(Descriptors, "CQVal"), DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter));
            List.Insert((int)DataGridCol.Callsign, new DataGridColProperty("Callsign", "DX Callsign", "DX Callsign", ReflectionHelper.DiscriptionValue(Descriptors, "Callsign"), DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter));
            List.Insert((int)DataGridCol.Date, new DataGridColProperty("Date", "Date", "Date UTC", ReflectionHelper.DiscriptionValue(Descriptors, "Date"), DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter));
            List.Insert((int)DataGridCol.Time, new DataGridColProperty("Time", "Time", "Time UTC", ReflectionHelper.DiscriptionValue(Descriptors, "Time"), DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter));
            List.Insert((int)DataGridCol.ModeVal, new DataGridColProperty("ModeVal", "Mode", "Mode", ReflectionHelper.DiscriptionValue(Descriptors, "ModeVal"), DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter));
            // Numeric columns such as Band, and the DB to Bearing block below, align right in both
            // header and cells; text columns such as Source, Country and Exchange align left; the
            // rest center.
            List.Insert((int)DataGridCol.BandVal, new DataGridColProperty("BandVal", "Band", "Band", ReflectionHelper.DiscriptionValue(Descriptors, "BandVal"), DataGridViewContentAlignment.MiddleRight, DataGridViewContentAlignment.MiddleRight));
            // Another mismatched key: column Dxcc takes its description from Dxcc_id.
            List.Insert((int)DataGridCol.Dxcc, new DataGridColProperty("Dxcc", "Dxcc", "Dxcc Id", ReflectionHelper.DiscriptionValue(Descriptors, "Dxcc_id"), DataGridViewContentAlignment.MiddleRight, DataGridViewContentAlignment.MiddleRight));
            List.Insert((int)DataGridCol.Cont, new DataGridColProperty("Cont", "Cont", "Continent", ReflectionHelper.DiscriptionValue(Descriptors, "Cont"), DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter));
            // Column State draws its description from StateCode, not State.
            List.Insert((int)DataGridCol.State, new DataGridColProperty("State", "St", "US State or VE Province", ReflectionHelper.DiscriptionValue(Descriptors, "StateCode"), DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter));
            List.Insert((int)DataGridCol.Grid, new DataGridColProperty("Grid", "Grid", "Gridsquare", ReflectionHelper.DiscriptionValue(Descriptors, "Grid"), DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter));
            List.Insert((int)DataGridCol.Prefix, new DataGridColProperty("Prefix", "Pfx", "Prefix", ReflectionHelper.DiscriptionValue(Descriptors, "Prefix"), DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter));
            List.Insert((int)DataGridCol.CQZ, new DataGridColProperty("CQZ", "CQZ", "CQ Zone", ReflectionHelper.DiscriptionValue(Descriptors, "CQZ"), DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter));
            List.Insert((int)DataGridCol.ITUZ, new DataGridColProperty("ITUZ", "ITU", "ITU Zone", ReflectionHelper.DiscriptionValue(Descriptors, "ITUZ"), DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter));
            List.Insert((int)DataGridCol.Mthon, new DataGridColProperty("Mthon", "M", "CQ Marathon", ReflectionHelper.DiscriptionValue(Descriptors, "Mthon"), DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter));
            List.Insert((int)DataGridCol.WantedCall, new DataGridColProperty("WantedCall", "W", "Wanted Callsign", ReflectionHelper.DiscriptionValue(Descriptors, "WantedCall"), DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter));
            List.Insert((int)DataGridCol.Lotw, new DataGridColProperty("Lotw", "L", "LoTW Member", ReflectionHelper.DiscriptionValue(Descriptors, "Lotw"), DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter));
            List.Insert((int)DataGridCol.Eqsl, new DataGridColProperty("Eqsl", "E", "eQSL Member", ReflectionHelper.DiscriptionValue(Descriptors, "Eqsl"), DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter));
            List.Insert((int)DataGridCol.Rating, new DataGridColProperty("Rating", "Alerts", "Alerts", ReflectionHelper.DiscriptionValue(Descriptors, "Rating"), DataGridViewContentAlignment.MiddleLeft, DataGridViewContentAlignment.MiddleLeft));
            // This entry is stored at the DxccName slot but its Name is Country, so anything
            // finding it by name must use Country; its description still comes from the DxccName
            // member.
            List.Insert((int)DataGridCol.DxccName, new DataGridColProperty("Country", "Country Name", "Country Name", ReflectionHelper.DiscriptionValue(Descriptors, "DxccName"), DataGridViewContentAlignment.MiddleLeft, DataGridViewContentAlignment.MiddleLeft));
            List.Insert((int)DataGridCol.StateName, new DataGridColProperty("StateName", "State or Province ", "US State or VE Province Name", ReflectionHelper.DiscriptionValue(Descriptors, "StateName"), DataGridViewContentAlignment.MiddleLeft, DataGridViewContentAlignment.MiddleLeft));
            List.Insert((int)DataGridCol.DBVal, new DataGridColProperty("DBVal", "DB", "DB", ReflectionHelper.DiscriptionValue(Descriptors, "DBVal"), DataGridViewContentAlignment.MiddleRight, DataGridViewContentAlignment.MiddleRight));
            List.Insert((int)DataGridCol.DTVal, new DataGridColProperty("DTVal", "DT", "DT", ReflectionHelper.DiscriptionValue(Descriptors, "DTVal"), DataGridViewContentAlignment.MiddleRight, DataGridViewContentAlignment.MiddleRight));
            // DB, DT, DF and QRG use the same text for header and tooltip, so their hover text
            // repeats the header.
            List.Insert((int)DataGridCol.DF, new DataGridColProperty("DF", "DF", "DF", ReflectionHelper.DiscriptionValue(Descriptors, "DF"), DataGridViewContentAlignment.MiddleRight, DataGridViewContentAlignment.MiddleRight));
            List.Insert((int)DataGridCol.QRG, new DataGridColProperty("QRG", "QRG", "QRG", ReflectionHelper.DiscriptionValue(Descriptors, "QRG"), DataGridViewContentAlignment.MiddleRight, DataGridViewContentAlignment.MiddleRight));
            List.Insert((int)DataGridCol.DistanceVal, new DataGridColProperty("DistanceVal", "km", "Distance - kilometers", ReflectionHelper.DiscriptionValue(Descriptors, "DistanceVal"), DataGridViewContentAlignment.MiddleRight, DataGridViewContentAlignment.MiddleRight));
            List.Insert((int)DataGridCol.BearingVal, new DataGridColProperty("BearingVal", "SP", "Short Path Bearing", ReflectionHelper.DiscriptionValue(Descriptors, "BearingVal"), DataGridViewContentAlignment.MiddleRight, DataGridViewContentAlignment.MiddleRight));
            // After this last call List holds twenty-eight entries, one per Insert; a changed
            // DataGridCol value changes which index each entry lands at, not the count.
            List.Insert((int)DataGridCol.Exchange, new DataGridColProperty("Exchange", "Exchange", "Exchange", ReflectionHelper.DiscriptionValue(Descriptors, "Exchange"), DataGridViewContentAlignment.MiddleLeft, DataGridViewContentAlignment.MiddleLeft));
        }
        #endregion
    }
}
