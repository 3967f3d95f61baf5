/*
 * Pairs a SizeType value with its name, which ToString returns.
 */
namespace JTAlertV2.Manager.Windows.Callsigns.Models
{
    public class SizeTypeModel
    {
        public SizeType  Value { get; set; }
        public string    Name  { get; set; } = string.Empty;

        public override string? ToString ( ) => Name;
    }
}
