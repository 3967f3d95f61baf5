/*
 * Imports an ADIF file into a SQLite file as soon as the view model is constructed, reporting
 * progress and a text results log to the window, then shuts the application down. The constructor
 * resolves the file paths from the options, loads the saved Config, creates the SQLite file and
 * starts the import on the thread pool. StartImport reads all records through AdifImporter, writes
 * summary lines, runs SqliteExporter with progress callbacks, then writes the final totals and
 * saves Results to the log file. Because the import runs off the UI thread, every change to bound
 * state goes through the Dispatcher. Config is saved when the window closes.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Shell;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using NLog;
using Environment = System.Environment;

namespace JTAlertV2.AdifImport
{
    [ObservableObject]
    public partial class MainWindowVM : DependencyObject
    {
        #region ProgressState
        /// <summary>
        /// Taskbar progress state, Normal by default; ShowProgress sets it to None once the current
        /// count reaches the total.
        /// </summary>
        public static readonly DependencyProperty ProgressStateProperty = DependencyProperty.Register(nameof(ProgressState), typeof(TaskbarItemProgressState), typeof(MainWindowVM), new PropertyMetadata(TaskbarItemProgressState.Normal));
        public Config Config { get; set; }
        public TaskbarItemProgressState ProgressState { get => (TaskbarItemProgressState)GetValue(ProgressStateProperty); set => SetValue(ProgressStateProperty, value); }
        #endregion
        #region Static

        private static readonly Logger Nlog = MyNLogger.LogManager(typeof(MainWindowVM).FullName);
        #endregion
        private readonly FileInfo inFile;
        private readonly FileInfo outFile;
        private readonly FileInfo logFile;
        /// <summary>
        /// Per-user config path under LocalApplicationData, named after this namespace and
        /// independent of the command-line options.
        /// </summary>
        private readonly FileInfo cfgFile;
        private readonly int instance;
        private readonly AppOptions opts;
        /// <summary>
        /// Written by StartImport on a pool thread and read by ShowProgress as the total; it stays
        /// zero until the records are read.
        /// </summary>
        private int records;
        public string Title => $"ADIF Import #{instance}";
        [ObservableProperty] private int _progress;
        /// <summary>
        ///     filename
        /// </summary>

        public string FileName { get; }

        /// <summary>
        ///     backing property for results log
        /// </summary>
        [ObservableProperty] private string _results = string.Empty;

        /// <summary>
        ///     Backing property for progress text
        /// </summary>
        [ObservableProperty] private string _progressText;

        /// <summary>
        ///     backing property for percent completed
        /// </summary>
        [ObservableProperty] private string _percent = string.Empty;

        /// <summary>
        /// backing property for ProgressValue for backgroundfill in progress bar
        /// </summary>
        [ObservableProperty] private double _progressValue;
        /// <summary>
        /// ReadConfig must run before DoIt, because the continuation in DoIt reads
        /// Config.IsResultsVisible.
        /// </summary>
        public MainWindowVM(AppOptions opts)
        {
            this.opts = opts;
            inFile = new FileInfo(opts.AdifFile);
            outFile = new FileInfo(opts.SqliteFile);
            logFile = new FileInfo(opts.LogFile);
            instance = opts.Instance;
            cfgFile = new FileInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VelsaVo", "Config", typeof(MainWindowVM).Namespace + ".config"));
            ReadConfig();
            FileName = inFile.Name;
            Helper.CreateSqliteFile(outFile);
            DoIt();
        }

        private void DoIt()
        {
            // The continuation runs whether the import succeeds or faults; a fault is only logged,
            // so the application still exits.
            _ = Task.Run(StartImport).ContinueWith(t =>
            {
                if (t.Exception != null)
                    Nlog.Error(t.Exception, "ADIF import failed");
                // With results visible the delay is 10,000 ms, otherwise 2,500 ms; NoUi forces 0
                // so a headless run exits at once.
                var delay = Config.IsResultsVisible ? 10_000 : 2_500;
                if (opts.NoUi)
                    delay = 0;
                // Wait blocks this pool thread until Helper.Execute completes.
                Helper.Execute(Exit, delay).Wait();
            });
        }


        [RelayCommand]
        private void WindowClosing()
        {
            OnWindowClosing();
        }

        [RelayCommand]
        private void ShowResults()
        {
            OnShowResults();
        }

        private void OnWindowClosing()
        {
            // Config is saved before the logger flush, so the BSON file reflects any toggle made
            // during the run.
            WriteConfig();
            Nlog.Factory.Flush();
        }
        /// <summary>
        ///     read config file
        /// </summary>
        private void ReadConfig()
        {
            Config = Bson.ReadFromFile<Config>(cfgFile, false, false);
        }

        /// <summary>
        ///     write config file
        /// </summary>
        private void WriteConfig()
        {
            Bson.WriteToFile(cfgFile, Config, true);
            // A JSON copy is written beside the BSON file with ".json" appended; ReadConfig reads
            // only the BSON file.
            Json.WriteToFile(new FileInfo(cfgFile.FullName + ".json"), Config, true);
        }

        private void OnShowResults()
        {
            // If this toggles before the import finishes, it changes the exit delay, since the
            // continuation reads the flag only at that point.
            Config.IsResultsVisible = !Config.IsResultsVisible;
        }

        private async Task StartImport()
        {
            var sw = Stopwatch.StartNew();
            var importer = new AdifImporter(inFile);
            var recs = importer.Records();
            records = recs.Length;
            var step = Helper.GetProgressStep(records);

            // These calls run on a pool thread, but AppendResult waits on Dispatcher.Invoke, so
            // the lines appear in call order.
            OnProgressMessage(new StatusMessage("ADIF File", "Source", importer.ProgramId ?? ""));
            OnProgressMessage(new StatusMessage("ADIF File", "Size", importer.FileSize ?? ""));
            OnProgressMessage(new StatusMessage("ADIF File", "Lines", $"{importer.LineCount:N0}"));
            OnProgressMessage(new StatusMessage("ADIF File", "Records", $"{recs.Length:N0}"));
            // A null message adds a blank separator line.
            OnProgressMessage(null);
            OnProgressMessage(new StatusMessage("ADIF Read", "Elapsed", $"{importer.ElapsedToArray:N0} ms"));
            var exporter = new SqliteExporter(outFile, recs, importer.SourceType, step);
            // Progress objects are created on the UI thread so their callbacks run there in order;
            // everything after this await runs off the UI thread, so every UI update goes through the Dispatcher.
            var exportProgress = Dispatcher.Invoke(() => new Progress<int>(OnExportProgress));
            var messageProgress = Dispatcher.Invoke(() => new Progress<StatusMessage>(OnProgressMessage));
            await exporter.Run(exportProgress, messageProgress).ConfigureAwait(false);
            // Lets progress callbacks still queued on the UI thread finish before the summary.
            Dispatcher.Invoke(() => { }, DispatcherPriority.Normal);
            sw.Stop();
            OnProgressMessage(null);
            OnProgressMessage(new StatusMessage("SQLite File", "Size", exporter.FileSize ?? ""));
            OnProgressMessage(new StatusMessage("SQLite File", "Records", $"{exporter.RecordCount:N0}"));
            OnProgressMessage(null);
            OnProgressMessage(new StatusMessage("Finished", "Elapsed", $"{sw.ElapsedMilliseconds:N0} ms"));
            OnProgressMessage(null);
            // The throughput text goes in Part2 with Part3 empty, so it uses the two-column
            // format.
            OnProgressMessage(new StatusMessage("Throughput", Helper.Throughput(recs.Length, sw.ElapsedMilliseconds), ""));
            OnProgressMessage(null);
            OnProgressMessage(new StatusMessage("Qsl by Lotw", $"{exporter.LotwCnt:N0}", ""));
            OnProgressMessage(new StatusMessage("Qsl by Eqsl", $"{exporter.EqslCnt:N0}", ""));
            OnProgressMessage(new StatusMessage("Qsl by Card", $"{exporter.CardCnt:N0}", ""));
            // The QRZ count is listed only for QRZ-sourced files.
            if (importer.SourceType == AdifSourceType.Qrz)
                OnProgressMessage(new StatusMessage("Qsl by QRZ ", $"{exporter.QrzCnt:N0}", ""));
            // Forces the final 100% state even if the exporter's last report fell short of the
            // total.
            ShowProgress(records, records);
            Nlog.Info(StringLib.Repeat("-", 50));
            // Runs after all summary lines, so the log file holds the complete Results text.
            await WriteLog();
        }

        private async Task WriteLog()
        {
            try
            {
                // The log holds the input path, a blank line, then the whole Results text.
                await Task.Run(() => File.WriteAllText(logFile.FullName, inFile.FullName + Environment.NewLine + Environment.NewLine + Results));
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void OnProgressMessage(StatusMessage msg)
        {
            if (msg == null)
                AppendResult("");
            else
            {
                // Part1 is right-aligned to 12 characters, Part2 to 7 and Part3 to 9, e.g. ("ADIF
                // File","Records","1,234") gives "   ADIF File : Records :     1,234".
                AppendResult(string.IsNullOrEmpty(msg.Part3) ? $"{msg.Part1,12} : {msg.Part2,7}" : $"{msg.Part1,12} : {msg.Part2,7} : {msg.Part3,9}");
            }
        }
        private void OnExportProgress(int value)
        {
            ShowProgress(value, records);
        }

        /// <summary>
        /// This overload matches the EventHandler&lt;long&gt; shape and narrows the value to int
        /// before passing it on.
        /// </summary>
        private void OnExportProgress(object sender, long e)
        {
            ShowProgress((int)e, records);
        }


        private void Exit()
        {
            // Exit is called from the pool-thread continuation, so Shutdown is marshalled to the
            // UI thread.
            Dispatcher.Invoke(() => { Application.Current.Shutdown(); });
        }

        private void AppendResult(string text = "")
        {
            // Invoke blocks until the text is appended, keeping the Results order equal to the
            // call order; the same line also goes to NLog.
            Dispatcher.Invoke(() => { Results += text + Environment.NewLine; });
            Nlog.Info(text);
        }
        private void ShowProgress(int current, int total)
        {
            // For example, current 50 of total 200 gives 100.0*50/200 = 25 percent.
            var pcnt = (int)(100.0 * current / total);

            // BeginInvoke does not wait, unlike AppendResult, so progress updates never block the
            // export.
            Dispatcher.BeginInvoke(() =>
            {
                Percent = $@"{pcnt} %";
                ProgressText = $"Record : {current} of {total}";
                Progress = pcnt;
                ProgressValue = 1.0 * current / total;
                // Only the call where current equals total clears the taskbar state and pins the
                // display at 100.
                if (current != total) return;
                ProgressState = TaskbarItemProgressState.None;
                Percent = @"100 %";
                Progress = 100;
            });
        }
    }
}
