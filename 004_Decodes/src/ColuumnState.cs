/*
 * Pairs a column index with a visibility flag as a value type.
 */
namespace Decodes {
    public struct ColuumnState {
        public int    Index    { get; set; }
        public bool   Visible  { get; set; }
    }

}
