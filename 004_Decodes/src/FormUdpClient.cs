using System;
using System.ComponentModel;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

using GALNONIX.Common;
using GALNONIX.Common.DateTimes;

namespace Decodes
{
    /// <summary>
    /// Sends decodes to this program's own UDP port (127.0.0.1), as another program on this
    /// machine would: the record in the box, in its XML form and stamped with the time of
    /// sending, once per timer tick until the number of packets is sent.
    /// </summary>
    public class FormUdpClient : Form, IChildForm
    {
        #region Class Variables

        private IContainer components;

        private Label LblTarget;
        private TextBox TxtRecord;
        private Label LblPackets;
        private NumericUpDown NudPackets;
        private Label LblSent;
        private GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton BtnStart;
        private System.Windows.Forms.Timer TmrSend;

        /// <summary>
        /// One socket is used for every send from this form and is closed in FormClosing.
        /// </summary>
        private readonly UdpClient udpClient = new UdpClient();
        private FormUdpClientArgs args;
        /// <summary>
        /// Packets sent in the current run; StartSending sets it back to zero.
        /// </summary>
        private int sent;

        #endregion Class Variables

        #region Constructors

        public FormUdpClient()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        public object Args { get; set; }

        #endregion Properties

        #region Methods

        private void FormUdpClient_Load(object sender, EventArgs e)
        {
            if (!(Args is FormUdpClientArgs formArgs))
            {
                Close();
                return;
            }

            args = formArgs;
            Text = $"UDP Client {args.Instance}";
            LblTarget.Text = $"Sends to 127.0.0.1 : {args.Port}";
            // Clamped into the control's range, since an out-of-range Value throws: a Packets of 0
            // gives 1, and 250000 gives 100000.
            NudPackets.Value = Math.Max(1, Math.Min(args.Packets, (int)NudPackets.Maximum));
            // Instance 2 gives InstanceName "Instance2". The text can be edited at any time,
            // because each tick reads it again.
            TxtRecord.Text = new DecodeRecord { InstanceName = $"Instance{args.Instance}", Mode_id = 1, Band_id = 9 }.Serialize();

            if (args.StartTimer)
            {
                StartSending();
            }
        }

        private void StartSending()
        {
            sent = 0;
            BtnStart.Text = "Stop";
            TmrSend.Start();
        }

        private void StopSending()
        {
            TmrSend.Stop();
            BtnStart.Text = "Start";
        }

        private void BtnStart_Click(object sender, EventArgs e)
        {
            // The timer's Enabled flag is the running state, so one button both starts and stops.
            if (TmrSend.Enabled)
            {
                StopSending();
            }
            else
            {
                StartSending();
            }
        }

        private void TmrSend_Tick(object sender, EventArgs e)
        {
            try
            {
                // Because the box is parsed on every tick, an edit takes effect on the next
                // packet. Only InvalidOperationException and SocketException are caught; any other
                // exception propagates.
                var rec = FormMain.ReadDecode(TxtRecord.Text);
                rec.TimeStamp = UnixTimeLib.NowUtcUnixSeconds();
                var bytes = Encoding.UTF8.GetBytes(rec.Serialize());
                // The host and port are given on each call, because the client was created without
                // a default remote.
                udpClient.Send(bytes, bytes.Length, "127.0.0.1", args.Port);
                sent++;
                LblSent.Text = $"Sent {sent} of {NudPackets.Value}";
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is SocketException)
            {
                LblSent.Text = ex.Message;
                StopSending();
            }

            // NudPackets is read live. With Value 3 the third tick sends and stops, about 0.3 s
            // after Start. Lowering Value below sent stops sending on the next tick, after one
            // more packet has been sent.
            if (sent >= NudPackets.Value)
            {
                StopSending();
            }
        }

        private void FormUdpClient_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer stops first so that no tick sends on a closed socket.
            TmrSend.Stop();
            udpClient.Close();
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// TmrSend is created inside components, so Dispose disposes it with the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LblTarget = new System.Windows.Forms.Label();
            this.TxtRecord = new System.Windows.Forms.TextBox();
            this.LblPackets = new System.Windows.Forms.Label();
            this.NudPackets = new System.Windows.Forms.NumericUpDown();
            this.LblSent = new System.Windows.Forms.Label();
            this.BtnStart = new GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton();
            this.TmrSend = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.NudPackets)).BeginInit();
            this.SuspendLayout();
            // 
            // LblTarget
            // 
            this.LblTarget.AutoSize = true;
            this.LblTarget.Location = new System.Drawing.Point(12, 9);
            this.LblTarget.Name = "LblTarget";
            // 
            // TxtRecord
            // 
            this.TxtRecord.Location = new System.Drawing.Point(12, 30);
            this.TxtRecord.Multiline = true;
            this.TxtRecord.Name = "TxtRecord";
            this.TxtRecord.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TxtRecord.Size = new System.Drawing.Size(396, 220);
            this.TxtRecord.TabIndex = 0;
            // 
            // LblPackets
            // 
            this.LblPackets.AutoSize = true;
            this.LblPackets.Location = new System.Drawing.Point(12, 263);
            this.LblPackets.Name = "LblPackets";
            this.LblPackets.Text = "Packets";
            // 
            // NudPackets
            // 
            this.NudPackets.Location = new System.Drawing.Point(70, 260);
            this.NudPackets.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.NudPackets.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.NudPackets.Name = "NudPackets";
            this.NudPackets.Size = new System.Drawing.Size(80, 20);
            this.NudPackets.TabIndex = 1;
            this.NudPackets.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // LblSent
            // 
            this.LblSent.Location = new System.Drawing.Point(160, 263);
            this.LblSent.Name = "LblSent";
            this.LblSent.Size = new System.Drawing.Size(160, 30);
            // 
            // BtnStart
            // 
            this.BtnStart.Location = new System.Drawing.Point(333, 258);
            this.BtnStart.Name = "BtnStart";
            this.BtnStart.Size = new System.Drawing.Size(75, 25);
            this.BtnStart.TabIndex = 2;
            this.BtnStart.Text = "Start";
            this.BtnStart.Click += new System.EventHandler(this.BtnStart_Click);
            // 
            // TmrSend
            // 
            this.TmrSend.Interval = 100;
            this.TmrSend.Tick += new System.EventHandler(this.TmrSend_Tick);
            // 
            // FormUdpClient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 295);
            this.Controls.Add(this.LblTarget);
            this.Controls.Add(this.TxtRecord);
            this.Controls.Add(this.LblPackets);
            this.Controls.Add(this.NudPackets);
            this.Controls.Add(this.LblSent);
            this.Controls.Add(this.BtnStart);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormUdpClient";
            this.ShowInTaskbar = false;
            this.Text = "UDP Client";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormUdpClient_FormClosing);
            this.Load += new System.EventHandler(this.FormUdpClient_Load);
            ((System.ComponentModel.ISupportInitialize)(this.NudPackets)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code

        #endregion Methods
    }
}
