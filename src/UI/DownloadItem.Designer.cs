namespace TelvaTo.UI
{
    partial class DownloadItem
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.progbDLItem = new TelvaTo.lib.EDiscProgressBar();
            this.lblDLItemDLSpeed = new System.Windows.Forms.Label();
            this.lblDLItemFileName = new System.Windows.Forms.Label();
            this.lblDLitemDLSize = new System.Windows.Forms.Label();
            this.tblpnlDLItemBK = new System.Windows.Forms.TableLayoutPanel();
            this.lblDLStatus = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlDLItemProgBar = new System.Windows.Forms.Panel();
            this.pnlDLItemStatusIcon = new System.Windows.Forms.Panel();
            this.btnDLItemStopPause = new System.Windows.Forms.Button();
            this.btnDLItemInstall = new System.Windows.Forms.Button();
            this.lblDLItemFileType = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnDLItemRemove = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnDLItemOpen = new System.Windows.Forms.Button();
            this.dlStartPauseToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.dlInstallToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.dlRemoveToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.dlOpenToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tblpnlDLItemBK.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlDLItemProgBar.SuspendLayout();
            this.pnlDLItemStatusIcon.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // progbDLItem
            // 
            this.progbDLItem.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.progbDLItem.ForeColor = System.Drawing.Color.FromArgb(183, 228, 0);
            this.progbDLItem.Location = new System.Drawing.Point(7, 1);
            this.progbDLItem.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.progbDLItem.Name = "progbDLItem";
            this.progbDLItem.Size = new System.Drawing.Size(190, 12);
            this.progbDLItem.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progbDLItem.TabIndex = 1;
            // 
            // lblDLItemDLSpeed
            // 
            this.lblDLItemDLSpeed.BackColor = System.Drawing.Color.Transparent;
            this.lblDLItemDLSpeed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblDLItemDLSpeed.Font = new System.Drawing.Font("微軟正黑體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblDLItemDLSpeed.Location = new System.Drawing.Point(244, 27);
            this.lblDLItemDLSpeed.Name = "lblDLItemDLSpeed";
            this.lblDLItemDLSpeed.Size = new System.Drawing.Size(61, 33);
            this.lblDLItemDLSpeed.TabIndex = 0;
            this.lblDLItemDLSpeed.Text = "Speed";
            this.lblDLItemDLSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDLItemFileName
            // 
            this.lblDLItemFileName.BackColor = System.Drawing.Color.Transparent;
            this.lblDLItemFileName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblDLItemFileName.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblDLItemFileName.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblDLItemFileName.Location = new System.Drawing.Point(0, 0);
            this.lblDLItemFileName.Name = "lblDLItemFileName";
            this.lblDLItemFileName.Size = new System.Drawing.Size(242, 21);
            this.lblDLItemFileName.TabIndex = 0;
            this.lblDLItemFileName.Text = "106範例電子書_英語9上_U1-U2.iso";
            // 
            // lblDLitemDLSize
            // 
            this.lblDLitemDLSize.BackColor = System.Drawing.Color.Transparent;
            this.lblDLitemDLSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblDLitemDLSize.Font = new System.Drawing.Font("微軟正黑體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblDLitemDLSize.ForeColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.lblDLitemDLSize.Location = new System.Drawing.Point(7, 15);
            this.lblDLitemDLSize.Name = "lblDLitemDLSize";
            this.lblDLitemDLSize.Size = new System.Drawing.Size(190, 12);
            this.lblDLitemDLSize.TabIndex = 1;
            this.lblDLitemDLSize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tblpnlDLItemBK
            // 
            this.tblpnlDLItemBK.BackColor = System.Drawing.Color.Transparent;
            this.tblpnlDLItemBK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tblpnlDLItemBK.ColumnCount = 7;
            this.tblpnlDLItemBK.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tblpnlDLItemBK.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 210F));
            this.tblpnlDLItemBK.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 67F));
            this.tblpnlDLItemBK.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tblpnlDLItemBK.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tblpnlDLItemBK.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tblpnlDLItemBK.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblpnlDLItemBK.Controls.Add(this.lblDLStatus, 3, 0);
            this.tblpnlDLItemBK.Controls.Add(this.lblDLItemDLSpeed, 2, 1);
            this.tblpnlDLItemBK.Controls.Add(this.panel3, 1, 0);
            this.tblpnlDLItemBK.Controls.Add(this.pnlDLItemProgBar, 1, 1);
            this.tblpnlDLItemBK.Controls.Add(this.pnlDLItemStatusIcon, 4, 0);
            this.tblpnlDLItemBK.Controls.Add(this.lblDLItemFileType, 0, 0);
            this.tblpnlDLItemBK.Controls.Add(this.panel1, 5, 0);
            this.tblpnlDLItemBK.Controls.Add(this.panel2, 6, 0);
            this.tblpnlDLItemBK.Location = new System.Drawing.Point(0, 0);
            this.tblpnlDLItemBK.Name = "tblpnlDLItemBK";
            this.tblpnlDLItemBK.RowCount = 2;
            this.tblpnlDLItemBK.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tblpnlDLItemBK.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tblpnlDLItemBK.Size = new System.Drawing.Size(576, 60);
            this.tblpnlDLItemBK.TabIndex = 1;
            // 
            // lblDLStatus
            // 
            this.lblDLStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblDLStatus.Location = new System.Drawing.Point(311, 0);
            this.lblDLStatus.Name = "lblDLStatus";
            this.tblpnlDLItemBK.SetRowSpan(this.lblDLStatus, 2);
            this.lblDLStatus.Size = new System.Drawing.Size(84, 60);
            this.lblDLStatus.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblDLItemFileName);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(34, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(204, 21);
            this.panel3.TabIndex = 8;
            // 
            // pnlDLItemProgBar
            // 
            this.pnlDLItemProgBar.Controls.Add(this.lblDLitemDLSize);
            this.pnlDLItemProgBar.Controls.Add(this.progbDLItem);
            this.pnlDLItemProgBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDLItemProgBar.Location = new System.Drawing.Point(34, 30);
            this.pnlDLItemProgBar.Name = "pnlDLItemProgBar";
            this.pnlDLItemProgBar.Size = new System.Drawing.Size(204, 27);
            this.pnlDLItemProgBar.TabIndex = 2;
            // 
            // pnlDLItemStatusIcon
            // 
            this.pnlDLItemStatusIcon.Controls.Add(this.btnDLItemStopPause);
            this.pnlDLItemStatusIcon.Controls.Add(this.btnDLItemInstall);
            this.pnlDLItemStatusIcon.Location = new System.Drawing.Point(401, 3);
            this.pnlDLItemStatusIcon.Name = "pnlDLItemStatusIcon";
            this.tblpnlDLItemBK.SetRowSpan(this.pnlDLItemStatusIcon, 2);
            this.pnlDLItemStatusIcon.Size = new System.Drawing.Size(84, 54);
            this.pnlDLItemStatusIcon.TabIndex = 4;
            // 
            // btnDLItemStopPause
            // 
            this.btnDLItemStopPause.BackColor = System.Drawing.Color.Transparent;
            this.btnDLItemStopPause.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnDLItemStopPause.FlatAppearance.BorderSize = 0;
            this.btnDLItemStopPause.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDLItemStopPause.Font = new System.Drawing.Font("標楷體", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnDLItemStopPause.Image = global::TelvaTo.Properties.Resources.Contiune;
            this.btnDLItemStopPause.Location = new System.Drawing.Point(57, 15);
            this.btnDLItemStopPause.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDLItemStopPause.Name = "btnDLItemStopPause";
            this.btnDLItemStopPause.Size = new System.Drawing.Size(24, 36);
            this.btnDLItemStopPause.TabIndex = 1;
            this.btnDLItemStopPause.Tag = "開始";
            this.btnDLItemStopPause.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnDLItemStopPause.UseVisualStyleBackColor = false;
            this.btnDLItemStopPause.Click += new System.EventHandler(this.onDLItemBtn_Click);
            this.btnDLItemStopPause.MouseEnter += new System.EventHandler(this.btnMouse_Enter);
            this.btnDLItemStopPause.MouseLeave += new System.EventHandler(this.btnMouse_Leave);
            // 
            // btnDLItemInstall
            // 
            this.btnDLItemInstall.BackColor = System.Drawing.Color.Transparent;
            this.btnDLItemInstall.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnDLItemInstall.FlatAppearance.BorderSize = 0;
            this.btnDLItemInstall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDLItemInstall.Font = new System.Drawing.Font("標楷體", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnDLItemInstall.Image = global::TelvaTo.Properties.Resources.Install;
            this.btnDLItemInstall.Location = new System.Drawing.Point(57, 15);
            this.btnDLItemInstall.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDLItemInstall.Name = "btnDLItemInstall";
            this.btnDLItemInstall.Size = new System.Drawing.Size(24, 36);
            this.btnDLItemInstall.TabIndex = 3;
            this.btnDLItemInstall.Tag = "安裝";
            this.btnDLItemInstall.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnDLItemInstall.UseVisualStyleBackColor = false;
            this.btnDLItemInstall.Visible = false;
            this.btnDLItemInstall.Click += new System.EventHandler(this.onDLItemBtn_Click);
            this.btnDLItemInstall.MouseEnter += new System.EventHandler(this.btnMouse_Enter);
            this.btnDLItemInstall.MouseLeave += new System.EventHandler(this.btnMouse_Leave);
            // 
            // lblDLItemFileType
            // 
            this.lblDLItemFileType.BackColor = System.Drawing.Color.Transparent;
            this.lblDLItemFileType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDLItemFileType.Image = global::TelvaTo.Properties.Resources.FIle;
            this.lblDLItemFileType.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblDLItemFileType.Location = new System.Drawing.Point(3, 0);
            this.lblDLItemFileType.Name = "lblDLItemFileType";
            this.lblDLItemFileType.Size = new System.Drawing.Size(25, 27);
            this.lblDLItemFileType.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnDLItemRemove);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(491, 3);
            this.panel1.Name = "panel1";
            this.tblpnlDLItemBK.SetRowSpan(this.panel1, 2);
            this.panel1.Size = new System.Drawing.Size(23, 54);
            this.panel1.TabIndex = 6;
            // 
            // btnDLItemRemove
            // 
            this.btnDLItemRemove.BackColor = System.Drawing.Color.Transparent;
            this.btnDLItemRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnDLItemRemove.FlatAppearance.BorderSize = 0;
            this.btnDLItemRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDLItemRemove.Font = new System.Drawing.Font("標楷體", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnDLItemRemove.Image = global::TelvaTo.Properties.Resources.Del;
            this.btnDLItemRemove.Location = new System.Drawing.Point(0, 15);
            this.btnDLItemRemove.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            this.btnDLItemRemove.Name = "btnDLItemRemove";
            this.btnDLItemRemove.Size = new System.Drawing.Size(24, 36);
            this.btnDLItemRemove.TabIndex = 0;
            this.btnDLItemRemove.Tag = "移除";
            this.btnDLItemRemove.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnDLItemRemove.UseVisualStyleBackColor = false;
            this.btnDLItemRemove.Click += new System.EventHandler(this.onDLItemBtn_Click);
            this.btnDLItemRemove.MouseEnter += new System.EventHandler(this.btnMouse_Enter);
            this.btnDLItemRemove.MouseLeave += new System.EventHandler(this.btnMouse_Leave);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnDLItemOpen);
            this.panel2.Location = new System.Drawing.Point(520, 3);
            this.panel2.Name = "panel2";
            this.tblpnlDLItemBK.SetRowSpan(this.panel2, 2);
            this.panel2.Size = new System.Drawing.Size(53, 54);
            this.panel2.TabIndex = 7;
            // 
            // btnDLItemOpen
            // 
            this.btnDLItemOpen.BackColor = System.Drawing.Color.Transparent;
            this.btnDLItemOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnDLItemOpen.FlatAppearance.BorderSize = 0;
            this.btnDLItemOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDLItemOpen.Font = new System.Drawing.Font("標楷體", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnDLItemOpen.Image = global::TelvaTo.Properties.Resources.Open;
            this.btnDLItemOpen.Location = new System.Drawing.Point(0, 15);
            this.btnDLItemOpen.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDLItemOpen.Name = "btnDLItemOpen";
            this.btnDLItemOpen.Size = new System.Drawing.Size(24, 36);
            this.btnDLItemOpen.TabIndex = 2;
            this.btnDLItemOpen.Tag = "開啟";
            this.btnDLItemOpen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnDLItemOpen.UseVisualStyleBackColor = false;
            this.btnDLItemOpen.Visible = false;
            this.btnDLItemOpen.Click += new System.EventHandler(this.onDLItemBtn_Click);
            this.btnDLItemOpen.MouseEnter += new System.EventHandler(this.btnMouse_Enter);
            this.btnDLItemOpen.MouseLeave += new System.EventHandler(this.btnMouse_Leave);
            // 
            // DownloadItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tblpnlDLItemBK);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "DownloadItem";
            this.Size = new System.Drawing.Size(586, 70);
            this.MouseEnter += new System.EventHandler(this.DownloadItem_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.DownloadItem_MouseLeave);
            this.tblpnlDLItemBK.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.pnlDLItemProgBar.ResumeLayout(false);
            this.pnlDLItemStatusIcon.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblDLItemDLSpeed;
        private System.Windows.Forms.Button btnDLItemRemove;
        private System.Windows.Forms.Button btnDLItemStopPause;
        private System.Windows.Forms.Button btnDLItemOpen;
        private System.Windows.Forms.Button btnDLItemInstall;
        private System.Windows.Forms.Label lblDLItemFileName;
        private System.Windows.Forms.Label lblDLitemDLSize;
        private System.Windows.Forms.TableLayoutPanel tblpnlDLItemBK;
        private System.Windows.Forms.Label lblDLStatus;
        private System.Windows.Forms.Panel pnlDLItemProgBar;
        private System.Windows.Forms.Panel pnlDLItemStatusIcon;
        private System.Windows.Forms.Label lblDLItemFileType;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolTip dlStartPauseToolTip;
        private System.Windows.Forms.ToolTip dlInstallToolTip;
        private System.Windows.Forms.ToolTip dlRemoveToolTip;
        private System.Windows.Forms.ToolTip dlOpenToolTip;
        private System.Windows.Forms.Panel panel3;
        private TelvaTo.lib.EDiscProgressBar progbDLItem;
    }
}
