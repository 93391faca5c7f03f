namespace TelvaTo.UI
{
    partial class UserProfile
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserProfile));
            this.lblID = new System.Windows.Forms.Label();
            this.lblLawTitle = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlLawFormBK = new System.Windows.Forms.Panel();
            this.lblProfileWarringText = new System.Windows.Forms.Label();
            this.pnltbID = new System.Windows.Forms.Panel();
            this.pnlIDWhiteBK = new System.Windows.Forms.Panel();
            this.tbID = new System.Windows.Forms.TextBox();
            this.lblLawFormFooter = new System.Windows.Forms.Label();
            this.pnlLawFormTitle = new System.Windows.Forms.Panel();
            this.lblLawFormIcon = new System.Windows.Forms.Label();
            this.pnlLawFormBK.SuspendLayout();
            this.pnltbID.SuspendLayout();
            this.pnlIDWhiteBK.SuspendLayout();
            this.pnlLawFormTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblID
            // 
            this.lblID.AutoSize = true;
            this.lblID.Font = new System.Drawing.Font("微軟正黑體", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblID.Location = new System.Drawing.Point(117, 68);
            this.lblID.Margin = new System.Windows.Forms.Padding(30, 0, 30, 0);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(105, 24);
            this.lblID.TabIndex = 1;
            this.lblID.Text = "我的身分是";
            this.lblID.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLawTitle
            // 
            this.lblLawTitle.BackColor = System.Drawing.Color.FromArgb(183, 228, 0);
            this.lblLawTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLawTitle.Font = new System.Drawing.Font("微軟正黑體", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblLawTitle.ForeColor = System.Drawing.Color.White;
            this.lblLawTitle.Location = new System.Drawing.Point(43, 0);
            this.lblLawTitle.Name = "lblLawTitle";
            this.lblLawTitle.Size = new System.Drawing.Size(305, 35);
            this.lblLawTitle.TabIndex = 0;
            this.lblLawTitle.Text = "法律帳戶身分確認";
            this.lblLawTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(183, 228, 0);
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(247, 181, 44);
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnOK.Location = new System.Drawing.Point(24, 506);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(150, 40);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "同意";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnConfirmed_Clicked);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(181, 181, 181);
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(201, 202, 203);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnCancel.Location = new System.Drawing.Point(174, 506);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(150, 40);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "拒絕";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnConfirmed_Clicked);
            // 
            // pnlLawFormBK
            // 
            this.pnlLawFormBK.BackColor = System.Drawing.Color.White;
            this.pnlLawFormBK.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLawFormBK.Controls.Add(this.lblProfileWarringText);
            this.pnlLawFormBK.Controls.Add(this.pnltbID);
            this.pnlLawFormBK.Controls.Add(this.lblLawFormFooter);
            this.pnlLawFormBK.Controls.Add(this.btnCancel);
            this.pnlLawFormBK.Controls.Add(this.btnOK);
            this.pnlLawFormBK.Controls.Add(this.lblID);
            this.pnlLawFormBK.Controls.Add(this.pnlLawFormTitle);
            this.pnlLawFormBK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLawFormBK.Location = new System.Drawing.Point(0, 0);
            this.pnlLawFormBK.Name = "pnlLawFormBK";
            this.pnlLawFormBK.Size = new System.Drawing.Size(350, 600);
            this.pnlLawFormBK.TabIndex = 1;
            // 
            // lblProfileWarringText
            // 
            this.lblProfileWarringText.Image = global::TelvaTo.Properties.Resources.WarningText;
            this.lblProfileWarringText.Location = new System.Drawing.Point(26, 189);
            this.lblProfileWarringText.Name = "lblProfileWarringText";
            this.lblProfileWarringText.Size = new System.Drawing.Size(300, 294);
            this.lblProfileWarringText.TabIndex = 8;
            // 
            // pnltbID
            // 
            this.pnltbID.BackColor = System.Drawing.Color.FromArgb(0, 206, 255);
            this.pnltbID.Controls.Add(this.pnlIDWhiteBK);
            this.pnltbID.Location = new System.Drawing.Point(25, 93);
            this.pnltbID.Name = "pnltbID";
            this.pnltbID.Size = new System.Drawing.Size(300, 73);
            this.pnltbID.TabIndex = 7;
            // 
            // pnlIDWhiteBK
            // 
            this.pnlIDWhiteBK.BackColor = System.Drawing.Color.White;
            this.pnlIDWhiteBK.Controls.Add(this.tbID);
            this.pnlIDWhiteBK.Location = new System.Drawing.Point(2, 3);
            this.pnlIDWhiteBK.Name = "pnlIDWhiteBK";
            this.pnlIDWhiteBK.Size = new System.Drawing.Size(296, 67);
            this.pnlIDWhiteBK.TabIndex = 4;
            // 
            // tbID
            // 
            this.tbID.BackColor = System.Drawing.Color.White;
            this.tbID.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbID.Font = new System.Drawing.Font("微軟正黑體", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tbID.ForeColor = System.Drawing.Color.FromArgb(74, 74, 74);
            this.tbID.Location = new System.Drawing.Point(2, 8);
            this.tbID.Margin = new System.Windows.Forms.Padding(30, 3, 30, 3);
            this.tbID.Multiline = true;
            this.tbID.Name = "tbID";
            this.tbID.Size = new System.Drawing.Size(290, 54);
            this.tbID.TabIndex = 4;
            this.tbID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblLawFormFooter
            // 
            this.lblLawFormFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblLawFormFooter.Image = ((System.Drawing.Image)(resources.GetObject("lblLawFormFooter.Image")));
            this.lblLawFormFooter.Location = new System.Drawing.Point(0, 568);
            this.lblLawFormFooter.Name = "lblLawFormFooter";
            this.lblLawFormFooter.Size = new System.Drawing.Size(348, 30);
            this.lblLawFormFooter.TabIndex = 6;
            // 
            // pnlLawFormTitle
            // 
            this.pnlLawFormTitle.BackColor = System.Drawing.Color.FromArgb(183, 228, 0);
            this.pnlLawFormTitle.Controls.Add(this.lblLawTitle);
            this.pnlLawFormTitle.Controls.Add(this.lblLawFormIcon);
            this.pnlLawFormTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLawFormTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlLawFormTitle.Name = "pnlLawFormTitle";
            this.pnlLawFormTitle.Size = new System.Drawing.Size(348, 35);
            this.pnlLawFormTitle.TabIndex = 2;
            // 
            // lblLawFormIcon
            // 
            this.lblLawFormIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblLawFormIcon.Image = global::TelvaTo.Properties.Resources.Warning;
            this.lblLawFormIcon.Location = new System.Drawing.Point(0, 0);
            this.lblLawFormIcon.Name = "lblLawFormIcon";
            this.lblLawFormIcon.Size = new System.Drawing.Size(43, 35);
            this.lblLawFormIcon.TabIndex = 1;
            // 
            // UserProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 600);
            this.Controls.Add(this.pnlLawFormBK);
            this.Font = new System.Drawing.Font("標楷體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserProfile";
            this.Text = "UserProfile";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.UserProfile_Shown);
            this.pnlLawFormBK.ResumeLayout(false);
            this.pnlLawFormBK.PerformLayout();
            this.pnltbID.ResumeLayout(false);
            this.pnlIDWhiteBK.ResumeLayout(false);
            this.pnlIDWhiteBK.PerformLayout();
            this.pnlLawFormTitle.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblID;
        private System.Windows.Forms.Label lblLawTitle;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlLawFormBK;
        private System.Windows.Forms.Label lblLawFormFooter;
        private System.Windows.Forms.Panel pnlLawFormTitle;
        private System.Windows.Forms.Label lblLawFormIcon;
        private System.Windows.Forms.Panel pnltbID;
        private System.Windows.Forms.Panel pnlIDWhiteBK;
        private System.Windows.Forms.TextBox tbID;
        private System.Windows.Forms.Label lblProfileWarringText;
    }
}
