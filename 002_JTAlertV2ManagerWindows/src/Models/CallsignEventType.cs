/*
 * Names three callsign actions: SendMessage, SendEmail and BrowseQrz.
 */
namespace JTAlertV2.Manager.Windows.Models;

public enum CallsignEventType
{
    SendMessage,
    SendEmail,
    BrowseQrz
}
