/*
 * Builds the application's Serilog logger. It first ensures a log directory exists, either the one
 * the caller passes or a fixed folder under the user's local application data. It then wires a
 * single pipeline: a console sink, a pair of assembly-named files that split events by whether
 * they are Error or Fatal, and one file per listed component type. Each file sink is wrapped in a
 * non-blocking async queue. A shared level switch gates every sink, and the built Logger is kept
 * in Config and returned to the caller as ILogger.
 */
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Serilog.Filters;
using Serilog.Sinks.File;
using Serilog.Sinks.SystemConsole.Themes;
using System;
using System.IO;
using System.Net.Http;

namespace JTAlertV2.Manager
{
    /// <summary>
    /// Holds the one Logger built by Init, plus the level switch that every sink of that logger is
    /// bound to.
    /// </summary>
    internal class SeriLogger
    {
        /// <summary>
        /// Holds the concrete Logger so that this instance keeps a reference to it after Init
        /// returns only the ILogger view. Each call to Init builds a new pipeline and overwrites
        /// this reference.
        /// </summary>
        private Logger Config { get; set; }

        /// <summary>
        /// Returns a logger whose files sit in logDir, or in the default folder when logDir is
        /// null, empty or whitespace. assemblyName becomes the stem of the two general file names.
        /// A failure to create or confirm the directory surfaces as DirectoryNotFoundException
        /// before any logger is built, so on that path Config is left as it was.
        /// </summary>
        public ILogger Init(string assemblyName, string logDir = "")
        {
            // The switch is bound to the pipeline by reference, so this value becomes the floor
            // for every sink built below. For example, a Debug event is discarded here before it
            // reaches the console or any file, even though each sink itself accepts Verbose.
            // Setting LevelSwitch.MinimumLevel later changes filtering on the live logger without
            // rebuilding it.
            LevelSwitch.MinimumLevel = LogEventLevel.Information;
            // Passed to every file sink as flushToDiskInterval, so text written through the
            // unbuffered file writers is also forced to disk at least every 2000 ms, which is two
            // seconds.
            var flushInterval = TimeSpan.FromMilliseconds(2000);

            // Assigned on both branches of the try below. If either branch throws, the catch
            // rethrows, so the existence check after the try only runs once di has a value.
            DirectoryInfo di;

            // Wraps both directory-creation paths so that any exception from them, whether bad
            // path characters, access denial or an IO failure, is turned into the same exception
            // type for the caller.
            try
            {
                // A whitespace-only or empty logDir counts as absent. The parameter's default is
                // the empty string, so omitting it also takes the fixed per-user location.
                if (string.IsNullOrWhiteSpace(logDir))
                {
                    // Directory.CreateDirectory creates any missing parent folders and returns the
                    // DirectoryInfo of the folder, whether it already existed or was just made.
                    // The path is built from the current user's LocalApplicationData folder plus
                    // two fixed subfolders.
                    di = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        @"VelsaVo\Debug"));
                }
                else // Make sure directory exists
                {
                    // Same call as the default branch: an existing folder is accepted as-is, and a
                    // relative logDir is resolved against the process's current working directory.
                    di = Directory.CreateDirectory(logDir);
                }
            }
            catch (Exception ex)
            {
                // The exception caught here is not attached as an inner exception, so callers see
                // only this fixed message and not the underlying cause.
                throw new DirectoryNotFoundException("Log directory error");
            }
            // Checks the DirectoryInfo returned above. If it reports the folder as missing, the
            // full path is included in the message, unlike the catch above.
            if (!di.Exists) throw new DirectoryNotFoundException("Log directory error : " + di.FullName);

            // Target of the sub-logger that takes every event except Error and Fatal. The name is
            // the directory joined with assemblyName, followed by the suffix string. Daily rolling
            // later inserts a yyyyMMdd stamp before the final extension of this name.
            var logAll = Path.Combine(di.FullName, assemblyName) + @"..log";
            // Target of the sub-logger that takes only Error and Fatal events. It is composed from
            // the directory, assemblyName and suffix in the same way as the path above.
            var logAllErrors = Path.Combine(di.FullName, assemblyName) + @"..log";

            // From here on, each file name is a type's namespace-qualified FullName plus the
            // suffix. The matching sub-logger below filters with Matching.FromSource of the same
            // type, so both the file name and the routing follow the type's full name. Renaming or
            // moving a type changes both together. This one receives events whose SourceContext is
            // UdpServer.
            var logUdpServer = Path.Combine(di.FullName, typeof(UdpServer).FullName + @"..log");
            // Receives events logged with JTAlert.Maintenance as their SourceContext, for example
            // through ForContext of that type.
            var logAppMaintenance = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.JTAlert.Maintenance).FullName + @"..log");
            // Receives events whose SourceContext is JTAlert.Snapshot.
            var logAppSnapshot = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.JTAlert.Snapshot).FullName + @"..log");

            // The three Service paths feed three separate sub-loggers, one per type, and each
            // filters on its own type only. This one receives events whose SourceContext is
            // Service.BandData.
            var logServiceBandData = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.Service.BandData).FullName + @"..log");
            // Receives events whose SourceContext is Service.TextMsg.
            var logServiceTextMsg = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.Service.TextMsg).FullName + @"..log");
            // Receives events whose SourceContext is Service.HamSpots.
            var logServiceHamSpots = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.Service.HamSpots).FullName + @"..log");
            
            // The five WebLog paths each map to a sub-logger keyed on the corresponding WebLog
            // type. Because these are matched by full name, WebLog.Qrz and Xml.Qrz land in
            // different files even though their short names match.
            var logWebLogClubLog = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.WebLog.ClubLog).FullName + @"..log");
            // Receives events whose SourceContext is WebLog.Eqsl.
            var logWebLogEqsl = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.WebLog.Eqsl).FullName + @"..log");
            // Receives events whose SourceContext is WebLog.Qrz, and is kept separate from the
            // Xml.Qrz file below.
            var logWebLogQrz = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.WebLog.Qrz).FullName + @"..log");
            // Receives events whose SourceContext is WebLog.HrdLog.
            var logWebLogHrdLog = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.WebLog.HrdLog).FullName + @"..log");
            // Receives events whose SourceContext is WebLog.HamQth, and is kept apart from
            // Xml.HamQth by its namespace.
            var logWebLogHamQth = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.WebLog.HamQth).FullName + @"..log");

            // Receives events whose SourceContext is Xml.Qrz.
            var logXmlQrz = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.Xml.Qrz).FullName + @"..log");
            // Receives events whose SourceContext is Xml.HamQth.
            var logXmlHamQth = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.Xml.HamQth).FullName + @"..log");

            // Receives events whose SourceContext is App.DxLab.
            var logAppDxLab = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.App.DxLab).FullName + @"..log");

            // Receives events whose SourceContext is Updates.Check. The download path below uses
            // its own file.
            var logUpdatesCheck = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.Updates.Check).FullName + @"..log");
            // Receives events whose SourceContext is Updates.Download.
            var logUpdatesDownload = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.Updates.Download).FullName + @"..log");

            // Receives events whose SourceContext is Alert.User.
            var logAlertUser = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.Alert.User).FullName + @"..log");

            // Receives events whose SourceContext is Audio.Play.
            var logPlayAudio = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.Audio.Play).FullName + @"..log");

            // Receives events whose SourceContext is Support.Contact. It is the last per-type
            // path, and its sub-logger is the last one added before CreateLogger.
            var logSupportContact = Path.Combine(di.FullName, typeof(JTAlertV2.Manager.Support.Contact).FullName + @"..log");

            // Every event that passes the switch reaches the console and is offered to every
            // sub-logger. Routing is additive, not exclusive. An Information event from a logger
            // made with ForContext of Service.BandData is written to the console, the
            // all-but-errors file and the BandData file. An Error from the same source goes to the
            // console, the errors file and the BandData file, because per-type filters ignore
            // level. Sources under the Microsoft prefix keep an Information floor even if the
            // switch is lowered. Per-type templates omit SourceContext, while the general files
            // include it.
            Config = new LoggerConfiguration()
                   .MinimumLevel.ControlledBy(LevelSwitch)
                   .MinimumLevel.Override("Microsoft", LogEventLevel.Information)
                   .Enrich.With(new GALNONIX.Core.Serilog.ThreadIdEnricher())
                   .Enrich.With(new GALNONIX.Core.Serilog.UtcTimeEnricher())
                   .Enrich.With(new GALNONIX.Core.Serilog.UtcDateEnricher())
                   .Enrich.FromLogContext()

                   .WriteTo.Console(LogEventLevel.Verbose,
                                    outputTemplate: "{UtcTime} [{Level:w3}] ({ThreadId}) {SourceContext} {Message:lj}{NewLine}{Exception}")

                   .WriteTo.Logger(lc => lc
                       .Filter.ByExcluding(le => le.Level == LogEventLevel.Error || le.Level == LogEventLevel.Fatal)
                       .WriteTo
                            .Async(a => a.File(logAll,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {SourceContext} {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                            10000, blockWhenFull: false)
                    )

                   // Error and Fatal
                   .WriteTo.Logger(lc => lc
                       .Filter.ByIncludingOnly(le => le.Level == LogEventLevel.Error || le.Level == LogEventLevel.Fatal)
                       .WriteTo
                            .Async(a => a.File(logAllErrors,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {SourceContext} {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                            10000, blockWhenFull: false)
                    )

                    // Service - Band Data
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.Service.BandData>())
                        .WriteTo
                            .Async(a => a.File(logServiceBandData,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                    // Service - Msg with Call
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.Service.TextMsg>())
                        .WriteTo
                            .Async(a => a.File(logServiceTextMsg,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                    // Service - Hamspots
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.Service.HamSpots>())
                        .WriteTo
                            .Async(a => a.File(logServiceHamSpots,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                    // Web Log - ClubLog
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.WebLog.ClubLog>())
                        .WriteTo
                            .Async(a => a.File(logWebLogClubLog,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                     // App - DxLab
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.App.DxLab>())
                        .WriteTo
                            .Async(a => a.File(logAppDxLab,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                    // App - JTA Snapshot
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.JTAlert.Snapshot>())
                        .WriteTo
                            .Async(a => a.File(logAppSnapshot,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                    // App - JTA Maintenance
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.JTAlert.Maintenance>())
                        .WriteTo
                            .Async(a => a.File(logAppMaintenance,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                            10000, blockWhenFull: false)
                    )

                    // Log EQSL
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.WebLog.Eqsl>())
                        .WriteTo
                            .Async(a => a.File(logWebLogEqsl,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                    // Web Log - HamQth
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.WebLog.HamQth>())
                        .WriteTo
                            .Async(a => a.File(logWebLogHamQth,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                    // Web Log - HrdLog
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.WebLog.HrdLog>())
                        .WriteTo
                            .Async(a => a.File(logWebLogHrdLog,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                     // Web Log - QRZ
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.WebLog.Qrz>())
                        .WriteTo
                            .Async(a => a.File(logWebLogQrz,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                    // Xml - QRZ
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.Xml.Qrz>())
                        .WriteTo
                            .Async(a => a.File(logXmlQrz,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                    // Xml - HamQth
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.Xml.HamQth>())
                        .WriteTo
                            .Async(a => a.File(logXmlHamQth,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                    // UDP Server
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<UdpServer>())
                        .WriteTo
                            .Async(a => a.File(logUdpServer,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                    // Play Audio
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.Audio.Play>())
                        .WriteTo
                            .Async(a => a.File(logPlayAudio,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                    // Alert User
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.Alert.User>())
                        .WriteTo
                            .Async(a => a.File(logAlertUser,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                    // Updates - Check
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.Updates.Check>())
                        .WriteTo
                            .Async(a => a.File(logUpdatesCheck,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                    // Updates - Download
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.Updates.Download>())
                        .WriteTo
                            .Async(a => a.File(logUpdatesDownload,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                    // Contact Support
                    .WriteTo.Logger(lc => lc
                        .Filter.ByIncludingOnly(Matching.FromSource<JTAlertV2.Manager.Support.Contact>())
                        .WriteTo
                            .Async(a => a.File(logSupportContact,
                                               LogEventLevel.Verbose,
                                               "{UtcDate} {UtcTime} [{Level:w3}] ({ThreadId}) {Message:lj}{NewLine}{Exception}",
                                               fileSizeLimitBytes: 1024 * 1024 * 1024,
                                               rollOnFileSizeLimit: false,
                                               shared: true,
                                               flushToDiskInterval: flushInterval,
                                               buffered: false,
                                               rollingInterval: RollingInterval.Day,
                                               retainedFileCountLimit: 2),
                           10000, blockWhenFull: false)
                    )

                   .CreateLogger();

            // Each file sink is wrapped in an async queue holding 10000 events with blockWhenFull
            // false, so when that many are pending, further events are dropped instead of stalling
            // the caller. Each file is capped at 1024*1024*1024 = 1,073,741,824 bytes. With
            // rollOnFileSizeLimit false, a file that reaches the cap takes no more events until
            // the next daily roll. retainedFileCountLimit 2 keeps the current day and one earlier
            // file. shared true lets several processes append to the same file. Disposing the
            // Logger drains the queues.
            return Config;
        }

        /// <summary>
        /// Created with Information and set to Information again at the start of Init. The property
        /// initializer runs during construction, before any call to Init. Because it is private and
        /// the pipeline reads it by reference, a member of this class is the only place that can
        /// raise or lower logging for all sinks at once.
        /// </summary>
        private LoggingLevelSwitch LevelSwitch { get; set; } = new LoggingLevelSwitch(LogEventLevel.Information);
    }
}
