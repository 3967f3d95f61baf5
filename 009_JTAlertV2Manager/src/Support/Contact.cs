/*
 * Handles string commands for a support-request dialog. Init decodes Base64 JSON into ContactArgs,
 * Dump logs those settings, and Execute opens FormMain with them on a separate thread. Every
 * command other than Init is refused with a warning until Init has stored settings.
 */
namespace JTAlertV2.Manager.Support
{
    using System;
    using System.Threading.Tasks;
    using GALNONIX.Common.Strings;
    using GALNONIX.Core;
    using Newtonsoft.Json;
    using NLog;

    internal class Contact
    {
        /// <summary>
        /// Static and replaced by each constructor, so all instances log through the last one
        /// created.
        /// </summary>
        private static Logger log;
        private ContactArgs args;

        public Contact(string logDir) => log = NLogManager.Init(typeof(Contact).FullName, logDir);

        public void Close()
        {
            log.Info("Close");
            log.Factory.Flush();
        }

        /// <summary>
        /// Unlike BandData, each command is logged at Info before the Init check. An unlisted type
        /// throws ArgumentOutOfRangeException instead of being ignored.
        /// </summary>
        public void Command(CmdType type, string value)
        {
            log.Info("Command {CmdType} {Value}", type, value);

            if (this.args == null && type != CmdType.Init)
            {
                log.Warn("Not Instantiated");
                return;
            }

            switch (type)
            {
                case CmdType.Init:
                    Init(value);
                    break;
                case CmdType.Dump:
                    this.args?.DumpArgs(log);
                    break;
                case CmdType.Execute:
                    ShowForm();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        private void ShowForm()
        {
            log.Info("Show Form");

            // The dialog runs on its own STA thread (Windows Forms needs one), so Command returns
            // without waiting for it to close.
            var thread = new Thread(() =>
           {
               FormMain frm = new FormMain(this.args);
               frm.ShowDialog();
           });
            thread.SetApartmentState(ApartmentState.STA);
            // As a background thread it does not keep the process alive, so the dialog closes when
            // the process ends.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// A value that is not Base64 is logged and keeps any earlier settings. The decoded JSON
        /// goes only to the Debug log, and DumpArgs then needs Files and Folders to be present in
        /// the JSON.
        /// </summary>
        private void Init(string data)
        {
            if (!data.IsBase64())
            {
                log.Error("Not Base64 {Data}", data);
                return;
            }

            string argsText = data.Base64Decode();

            log.Info("Init");
            log.Debug("Init {JsonObject}", argsText);

            this.args = JsonConvert.DeserializeObject<ContactArgs>(argsText);
            this.args.DumpArgs(log);
        }

        public void FlushLogs()
        {
            log.Info("Flush Logs");
            log.Factory.Flush();
        }

        public string GetStatus()
        {
            string txt = "Initialized : " + (this.args == null ? "NO" : "YES");
            log.Debug(txt);

            return txt;
        }
    }
}
