/*
 * Identifies one of three apps: Wsjtx, Jtdx or Mshv.
 */
namespace JTAlertV2.Manager.Windows.Models
{
    public enum JTAppType
    {
        Wsjtx,
        Jtdx,
        Mshv
    }
}
