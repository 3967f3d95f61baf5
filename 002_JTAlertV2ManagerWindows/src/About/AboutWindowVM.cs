/*
 * Keeps the about window's status display in step with four radio slots by receiving messenger
 * records and folding them into bound properties. The constructors seed every slot and summary
 * with placeholder text and register the instance for each message type it implements. Each
 * receiver writes its record into the slot chosen by the radio number, which must be 1 to 4. Band,
 * mode and decode count receivers then rebuild their summaries from all four slots. Mouse wheel
 * input changes the zoom scale held in Config.
 */
using System.Diagnostics;

using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace JTAlertV2.Manager.Windows.About
{
    public partial class AboutWindowVM : ObservableValidator,
                                         IRecipient<MvvmMessages.DecodeCountRecord>,
                                         IRecipient<MvvmMessages.DXCallRecord>,
                                         IRecipient<MvvmMessages.BandRecord>,
                                         IRecipient<MvvmMessages.ModeRecord>,
                                         IRecipient<About.WsjtxStatusChangedMessage>
    {
        [ObservableProperty]
        private string? _AppVersion;

        /// <summary>
        /// Per-radio status slots, one for each radio number 1 to 4 that the receivers accept. The
        /// constructors fill all four, so the receivers can use them with the null-forgiving
        /// operator.
        /// </summary>
        [ObservableProperty]
        private ClientStatusItem? _Radio1Status;

        [ObservableProperty]
        private ClientStatusItem? _Radio2Status;

        [ObservableProperty]
        private ClientStatusItem? _Radio3Status;

        [ObservableProperty]
        private ClientStatusItem? _Radio4Status;

        /// <summary>
        /// Summaries across the four slots, held as display text rather than numbers. They start as
        /// "0/0" and are rebuilt together whenever a decode count record arrives.
        /// </summary>
        [ObservableProperty]
        private string? _ActiveDecodeCount = null;

        [ObservableProperty]
        private string? _ActiveAlertCount = null;

        [ObservableProperty]
        private string? _ActiveWantedDXCCEntityAlertCount = null;

        [ObservableProperty]
        private string? _ActiveWantedGridAlertCount = null;

        [ObservableProperty]
        private string? _WantedCallAlerts = null;

        /// <summary>
        /// Band and mode summaries, rebuilt from all four slots after each band or mode record.
        /// They stay null until the first such record arrives.
        /// </summary>
        [ObservableProperty]
        private string? _ActiveBand;

        [ObservableProperty]
        private string? _ActiveMode;

        public AboutWindowVM()
        {
            AppVersion = Version.AppVersion;
            // Placeholder text shown until the first decode count record replaces it.
            ActiveDecodeCount = "0/0";
            ActiveAlertCount = "0/0";
            ActiveWantedDXCCEntityAlertCount = "0/0";
            ActiveWantedGridAlertCount = "0/0";
            WantedCallAlerts = "0/0";

            // Every slot starts inactive with dashes for band and mode, so the window shows
            // placeholders rather than blanks before any radio reports.
            Radio1Status = new ClientStatusItem() { Active = false, DecodeCount = "0/0", AlertCount = "0/0", Dxcc = "", Band = "-", Mode = "-" };
            Radio2Status = new ClientStatusItem() { Active = false, DecodeCount = "0/0", AlertCount = "0/0", Dxcc = "", Band = "-", Mode = "-" };
            Radio3Status = new ClientStatusItem() { Active = false, DecodeCount = "0/0", AlertCount = "0/0", Dxcc = "", Band = "-", Mode = "-" };
            Radio4Status = new ClientStatusItem() { Active = false, DecodeCount = "0/0", AlertCount = "0/0", Dxcc = "", Band = "-", Mode = "-" };

            // Registration comes after the slots are created, so no receiver can run before the
            // slots it writes to exist.
            RegisterAllMessages();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so defaults and messenger registration are in
        /// place before Config and Data are stored. MouseZoom reads Config, so zooming needs this
        /// overload.
        /// </summary>
        public AboutWindowVM(AboutConfig config, AboutData data) : this()
        {
            Config = config;
            Data = data;
        }

        public AboutConfig Config { get; }
        public AboutData Data { get; }
        /// <summary>
        /// Created with the instance and never replaced, since the property has no setter.
        /// </summary>
        public WsjtxStatus WsjtxStatus { get; } = new();

        /// <summary>
        /// Each wheel notch moves the zoom one 0.05 step, between the same 0.5 and 3.0 stops as the
        /// other windows.
        /// </summary>
        [RelayCommand]
        private void MouseZoom(MouseWheelEventArgs e)
        {
            // The sign of Delta gives the direction, and a zero delta changes nothing. The bound
            // is checked before the step, so from 1.0 one notch up gives 1.05, and once the scale
            // is no longer below 3.0, further notches up are ignored.
            if (e.Delta > 0 && Config.Window.ZoomScale < 3.0)
                Config.Window.ZoomScale += 0.05;
            else if (e.Delta < 0 && Config.Window.ZoomScale > 0.5)
                Config.Window.ZoomScale -= 0.05;
        }

        [ObservableProperty]
        private TriggeredTimedEvent? _ShowNextAlertTimedEvent;

        private void RegisterAllMessages()
        {
            // RegisterAll subscribes this instance to every message type it implements IRecipient
            // for. The messenger holds it only weakly, so registration alone does not keep the
            // view model alive.
            WeakReferenceMessenger.Default.RegisterAll(this);
        }

        #region Message Receivers
        public void Receive(About.WsjtxStatusChangedMessage message)
        {
            // Debug output only; the call is compiled away outside debug builds.
            Debug.WriteLine("Message Data: " + message.Value.Item3 + ": " + message.Value.Item1 + " / " + message.Value.Item2);

            // Item3 carries the radio number, Item1 the active flag and Item2 the DXCC text. A
            // number outside 1 to 4 matches no case and the message is dropped. Unlike the band
            // and mode receivers, no summary is recomputed here.
            switch (message.Value.Item3)
            {
                case 1:
                    Radio1Status!.Active = message.Value.Item1;
                    Radio1Status.Dxcc = message.Value.Item2;
                    break;

                case 2:
                    Radio2Status!.Active = message.Value.Item1;
                    Radio2Status.Dxcc = message.Value.Item2;
                    break;

                case 3:
                    Radio3Status!.Active = message.Value.Item1;
                    Radio3Status.Dxcc = message.Value.Item2;
                    break;

                case 4:
                    Radio4Status!.Active = message.Value.Item1;
                    Radio4Status.Dxcc = message.Value.Item2;
                    break;
            }
        }

        public void Receive(MvvmMessages.BandRecord message)
        {
            Debug.WriteLine("Message Data: " + message.RadioID + ": " + message.Band);
            // Routes the band to the slot for RadioID. For example, a record with RadioID 2
            // updates only Radio2Status.Band.
            switch (message.RadioID)
            {
                case 1:
                    Radio1Status!.Band = message.Band;
                    break;

                case 2:
                    Radio2Status!.Band = message.Band;
                    break;

                case 3:
                    Radio3Status!.Band = message.Band;
                    break;

                case 4:
                    Radio4Status!.Band = message.Band;
                    break;
            }

            // Recomputed after the switch, even for an unknown radio number, so ActiveBand
            // reflects the four slots as they now stand.
            ActiveBand = MvvmMessages.CatHelpers.GetActiveBand(Radio1Status, Radio2Status, Radio3Status, Radio4Status);
        }

        public void Receive(MvvmMessages.DecodeCountRecord message)
        {
            switch (message.RadioID)
            {
                case 1:
                    // The numeric count is stored as text, matching the string form the slots are
                    // seeded with.
                    Radio1Status!.DecodeCount = message.Count.ToString();
                    break;

                case 2:
                    Radio2Status!.DecodeCount = message.Count.ToString();
                    break;

                case 3:
                    Radio3Status!.DecodeCount = message.Count.ToString();
                    break;

                case 4:
                    Radio4Status!.DecodeCount = message.Count.ToString();
                    break;
            }

            // All five summaries are rebuilt together from the four slots on each decode count
            // record. None of them changes on band, mode or DX call records.
            ActiveDecodeCount = MvvmMessages.CatHelpers.GetActiveDecodeCount(Radio1Status, Radio2Status, Radio3Status, Radio4Status);
            ActiveAlertCount = MvvmMessages.CatHelpers.GetActiveAlertCount(Radio1Status, Radio2Status, Radio3Status, Radio4Status);
            ActiveWantedDXCCEntityAlertCount = MvvmMessages.CatHelpers.GetActiveWantedDXCCEntityAlertCount(Radio1Status, Radio2Status, Radio3Status, Radio4Status);
            ActiveWantedGridAlertCount = MvvmMessages.CatHelpers.GetActiveWantedGridAlertCount(Radio1Status, Radio2Status, Radio3Status, Radio4Status);
            WantedCallAlerts = MvvmMessages.CatHelpers.GetActiveWantedCallsignAlertCount(Radio1Status, Radio2Status, Radio3Status, Radio4Status);
        }

        public void Receive(MvvmMessages.DXCallRecord message)
        {
            // Stores the DX call in the matching slot only; no summary property is recomputed
            // afterwards.
            switch (message.RadioID)
            {
                case 1:
                    Radio1Status!.DxcDecodeData = message.Call;
                    break;

                case 2:
                    Radio2Status!.DxcDecodeData = message.Call;
                    break;

                case 3:
                    Radio3Status!.DxcDecodeData = message.Call;
                    break;

                case 4:
                    Radio4Status!.DxcDecodeData = message.Call;
                    break;
            }
        }

        public void Receive(MvvmMessages.ModeRecord message)
        {
            Debug.WriteLine("Message Data: " + message.RadioID + ": " + message.Mode);
            switch (message.RadioID)
            {
                case 1:
                    Radio1Status!.Mode = message.Mode;
                    break;

                case 2:
                    Radio2Status!.Mode = message.Mode;
                    break;

                case 3:
                    Radio3Status!.Mode = message.Mode;
                    break;

                case 4:
                    Radio4Status!.Mode = message.Mode;
                    break;
            }

            // Rebuilt from all four slots after the switch, in the same way as the band summary.
            ActiveMode = MvvmMessages.CatHelpers.GetActiveMode(Radio1Status, Radio2Status, Radio3Status, Radio4Status);
        }
        #endregion
    }
}
