/*
 * Names six layout actions; Apply, the first, is the default.
 */
namespace JTAlertV2.Manager.Windows.Models;

public enum LayoutOperationType
{
    Apply,
    Open,
    Save,
    SaveAs,
    NoOp,
    Load
}
