/*
 * Runs a TCP server for barcode-scanner clients and shows each connection and each scanned code in
 * two lists. TCPHelper raises connect, data and close events on socket threads, and every handler
 * passes list and log updates to the UI thread through Invoke. A client's endpoint text links its
 * row in lstBar to its rows in lstDetail. A command 1 frame stores the scanner id on that row;
 * commands 2 and 3 look the id up, send barcode and id to the web address by HTTP GET, and record
 * the result. Host, port and web address are loaded from config.ini in Load, can be edited in
 * frmParam while the server is stopped, and are saved in FormClosing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Timers;
namespace ScanBarServer
{
    public partial class frmScanBar : System.Windows.Forms.Form
    {
        /// <summary>
        /// The listener. CloseTcpHelper sets it back to null and OpenTcpHelper replaces it, so it
        /// is null whenever the server is stopped.
        /// </summary>
        private TcpWrapper.TCPHelper m_tcpHelper = null;
        /// <summary>
        /// The settings window, kept between clicks so one instance is reused until it is disposed.
        /// </summary>
        frmParam frmCfg = null;
        Config cfg = null;

        /// <summary>
        /// One WebClient serves every upload; AddDetail uses it only on the UI thread, either
        /// inside Invoke or on its direct branch.
        /// </summary>
        System.Net.WebClient client = new WebClient();
        /// <summary>
        /// Starting values only: Load replaces all three from config.ini, and onDataChangeEvent
        /// replaces them again.
        /// </summary>
        public string strServerHost = "127.0.0.1";
        public int intServerPort = 30005;
        public string strWebURL = string.Empty;
        
        public frmScanBar()
        {
            this.InitializeComponent();
        }

        #region 服务事件处理
        /// <summary>
        /// 初始化
        /// </summary>
        private void frmScanBar_Load(object sender, System.EventArgs e)
        {
            #region 配置文件操作
            cfg = new Config("config.ini");
            strServerHost = cfg.get("本地主机", "127.0.2.1");
            // The port text goes through int.Parse, so non-numeric text in config.ini throws here
            // and the rest of Load does not run.
            intServerPort = int.Parse(cfg.get("本地端口", "30001"));
            strWebURL = cfg.get("远程网址", @"http:\\192.168.0.100\serverX.svc");
            #endregion

            // The timer ticks once a second, and its Tick handler is empty.
            tiStart.Interval = 1000;
            tiStart.Enabled = true;
            // Opening here only sets the toolbar state if the socket binds. On failure the helper
            // is closed again, the buttons show the stopped state and a log line records the error.
            OpenTcpHelper(strServerHost, intServerPort);
        }

        private void frmScanBar_FormClosing(object sender, FormClosingEventArgs e)
        {

            // Order matters: stop the timer, then close the listener and its clients, each of
            // which raises its closed event, and only then save the settings.
            tiStart.Enabled = false;
            CloseTcpHelper();
            #region 配置文件操作
            // cfg is null only if Load never reached the line that creates it.
            if (cfg != null)
            {
                cfg.set("本地主机", strServerHost);
                cfg.set("本地端口", intServerPort.ToString());
                cfg.set("远程网址", strWebURL);
                cfg.save();
            }
            #endregion
        }
        #endregion

        #region 打开及关闭扫码枪服务器
        /// <summary>
        /// 打开扫描枪服务器
        /// </summary>
        private bool OpenTcpHelper(string strHost, int port)
        {
            #region 开启tcp服务
            try
            {
                // true makes this helper the listener; 20 is the backlog passed to Socket.Listen.
                this.m_tcpHelper = new TcpWrapper.TCPHelper(strHost, port, true, 20);
                // Only the accept and close handlers go on the listener; each client gets its
                // handlers in tcpHelper_OnSocketAccept.
                this.m_tcpHelper.AsyncSocketAcceptEvent += new TcpWrapper.AsyncSocketAcceptEventHandler(tcpHelper_OnSocketAccept);
                this.m_tcpHelper.AsyncSocketClosedEvent += new TcpWrapper.AsyncSocketClosedEventHandler(tcpHelper_OnSocketClosed);
                this.m_tcpHelper.AsyncOpen();
                // If the socket is not bound, execution falls through to close the helper and
                // return false with no error logged.
                if (m_tcpHelper.socket.IsBound)
                {
                    SetInfo(string.Format("条码服务器[{0}:{1}]启动成功!", strHost, port));
                    // Running state. Image 3 is the stop icon, the new text makes TB2_Click close
                    // the server next time, and TB1 stays disabled so settings cannot be opened
                    // while running.
                    TB2.Image = iList.Images[3];
                    TB2.Text = "断开服务";
                    TB1.Enabled = false;
                    return true;
                }
            }
            catch (Exception ex)
            {
                SetInfo("条码服务器初始化失败:" + ex.ToString());
            }
            #endregion
            // Every failure path ends here, which puts the buttons back in the stopped state so
            // TB2 offers to start again.
            CloseTcpHelper();
            return false;
        }

        /// <summary>
        /// 关闭扫码枪服务器
        /// </summary>
        private void CloseTcpHelper()
        {
            if (m_tcpHelper != null)
            {
                // Closing the listener also closes each client, so their closed events remove the
                // client rows before this call returns.
                m_tcpHelper.AsyncClose();
                m_tcpHelper = null;
            }
            // Image 1 is the start icon, and TB2_Click reads this text to decide its next action.
            TB2.Image = iList.Images[1];
            TB2.Text = "启动服务";
            TB1.Enabled = true;
        }
        #endregion

        #region 相应扫码枪服务事件
        /// <summary>
        /// Runs on the thread that completed the accept, before the client's first receive is
        /// posted, so the handlers attached here see every byte.
        /// </summary>
        private void tcpHelper_OnSocketAccept(TcpWrapper.TCPHelper pHelper)
        {
            pHelper.AsyncDataAcceptedEvent += new TcpWrapper.AsyncDataAcceptedEventHandler(tcpHelper_OnDataAccept);
            pHelper.AsyncDataSendedEvent += new TcpWrapper.AsyncDataSendedEventHandler(tcpHelper_OnDataSend);
            pHelper.AsyncSocketClosedEvent += new TcpWrapper.AsyncSocketClosedEventHandler(tcpHelper_OnSocketClosed);
            SetInfo(string.Format("扫码枪[{0}]连接成功", pHelper.socket.RemoteEndPoint.ToString()));
            AddBar(pHelper.socket.RemoteEndPoint);
            // Greeting sent to each new client in the same "@@cmd:msg##" frame form the parser
            // reads. It is encoded with Encoding.Default, while incoming data is decoded as UTF-8.
            string str = "@@1:##";
            byte[] data = System.Text.Encoding.Default.GetBytes(str);
            // true only means the send was queued. Completion goes to tcpHelper_OnDataSend, which
            // does nothing.
            if (pHelper.AsyncSend(data))
            {
                SetInfo("发送:" + str + "成功");
            }
            else
            {
                SetInfo("发送:" + str + "失败");
            }
        }


        private void tcpHelper_OnDataAccept(TcpWrapper.TCPHelper pHelper,byte[] pDatagram)
        {
            string strData = System.Text.Encoding.UTF8.GetString(pDatagram);
            SetInfo(string.Format("接收扫码枪[{0}]=>{1}", pHelper.socket.RemoteEndPoint.ToString(), strData));
                string strCmd, strMsg;
                int index = 0;
                bool begin = false;
                bool end = false;
                int beginIndex = 0;
                int endIndex = 0;
                while (index < strData.Length)
                {
                    if (!begin)
                    {
                        // While a frame is open, another "@@" is not looked for; the first start
                        // marker holds until "##" closes the frame.
                        if (index + 1 < strData.Length && strData.Substring(index, 1) == "@" && strData.Substring(index + 1, 1) == "@")
                        {
                            beginIndex = index;
                            begin = true;
                        }
                    }
                    else
                    {
                        if (index + 1 < strData.Length && strData.Substring(index, 1) == "#" && strData.Substring(index + 1, 1) == "#")
                        {
                            endIndex = index;
                            end = true;
                        }
                    }
                    if (begin && end)
                    {
                        // There must be room for the start marker, command and separator. "@@1##"
                        // has endIndex 3, which is below 4, so it is skipped without dispatch,
                        // while "@@1:##" gives an empty message.
                        if (endIndex >= beginIndex + 4)
                        {
                            strCmd = strData.Substring(beginIndex + 2, 1);
                            strMsg = strData.Substring(beginIndex + 4, endIndex - (beginIndex + 4));
                            // Command 1 carries the scanner id for this connection, 2 and 3 both
                            // carry a barcode, and any other command is ignored.
                            if (strCmd == "1")
                            {
                                SetBar(pHelper.socket.RemoteEndPoint, strMsg);
                            }
                            else if (strCmd == "2" || strCmd == "3")
                            {
                                AddDetail(pHelper.socket.RemoteEndPoint, strMsg);
                            }
                        }
                        // Go on right after this frame's "##" and look for the next "@@".
                        index = endIndex + 2;
                        begin = false;
                        end = false;
                    }
                    else
                    {
                        index++;
                    }
                }
        }

        private void tcpHelper_OnDataSend(TcpWrapper.TCPHelper pHelper,bool pIsSuccess)
        {
           
        }

        /// <summary>
        /// Registered on the listener and on every client, so IsServer decides which case applies.
        /// The client branch can still read RemoteEndPoint because TCPHelper raises this event
        /// before closing the socket; it then removes the row whose host column matches that text.
        /// </summary>
        private void tcpHelper_OnSocketClosed(TcpWrapper.TCPHelper pHelper)
        {
            if (pHelper.IsServer)
            {
                SetInfo(string.Format("扫码枪服务器已经关闭"));
                SetICO(1);
            }
            else
            {
                string ep = pHelper.socket.RemoteEndPoint.ToString();
                DelBar(ep);
                SetInfo(string.Format("扫码枪[{0}]已经关闭", ep));
            }

        }
        #endregion

        #region 扫码枪响应处理

        /// <summary>
        /// Parameterless delegate that wraps the lambdas passed to Control.Invoke.
        /// </summary>
        public delegate void invokeDelegate();

        /// <summary>
        /// 日志列表
        /// </summary>
        public void SetInfo(string strInfo)
        {
            // Invoke is synchronous, so a socket thread that logs here waits until the UI thread
            // has written the line.
            if (txtLogText.InvokeRequired)
            {
                invokeDelegate dg = new invokeDelegate(() =>
                    {
                        string strTime = DateTime.Now.ToLocalTime().ToString();
                        txtLogText.Text += "<" + strTime + ">" + strInfo + "\r\n";
                        // Focusing the box and putting the caret at TextLength lets ScrollToCaret
                        // bring the newest line into view.
                        txtLogText.Focus();//获取焦点
                        txtLogText.Select(this.txtLogText.TextLength, 0);//设置光标的位置到文本尾
                        txtLogText.ScrollToCaret();//滚动到控件光标处
                    });

                this.Invoke(dg);
            }
            else
            {
                string strTime = DateTime.Now.ToLocalTime().ToString();
                txtLogText.Text += "<" + strTime + ">" + strInfo + "\r\n";
                txtLogText.Focus();//获取焦点
                txtLogText.Select(this.txtLogText.TextLength, 0);//设置光标的位置到文本尾
                txtLogText.ScrollToCaret();//滚动到控件光标处
            }
        }

        /// <summary>
        /// 图标更换
        /// </summary>
        /// <param name="index"></param>
        public void SetICO(int index)
        {
            // lstBar serves only as the thread test; TB2 and the list belong to the same form
            // thread.
            if (lstBar.InvokeRequired)
            {
                invokeDelegate dg = new invokeDelegate(() =>
                    {
                        TB2.Image = iList.Images[index];
                    });

                this.Invoke(dg);
            }
            else
            {
                TB2.Image = iList.Images[index];
            }
        }

        /// <summary>
        /// 增加扫描枪记录
        /// </summary>
        public void AddBar(EndPoint ep)
        {
            if (lstBar.InvokeRequired)
            {
                invokeDelegate dg = new invokeDelegate(()=>
                    {
                        ListViewItem item = new ListViewItem();
                        // Row layout: number, scanner id, host endpoint, time. Image 4 is the
                        // scanner icon. The number is the row count at insert time, so the first
                        // row is "0", and rows are not renumbered after DelBar. The id stays blank
                        // until a command 1 frame arrives, and the host text is the key every
                        // later lookup matches on.
                        item.ImageIndex = 4;
                        item.Text = lstBar.Items.Count.ToString();
                        item.SubItems.Add("");
                        item.SubItems.Add(ep.ToString());
                        item.SubItems.Add(DateTime.Now.ToLocalTime().ToString());
                        lstBar.BeginUpdate();
                        lstBar.Items.Add(item);
                        lstBar.EndUpdate();
                    });
                this.Invoke(dg);
            }
            else
            {
                ListViewItem item = new ListViewItem();
                item.ImageIndex = 4;
                item.Text = lstBar.Items.Count.ToString();
                item.SubItems.Add("");
                item.SubItems.Add(ep.ToString());
                item.SubItems.Add(DateTime.Now.ToLocalTime().ToString());
                lstBar.BeginUpdate();
                lstBar.Items.Add(item);
                lstBar.EndUpdate();
            }
        }

        /// <summary>
        /// 设置扫码枪记录
        /// </summary>
        public void SetBar(EndPoint ep, string strBarId)
        {
            if (lstBar.InvokeRequired)
            {
                invokeDelegate dg = new invokeDelegate(()=>
                    {
                        lstBar.BeginUpdate();
                        foreach (ListViewItem item in lstBar.Items)
                        {
                            // Only the first row whose host column equals the endpoint is updated;
                            // if none matches, the list is left unchanged.
                            if (item.SubItems[2].Text == ep.ToString())
                            {
                                item.SubItems[1].Text = strBarId;
                                break;
                            }
                        }
                        lstBar.EndUpdate();
                    });
                this.Invoke(dg);
            }
            else
            {
                lstBar.BeginUpdate();
                foreach (ListViewItem item in lstBar.Items)
                {
                    if (item.SubItems[2].Text == ep.ToString())
                    {
                        item.SubItems[1].Text = strBarId;
                        break;
                    }
                }
                lstBar.EndUpdate();
            }
        }

        /// <summary>
        /// 删除扫码枪记录
        /// </summary>
        public void DelBar(string ep)
        {
            if (lstBar.InvokeRequired)
            {
                invokeDelegate dg = new invokeDelegate(()=>
                    {
                        lstBar.BeginUpdate();
                        foreach (ListViewItem item in lstBar.Items)
                        {
                            if (item.SubItems[2].Text == ep)
                            {
                                // The loop breaks right after Remove, so the foreach never
                                // continues over the changed collection.
                                lstBar.Items.Remove(item);
                                break;
                            }
                        }
                        lstBar.EndUpdate();
                    });
                this.Invoke(dg);
            }
             else
            {
                lstBar.BeginUpdate();
                foreach (ListViewItem item in lstBar.Items)
                {
                    if (item.SubItems[2].Text == ep)
                    {
                        lstBar.Items.Remove(item);
                        break;
                    }
                }
                lstBar.EndUpdate();
            }
        }

        /// <summary>
        /// 增加条码记录
        /// </summary>
        public void AddDetail(EndPoint ep, string strBarcode)
        {
            // Builds a detail row of number, scanner id, barcode, upload result and time. The id
            // is taken from the lstBar row with the same endpoint and stays empty if none is found
            // or none has been set.
            if (lstDetail.InvokeRequired)
            {
                invokeDelegate dg = new invokeDelegate(() =>
                    {
                        ListViewItem item = new ListViewItem();
                        string barId = "";
                        item.ImageIndex = 4;
                        item.Text = lstDetail.Items.Count.ToString();

                        foreach (ListViewItem item2 in lstBar.Items)
                        {
                            if (item2.SubItems[2].Text == ep.ToString())
                            {
                                barId = item2.SubItems[1].Text;
                                break;
                            }
                        }
                        item.SubItems.Add(barId);
                        item.SubItems.Add(strBarcode);

                        

                        // The HTTP request runs on the UI thread inside this delegate, so the
                        // socket thread that called Invoke waits until the request returns or
                        // fails.
                        client.Encoding = Encoding.UTF8;
                        string strR = "";
                        try
                        {
                            strR = client.DownloadString(new Uri(string.Format(@"{0}/{1}/{2}", strWebURL, strBarcode, barId)));
                        }
                        catch (Exception ex) {
                            // After an exception strR stays empty, so the row is marked "Fail" and
                            // an empty line is logged as well.
                            SetInfo("上传数据异常:" + ex.Message);
                        }
                        // Only a body of exactly OK inside double quotes counts as success.
                        if (strR == "\"OK\"")
                        {
                            item.SubItems.Add("OK");
                        }
                        else
                        {
                            item.SubItems.Add("Fail");
                            this.SetInfo(strR);
                        }
                        item.SubItems.Add(DateTime.Now.ToLocalTime().ToString());

                        lstDetail.BeginUpdate();
                        lstDetail.Items.Add(item);
                        // Setting TopItem scrolls the list so the new row is at the top of the
                        // view.
                        lstDetail.TopItem = item;
                        lstDetail.EndUpdate();
                    });
                this.Invoke(dg);
            }
            else
            {
                // Same steps as the Invoke branch, for a call that is already on the UI thread.
                ListViewItem item = new ListViewItem();
                string barId = "";
                
                item.ImageIndex =4;
                item.Text = lstDetail.Items.Count.ToString();

                foreach (ListViewItem item2 in lstBar.Items)
                {
                    if (item2.SubItems[2].Text == ep.ToString())
                    {
                        barId = item2.SubItems[1].Text;
                        break;
                    }
                }
                item.SubItems.Add(barId);
                item.SubItems.Add(strBarcode);

                client.Encoding = Encoding.UTF8;
                string strR = "";
                try
                {
                    strR = client.DownloadString(new Uri(string.Format(@"{0}/{1}/{2}", strWebURL, strBarcode, barId)));
                }
                catch (Exception ex) {
                    SetInfo("上传数据异常:" + ex.Message);
                }
                if (strR == "\"OK\"")
                {
                    item.SubItems.Add("OK");
                }
                else
                {
                    item.SubItems.Add("Fail");
                    this.SetInfo(strR);
                }
                item.SubItems.Add(DateTime.Now.ToLocalTime().ToString());

                lstDetail.BeginUpdate();
                lstDetail.Items.Add(item);
                lstDetail.TopItem = item;
                lstDetail.EndUpdate();

                
                
            }
        }
        #endregion

        #region  状态栏及菜单栏事件
        //启动，暂停或恢复服务
        private void TB2_Click(object sender, System.EventArgs e)
        {
            // Toggles on the text that OpenTcpHelper and CloseTcpHelper set. A start uses the
            // current host and port, so edits from the settings window apply from the next start.
            if (TB2.Text == "启动服务")
            {
                OpenTcpHelper(strServerHost, intServerPort);
            }
            else
            {
                CloseTcpHelper();
            }
        }

        private void TB3_Click(object sender, System.EventArgs e)
        {
            // Close raises FormClosing, which stops the server and saves the settings.
            this.Close();
        }

        #endregion

        private void tiStart_Tick(object sender, EventArgs e) { }

        private void TB1_Click(object sender, EventArgs e)
        {
            // The change handler is attached only when a new window is created, so reopening the
            // same window never subscribes twice. Show opens it without blocking the form.
            if (frmCfg == null || frmCfg.IsDisposed)
            {
                frmCfg = new frmParam();
                frmCfg.DataChange += new frmParam.DataChangeHandler(onDataChangeEvent);
            }
            frmCfg.HostName = strServerHost;
            frmCfg.HostPort = intServerPort.ToString();
            frmCfg.WebAddr = strWebURL;
            frmCfg.StartPosition = FormStartPosition.CenterScreen;
            frmCfg.Show();
            frmCfg.Focus();
        }
        private void onDataChangeEvent(object sender, DataChangeEventArgs args)
        {
            strServerHost = args.host;
            // int.Parse throws on non-numeric port text. A running listener is not restarted here,
            // and the values are saved to config.ini on close.
            intServerPort = int.Parse(args.port);
            strWebURL  = args.web;
        }

    }
}
