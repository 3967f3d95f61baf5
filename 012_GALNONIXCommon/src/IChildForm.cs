namespace GALNONIX.Common
{
    /// <summary>
    /// A form opened as a child window. The opener sets Args before the form loads; each form
    /// casts it to the arguments type it expects.
    /// </summary>
    public interface IChildForm
    {
        object Args { get; set; }
    }
}
