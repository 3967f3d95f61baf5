/*
 * Reads DXKeeper and DXLab settings from the Windows registry through static helpers that share no
 * state. Each catches any exception and returns null, or zero for the port.
 */
using Microsoft.Win32;
using System;
using System.IO;

namespace GALNONIX.Logbooks.DXKeeper
{
    public class LogLib
    {
        public LogLib()
        {

        }

        public static FileInfo LogFile()
        {
            try
            {
                // A missing key or a non-string value leaves result null. A stored path whose file
                // no longer exists also falls through to null.
                var result = Registry.GetValue(@"HKEY_CURRENT_USER\Software\DXLab\DXKeeper\Database", "Location", null) as string;
                if (result != null && System.IO.File.Exists(result))
                    return new FileInfo(result);
            }
            catch (Exception)
            {
                return null;
            }
            return null;
        }

        public static int TcpPort()
        {
            try
            {
                // If the value is unset, the default "10000" converts to 10000. If the key is
                // missing, GetValue gives null, which Convert.ToInt32 turns into 0.
                return Convert.ToInt32(Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\DXLab\Logger\Logged QSOs", "RcvdPortTCP", "10000"));
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static string AntPath()
        {
            try
            {
                // The default keeps %DXKeeper% unexpanded, so callers receive the placeholder
                // literally.
                return Registry.GetValue(@"HKEY_CURRENT_USER\Software\DXLab\DXKeeper\DefaultDirectories", "AntennaLibraryFile", @"%DXKeeper%\AntPaths.txt") as string;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool? AutoEqsl()
        {
            try
            {
                // Only the exact string "true" counts as enabled, so a missing key gives false,
                // not null.
                return (Registry.GetValue(@"HKEY_CURRENT_USER\Software\DXLab\DXKeeper\Settings", "ChkEQ", "false") as string == "true");
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool? AutoLotw()
        {
            try
            {
                return (Registry.GetValue(@"HKEY_CURRENT_USER\Software\DXLab\DXKeeper\Settings", "ChkLoTW", "false") as string == "true");
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string Version()
        {
            try
            {
                // An unset value yields the empty default. A missing key yields null.
                return Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\DXLab\Installation", "LatestVersion", "") as string;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
