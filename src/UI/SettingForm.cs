/*
 * Shows one borderless settings window that edits download options kept in a configuration file in
 * the application's startup folder. Each time the window becomes visible it reads that file and
 * fills the controls from the shared AriaConfig object. The Save button writes the control values
 * back into that object and saves it to the same file. Save and Cancel both set DialogResult and
 * hide the window. The Instance property creates the form once and then reuses it, and the private
 * constructor forces callers to go through that property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using TelvaTo.lib;
using System.IO;
using System.Windows.Forms;
using TelvaTo.Properties;

namespace TelvaTo.UI
{
    public class SettingForm : Form
    {
        private static SettingForm _instance;
        private IContainer components;
        private TabControl tabCtlSettings;
        private TabPage tabPage1;
        private CheckBox chkSettingRunOnStartup;
        private CheckBox ckbPreAllocate;
        private Label lblSetting01;
        private TextBox tbConcurentDLCount;//同時下載檔案數輸入
        private Label lblSetting02;
        private Label lblSetting03;
        private RadioButton raoBtnUnlimitedSpeed;
        private RadioButton raoBtnLimitedSpeed;
        private TextBox tbDLSpeed;//下載速度輸入
        private Label label4;
        private Label lblSetting04;
        private TextBox tbDLFolder;//下載目錄輸入
        private Button btnSetFolder;
        private TabPage tabPage2;
        private Button btnSettingSave;
        private Button btnSettingCancel;
        private FolderBrowserDialog folderDlg;
        private Panel pnlSettingBK;
        private Label lblSettingFooter;
        private Panel pnlSettingHeader;
        private Label lblSettingTitle;
        private Label lblSettingIcon;
        private Button btnSettingClose;
        private Panel pnlSettings;
        private Panel pnlSettingsSpeed;
        private Panel pnlMaxConcurrent;

        #region properties
        public static SettingForm Instance
        {
            get
            {
                // The form is built on the first read, and every later read returns that same
                // object; hiding it rather than closing it keeps the object usable.
                if (_instance == null)
                {
                    _instance = new SettingForm();
                }
                return SettingForm._instance;
            }
        }

        /// <summary>
        /// 記錄設定中是否要開機啟動
        /// </summary>
        public bool RunOnStartup
        {
            // Only the checkbox holds this value: neither loadUI nor saveSetting touches it, so
            // callers must read and write it themselves.
            get { return this.chkSettingRunOnStartup.Checked; }
            set { this.chkSettingRunOnStartup.Checked = value; }
        }
        #endregion

        #region 方法
        private SettingForm()
        {
            InitializeComponent();
            ShowInTaskbar = false;
            Text = "設定";
            MinimizeBox = false;
            MaximizeBox = false;
            Visible = false;
            //影藏tab菜單
            tabCtlSettings.Appearance = TabAppearance.FlatButtons;
            // Flat buttons with a fixed 0-wide, 1-pixel-high item size collapse the tab headers,
            // so the user cannot switch pages and only the selected first page shows.
            tabCtlSettings.ItemSize = new Size(0, 1);
            tabCtlSettings.SizeMode = TabSizeMode.Fixed;
        }

        /// <summary>
        /// 視窗放置的位置
        /// </summary>
        void setShowPosition()
        {
            // Centres the window on the full primary screen bounds: on 1920x1080 with a 350x450
            // client area, Left = (1920-350)/2 = 785 and Top = (1080-450)/2 = 315.
            Left = (Screen.PrimaryScreen.Bounds.Width - ClientSize.Width) / 2;
            Top = (Screen.PrimaryScreen.Bounds.Height - ClientSize.Height) / 2;
        }

        /// <summary>
        /// 取得畫面設定
        /// </summary>
        /// <param name="slSettings"></param>
        /// <returns></returns>
        ediscSetting getSetting(string[] slSettings)
        {
            ediscSetting oRtnSetting = null;
            // A null or empty array gives null, not an empty settings object.
            if (slSettings == null || slSettings.Length <= 0)
            {
                return oRtnSetting;
            }

            oRtnSetting = new ediscSetting();
            foreach (string sItem in slSettings)
            {
                // Lines starting with # are skipped, and keys are matched by prefix in the order
                // below.
                if (sItem.StartsWith("#")) { continue; }
                if (sItem.StartsWith("max-overall-download-limit"))//最大總下載速限
                {
                    // The value is everything after the first "="; with no "=", IndexOf gives -1,
                    // so the whole line is taken.
                    oRtnSetting.MaxConCurentDownloadSpeed = sItem.Substring(sItem.IndexOf("=") + 1);
                }
                else if (sItem.StartsWith("file-allocation"))//預先分配下載空間
                {
                    oRtnSetting.preAlloc = sItem.Substring(sItem.IndexOf("=") + 1);
                }
                else if (sItem.StartsWith("max-concurrent-downloads"))//同時下載檔案數
                {
                    // "max-concurrent-downloads=5" yields 5, while a non-numeric value makes
                    // int.Parse throw a FormatException.
                    oRtnSetting.ConCurentDownloadCount = int.Parse(sItem.Substring(sItem.IndexOf("=") + 1));
                }
                else if (sItem.StartsWith("dir"))//檔案下載位置
                {
                    oRtnSetting.downloadFolder = sItem.Substring(sItem.IndexOf("=") + 1); ;
                }
            }//foreach
            return oRtnSetting;
        }

        /// <summary>
        /// 顯示目前的畫面設定
        /// </summary>
        /// <param name="settingFile"></param>
        void loadUI(string settingFile)
        {
            // File.ReadAllLines throws if the file is missing, and an empty file returns early,
            // leaving every control as it was.
            string[] slSettins = File.ReadAllLines(settingFile);
            if (slSettins == null || slSettins.Length <= 0)
            {
                return;
            }

            getSetting(slSettins);
            // The controls are filled from the same shared config object that saveSetting writes
            // to.
            AriaConfig config = AriaConfig.getInstance(string.Empty);
            tbDLFolder.Text = config.Dir;
            // Only the exact value "none" leaves the box unchecked, and any other stored value
            // shows it checked.
            ckbPreAllocate.Checked = (config.FileAllocation != "none");
            // A stored "512k" shows as "512", and saveSetting adds the "k" back.
            tbDLSpeed.Text = config.MaxOverAllDownloadLimit.TrimEnd('k');
            raoBtnUnlimitedSpeed.Checked = (config.MaxOverAllDownloadLimit == "0");
            tbConcurentDLCount.Text = string.Format("{0}", config.MaxConcurrentDownloads);
            // "0" means unlimited; every other value, including an empty one, selects the limited
            // choice.
            if (config.MaxOverAllDownloadLimit == "0")
            {
                raoBtnUnlimitedSpeed.Checked = true;
            }
            else
            {
                raoBtnLimitedSpeed.Checked = true;
            }
        }

        /// <summary>
        /// 更新某個屬性設定
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        void updateSingleSetting(List<string> lines, string key, string value)
        {
            // A null list is replaced only inside this method, so the caller never sees the added
            // line.
            if (lines == null)
            {
                lines = new List<string>();
            }
            bool found = false;
            for (int idx = 0; idx < lines.Count; idx++)
            {
                // Replaces the first line whose start matches the key: with key "dir" and value
                // "D:\x", the line "dir=C:\a" becomes "dir=D:\x". If no line matches, a new one is
                // appended.
                if (lines[idx].StartsWith(key))
                {
                    lines[idx] = string.Format("{0}={1}", key, value);
                    found = true;
                    break;
                }
            }

            if(!found)
            {
                lines.Add(string.Format("{0}={1}", key, value));
            }
        }

        /// <summary>
        /// 儲存設定檔
        /// </summary>
        /// <param name="settingFile"></param>
        void saveSetting(string settingFile)
        {
            AriaConfig config = AriaConfig.getInstance(string.Empty);
            if (raoBtnLimitedSpeed.Checked)
            {
                // The box holds the number alone (loadUI drops the stored "k"), and a typed k or K
                // is dropped too, so "128" and "128K" are both stored as "128k" at every save;
                // unlimited is always stored as "0", which loadUI reads back as the unlimited
                // choice.
                config.MaxOverAllDownloadLimit = string.Format("{0}k", tbDLSpeed.Text.TrimEnd('k', 'K')); 
            }
            else
            {
                config.MaxOverAllDownloadLimit = "0";
            }

            if (ckbPreAllocate.Checked)
            {
                // loadUI treats anything other than "none" as checked, so these two values
                // round-trip.
                config.FileAllocation = "prealloc";
            }
            else
            {
                config.FileAllocation = "none";
            }
            // An empty or non-numeric count keeps the current one.
            int count;
            if (int.TryParse(tbConcurentDLCount.Text, out count))
                config.MaxConcurrentDownloads = count;
            // Typed characters are dropped by tbDLFolder_KeyPress, so this text normally comes
            // from the folder dialog.
            config.Dir = tbDLFolder.Text;

            config.save(settingFile);
        }
        #endregion

        #region event handlers
        private void SettingForm_VisibleChanged(object sender, EventArgs e)
        {
            // The same path is built in btnSetting_Clicked, so loading and saving use one file.
            string settingFile = Path.Combine(Application.StartupPath, AriaConfig.ConfigureFile);

            // Settings are read only when the window is shown; hiding it does not save anything.
            if (Visible)
            {
                // The window stays on top while shown, and btnSetting_Clicked clears this before
                // hiding it.
                TopMost = true;
                setShowPosition();

                loadUI(settingFile);
            }
        }

        private void btnSetting_Clicked(object sender, EventArgs e)
        {
            // Cancel is the default, so any button other than Save leaves the result as Cancel.
            DialogResult = DialogResult.Cancel;
            if (sender == null) { return; }
            Button btn = (Button)sender;
            string settingFile = Path.Combine(Application.StartupPath, AriaConfig.ConfigureFile);
            string settingName = btn.Name;
            // The branch is chosen by the control's Name, so renaming a button in the designer
            // changes which branch runs.
            switch (settingName)
            {
                case "btnSettingSave":
                    {
                        saveSetting(settingFile);
                        // OK is set only after saveSetting returns; if it throws, the result stays
                        // Cancel and the window is not hidden.
                        DialogResult = DialogResult.OK;
                        break;
                    }
                case "btnSettingCancel":
                    {
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            TopMost = false;
            // Hiding keeps the single instance alive for the next Instance read.
            Hide();
        }

        private void tbDLSpeed_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits and k or K pass through, and every other character is marked handled and
            // dropped; MaxLength limits the box to 5 characters.
            if (!(e.KeyChar >= '0' && e.KeyChar <= '9'))
            {
                if (e.KeyChar != 'k' && e.KeyChar != 'K')
                {
                    e.Handled = true;
                }
            }
        }

        private void tbDLFolder_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every typed character is discarded, so the folder is set through the Browse button.
            e.Handled = true;
        }

        private void btnSetFolder_Click(object sender, EventArgs e)
        {
            // If the dialog is cancelled, the folder text is left unchanged.
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                tbDLFolder.Text = folderDlg.SelectedPath;
            }
        }

        private void btnSettingMouse_Enter(object sender, EventArgs e)
        {
            if (sender == null) { return; }
            Button btn = (Button)sender;
            // Swaps to the hover image on enter, and btnSettingMouse_Leave restores the normal
            // one.
            btn.Image = TelvaTo.Properties.Resources.LoginCloseHover;
        }

        private void btnSettingMouse_Leave(object sender, EventArgs e)
        {
            if (sender == null) { return; }
            Button btn = (Button)sender;
            btn.Image = TelvaTo.Properties.Resources.LoginClose;
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on each container until all its children and properties are set,
        /// then resumed in the same nesting.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingForm));
            this.tabCtlSettings = new TabControl();
            this.tabPage1 = new TabPage();
            this.pnlSettings = new Panel();
            this.pnlSettingsSpeed = new Panel();
            this.lblSetting03 = new Label();
            this.raoBtnUnlimitedSpeed = new RadioButton();
            this.label4 = new Label();
            this.tbDLSpeed = new TextBox();
            this.raoBtnLimitedSpeed = new RadioButton();
            this.pnlMaxConcurrent = new Panel();
            this.tbConcurentDLCount = new TextBox();
            this.lblSetting01 = new Label();
            this.lblSetting02 = new Label();
            this.chkSettingRunOnStartup = new CheckBox();
            this.ckbPreAllocate = new CheckBox();
            this.lblSetting04 = new Label();
            this.tbDLFolder = new TextBox();
            this.btnSetFolder = new Button();
            this.btnSettingSave = new Button();
            this.btnSettingCancel = new Button();
            this.tabPage2 = new TabPage();
            this.folderDlg = new FolderBrowserDialog();
            this.pnlSettingBK = new Panel();
            this.lblSettingFooter = new Label();
            this.pnlSettingHeader = new Panel();
            this.btnSettingClose = new Button();
            this.lblSettingTitle = new Label();
            this.lblSettingIcon = new Label();
            this.tabCtlSettings.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.pnlSettings.SuspendLayout();
            this.pnlSettingsSpeed.SuspendLayout();
            this.pnlMaxConcurrent.SuspendLayout();
            this.pnlSettingBK.SuspendLayout();
            this.pnlSettingHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtlSettings
            // 
            this.tabCtlSettings.Controls.Add(this.tabPage1);
            this.tabCtlSettings.Controls.Add(this.tabPage2);
            this.tabCtlSettings.Dock = DockStyle.Fill;
            this.tabCtlSettings.Location = new Point(0, 35);
            this.tabCtlSettings.Name = "tabCtlSettings";
            this.tabCtlSettings.SelectedIndex = 0;
            this.tabCtlSettings.Size = new Size(348, 413);
            this.tabCtlSettings.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.pnlSettings);
            this.tabPage1.Location = new Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(340, 383);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // pnlSettings
            // 
            this.pnlSettings.BackColor = Color.White;
            this.pnlSettings.Controls.Add(this.pnlSettingsSpeed);
            this.pnlSettings.Controls.Add(this.pnlMaxConcurrent);
            this.pnlSettings.Controls.Add(this.chkSettingRunOnStartup);
            this.pnlSettings.Controls.Add(this.ckbPreAllocate);
            this.pnlSettings.Controls.Add(this.lblSetting04);
            this.pnlSettings.Controls.Add(this.tbDLFolder);
            this.pnlSettings.Controls.Add(this.btnSetFolder);
            this.pnlSettings.Controls.Add(this.btnSettingSave);
            this.pnlSettings.Controls.Add(this.btnSettingCancel);
            this.pnlSettings.Dock = DockStyle.Fill;
            this.pnlSettings.Location = new Point(3, 3);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.Size = new Size(334, 377);
            this.pnlSettings.TabIndex = 1;
            // 
            // pnlSettingsSpeed
            // 
            this.pnlSettingsSpeed.BackColor = Color.FromArgb(246, 246, 246);
            this.pnlSettingsSpeed.Controls.Add(this.lblSetting03);
            this.pnlSettingsSpeed.Controls.Add(this.raoBtnUnlimitedSpeed);
            this.pnlSettingsSpeed.Controls.Add(this.label4);
            this.pnlSettingsSpeed.Controls.Add(this.tbDLSpeed);
            this.pnlSettingsSpeed.Controls.Add(this.raoBtnLimitedSpeed);
            this.pnlSettingsSpeed.Location = new Point(25, 160);
            this.pnlSettingsSpeed.Name = "pnlSettingsSpeed";
            this.pnlSettingsSpeed.Size = new Size(300, 65);
            this.pnlSettingsSpeed.TabIndex = 18;
            // 
            // lblSetting03
            // 
            this.lblSetting03.Font = new Font("微軟正黑體", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.lblSetting03.Location = new Point(19, 11);
            this.lblSetting03.Name = "lblSetting03";
            this.lblSetting03.Size = new Size(73, 17);
            this.lblSetting03.TabIndex = 5;
            this.lblSetting03.Text = "最大下載速度";
            this.lblSetting03.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // raoBtnUnlimitedSpeed
            // 
            this.raoBtnUnlimitedSpeed.Font = new Font("微軟正黑體", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.raoBtnUnlimitedSpeed.Location = new Point(99, 11);
            this.raoBtnUnlimitedSpeed.Name = "raoBtnUnlimitedSpeed";
            this.raoBtnUnlimitedSpeed.Size = new Size(72, 17);
            this.raoBtnUnlimitedSpeed.TabIndex = 13;
            this.raoBtnUnlimitedSpeed.TabStop = true;
            this.raoBtnUnlimitedSpeed.Text = "不限速";
            this.raoBtnUnlimitedSpeed.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.Font = new Font("標楷體", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.label4.Location = new Point(203, 37);
            this.label4.Name = "label4";
            this.label4.Size = new Size(59, 17);
            this.label4.TabIndex = 9;
            this.label4.Text = "B/s";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbDLSpeed
            // 
            this.tbDLSpeed.Font = new Font("微軟正黑體", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.tbDLSpeed.Location = new Point(158, 34);
            this.tbDLSpeed.MaxLength = 5;
            this.tbDLSpeed.Name = "tbDLSpeed";
            this.tbDLSpeed.Size = new Size(40, 25);
            this.tbDLSpeed.TabIndex = 8;
            this.tbDLSpeed.Text = "128K";
            this.tbDLSpeed.TextAlign = HorizontalAlignment.Center;
            this.tbDLSpeed.KeyPress += new KeyPressEventHandler(this.tbDLSpeed_KeyPress);
            // 
            // raoBtnLimitedSpeed
            // 
            this.raoBtnLimitedSpeed.Font = new Font("微軟正黑體", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.raoBtnLimitedSpeed.Location = new Point(99, 38);
            this.raoBtnLimitedSpeed.Name = "raoBtnLimitedSpeed";
            this.raoBtnLimitedSpeed.Size = new Size(61, 17);
            this.raoBtnLimitedSpeed.TabIndex = 14;
            this.raoBtnLimitedSpeed.TabStop = true;
            this.raoBtnLimitedSpeed.Text = "限速為";
            this.raoBtnLimitedSpeed.UseVisualStyleBackColor = true;
            // 
            // pnlMaxConcurrent
            // 
            this.pnlMaxConcurrent.BackColor = Color.FromArgb(246, 246, 246);
            this.pnlMaxConcurrent.Controls.Add(this.tbConcurentDLCount);
            this.pnlMaxConcurrent.Controls.Add(this.lblSetting01);
            this.pnlMaxConcurrent.Controls.Add(this.lblSetting02);
            this.pnlMaxConcurrent.Location = new Point(25, 96);
            this.pnlMaxConcurrent.Name = "pnlMaxConcurrent";
            this.pnlMaxConcurrent.Size = new Size(300, 65);
            this.pnlMaxConcurrent.TabIndex = 17;
            // 
            // tbConcurentDLCount
            // 
            this.tbConcurentDLCount.Location = new Point(125, 8);
            this.tbConcurentDLCount.MaxLength = 5;
            this.tbConcurentDLCount.Name = "tbConcurentDLCount";
            this.tbConcurentDLCount.Size = new Size(45, 27);
            this.tbConcurentDLCount.TabIndex = 3;
            // 
            // lblSetting01
            // 
            this.lblSetting01.Font = new Font("微軟正黑體", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.lblSetting01.Location = new Point(19, 11);
            this.lblSetting01.Name = "lblSetting01";
            this.lblSetting01.Size = new Size(96, 17);
            this.lblSetting01.TabIndex = 2;
            this.lblSetting01.Text = "同時下載檔案數量";
            this.lblSetting01.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblSetting02
            // 
            this.lblSetting02.Font = new Font("微軟正黑體", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.lblSetting02.Location = new Point(17, 43);
            this.lblSetting02.Name = "lblSetting02";
            this.lblSetting02.Size = new Size(200, 18);
            this.lblSetting02.TabIndex = 4;
            this.lblSetting02.Text = "*下載檔案越多需要使用越多的電腦資源";
            this.lblSetting02.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // chkSettingRunOnStartup
            // 
            this.chkSettingRunOnStartup.Font = new Font("微軟正黑體", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.chkSettingRunOnStartup.Location = new Point(25, 18);
            this.chkSettingRunOnStartup.Name = "chkSettingRunOnStartup";
            this.chkSettingRunOnStartup.Size = new Size(300, 17);
            this.chkSettingRunOnStartup.TabIndex = 0;
            this.chkSettingRunOnStartup.Text = "開機時啟動「雲端學習助手」";
            this.chkSettingRunOnStartup.UseVisualStyleBackColor = true;
            // 
            // ckbPreAllocate
            // 
            this.ckbPreAllocate.Font = new Font("微軟正黑體", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.ckbPreAllocate.Location = new Point(25, 68);
            this.ckbPreAllocate.Name = "ckbPreAllocate";
            this.ckbPreAllocate.Size = new Size(176, 17);
            this.ckbPreAllocate.TabIndex = 1;
            this.ckbPreAllocate.Text = "預先分配檔案下載空間";
            this.ckbPreAllocate.UseVisualStyleBackColor = true;
            // 
            // lblSetting04
            // 
            this.lblSetting04.Font = new Font("微軟正黑體", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.lblSetting04.Location = new Point(25, 257);
            this.lblSetting04.Name = "lblSetting04";
            this.lblSetting04.Size = new Size(100, 17);
            this.lblSetting04.TabIndex = 10;
            this.lblSetting04.Text = "檔案下載位置：";
            this.lblSetting04.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbDLFolder
            // 
            this.tbDLFolder.Font = new Font("微軟正黑體", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.tbDLFolder.Location = new Point(25, 280);
            this.tbDLFolder.Name = "tbDLFolder";
            this.tbDLFolder.Size = new Size(243, 25);
            this.tbDLFolder.TabIndex = 11;
            this.tbDLFolder.KeyPress += new KeyPressEventHandler(this.tbDLFolder_KeyPress);
            // 
            // btnSetFolder
            // 
            this.btnSetFolder.BackColor = Color.FromArgb(183, 228, 0);
            this.btnSetFolder.FlatAppearance.BorderSize = 0;
            this.btnSetFolder.FlatAppearance.MouseOverBackColor = Color.FromArgb(247, 181, 44);
            this.btnSetFolder.FlatStyle = FlatStyle.Flat;
            this.btnSetFolder.Font = new Font("微軟正黑體", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.btnSetFolder.Location = new Point(268, 281);
            this.btnSetFolder.Name = "btnSetFolder";
            this.btnSetFolder.Size = new Size(56, 23);
            this.btnSetFolder.TabIndex = 12;
            this.btnSetFolder.Text = "瀏覽";
            this.btnSetFolder.UseVisualStyleBackColor = false;
            this.btnSetFolder.Click += new EventHandler(this.btnSetFolder_Click);
            // 
            // btnSettingSave
            // 
            this.btnSettingSave.BackColor = Color.FromArgb(183, 228, 0);
            this.btnSettingSave.FlatAppearance.BorderSize = 0;
            this.btnSettingSave.FlatAppearance.MouseOverBackColor = Color.FromArgb(247, 181, 44);
            this.btnSettingSave.FlatStyle = FlatStyle.Flat;
            this.btnSettingSave.Location = new Point(25, 337);
            this.btnSettingSave.Margin = new Padding(180, 3, 3, 3);
            this.btnSettingSave.Name = "btnSettingSave";
            this.btnSettingSave.Size = new Size(150, 40);
            this.btnSettingSave.TabIndex = 15;
            this.btnSettingSave.Text = "儲存";
            this.btnSettingSave.UseVisualStyleBackColor = false;
            this.btnSettingSave.Click += new EventHandler(this.btnSetting_Clicked);
            // 
            // btnSettingCancel
            // 
            this.btnSettingCancel.BackColor = Color.FromArgb(223, 228, 230);
            this.btnSettingCancel.FlatAppearance.BorderSize = 0;
            this.btnSettingCancel.FlatStyle = FlatStyle.Flat;
            this.btnSettingCancel.Location = new Point(175, 337);
            this.btnSettingCancel.Margin = new Padding(30, 3, 3, 3);
            this.btnSettingCancel.Name = "btnSettingCancel";
            this.btnSettingCancel.Size = new Size(150, 40);
            this.btnSettingCancel.TabIndex = 16;
            this.btnSettingCancel.Text = "取消";
            this.btnSettingCancel.UseVisualStyleBackColor = false;
            this.btnSettingCancel.Click += new EventHandler(this.btnSetting_Clicked);
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new Point(4, 26);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(340, 383);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // pnlSettingBK
            // 
            this.pnlSettingBK.BackColor = Color.White;
            this.pnlSettingBK.BorderStyle = BorderStyle.FixedSingle;
            this.pnlSettingBK.Controls.Add(this.lblSettingFooter);
            this.pnlSettingBK.Controls.Add(this.tabCtlSettings);
            this.pnlSettingBK.Controls.Add(this.pnlSettingHeader);
            this.pnlSettingBK.Dock = DockStyle.Fill;
            this.pnlSettingBK.Location = new Point(0, 0);
            this.pnlSettingBK.Name = "pnlSettingBK";
            this.pnlSettingBK.Size = new Size(350, 450);
            this.pnlSettingBK.TabIndex = 1;
            // 
            // lblSettingFooter
            // 
            this.lblSettingFooter.BackColor = Color.FromArgb(0, 206, 255);
            this.lblSettingFooter.Dock = DockStyle.Bottom;
            this.lblSettingFooter.Location = new Point(0, 433);
            this.lblSettingFooter.Name = "lblSettingFooter";
            this.lblSettingFooter.Size = new Size(348, 15);
            this.lblSettingFooter.TabIndex = 1;
            // 
            // pnlSettingHeader
            // 
            this.pnlSettingHeader.BackColor = Color.FromArgb(0, 206, 255);
            this.pnlSettingHeader.Controls.Add(this.btnSettingClose);
            this.pnlSettingHeader.Controls.Add(this.lblSettingTitle);
            this.pnlSettingHeader.Controls.Add(this.lblSettingIcon);
            this.pnlSettingHeader.Dock = DockStyle.Top;
            this.pnlSettingHeader.Location = new Point(0, 0);
            this.pnlSettingHeader.Name = "pnlSettingHeader";
            this.pnlSettingHeader.Size = new Size(348, 35);
            this.pnlSettingHeader.TabIndex = 0;
            // 
            // btnSettingClose
            // 
            this.btnSettingClose.BackColor = Color.Transparent;
            this.btnSettingClose.Dock = DockStyle.Right;
            this.btnSettingClose.FlatAppearance.BorderSize = 0;
            this.btnSettingClose.FlatStyle = FlatStyle.Flat;
            this.btnSettingClose.Image = Resources.LoginClose;
            this.btnSettingClose.Location = new Point(313, 0);
            this.btnSettingClose.Name = "btnSettingClose";
            this.btnSettingClose.RightToLeft = RightToLeft.No;
            this.btnSettingClose.Size = new Size(35, 35);
            this.btnSettingClose.TabIndex = 10;
            this.btnSettingClose.UseVisualStyleBackColor = false;
            this.btnSettingClose.Visible = false;
            this.btnSettingClose.MouseEnter += new EventHandler(this.btnSettingMouse_Enter);
            this.btnSettingClose.MouseLeave += new EventHandler(this.btnSettingMouse_Leave);
            // 
            // lblSettingTitle
            // 
            this.lblSettingTitle.Dock = DockStyle.Left;
            this.lblSettingTitle.Font = new Font("微軟正黑體", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.lblSettingTitle.ForeColor = Color.White;
            this.lblSettingTitle.Location = new Point(37, 0);
            this.lblSettingTitle.Name = "lblSettingTitle";
            this.lblSettingTitle.Size = new Size(48, 35);
            this.lblSettingTitle.TabIndex = 1;
            this.lblSettingTitle.Text = "設定";
            this.lblSettingTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblSettingIcon
            // 
            this.lblSettingIcon.Dock = DockStyle.Left;
            this.lblSettingIcon.Image = Resources.Setting;
            this.lblSettingIcon.Location = new Point(0, 0);
            this.lblSettingIcon.Name = "lblSettingIcon";
            this.lblSettingIcon.Size = new Size(37, 35);
            this.lblSettingIcon.TabIndex = 0;
            this.lblSettingIcon.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // SettingForm
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(350, 450);
            this.Controls.Add(this.pnlSettingBK);
            this.Font = new Font("標楷體", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4);
            this.Name = "SettingForm";
            this.Text = "SettingForm";
            this.VisibleChanged += new EventHandler(this.SettingForm_VisibleChanged);
            this.tabCtlSettings.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.pnlSettings.ResumeLayout(false);
            this.pnlSettings.PerformLayout();
            this.pnlSettingsSpeed.ResumeLayout(false);
            this.pnlSettingsSpeed.PerformLayout();
            this.pnlMaxConcurrent.ResumeLayout(false);
            this.pnlMaxConcurrent.PerformLayout();
            this.pnlSettingBK.ResumeLayout(false);
            this.pnlSettingHeader.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
