namespace ScanBarServer
{
    partial class frmScanBar
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip ToolBar;
        private System.Windows.Forms.ToolStripButton TB1;
        private System.Windows.Forms.ToolStripButton TB2;
        private System.Windows.Forms.ToolStripButton TB3;
        private System.Windows.Forms.TextBox txtLogText;
        private System.Windows.Forms.ListView lstBar;
        private System.Windows.Forms.ColumnHeader colID;
        private System.Windows.Forms.ColumnHeader colBarID;
        private System.Windows.Forms.ColumnHeader colRemoteHost;
        private System.Windows.Forms.ListView lstDetail;
        private System.Windows.Forms.ColumnHeader cID;
        private System.Windows.Forms.ColumnHeader cBarID;
        private System.Windows.Forms.ColumnHeader cBarcode;
        private System.Windows.Forms.ColumnHeader cLastTime;
        private System.Windows.Forms.ImageList iList;
        private System.Windows.Forms.ColumnHeader colLastTime;
        private System.Windows.Forms.ColumnHeader cTransfor;
        private System.Windows.Forms.Timer tiStart;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmScanBar));
            this.ToolBar = new System.Windows.Forms.ToolStrip();
            this.TB1 = new System.Windows.Forms.ToolStripButton();
            this.TB2 = new System.Windows.Forms.ToolStripButton();
            this.TB3 = new System.Windows.Forms.ToolStripButton();
            this.txtLogText = new System.Windows.Forms.TextBox();
            this.lstBar = new System.Windows.Forms.ListView();
            this.colID = new System.Windows.Forms.ColumnHeader();
            this.colBarID = new System.Windows.Forms.ColumnHeader();
            this.colRemoteHost = new System.Windows.Forms.ColumnHeader();
            this.colLastTime = new System.Windows.Forms.ColumnHeader();
            this.iList = new System.Windows.Forms.ImageList(this.components);
            this.lstDetail = new System.Windows.Forms.ListView();
            this.cID = new System.Windows.Forms.ColumnHeader();
            this.cBarID = new System.Windows.Forms.ColumnHeader();
            this.cBarcode = new System.Windows.Forms.ColumnHeader();
            this.cTransfor = new System.Windows.Forms.ColumnHeader();
            this.cLastTime = new System.Windows.Forms.ColumnHeader();
            this.tiStart = new System.Windows.Forms.Timer(this.components);
            this.ToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolBar
            // 
            this.ToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TB1,
            this.TB2,
            this.TB3});
            this.ToolBar.Location = new System.Drawing.Point(0, 0);
            this.ToolBar.MaximumSize = new System.Drawing.Size(0, 50);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ToolBar.Size = new System.Drawing.Size(1069, 25);
            this.ToolBar.Stretch = true;
            this.ToolBar.TabIndex = 0;
            this.ToolBar.Text = "toolStrip1";
            // 
            // TB1
            // 
            this.TB1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TB1.Image = global::ScanBarServer.Properties.Resources._1_系统配置;
            this.TB1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TB1.Name = "TB1";
            this.TB1.Size = new System.Drawing.Size(23, 22);
            this.TB1.Text = "系统配置";
            this.TB1.ToolTipText = "系统配置";
            this.TB1.Click += new System.EventHandler(this.TB1_Click);
            // 
            // TB2
            // 
            this.TB2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TB2.Image = global::ScanBarServer.Properties.Resources._2_启动作业;
            this.TB2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TB2.Name = "TB2";
            this.TB2.Size = new System.Drawing.Size(23, 22);
            this.TB2.Text = "启动服务";
            this.TB2.ToolTipText = "启动服务";
            this.TB2.Click += new System.EventHandler(this.TB2_Click);
            // 
            // TB3
            // 
            this.TB3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TB3.Image = global::ScanBarServer.Properties.Resources._3_退出系统;
            this.TB3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TB3.Name = "TB3";
            this.TB3.Size = new System.Drawing.Size(23, 22);
            this.TB3.Text = "退出系统";
            this.TB3.ToolTipText = "退出系统";
            this.TB3.Click += new System.EventHandler(this.TB3_Click);
            // 
            // txtLogText
            // 
            this.txtLogText.Location = new System.Drawing.Point(0, 454);
            this.txtLogText.Multiline = true;
            this.txtLogText.Name = "txtLogText";
            this.txtLogText.ReadOnly = true;
            this.txtLogText.Size = new System.Drawing.Size(1066, 153);
            this.txtLogText.TabIndex = 1;
            // 
            // lstBar
            // 
            this.lstBar.AllowDrop = true;
            this.lstBar.BackColor = System.Drawing.Color.Silver;
            this.lstBar.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colID,
            this.colBarID,
            this.colRemoteHost,
            this.colLastTime});
            this.lstBar.FullRowSelect = true;
            this.lstBar.GridLines = true;
            this.lstBar.LargeImageList = this.iList;
            this.lstBar.Location = new System.Drawing.Point(0, 38);
            this.lstBar.MultiSelect = false;
            this.lstBar.Name = "lstBar";
            this.lstBar.Size = new System.Drawing.Size(429, 410);
            this.lstBar.SmallImageList = this.iList;
            this.lstBar.TabIndex = 3;
            this.lstBar.UseCompatibleStateImageBehavior = false;
            this.lstBar.View = System.Windows.Forms.View.Details;
            // 
            // colID
            // 
            this.colID.Text = "序号";
            this.colID.Width = 36;
            // 
            // colBarID
            // 
            this.colBarID.Text = "枪号";
            this.colBarID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colBarID.Width = 151;
            // 
            // colRemoteHost
            // 
            this.colRemoteHost.Text = "主机";
            this.colRemoteHost.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colRemoteHost.Width = 112;
            // 
            // colLastTime
            // 
            this.colLastTime.Text = "更新时间";
            this.colLastTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colLastTime.Width = 123;
            // 
            // iList
            // 
            this.iList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iList.ImageStream")));
            this.iList.TransparentColor = System.Drawing.Color.Transparent;
            this.iList.Images.SetKeyName(0, "1.系统配置.bmp");
            this.iList.Images.SetKeyName(1, "2.启动作业.bmp");
            this.iList.Images.SetKeyName(2, "3.退出系统.bmp");
            this.iList.Images.SetKeyName(3, "4.停止作业.bmp");
            this.iList.Images.SetKeyName(4, "5.扫码枪.bmp");
            // 
            // lstDetail
            // 
            this.lstDetail.AllowColumnReorder = true;
            this.lstDetail.AllowDrop = true;
            this.lstDetail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.lstDetail.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cID,
            this.cBarID,
            this.cBarcode,
            this.cTransfor,
            this.cLastTime});
            this.lstDetail.FullRowSelect = true;
            this.lstDetail.GridLines = true;
            this.lstDetail.LargeImageList = this.iList;
            this.lstDetail.Location = new System.Drawing.Point(435, 38);
            this.lstDetail.MultiSelect = false;
            this.lstDetail.Name = "lstDetail";
            this.lstDetail.Size = new System.Drawing.Size(631, 410);
            this.lstDetail.SmallImageList = this.iList;
            this.lstDetail.TabIndex = 3;
            this.lstDetail.UseCompatibleStateImageBehavior = false;
            this.lstDetail.View = System.Windows.Forms.View.Details;
            // 
            // cID
            // 
            this.cID.Text = "序号";
            this.cID.Width = 38;
            // 
            // cBarID
            // 
            this.cBarID.Text = "枪号";
            this.cBarID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cBarID.Width = 145;
            // 
            // cBarcode
            // 
            this.cBarcode.Text = "组件条码";
            this.cBarcode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cBarcode.Width = 181;
            // 
            // cTransfor
            // 
            this.cTransfor.Text = "上传";
            this.cTransfor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cTransfor.Width = 104;
            // 
            // cLastTime
            // 
            this.cLastTime.Text = "更新时间";
            this.cLastTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cLastTime.Width = 152;
            // 
            // tiStart
            // 
            this.tiStart.Interval = 1000;
            this.tiStart.Tick += new System.EventHandler(this.tiStart_Tick);
            // 
            // frmScanBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1069, 619);
            this.ControlBox = false;
            this.Controls.Add(this.lstDetail);
            this.Controls.Add(this.lstBar);
            this.Controls.Add(this.txtLogText);
            this.Controls.Add(this.ToolBar);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmScanBar";
            this.Text = "扫码枪服务器";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmScanBar_FormClosing);
            this.Load += new System.EventHandler(this.frmScanBar_Load);
            this.ToolBar.ResumeLayout(false);
            this.ToolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
