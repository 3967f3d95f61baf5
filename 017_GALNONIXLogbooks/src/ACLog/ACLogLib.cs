/*
 * Locates a logging program's settings folder under the user's roaming AppData and reads values
 * from its LogConfig.dat file; it also reformats ADIF date, time and county strings. ConfigFile
 * builds its path from ConfigDir. LogFile, TcpPort and ApiEnabled each reread the whole file and
 * pull one tag through XmlLib.GetValue. A missing folder makes the next FullName call throw, and
 * every lookup catches that and returns null, 0 or false.
 */
using System;
using System.IO;

using GALNONIX.Common;
using GALNONIX.Common.Strings;


namespace GALNONIX.Logbooks
{
    public class ACLogLib
    {
        public ACLogLib()
        {

        }

        public static DirectoryInfo ConfigDir()
        {
            try
            {
                string fPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), @"AppData\Roaming\N3FJP's Software\N3FJP_LogConfig");
                if (Directory.Exists(fPath))
                    return new DirectoryInfo(fPath);
            }
            catch (Exception ex)
            {
                return null;
            }
            return null;
        }

        public static FileInfo ConfigFile()
        {
            try
            {
                string fPath = Path.Combine(ConfigDir().FullName, @"LogConfig.dat");
                if (File.Exists(fPath))
                    return new FileInfo(fPath);
            }
            catch (Exception ex)
            {
                return null;
            }
            return null;
        }

        public static FileInfo LogFile()
        {
            try
            {
                // The "log" tag holds a path, which is returned only when that file exists.
                string fPath = XmlLib.GetValue(File.ReadAllText(ConfigFile().FullName), "log");
                if (File.Exists(fPath))
                    return new FileInfo(fPath);
            }
            catch (Exception ex)
            {
            }
            return null;
        }

        public static int TcpPort()
        {
            try
            {
                // A missing file, a missing tag or non-numeric text all give 0.
                return Convert.ToInt32(XmlLib.GetValue(File.ReadAllText(ConfigFile().FullName), "tcpport"));
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        public static bool ApiEnabled()
        {
            try
            {
                // Convert.ToBoolean accepts only true/false text in any case, so any other text
                // falls into the catch and gives false.
                return Convert.ToBoolean(XmlLib.GetValue(File.ReadAllText(ConfigFile().FullName), "enableapi"));
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public static string EncodeField(string control, string value)
        {
            // Returns an ADIF-style "<tag>value " token whose trailing space separates fields. For
            // example, "CALL" with " W1AW " gives "<CALL>W1AW ", and a blank tag or value gives
            // empty.
            if (string.IsNullOrWhiteSpace(value) || string.IsNullOrWhiteSpace(control))
                return string.Empty;

            value = value.Trim();

            if (!string.IsNullOrWhiteSpace(value))
                return "<" + control + ">" + value + " ";

            return string.Empty;
        }

        public static string TimeFromAdifTime(string adifTime)
        {
            // Only a 6-character HHMMSS value is split into colon-joined pairs. A 4-digit HHMM
            // gives empty, and null throws on Length.
            if (adifTime.Length == 6)
                return StringLib.Left(adifTime, 2) + ":" + StringLib.Mid(adifTime, 2, 2) + ":" + StringLib.Right(adifTime, 2);
            return string.Empty;
        }

        // Adif Date is 8 digit yyyymmdd
        public static string DateFromAdifDate(int adifDate)
        {
            // Formatting an int drops leading zeros, so fewer than 8 digits gives empty.
            return DateFromAdifDate(adifDate.ToString());
        }

        // Adif Date is 8 digit yyyymmdd
        public static string DateFromAdifDate(string adifDate)
        {
            if (adifDate.Length == 8)
                return StringLib.Left(adifDate, 4) + "/" + StringLib.Mid(adifDate, 4, 2) + "/" + StringLib.Right(adifDate, 2);
            return string.Empty;
        }
        public static string DateToAdifDate(string date)
        {
            // Expects the 10-character yyyy/mm/dd form that DateFromAdifDate produces and removes
            // its two separators.
            if (date.Length == 10)
                return StringLib.Left(date, 4) + StringLib.Mid(date, 5, 2) + StringLib.Right(date, 2);
            return string.Empty;
        }

        public static string CntyNameFromAdifCnty(string adifCnty)
        {
            // A value starting with "IL" loses its first three characters and is trimmed, and any
            // other value is returned unchanged.
            if (StringLib.Left(adifCnty, 2) == @"IL")
                return StringLib.Mid(adifCnty, 3, adifCnty.Length - 3).Trim();
            return adifCnty;
        }
    }
}
