/*
 * Declares a public class named EmailArgs that has no members.
 */
namespace JTAlertV2.Manager.Alert
{
    public class EmailArgs
    {
    }
}
