/*
 * The three properties let a caller fill and read the text boxes directly. On 确定 the dialog raises
 * DataChange with the boxes' current text as typed, then closes itself, so a caller must subscribe
 * before the click to receive the values.
 */
using System;
using System.Windows.Forms;
namespace ScanBarServer
{
    /// <summary>
    /// 系统配置: edits the host, port and upload address. 确定 hands them on through DataChange.
    /// </summary>
    public partial class frmParam : System.Windows.Forms.Form
    {
        public delegate void DataChangeHandler(object sender, DataChangeEventArgs args);
        public event DataChangeHandler DataChange;

        public frmParam()
        {
            this.InitializeComponent();
        }

        public string HostName
        {
            get { return txtHost.Text; }
            set { txtHost.Text = value; }
        }

        public string HostPort
        {
            get { return txtPort.Text; }
            set { txtPort.Text = value; }
        }

        public string WebAddr
        {
            get { return txtWeb.Text; }
            set { txtWeb.Text = value; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (DataChange != null)
            {
                // All three values stay plain strings; turning the port into a number is left to
                // the subscriber.
                DataChange(this, new DataChangeEventArgs(txtHost.Text, txtPort.Text, txtWeb.Text));
            }
            // Close runs whether or not anyone subscribed, so with no subscriber the edits are
            // dropped.
            this.Close();
        }
    }

    /// <summary>
    /// Carries the three texts as given, in the order host, port, upload address.
    /// </summary>
    public class DataChangeEventArgs : EventArgs
    {
        public string host;
        public string port;
        public string web;

        public DataChangeEventArgs(string host, string port, string web)
        {
            this.host = host;
            this.port = port;
            this.web = web;
        }
    }
}
