/*
 * Log sources a reader can report; Unknown is the default (0).
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlert.AdifImport.Models;

public enum AdifSourceType
{
    Unknown,
    Lotw,
    Eqsl,
    Qrz,
    LOGic
}
