/*
 * Holds the launch settings (callsign, version, instance, ports, directories, file names, flags
 * and key) as plain settable properties. DumpArgs writes them to an NLog logger at Debug level,
 * and ApiKey derives a string from the instance, callsign, version and both ports, so the same
 * five values always give the same result.
 */
using CommandLine; //https://github.com/commandlineparser/commandline/wiki/Getting-Started
using GALNONIX.Common.Mixed.Strings;
using GALNONIX.Common.Mixed.Time;
using JTAlertV2.Manager.Windows.Models;
using NLog;
using System;
using System.Text;
using JTAlertV2.Manager.Windows;

namespace JTAlertV2.Manager
{
    public class AppArgs
    {
        public string Callsign { get; set; }
        public string Version { get; set; }
        public int Instance { get; set; }
        public int Port1 { get; set; }
        public int Port2 { get; set; }
        public string LogDir { get; set; }
        public string StatusFile { get; set; }
        public string StatusDir { get; set; }
        public string Key { get; set; }
        public string ConfigDir { get; set; }
        public string LayoutDir { get; set; }
        public bool IsTesting { get; set; }
        public bool IsAllowDarkTheme { get; set; }
        public string ConfigFile { get; set; }
        public JTAppType JTAppType { get; set; }

        /// <summary>
        /// Writes each setting on its own Debug line, with the name padded so the values line up in
        /// the log.
        /// </summary>
        public void DumpArgs(ILogger log)
        {
            log.Debug("Instance      : {Instance}", this.Instance);
            log.Debug("Callsign      : {Callsign}", this.Callsign);
            log.Debug("Version       : {Version}", this.Version);
            log.Debug("Log Dir       : {LogDir}", this.LogDir);
            log.Debug("Config Dir    : {ConfigDir}", this.ConfigDir);
            log.Debug("Layout Dir    : {LayoutDir}", this.LayoutDir);
            log.Debug("Status Dir    : {StatusDir}", this.StatusDir);
            log.Debug("Status FileName   : {StatusFile}", this.StatusFile);
            log.Debug("Config FileName   : {ConfigFile}", this.ConfigFile);
            log.Debug("Port 1        : {Port1}", this.Port1);
            log.Debug("Port 2        : {Port2}", this.Port2);
            log.Debug("JT App        : {JTApp}", this.JTAppType);
            log.Debug("Is Testing    : {IsTesting}", this.IsTesting);
            log.Debug("Is DarkTheme  : {IsTesting}", this.IsAllowDarkTheme);
            // The key is only printed as-is when it is null or empty; any other value is logged as
            // a fixed row of asterisks.
            log.Debug("Key           : {Key}", string.IsNullOrEmpty(this.Key) ? this.Key : "********");
        }

        /// <summary>
        /// Appends the five values with no separators, so Instance 1, Callsign "X", Version "2",
        /// Port1 10 and Port2 20 give "1X21020". That string goes through StringLib.MD5, and the
        /// result goes through StringLib.FakeMD5Guid.
        /// </summary>
        public string ApiKey()
        {
            var sb = new StringBuilder();
            sb.Append(this.Instance);
            sb.Append(this.Callsign);
            sb.Append(this.Version);
            sb.Append(this.Port1);
            sb.Append(this.Port2);

            var startHash = StringLib.MD5(sb.ToString());
            var endHash = StringLib.FakeMD5Guid(startHash);

            return endHash;
        }
    }
}
