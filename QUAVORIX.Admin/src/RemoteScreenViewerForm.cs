using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.Debug;
using QUAVORIX.Messaging;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Shows the screen of a till of the message service. The form opens a connection that stays
    /// open to the till ("host:port" of its queue) with the message &lt;screen-grabber/&gt;; the
    /// till's screen grabber then sends one message per picture: its window text on the first
    /// line, the Base64 of the picture after it. Closing the form or choosing another till ends the
    /// session.
    /// </summary>
    public class RemoteScreenViewerForm : GenericAdminForm
    {
        private readonly ComboBoxEdit cbTill;
        private readonly PictureBox pbScreen;
        private TcpSocket session;
        private Thread reader;

        public RemoteScreenViewerForm()
        {
            this.cbTill = new ComboBoxEdit { Name = "cbTill", Dock = DockStyle.Top };
            this.cbTill.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbTill.SelectedIndexChanged += this.cbTill_SelectedIndexChanged;
            this.pbScreen = new PictureBox { Name = "pbScreen", Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
            this.Controls.Add(this.pbScreen);
            this.Controls.Add(this.cbTill);
            this.ClientSize = new Size(800, 600);
            this.Name = "RemoteScreenViewerForm";
            this.MenuText = "Remote screen viewer";
            this.Text = "Remote screen viewer";
            this.RibbonPageName = "Tasks";
            this.RibbonPageGroupName = "Monitoring";
            this.Load += this.RemoteScreenViewerForm_Load;
            this.FormClosed += (sender, e) => this.CloseSession();
        }

        private void RemoteScreenViewerForm_Load(object sender, EventArgs e)
        {
            Globals.TranslateForm(this);
            if (Admin.MS == null)
                return;
            foreach (MessageQueueManager queue in Admin.MS.ActiveQueues)
                this.cbTill.Properties.Items.Add(new TillItem(queue));
        }

        private void cbTill_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.CloseSession();
            var till = this.cbTill.SelectedItem as TillItem;
            if (till == null)
                return;
            string address = till.Address;
            int colon = address.LastIndexOf(':');
            try
            {
                this.session = new TcpSocket(address.Substring(0, colon), Convert.ToInt32(address.Substring(colon + 1)));
                this.session.SendMessage("<screen-grabber/>", TcpSocket.MessageType.KeepOpen);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                QUAVORIXMessageBox.Show(this, Trl.T("The till {0} cannot be reached", till), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.session = null;
                return;
            }
            TcpSocket current = this.session;
            this.reader = new Thread(() => this.ReadScreens(current)) { IsBackground = true };
            this.reader.Start();
        }

        private void ReadScreens(TcpSocket current)
        {
            while (current == this.session && current.ReadMessage("screen-grabber", 30000, out string message, out _) && !string.IsNullOrEmpty(message))
            {
                int lineEnd = message.IndexOf('\n');
                string windowText = lineEnd < 0 ? "" : message.Substring(0, lineEnd).Trim();
                Image screen;
                using (var stream = new MemoryStream(Convert.FromBase64String(message.Substring(lineEnd + 1))))
                    screen = new Bitmap(stream);
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    this.pbScreen.Image?.Dispose();
                    this.pbScreen.Image = screen;
                    this.Text = windowText;
                }));
            }
        }

        private void CloseSession()
        {
            TcpSocket current = this.session;
            this.session = null;
            current?.Close();
        }

        /// <summary>
        /// A till of the list: its address, and its code and description as text.
        /// </summary>
        private class TillItem
        {
            public readonly string Address;
            private readonly string text;

            public TillItem(MessageQueueManager queue)
            {
                this.Address = queue.DestinationIpAddress;
                this.text = queue.TillCode + " " + queue.TillDescription;
            }

            public override string ToString()
            {
                return this.text;
            }
        }
    }
}
