/*
 * Lists the digital modes, with Unknown as the default zero value.
 */
namespace JTAlertV2.Manager.Windows.Activity.Models;

public enum ModeType
{
    Unknown,
    JT65,
    JT9,

    FT4,
    FT8,
    FST4,
    Q65,
    FT2
}
