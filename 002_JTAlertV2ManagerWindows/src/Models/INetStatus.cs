/*
 * Transfer state, with None as default and Failure for errors.
 */
namespace JTAlertV2.Manager.Windows.Models
{
    public enum INetStatus
    {
        None,
        Finished,
        Downloading,
        Uploading,
        Failure
    }
}
