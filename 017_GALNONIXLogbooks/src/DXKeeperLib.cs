/*
 * Reads one setting per method from the Windows registry: a log file location, a TCP port, a path
 * string, two on/off flags and a version string. Each static method builds its key path and value
 * names from HA5_String lookups, calls Registry.GetValue once and turns any exception into a fixed
 * fallback, so callers never see a registry error. The methods share no state and can be called in
 * any order.
 */
using System;
using System.Net.Sockets;
using HAGlobal.Classes;
using NLog;
using HAGlobal;
using Microsoft.Win32;
using System.IO;

namespace GALNONIX.Logbooks
{
    /// <summary>
    /// Only static members are used; the empty constructor does nothing.
    /// </summary>
    public class DXKeeperLib
    {
        public DXKeeperLib()
        {}

        public static FileInfo LogFile()
        {
            try
            {
                // GetValue yields the null default when the key or value is absent, and "as
                // string" also gives null for non-string value types such as DWORD, so all of
                // these end in the final return null.
                string f = Registry.GetValue(@"HKEY_CURRENT_USER\Software\" + HAGlobal.Translation.TranslateHelper.HA5_String(939821, ref HAGlobal.Translation.TranslateHelper.key), HAGlobal.Translation.TranslateHelper.HA5_String(939825, ref HAGlobal.Translation.TranslateHelper.key), null) as string;
                // A path that is stored but points to no existing file is treated the same as no
                // setting.
                if (!string.IsNullOrEmpty(f) && File.Exists(f))
                {
                    return new FileInfo(f);
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Unlike the other readers this one looks under HKEY_LOCAL_MACHINE, and Convert.ToInt32
        /// accepts either a stored number or a numeric string.
        /// </summary>
        public static int TcpPort()
        {
            try
            {
                // If the key itself is missing, GetValue returns null and Convert.ToInt32(null)
                // gives 0, not 52000.
                return Convert.ToInt32(Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + HAGlobal.Translation.TranslateHelper.HA5_String(939889, ref HAGlobal.Translation.TranslateHelper.key), HAGlobal.Translation.TranslateHelper.HA5_String(925736, ref HAGlobal.Translation.TranslateHelper.key), HAGlobal.Translation.TranslateHelper.HA5_String(925766, ref HAGlobal.Translation.TranslateHelper.key)));
            }
            catch (Exception)
            {
                // A non-numeric string such as "abc" throws FormatException and lands here.
                return 52000;
            }
        }

        public static string AntPath()
        {
            try
            {
                // The same HA5_String(937850) result serves as the default for a missing value
                // name and as the fallback below; a missing key still yields null.
                return Registry.GetValue(@"HKEY_CURRENT_USER\Software\" + HAGlobal.Translation.TranslateHelper.HA5_String(939821, ref HAGlobal.Translation.TranslateHelper.key), HAGlobal.Translation.TranslateHelper.HA5_String(925770, ref HAGlobal.Translation.TranslateHelper.key), HAGlobal.Translation.TranslateHelper.HA5_String(937850, ref HAGlobal.Translation.TranslateHelper.key)) as string;
            }
            catch (Exception)
            {
                return HAGlobal.Translation.TranslateHelper.HA5_String(937850, ref HAGlobal.Translation.TranslateHelper.key);
            }
        }

        public static bool AutoEqsl()
        {
            try
            {
                string value = Registry.GetValue(@"HKEY_CURRENT_USER\Software\" + HAGlobal.Translation.TranslateHelper.HA5_String(939821, ref HAGlobal.Translation.TranslateHelper.key), HAGlobal.Translation.TranslateHelper.HA5_String(925747, ref HAGlobal.Translation.TranslateHelper.key), HAGlobal.Translation.TranslateHelper.HA5_String(938024, ref HAGlobal.Translation.TranslateHelper.key)) as string;
                // String == compares ordinally and case-sensitively, so only an exact match
                // returns true; a null or non-string value gives false.
                if (value == HAGlobal.Translation.TranslateHelper.HA5_String(936335, ref HAGlobal.Translation.TranslateHelper.key))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool AutoLotw()
        {
            try
            {
                // Same rule as AutoEqsl, only reading a different value name.
                string value = Registry.GetValue(@"HKEY_CURRENT_USER\Software\" + HAGlobal.Translation.TranslateHelper.HA5_String(939821, ref HAGlobal.Translation.TranslateHelper.key), HAGlobal.Translation.TranslateHelper.HA5_String(925746, ref HAGlobal.Translation.TranslateHelper.key), HAGlobal.Translation.TranslateHelper.HA5_String(938024, ref HAGlobal.Translation.TranslateHelper.key)) as string;
                if (value == HAGlobal.Translation.TranslateHelper.HA5_String(936335, ref HAGlobal.Translation.TranslateHelper.key))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string DXKVersion()
        {
            try
            {
                // The key is a subkey under HKEY_CURRENT_USER built from the same
                // HA5_String(939889) used by TcpPort under HKEY_LOCAL_MACHINE.
                return Registry.GetValue(@"HKEY_CURRENT_USER\Software\" + HAGlobal.Translation.TranslateHelper.HA5_String(939889, ref HAGlobal.Translation.TranslateHelper.key) + @"\DXKeeper", HAGlobal.Translation.TranslateHelper.HA5_String(939900, ref HAGlobal.Translation.TranslateHelper.key), HAGlobal.Translation.TranslateHelper.HA5_String(939925, ref HAGlobal.Translation.TranslateHelper.key)) as string;
            }
            catch (Exception)
            {
                return HAGlobal.Translation.TranslateHelper.HA5_String(939925, ref HAGlobal.Translation.TranslateHelper.key);
            }
        }

    }
}
