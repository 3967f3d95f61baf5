/*
 * Event payload that carries a byte array, a text string and a port number together.
 */
namespace Decodes {
    using System;

    public class DataEventArgs : EventArgs {
        #region Properties

        public byte[] Data     { get; set; }
        public string Text     { get; set; }
        public int    Port     { get; set; }

        #endregion
    }

}
