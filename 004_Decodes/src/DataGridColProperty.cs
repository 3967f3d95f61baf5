/*
 * Describes one grid column: its name, header and tooltip text, a longer description, and how the
 * header and cells align. Both alignments fall back to MiddleCenter when not given.
 */
namespace Decodes
{
    using System;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    [Serializable]
    [DataContract]
    public class DataGridColProperty {
        #region Properties 

        public string                 Name                { get; set; } = string.Empty;
        public string                 HeaderText          { get; set; } = string.Empty;
        public string                 Description         { get; set; } = string.Empty;
        public string                 TooltipText         { get; set; } = string.Empty;
        public DataGridViewContentAlignment HeaderAlign   { get; set; } = DataGridViewContentAlignment.MiddleCenter;
        public DataGridViewContentAlignment CellAlign     { get; set; } = DataGridViewContentAlignment.MiddleCenter;

        #endregion

        /// <summary>
        /// Leaves every string empty and both alignments MiddleCenter, taken from the property
        /// initializers.
        /// </summary>
        public DataGridColProperty() {
        }

        #region Constructors ================================================
        /// <summary>
        /// The third argument becomes TooltipText and the fourth Description; null in either is
        /// stored as an empty string, while a null name or header text is kept as null.
        /// </summary>
        public DataGridColProperty(string name,
            string                 headerText,
            string                 tootipText,
            string                 description,
            DataGridViewContentAlignment headerAlign    = DataGridViewContentAlignment.MiddleCenter,
            DataGridViewContentAlignment cellAlign      = DataGridViewContentAlignment.MiddleCenter)
        {
            Name          = name;
            HeaderText    = headerText;
            Description   = description  ?? string.Empty;
            TooltipText   = tootipText   ?? string.Empty;
            HeaderAlign   = headerAlign;
            CellAlign     = cellAlign;
        }
        #endregion
    }
}
