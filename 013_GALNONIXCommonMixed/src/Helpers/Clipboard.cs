using System.Runtime.InteropServices;

namespace GALNONIX.Common.Mixed.Helpers;

public static class Clipboard
{
    private static readonly NLog.Logger Log = GALNONIX.Core.MyNLogger.LogManager(typeof(Clipboard).FullName);

    /// <summary>
    /// Puts data on the clipboard, trying again up to retryTimes more times, retryDelay ms apart,
    /// while another program holds the clipboard open. Returns false when every try failed.
    /// </summary>
    public static bool SetDataObject(object data, bool copy, int retryTimes, int retryDelay)
    {
        for (int attempt = 0; ; attempt++)
        {
            try
            {
                System.Windows.Clipboard.SetDataObject(data, copy);
                return true;
            }
            catch (ExternalException e)
            {
                if (attempt >= retryTimes)
                {
                    Log.Error(e, "Clipboard SetDataObject failed after {Tries} tries", attempt + 1);
                    return false;
                }

                Thread.Sleep(retryDelay);
            }
        }
    }
}
