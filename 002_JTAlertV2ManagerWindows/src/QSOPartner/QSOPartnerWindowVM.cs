/*
 * Drives a QSO partner window for one callsign: it exposes the CallsignInfo data, lookup lists for
 * zones, continents, countries and propagation paths, window state as dependency properties, and
 * one relay command per user action. The constructor wires the commands, sorts the default views
 * of the history and confirmation collections, and fills a default log field order when none is
 * configured. The commands work in three ways. Some talk to the rest of the application only
 * through the injected IMessenger, sending window-close, config-write and callsign events. Zoom
 * commands step Config.Window.ZoomScale, and grid or path changes recompute the log entry's
 * distance and heading from Maidenhead locators.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using GALNONIX.Common;
using GALNONIX.Common.Mixed;
using GALNONIX.Common.Mixed.Ham;
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Common.Wpf;
using GALNONIX.Core;

using JTAlertV2.Manager.Windows.MvvmMessages;
using JTAlertV2.Manager.Windows.QSOPartner.Config;
using JTAlertV2.Manager.Windows.QSOPartner.Helpers;
using JTAlertV2.Manager.Windows.QSOPartner.Models;

using NLog;

namespace JTAlertV2.Manager.Windows.QSOPartner
{
   public class QSOPartnerWindowVM : DependencyObject, IVersionInfo
   {
      #region Data Members and Properties


      /// <summary>
      /// Read in the constructor from the entry assembly's file location; the version and build
      /// properties below are all derived from it.
      /// </summary>
      readonly private System.Diagnostics.FileVersionInfo fvi;

      public string ProductName => fvi.ProductName;
      /// <summary>
      /// Joins three parts with dots, so major 2, minor 16 and build 3 give "2.16.3".
      /// </summary>
      public string ProductVersion => $"{fvi.ProductMajorPart}.{fvi.ProductMinorPart}.{fvi.ProductBuildPart}";
      public string BuildType => Common.ArchitectureType();
      /// <summary>
      /// Pads the private part to four digits, so 7 becomes "0007".
      /// </summary>
      public string Build => $"{ fvi.FilePrivatePart:0000}";

      /// <summary>
      /// Must be assigned before WindowCloseCommand executes, because OnWindowClose invokes it
      /// directly.
      /// </summary>
      public Action CloseAction { get; set; }

      public QSOPartnerConfig Config { get; }
      public int Instance { get; }

      private IMessenger Messenger { get; }
      public CallsignInfo CallsignInfo { get; }
      public List<string> CQZonesSource { get; }
      public List<string> ITUZonesSource { get; }
      public List<string> ContinentsSource { get; }
      public List<Country> CountriesSource { get; }
      public List<string> PropPathsSource { get; }

      public bool SettingsVisible
      {
         get { return (bool)GetValue(SettingsVisibleProperty); }
         set { SetValue(SettingsVisibleProperty, value); }
      }

      /// <summary>
      /// Starts false. OnShowSettings and the F2 command flip it.
      /// </summary>
      public static readonly DependencyProperty SettingsVisibleProperty =
          DependencyProperty.Register("SettingsVisible", typeof(bool), typeof(QSOPartnerWindowVM), new FrameworkPropertyMetadata(false));

      public string WindowTitle
      {
         get { return (string)GetValue(WindowTitleProperty); }
         set { SetValue(WindowTitleProperty, value); }
      }

      /// <summary>
      /// Starts as "DX Call" until something assigns a title.
      /// </summary>
      public static readonly DependencyProperty WindowTitleProperty =
          DependencyProperty.Register("WindowTitle", typeof(string), typeof(QSOPartnerWindowVM), new FrameworkPropertyMetadata("DX Call"));

      public string Status
      {
         get { return (string)GetValue(StatusProperty); }
         set { SetValue(StatusProperty, value); }
      }

      public static readonly DependencyProperty StatusProperty =
          DependencyProperty.Register("Status", typeof(string), typeof(QSOPartnerWindowVM), new FrameworkPropertyMetadata(string.Empty));


      #endregion Data Members and Properties

      #region Constructors 

      /// <summary>
      /// All four arguments are stored as given. CallsignInfo must already hold its QSOHistory,
      /// BandsConfirmed and BandsConfirmedDxcc collections, because their default views are sorted
      /// here. Config.LogInput must be non-null, because its FieldOrder is inspected here.
      /// </summary>
      public QSOPartnerWindowVM(QSOPartnerConfig config, IMessenger messenger, int instance, CallsignInfo callsignInfo)
      {
         Config = config;
         Instance = instance;

         Messenger = messenger;

         CallsignInfo = callsignInfo;

         var cqZones = new CQZones();
         CQZonesSource = cqZones.List;

         var ituZones = new ITUZones();
         ITUZonesSource = ituZones.List;

         var continents = new Continents();
         ContinentsSource = continents.List;

         var countries = new Countries();
         CountriesSource = countries.List;


         var paths = new PropPaths();  // Propagation Paths
         PropPathsSource = paths.List;

         WindowCloseCommand = new RelayCommand<object>(OnWindowClose);
         WindowClosingCommand = new RelayCommand<object>(OnWindowClosing);

         ShowSettingsCommand = new RelayCommand(OnShowSettings);
         LayoutSaveCommand = new RelayCommand(OnLayoutSave);
         DefaultColorsCommand = new RelayCommand<object>(OnDefaultColors);
         DefaultLogFieldOrderCommand = new RelayCommand(OnDefaultLogFieldOrder);
         OpenHelpCommand = new RelayCommand<object>(OnOpenHelp);

         MouseZoomCommand = new RelayCommand<MouseWheelEventArgs>(OnMouseZoom);
         KeyboardZoomInCommand = new RelayCommand(OnKeyboardZoomIn);
         KeyboardZoomOutCommand = new RelayCommand(OnKeyboardZoomOut);
         KeyboardZoomResetCommand = new RelayCommand(OnKeyboardZoomReset);

         KeyboardF2Command = new RelayCommand(OnKeyboardF2);

         ChatCommand = new RelayCommand(OnChat);
         EmailCommand = new RelayCommand(OnEmail);
         QrzCommand = new RelayCommand(OnQrz);

         GridChangedCommand = new RelayCommand(OnGridChanged);
         PathChangedCommand = new RelayCommand(OnPathChanged);

         // These code blocks sort the grids
         var view = CollectionViewSource.GetDefaultView(CallsignInfo.QSOHistory);
         // GetDefaultView returns the same view for the same collection, so clearing first stops
         // repeated construction from stacking duplicate sort descriptions on a shared view.
         view.SortDescriptions.Clear();
         // Sorts newest QSO first. The remaining views sort by Mode in ascending text order.
         view.SortDescriptions.Add(new SortDescription("QsoDate", ListSortDirection.Descending));

         view = CollectionViewSource.GetDefaultView(CallsignInfo.BandsConfirmed);
         view.SortDescriptions.Clear();
         view.SortDescriptions.Add(new SortDescription("Mode", ListSortDirection.Ascending));

         view = CollectionViewSource.GetDefaultView(CallsignInfo.BandsConfirmedDxcc);
         view.SortDescriptions.Clear();
         view.SortDescriptions.Add(new SortDescription("Mode", ListSortDirection.Ascending));

         // Reads version data from the entry assembly's file; ProductName, ProductVersion and
         // Build read this value.
         fvi = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetEntryAssembly().Location);

         // A null or empty saved order is replaced. The new collection must exist before
         // OnDefaultLogFieldOrder runs, because that method starts by calling Clear on it.
         if (Config.LogInput.FieldOrder == null || Config.LogInput.FieldOrder.Count == 0)
         {
            Config.LogInput.FieldOrder = new System.Collections.ObjectModel.ObservableCollection<LogFieldId>();
            OnDefaultLogFieldOrder();
         }

         fvi = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetEntryAssembly().Location);

      }

      /// <summary>
      /// Shared by every instance of this view-model; OnWindowClosing flushes its factory.
      /// </summary>
      private static readonly NLog.Logger Nlog = GALNONIX.Core.MyNLogger.LogManager(typeof(QSOPartnerWindowVM).FullName);


      #endregion Constructors 

      #region Commands 

      public RelayCommand<object> WindowCloseCommand { get; }
      public RelayCommand<object> WindowClosingCommand { get; }

      public RelayCommand ShowSettingsCommand { get; }
      public RelayCommand LayoutSaveCommand { get; }
      public RelayCommand<object> DefaultColorsCommand { get; }
      public RelayCommand DefaultLogFieldOrderCommand { get; }
      public RelayCommand<object> OpenHelpCommand { get; }

      public RelayCommand<MouseWheelEventArgs> MouseZoomCommand { get; }
      public RelayCommand KeyboardZoomInCommand { get; }
      public RelayCommand KeyboardZoomOutCommand { get; }
      public RelayCommand KeyboardZoomResetCommand { get; }

      public RelayCommand KeyboardF2Command { get; }

      public RelayCommand ChatCommand { get; }
      public RelayCommand EmailCommand { get; }
      public RelayCommand QrzCommand { get; }

      public RelayCommand GridChangedCommand { get; }
      public RelayCommand PathChangedCommand { get; }


      /// <summary>
      /// Invokes CloseAction only; the messaging and logger flush happen in OnWindowClosing.
      /// </summary>
      private void OnWindowClose(object obj)
      {
         CloseAction.Invoke();
      }

      /// <summary>
      /// Order matters: the WindowClose message is sent while this object is still registered, the
      /// logger factory is flushed, and only then is every messenger registration for this instance
      /// removed.
      /// </summary>
      private void OnWindowClosing(object obj)
      {
         Messenger.Send(new WidowOperationMessage("QsoPartner {BC15F562-7C62-496E-AE5A-4414E3990827}"), MessageToken.WindowClose);
         Nlog.Factory.Flush();
         Messenger.UnregisterAll(this);

      }

      /// <summary>
      /// Toggles the settings panel. Only the transition to hidden sends a ConfigWrite message, so
      /// opening the panel writes nothing.
      /// </summary>
      private void OnShowSettings()
      {
         SettingsVisible = !SettingsVisible;
         if (!SettingsVisible)
         {
            Messenger.Send(new WidowOperationMessage("QsoPartner {BC15F562-7C62-496E-AE5A-4414E3990827}"), MessageToken.ConfigWrite);
         }
      }

      /// <summary>
      /// Sends the same ConfigWrite message as hiding the settings panel, but unconditionally.
      /// </summary>
      private void OnLayoutSave()
      {
         Messenger.Send(new WidowOperationMessage("QsoPartner {BC15F562-7C62-496E-AE5A-4414E3990827}"), MessageToken.ConfigWrite);
      }

      private void OnKeyboardZoomIn()
      {
         ZoomIn();
      }

      private void OnKeyboardZoomOut()
      {
         ZoomOut();
      }

      private void OnKeyboardZoomReset()
      {
         ZoomReset();
      }

      private void OnOpenHelp(object obj)
      {
         HelpLib.ShowHelpTopic(".\\Help\\JTAlertV2Help.chm", "T_QSOPartner_Window.html");
      }

      /// <summary>
      /// F2 runs the same toggle as the settings button, including the ConfigWrite message when the
      /// panel closes.
      /// </summary>
      private void OnKeyboardF2()
      {
         OnShowSettings();
      }

      private void OnChat()
      {
         Messenger.Send<Windows.Models.CallsignEvent>(new Windows.Models.CallsignEvent(Windows.Models.CallsignEventType.SendMessage, CallsignInfo.Callsign));
      }

      private void OnEmail()
      {
         // Unlike the chat and QRZ commands, this one sends CallsignInfo.Email rather than the
         // callsign.
         Messenger.Send<Windows.Models.CallsignEvent>(new Windows.Models.CallsignEvent(Windows.Models.CallsignEventType.SendEmail, CallsignInfo.Email));

      }

      private void OnQrz()
      {
         Messenger.Send<Windows.Models.CallsignEvent>(new Windows.Models.CallsignEvent(Windows.Models.CallsignEventType.BrowseQrz, CallsignInfo.Callsign));
      }

      /// <summary>
      /// Tuple deconstruction assigns Item1 to Distance and Item2 to Heading, matching the
      /// (distance, heading) order that GetHeadingAndDistance returns. Both fields become null when
      /// either grid is invalid.
      /// </summary>
      private void OnGridChanged()
      {
         (CallsignInfo.LogEntry.Distance, CallsignInfo.LogEntry.Heading) =
            GetHeadingAndDistance(CallsignInfo.LogEntry.MyGrid, CallsignInfo.LogEntry.Grid, CallsignInfo.LogEntry.PropagationPath);
      }

      /// <summary>
      /// Returns (distance, heading) as whole-number strings, in that order. Both are null when
      /// either grid is invalid or the locator maths throws. A None path is treated as Short.
      /// Values are cut toward zero, so 123.9 becomes "123".
      /// </summary>
      private static Tuple<string, string> GetHeadingAndDistance(string myGrid, string grid, PropagationPathType propPath)
      {

         string heading = null;
         string distance = null;

         // Checks both grids before any calculation, so an invalid grid clears both values without
         // reaching the try block.
         if (!Grid.IsValidGrid(myGrid) || !Grid.IsValidGrid(grid)) return new Tuple<string, string>(null, null);


         if (propPath == PropagationPathType.None) propPath = PropagationPathType.Short;

         try
         {
            // Only Short and Long set values. Any other path value leaves both strings null.
            switch (propPath)
            {
               case PropagationPathType.Short:
                  // The int cast drops the fraction before formatting, so an azimuth of 45.7
                  // degrees shows as "45".
                  heading = ((int)MaidenheadLocator.Azimuth(myGrid, grid)).ToString();
                  distance = ((int)MaidenheadLocator.Distance(myGrid, grid)).ToString();
                  break;
               case PropagationPathType.Long:
                  // The long-path figures are derived from the short-path azimuth and distance,
                  // not from the grids directly.
                  heading = ((int)MaidenheadLocator.AzimuthLongPath(MaidenheadLocator.Azimuth(myGrid, grid))).ToString();
                  distance = ((int)MaidenheadLocator.DistanceLongPath(MaidenheadLocator.Distance(myGrid, grid))).ToString();
                  break;
            }

         }
         catch (Exception)
         {
            // Any exception from the locator maths yields the same (null, null) result as an
            // invalid grid.
            heading = null;
            distance = null;
         }

         return new Tuple<string, string>(distance, heading);
      }

      /// <summary>
      /// Sets the path from the selected index before recomputing, so the calculation sees the new
      /// path. The cast assumes the index order matches the enum's numeric values.
      /// </summary>
      private void OnPathChanged()
      {
         CallsignInfo.LogEntry.PropagationPath = (PropagationPathType)CallsignInfo.LogEntry.PropPathIndex;

         (CallsignInfo.LogEntry.Distance, CallsignInfo.LogEntry.Heading) =
            GetHeadingAndDistance(CallsignInfo.LogEntry.MyGrid, CallsignInfo.LogEntry.Grid, CallsignInfo.LogEntry.PropagationPath);
      }

      /// <summary>
      /// A positive wheel delta zooms in and a negative one zooms out. A delta of zero changes
      /// nothing.
      /// </summary>
      private void OnMouseZoom(MouseWheelEventArgs e)
      {
         if (e.Delta > 0)
         {
            ZoomIn();
         }
         else if (e.Delta < 0)
         {
            ZoomOut();
         }
      }

      private void ZoomIn()
      {
         // The limit is checked before adding, so 2.98 still steps to 3.03; only a scale already
         // at or above 3 stops.
         if (Config.Window.ZoomScale >= 3d) return;
         Config.Window.ZoomScale += 0.05;
      }

      private void ZoomOut()
      {
         // Same check-then-step rule at the lower end: 0.52 becomes 0.47, while 0.5 or below stays
         // put.
         if (Config.Window.ZoomScale <= 0.5) return;
         Config.Window.ZoomScale -= 0.05;
      }

      private void ZoomReset()
      {
         // Resets to 1.0001, so later steps land on values such as 1.0501 and 0.9501.
         Config.Window.ZoomScale = 1.0001;
      }


      /// <summary>
      /// Matching is case-insensitive through ToLower, so "20M" gives B20m. A name outside the
      /// eighteen listed bands gives BandType.Unknown, and a null argument throws at the ToLower
      /// call.
      /// </summary>
      private static BandType BandTypeFromString(string newBand)
      {
         BandType bandType;

         switch (newBand.ToLower())
         {
            case "2200m":
               bandType = BandType.B2200m;
               break;
            case "630m":
               bandType = BandType.B630m;
               break;
            case "560m":
               bandType = BandType.B560m;
               break;
            case "160m":
               bandType = BandType.B160m;
               break;
            case "80m":
               bandType = BandType.B80m;
               break;
            case "60m":
               bandType = BandType.B60m;
               break;
            case "40m":
               bandType = BandType.B40m;
               break;
            case "30m":
               bandType = BandType.B30m;
               break;
            case "20m":
               bandType = BandType.B20m;
               break;
            case "17m":
               bandType = BandType.B17m;
               break;
            case "15m":
               bandType = BandType.B15m;
               break;
            case "12m":
               bandType = BandType.B12m;
               break;
            case "10m":
               bandType = BandType.B10m;
               break;
            case "8m":
               bandType = BandType.B8m;
               break;
            case "6m":
               bandType = BandType.B6m;
               break;
            case "5m":
               bandType = BandType.B5m;
               break;
            case "4m":
               bandType = BandType.B4m;
               break;
            case "2m":
               bandType = BandType.B2m;
               break;
            default:
               bandType = BandType.Unknown;
               break;
         }
         return bandType;
      }

      private void OnDefaultColors(object obj)
      {
         // Colour defaults are applied entirely by Config.Color.SetDefaults.
         Config.Color.SetDefaults();
      }

      /// <summary>
      /// Clears the list first, so repeated calls never duplicate entries, then adds eighteen field
      /// ids in a fixed display order. FieldOrder must be non-null, which the constructor ensures
      /// before its own call.
      /// </summary>
      private void OnDefaultLogFieldOrder()
      {
         Config.LogInput.FieldOrder.Clear();
         Config.LogInput.FieldOrder.Add(LogFieldId.Name);
         Config.LogInput.FieldOrder.Add(LogFieldId.QTH);
         Config.LogInput.FieldOrder.Add(LogFieldId.Country);
         Config.LogInput.FieldOrder.Add(LogFieldId.Dxcc);
         Config.LogInput.FieldOrder.Add(LogFieldId.State);
         Config.LogInput.FieldOrder.Add(LogFieldId.Continent);
         Config.LogInput.FieldOrder.Add(LogFieldId.CQZone);
         Config.LogInput.FieldOrder.Add(LogFieldId.ITUZone);
         Config.LogInput.FieldOrder.Add(LogFieldId.Grid);
         Config.LogInput.FieldOrder.Add(LogFieldId.Path);
         Config.LogInput.FieldOrder.Add(LogFieldId.Heading);
         Config.LogInput.FieldOrder.Add(LogFieldId.Distance);
         Config.LogInput.FieldOrder.Add(LogFieldId.Comments);
         Config.LogInput.FieldOrder.Add(LogFieldId.QSLMessage);
         Config.LogInput.FieldOrder.Add(LogFieldId.RstS);
         Config.LogInput.FieldOrder.Add(LogFieldId.RstR);
         Config.LogInput.FieldOrder.Add(LogFieldId.ExchS);
         Config.LogInput.FieldOrder.Add(LogFieldId.ExchR);

         // Resets field visibility together with the order, so restoring the defaults affects
         // both.
         Config.LogInput.IsFieldVisible.Reset();


      }

      #endregion Commands
   }
}
