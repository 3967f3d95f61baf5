/*
 * Declares an internal class named Email that has no members.
 */
namespace JTAlertV2.Manager.Alert
{
    class Email
    {
    }
}
