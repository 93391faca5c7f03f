/*
 * Shows one shared, borderless notification window whose content is one of several pages picked by
 * a MessageAction. Callers read Instance, then call ShowForm with the main form and an action.
 * ShowForm resets the result and sets the owner and centring, then UpdateUI moves to the UI
 * thread, selects the matching page, leaves only that page's loading image enabled and shows the
 * window. Selecting a page fires a handler that sets the header, close button, wait cursor and
 * height for it. Buttons hide the window, some calling back into the owner, and every hide asks
 * the owner to readjust its position.
 */
using TelvaTo.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace TelvaTo.UI
{
    public class NotifyMsgBox : Form, IDisposable
    {
        /// <summary>
        /// The shared window. It is null until Instance is first read, and null again after
        /// Dispose().
        /// </summary>
        private static NotifyMsgBox _instance;
        /// <summary>
        /// The unnumbered members continue the sequence: MA_HideMessage is 4, MA_UserLogout 5,
        /// MA_RestartDownloadApp 6 and MA_InsufficientRights 7.
        /// </summary>
        public enum MessageAction { MA_AppStarting = 1, MA_SysAutoLogin = 2, MA_SysFirstLogin = 3, MA_HideMessage, MA_UserLogout, MA_RestartDownloadApp, MA_InsufficientRights };
        private delegate void UpdateUIDelegate(frmMain objForm, NotifyMsgBox.MessageAction ma);
        /// <summary>
        /// Builds the window on first read. The constructor leaves it hidden, so nothing appears
        /// until ShowForm.
        /// </summary>
        public static NotifyMsgBox Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new NotifyMsgBox();
                return _instance;
            }
        }

        /// <summary>
        /// Does nothing when no window exists. Called off the UI thread, it re-enters itself
        /// through a synchronous Invoke with the same arguments, so all control changes happen on
        /// the window's thread.
        /// </summary>
        protected static void UpdateUI(frmMain parentControl,NotifyMsgBox.MessageAction ma)
        {
            if (_instance == null) return;
            if (_instance.InvokeRequired)
            {
                UpdateUIDelegate objEvent = new UpdateUIDelegate(UpdateUI);
                _instance.Invoke(objEvent, new object[] { parentControl, ma });
                return;
            }
            if (ma == MessageAction.MA_HideMessage)
            {
                _instance.Hide();
            }
            else
            {
                // Every loading image is disabled first, so that afterwards at most the chosen
                // page's image is enabled. The logout, restart and rights pages enable none.
                _instance.picbAppStartLoading.Enabled = false;
                _instance.picbLoginLoading.Enabled = false;
                _instance.picbAutoLoginLoading.Enabled = false;
                Application.DoEvents();

                // Assigning SelectedTab raises SelectedIndexChanged only when the page actually
                // changes. For example, MA_SysAutoLogin selects tabPgAutoLogin, whose handler
                // branch hides the header and sets height 200. Repeating the same action keeps
                // whatever layout the handler last applied, including a close button turned on
                // through canCloseForm.
                if (ma == MessageAction.MA_AppStarting)
                {
                    _instance.tabCtlMsgBox.SelectedTab = _instance.tabPgAppStarting;
                    _instance.picbAppStartLoading.Enabled = true;
                }
                else if (ma == MessageAction.MA_SysAutoLogin)
                {
                    _instance.tabCtlMsgBox.SelectedTab = _instance.tabPgAutoLogin;
                    _instance.picbAutoLoginLoading.Enabled = true;
                }
                else if (ma == MessageAction.MA_SysFirstLogin)
                {
                    _instance.tabCtlMsgBox.SelectedTab = _instance.tabPgFirstLogin;
                    _instance.picbLoginLoading.Enabled = true;
                }
                else if (ma == MessageAction.MA_UserLogout)
                {
                    _instance.tabCtlMsgBox.SelectedTab = _instance.tabPgUserLogout;
                }
                else if (ma == MessageAction.MA_RestartDownloadApp)
                {
                    _instance.tabCtlMsgBox.SelectedTab = _instance.tabPgAppRestartRequired;
                }
                else if (ma == MessageAction.MA_InsufficientRights)
                {
                    _instance.tabCtlMsgBox.SelectedTab = _instance.tabPgSystemMissmatched;
                }
                Application.DoEvents();
                _instance.Show();
                _instance.BringToFront();
            }
        }
        
        /// <summary>
        /// The tab strip is shrunk to 1-pixel flat buttons of fixed size, so the pages cannot be
        /// clicked and change only through code.
        /// </summary>
        private NotifyMsgBox()
        {
            this.Visible = false;
            InitializeComponent();
            ShowInTaskbar = false;
            tabCtlMsgBox.Appearance = TabAppearance.FlatButtons;
            tabCtlMsgBox.ItemSize = new Size(0, 1);
            tabCtlMsgBox.SizeMode = TabSizeMode.Fixed;
            tblLPnlButtons.Visible = false;
            this.FormBorderStyle = FormBorderStyle.None;
        }
        /// <summary>
        /// DialogResult is reset to No so that an OK or Cancel from an earlier showing is not read
        /// back. A null parent keeps any earlier owner. The window is centred on the owner when one
        /// exists, otherwise on the screen.
        /// </summary>
        public void ShowForm(frmMain parent, NotifyMsgBox.MessageAction ma)
        {
            this.DialogResult = DialogResult.No;
            if (parent!=null && this.Owner != parent)
                this.Owner = parent;
            if (this.Owner != null)
                this.StartPosition = FormStartPosition.CenterParent;
            else this.StartPosition = FormStartPosition.CenterScreen;
            UpdateUI(parent, ma);
        }
        /// <summary>
        /// Works on the shared instance rather than on this. Once _instance is cleared, the next
        /// Instance read builds a fresh window.
        /// </summary>
        public void Dispose()
        {
            if (_instance != null)
            {
                _instance.Hide();
                _instance.Close();
                Application.DoEvents();
                _instance = null;
            }
        }
        /// <summary>
        /// Only a button named btnOK yields OK. Any other sender yields Cancel.
        /// </summary>
        private void BtnResult_Clicked(object sender, EventArgs e)
        {
            Button btnSource = (Button)sender;
            if (btnSource == null) return;
            if (btnSource.Name == "btnOK")
                this.DialogResult = DialogResult.OK;
            else this.DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        /// <summary>
        /// Runs on both show and hide, but only a hide with a main-form owner triggers adjustXPos.
        /// </summary>
        private void NotifyMsgBox_VisibleChanged(object sender, EventArgs e)
        {
            frmMain objForm = (frmMain) this.Owner;
            if (objForm == null) return;
            Application.DoEvents();
            if (!this.Visible) objForm.adjustXPos();
        }

        /// <summary>
        /// The close button and wait cursor are reset first, and only the logout, rights and
        /// restart branches change them again. A page with no branch, such as tabPage1, keeps the
        /// current height.
        /// </summary>
        private void tabCtlMsgBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnMsgboxClose.Visible = false;
            this.UseWaitCursor = true;
            if (tabCtlMsgBox.SelectedTab == tabPgAppStarting)
            {
                pnlNMsgHeader.Hide();
                this.Height = 200;
            }
            else if (tabCtlMsgBox.SelectedTab == tabPgFirstLogin || tabCtlMsgBox.SelectedTab == tabPgAutoLogin)
            {
                pnlNMsgHeader.Hide();
                this.Height = 200;
            }
            else if (tabCtlMsgBox.SelectedTab == tabPgUserLogout)
            {
                btnMsgboxClose.Visible = true;
                this.UseWaitCursor = false;
                pnlNMsgHeader.Show(); 
                this.Height = 200;
            }
            else if (tabCtlMsgBox.SelectedTab == tabPgSystemMissmatched)
            {
                this.UseWaitCursor = false;
                pnlNMsgHeader.Show(); 
                this.Height = 225;
            }
            else if (tabCtlMsgBox.SelectedTab == tabPgAppRestartRequired)
            {
                this.UseWaitCursor = false;
                pnlNMsgHeader.Show(); 
                this.Height = 225;
            }
        }

        /// <summary>
        /// The type check requires exactly frmMain, so a subclass owner is not logged out. The
        /// result is still set to OK and the window hidden.
        /// </summary>
        private void btnUserLogoutOK_Click(object sender, EventArgs e)
        {
            if (Owner != null && Owner.GetType() == typeof(frmMain))
                ((frmMain)Owner).logout();
            this.DialogResult = DialogResult.OK;
            this.Hide();
        }

        /// <summary>
        /// Reads and writes the text of the name label on the logout page.
        /// </summary>
        public string logoutUserName
        {
            set 
            {
                lblUserLogoutUserName.Text=value;
            }
            get
            {
                return lblUserLogoutUserName.Text;
            }
        }

        /// <summary>
        /// Reads and writes the text of the e-mail label on the logout page.
        /// </summary>
        public string logoutEMail
        {
            set
            {
                lblUserLogoutEMail.Text = value;
            }
            get
            {
                return lblUserLogoutEMail.Text;
            }
        }

        public string msgboxTitle
        {
            set 
            {
                lblMsgBoxTitle.Text = value;
            }
        }

        public Bitmap msgboxIcon
        {
            set
            {
                lblMsgBoxIcon.Image = value;                
            }
        }

        /// <summary>
        /// Selecting a page resets the close button, so set this after ShowForm for it to last.
        /// </summary>
        public bool canCloseForm
        {
            set 
            {
                btnMsgboxClose.Visible = value;
            }
        }

        private void btnMsgboxClose_Click(object sender, EventArgs e)
        { 
            this.Hide();
        }

        private void btnAppRestartRequiredCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// The window is hidden before the restart call. Any exception, including the null
        /// reference from a missing owner, is shown as a plain message box.
        /// </summary>
        private void btnAppRestartRequiredOK_Click(object sender, EventArgs e)
        {
            this.Hide();
            try
            {
                ((frmMain)Owner).RestartDownloadApp();
            }
            catch(Exception _error)
            {
                MessageBox.Show(_error.Message);
            }
        }

        private void btnSystemMissmatchedOK_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Releases the designer container when disposing, then lets Form release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing); 
        }

        /// <summary>
        /// Builds seven pages inside tabCtlMsgBox, which sits between a header panel (initially
        /// hidden) and a footer strip inside pnlNMsgBK. It also wires the button, tab and
        /// visibility handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NotifyMsgBox));
            this.tabCtlMsgBox = new System.Windows.Forms.TabControl();
            this.tabPgAppStarting = new System.Windows.Forms.TabPage();
            this.pnlAppStartingBK = new System.Windows.Forms.Panel();
            this.picbAppStartLoading = new System.Windows.Forms.PictureBox();
            this.lblMsgStart = new System.Windows.Forms.Label();
            this.tabPgFirstLogin = new System.Windows.Forms.TabPage();
            this.pnlFirstLoginBK = new System.Windows.Forms.Panel();
            this.picbLoginLoading = new System.Windows.Forms.PictureBox();
            this.lblMsgFirstLogin = new System.Windows.Forms.Label();
            this.tabPgAutoLogin = new System.Windows.Forms.TabPage();
            this.pnlAutoLoginBK = new System.Windows.Forms.Panel();
            this.picbAutoLoginLoading = new System.Windows.Forms.PictureBox();
            this.lblMsgAutoLogin = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tblLPnlButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabPgSystemMissmatched = new System.Windows.Forms.TabPage();
            this.pnlSystemMissmatchedBK = new System.Windows.Forms.Panel();
            this.btnSystemMissmatchedOK = new System.Windows.Forms.Button();
            this.lblSystemMissmatchedMsg = new System.Windows.Forms.Label();
            this.tabPgAppRestartRequired = new System.Windows.Forms.TabPage();
            this.pnlAppRestartRequiredBK = new System.Windows.Forms.Panel();
            this.lblAppRestartRequiredText = new System.Windows.Forms.Label();
            this.btnAppRestartRequiredOK = new System.Windows.Forms.Button();
            this.btnAppRestartRequiredCancel = new System.Windows.Forms.Button();
            this.tabPgUserLogout = new System.Windows.Forms.TabPage();
            this.pnlUserLogoutBk = new System.Windows.Forms.Panel();
            this.lblUserLogoutEMail = new System.Windows.Forms.Label();
            this.lblUserLogoutUserName = new System.Windows.Forms.Label();
            this.btnUserLogoutOK = new System.Windows.Forms.Button();
            this.pnlNMsgBK = new System.Windows.Forms.Panel();
            this.lblNMsgFooter = new System.Windows.Forms.Label();
            this.pnlNMsgHeader = new System.Windows.Forms.Panel();
            this.btnMsgboxClose = new System.Windows.Forms.Button();
            this.lblMsgBoxTitle = new System.Windows.Forms.Label();
            this.lblMsgBoxIcon = new System.Windows.Forms.Label();
            this.tabCtlMsgBox.SuspendLayout();
            this.tabPgAppStarting.SuspendLayout();
            this.pnlAppStartingBK.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbAppStartLoading)).BeginInit();
            this.tabPgFirstLogin.SuspendLayout();
            this.pnlFirstLoginBK.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbLoginLoading)).BeginInit();
            this.tabPgAutoLogin.SuspendLayout();
            this.pnlAutoLoginBK.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbAutoLoginLoading)).BeginInit();
            this.tabPage1.SuspendLayout();
            this.tblLPnlButtons.SuspendLayout();
            this.tabPgSystemMissmatched.SuspendLayout();
            this.pnlSystemMissmatchedBK.SuspendLayout();
            this.tabPgAppRestartRequired.SuspendLayout();
            this.pnlAppRestartRequiredBK.SuspendLayout();
            this.tabPgUserLogout.SuspendLayout();
            this.pnlUserLogoutBk.SuspendLayout();
            this.pnlNMsgBK.SuspendLayout();
            this.pnlNMsgHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtlMsgBox
            // 
            this.tabCtlMsgBox.Controls.Add(this.tabPgAppStarting);
            this.tabCtlMsgBox.Controls.Add(this.tabPgFirstLogin);
            this.tabCtlMsgBox.Controls.Add(this.tabPgAutoLogin);
            this.tabCtlMsgBox.Controls.Add(this.tabPage1);
            this.tabCtlMsgBox.Controls.Add(this.tabPgSystemMissmatched);
            this.tabCtlMsgBox.Controls.Add(this.tabPgAppRestartRequired);
            this.tabCtlMsgBox.Controls.Add(this.tabPgUserLogout);
            this.tabCtlMsgBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtlMsgBox.Location = new System.Drawing.Point(0, 35);
            this.tabCtlMsgBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabCtlMsgBox.Name = "tabCtlMsgBox";
            this.tabCtlMsgBox.SelectedIndex = 0;
            this.tabCtlMsgBox.Size = new System.Drawing.Size(348, 173);
            this.tabCtlMsgBox.TabIndex = 0;
            this.tabCtlMsgBox.UseWaitCursor = true;
            this.tabCtlMsgBox.SelectedIndexChanged += new System.EventHandler(this.tabCtlMsgBox_SelectedIndexChanged);
            // 
            // tabPgAppStarting
            // 
            this.tabPgAppStarting.Controls.Add(this.pnlAppStartingBK);
            this.tabPgAppStarting.Location = new System.Drawing.Point(4, 29);
            this.tabPgAppStarting.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPgAppStarting.Name = "tabPgAppStarting";
            this.tabPgAppStarting.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPgAppStarting.Size = new System.Drawing.Size(340, 140);
            this.tabPgAppStarting.TabIndex = 0;
            this.tabPgAppStarting.Text = "系統啟動中";
            this.tabPgAppStarting.UseVisualStyleBackColor = true;
            this.tabPgAppStarting.UseWaitCursor = true;
            // 
            // pnlAppStartingBK
            // 
            this.pnlAppStartingBK.Controls.Add(this.picbAppStartLoading);
            this.pnlAppStartingBK.Controls.Add(this.lblMsgStart);
            this.pnlAppStartingBK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAppStartingBK.Location = new System.Drawing.Point(4, 5);
            this.pnlAppStartingBK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlAppStartingBK.Name = "pnlAppStartingBK";
            this.pnlAppStartingBK.Size = new System.Drawing.Size(332, 130);
            this.pnlAppStartingBK.TabIndex = 0;
            this.pnlAppStartingBK.UseWaitCursor = true;
            // 
            // picbAppStartLoading
            // 
            this.picbAppStartLoading.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picbAppStartLoading.Enabled = false;
            this.picbAppStartLoading.Image = global::TelvaTo.Properties.Resources.Loading1;
            this.picbAppStartLoading.Location = new System.Drawing.Point(152, 47);
            this.picbAppStartLoading.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.picbAppStartLoading.Name = "picbAppStartLoading";
            this.picbAppStartLoading.Size = new System.Drawing.Size(46, 43);
            this.picbAppStartLoading.TabIndex = 3;
            this.picbAppStartLoading.TabStop = false;
            this.picbAppStartLoading.UseWaitCursor = true;
            // 
            // lblMsgStart
            // 
            this.lblMsgStart.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblMsgStart.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblMsgStart.Location = new System.Drawing.Point(0, 60);
            this.lblMsgStart.Name = "lblMsgStart";
            this.lblMsgStart.Size = new System.Drawing.Size(332, 70);
            this.lblMsgStart.TabIndex = 0;
            this.lblMsgStart.Text = "程式啟動中，請稍後...";
            this.lblMsgStart.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblMsgStart.UseWaitCursor = true;
            // 
            // tabPgFirstLogin
            // 
            this.tabPgFirstLogin.Controls.Add(this.pnlFirstLoginBK);
            this.tabPgFirstLogin.Location = new System.Drawing.Point(4, 29);
            this.tabPgFirstLogin.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPgFirstLogin.Name = "tabPgFirstLogin";
            this.tabPgFirstLogin.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPgFirstLogin.Size = new System.Drawing.Size(340, 140);
            this.tabPgFirstLogin.TabIndex = 1;
            this.tabPgFirstLogin.Text = "系統首次登入";
            this.tabPgFirstLogin.UseVisualStyleBackColor = true;
            this.tabPgFirstLogin.UseWaitCursor = true;
            // 
            // pnlFirstLoginBK
            // 
            this.pnlFirstLoginBK.Controls.Add(this.picbLoginLoading);
            this.pnlFirstLoginBK.Controls.Add(this.lblMsgFirstLogin);
            this.pnlFirstLoginBK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFirstLoginBK.Location = new System.Drawing.Point(4, 5);
            this.pnlFirstLoginBK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlFirstLoginBK.Name = "pnlFirstLoginBK";
            this.pnlFirstLoginBK.Size = new System.Drawing.Size(332, 130);
            this.pnlFirstLoginBK.TabIndex = 1;
            this.pnlFirstLoginBK.UseWaitCursor = true;
            // 
            // picbLoginLoading
            // 
            this.picbLoginLoading.BackColor = System.Drawing.Color.Transparent;
            this.picbLoginLoading.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picbLoginLoading.Enabled = false;
            this.picbLoginLoading.Image = global::TelvaTo.Properties.Resources.Loading1;
            this.picbLoginLoading.Location = new System.Drawing.Point(152, 47);
            this.picbLoginLoading.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.picbLoginLoading.Name = "picbLoginLoading";
            this.picbLoginLoading.Size = new System.Drawing.Size(46, 43);
            this.picbLoginLoading.TabIndex = 2;
            this.picbLoginLoading.TabStop = false;
            this.picbLoginLoading.UseWaitCursor = true;
            // 
            // lblMsgFirstLogin
            // 
            this.lblMsgFirstLogin.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblMsgFirstLogin.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblMsgFirstLogin.Location = new System.Drawing.Point(0, 55);
            this.lblMsgFirstLogin.Name = "lblMsgFirstLogin";
            this.lblMsgFirstLogin.Size = new System.Drawing.Size(332, 75);
            this.lblMsgFirstLogin.TabIndex = 1;
            this.lblMsgFirstLogin.Text = "帳號密碼驗證中，請稍後...";
            this.lblMsgFirstLogin.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblMsgFirstLogin.UseWaitCursor = true;
            // 
            // tabPgAutoLogin
            // 
            this.tabPgAutoLogin.Controls.Add(this.pnlAutoLoginBK);
            this.tabPgAutoLogin.Location = new System.Drawing.Point(4, 29);
            this.tabPgAutoLogin.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPgAutoLogin.Name = "tabPgAutoLogin";
            this.tabPgAutoLogin.Size = new System.Drawing.Size(340, 140);
            this.tabPgAutoLogin.TabIndex = 2;
            this.tabPgAutoLogin.Text = "系統自動登入";
            this.tabPgAutoLogin.UseVisualStyleBackColor = true;
            this.tabPgAutoLogin.UseWaitCursor = true;
            // 
            // pnlAutoLoginBK
            // 
            this.pnlAutoLoginBK.Controls.Add(this.picbAutoLoginLoading);
            this.pnlAutoLoginBK.Controls.Add(this.lblMsgAutoLogin);
            this.pnlAutoLoginBK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAutoLoginBK.Location = new System.Drawing.Point(0, 0);
            this.pnlAutoLoginBK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlAutoLoginBK.Name = "pnlAutoLoginBK";
            this.pnlAutoLoginBK.Size = new System.Drawing.Size(340, 140);
            this.pnlAutoLoginBK.TabIndex = 1;
            this.pnlAutoLoginBK.UseWaitCursor = true;
            // 
            // picbAutoLoginLoading
            // 
            this.picbAutoLoginLoading.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picbAutoLoginLoading.Enabled = false;
            this.picbAutoLoginLoading.Image = global::TelvaTo.Properties.Resources.Loading1;
            this.picbAutoLoginLoading.Location = new System.Drawing.Point(152, 47);
            this.picbAutoLoginLoading.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.picbAutoLoginLoading.Name = "picbAutoLoginLoading";
            this.picbAutoLoginLoading.Size = new System.Drawing.Size(46, 43);
            this.picbAutoLoginLoading.TabIndex = 3;
            this.picbAutoLoginLoading.TabStop = false;
            this.picbAutoLoginLoading.UseWaitCursor = true;
            // 
            // lblMsgAutoLogin
            // 
            this.lblMsgAutoLogin.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblMsgAutoLogin.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblMsgAutoLogin.Location = new System.Drawing.Point(0, 65);
            this.lblMsgAutoLogin.Name = "lblMsgAutoLogin";
            this.lblMsgAutoLogin.Size = new System.Drawing.Size(340, 75);
            this.lblMsgAutoLogin.TabIndex = 1;
            this.lblMsgAutoLogin.Text = "系統登入中，請稍後........";
            this.lblMsgAutoLogin.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblMsgAutoLogin.UseWaitCursor = true;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tblLPnlButtons);
            this.tabPage1.Location = new System.Drawing.Point(4, 29);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage1.Size = new System.Drawing.Size(340, 140);
            this.tabPage1.TabIndex = 3;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage1.UseWaitCursor = true;
            // 
            // tblLPnlButtons
            // 
            this.tblLPnlButtons.ColumnCount = 2;
            this.tblLPnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblLPnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblLPnlButtons.Controls.Add(this.btnOK, 0, 0);
            this.tblLPnlButtons.Controls.Add(this.btnCancel, 1, 0);
            this.tblLPnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tblLPnlButtons.Location = new System.Drawing.Point(3, 87);
            this.tblLPnlButtons.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tblLPnlButtons.Name = "tblLPnlButtons";
            this.tblLPnlButtons.RowCount = 1;
            this.tblLPnlButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLPnlButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.tblLPnlButtons.Size = new System.Drawing.Size(334, 49);
            this.tblLPnlButtons.TabIndex = 1;
            this.tblLPnlButtons.UseWaitCursor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.Location = new System.Drawing.Point(36, 4);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(94, 41);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "確定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.UseWaitCursor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnResult_Clicked);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.Location = new System.Drawing.Point(203, 4);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(94, 41);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.UseWaitCursor = true;
            // 
            // tabPgSystemMissmatched
            // 
            this.tabPgSystemMissmatched.Controls.Add(this.pnlSystemMissmatchedBK);
            this.tabPgSystemMissmatched.Location = new System.Drawing.Point(4, 29);
            this.tabPgSystemMissmatched.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPgSystemMissmatched.Name = "tabPgSystemMissmatched";
            this.tabPgSystemMissmatched.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPgSystemMissmatched.Size = new System.Drawing.Size(340, 140);
            this.tabPgSystemMissmatched.TabIndex = 4;
            this.tabPgSystemMissmatched.Text = "學制不符合";
            this.tabPgSystemMissmatched.UseVisualStyleBackColor = true;
            this.tabPgSystemMissmatched.UseWaitCursor = true;
            // 
            // pnlSystemMissmatchedBK
            // 
            this.pnlSystemMissmatchedBK.Controls.Add(this.btnSystemMissmatchedOK);
            this.pnlSystemMissmatchedBK.Controls.Add(this.lblSystemMissmatchedMsg);
            this.pnlSystemMissmatchedBK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSystemMissmatchedBK.Location = new System.Drawing.Point(3, 4);
            this.pnlSystemMissmatchedBK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlSystemMissmatchedBK.Name = "pnlSystemMissmatchedBK";
            this.pnlSystemMissmatchedBK.Size = new System.Drawing.Size(334, 132);
            this.pnlSystemMissmatchedBK.TabIndex = 0;
            this.pnlSystemMissmatchedBK.UseWaitCursor = true;
            // 
            // btnSystemMissmatchedOK
            // 
            this.btnSystemMissmatchedOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(228)))), ((int)(((byte)(0)))));
            this.btnSystemMissmatchedOK.FlatAppearance.BorderSize = 0;
            this.btnSystemMissmatchedOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(181)))), ((int)(((byte)(44)))));
            this.btnSystemMissmatchedOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSystemMissmatchedOK.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSystemMissmatchedOK.Location = new System.Drawing.Point(25, 114);
            this.btnSystemMissmatchedOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSystemMissmatchedOK.Name = "btnSystemMissmatchedOK";
            this.btnSystemMissmatchedOK.Size = new System.Drawing.Size(300, 40);
            this.btnSystemMissmatchedOK.TabIndex = 1;
            this.btnSystemMissmatchedOK.Text = "確認";
            this.btnSystemMissmatchedOK.UseVisualStyleBackColor = false;
            this.btnSystemMissmatchedOK.UseWaitCursor = true;
            this.btnSystemMissmatchedOK.Click += new System.EventHandler(this.btnSystemMissmatchedOK_Click);
            // 
            // lblSystemMissmatchedMsg
            // 
            this.lblSystemMissmatchedMsg.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblSystemMissmatchedMsg.Location = new System.Drawing.Point(25, 36);
            this.lblSystemMissmatchedMsg.Name = "lblSystemMissmatchedMsg";
            this.lblSystemMissmatchedMsg.Size = new System.Drawing.Size(300, 60);
            this.lblSystemMissmatchedMsg.TabIndex = 0;
            this.lblSystemMissmatchedMsg.Text = "您沒有權限存取此資源\r\n如有疑問，請與客服中心聯繫\r\n謝謝!";
            this.lblSystemMissmatchedMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSystemMissmatchedMsg.UseWaitCursor = true;
            // 
            // tabPgAppRestartRequired
            // 
            this.tabPgAppRestartRequired.Controls.Add(this.pnlAppRestartRequiredBK);
            this.tabPgAppRestartRequired.Location = new System.Drawing.Point(4, 29);
            this.tabPgAppRestartRequired.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPgAppRestartRequired.Name = "tabPgAppRestartRequired";
            this.tabPgAppRestartRequired.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPgAppRestartRequired.Size = new System.Drawing.Size(340, 140);
            this.tabPgAppRestartRequired.TabIndex = 5;
            this.tabPgAppRestartRequired.Text = "儲存提醒";
            this.tabPgAppRestartRequired.UseVisualStyleBackColor = true;
            this.tabPgAppRestartRequired.UseWaitCursor = true;
            // 
            // pnlAppRestartRequiredBK
            // 
            this.pnlAppRestartRequiredBK.Controls.Add(this.lblAppRestartRequiredText);
            this.pnlAppRestartRequiredBK.Controls.Add(this.btnAppRestartRequiredOK);
            this.pnlAppRestartRequiredBK.Controls.Add(this.btnAppRestartRequiredCancel);
            this.pnlAppRestartRequiredBK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAppRestartRequiredBK.Location = new System.Drawing.Point(3, 4);
            this.pnlAppRestartRequiredBK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlAppRestartRequiredBK.Name = "pnlAppRestartRequiredBK";
            this.pnlAppRestartRequiredBK.Size = new System.Drawing.Size(334, 132);
            this.pnlAppRestartRequiredBK.TabIndex = 0;
            this.pnlAppRestartRequiredBK.UseWaitCursor = true;
            // 
            // lblAppRestartRequiredText
            // 
            this.lblAppRestartRequiredText.Location = new System.Drawing.Point(25, 36);
            this.lblAppRestartRequiredText.Name = "lblAppRestartRequiredText";
            this.lblAppRestartRequiredText.Size = new System.Drawing.Size(300, 60);
            this.lblAppRestartRequiredText.TabIndex = 1;
            this.lblAppRestartRequiredText.Text = "儲存後須重新啟動程式\r\n您的設定才會生效\r\n是否立即重新啟動程式?";
            this.lblAppRestartRequiredText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblAppRestartRequiredText.UseWaitCursor = true;
            // 
            // btnAppRestartRequiredOK
            // 
            this.btnAppRestartRequiredOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(228)))), ((int)(((byte)(0)))));
            this.btnAppRestartRequiredOK.FlatAppearance.BorderSize = 0;
            this.btnAppRestartRequiredOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(181)))), ((int)(((byte)(44)))));
            this.btnAppRestartRequiredOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAppRestartRequiredOK.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnAppRestartRequiredOK.Location = new System.Drawing.Point(25, 114);
            this.btnAppRestartRequiredOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnAppRestartRequiredOK.Name = "btnAppRestartRequiredOK";
            this.btnAppRestartRequiredOK.Size = new System.Drawing.Size(150, 40);
            this.btnAppRestartRequiredOK.TabIndex = 2;
            this.btnAppRestartRequiredOK.Text = "立即重新啟動";
            this.btnAppRestartRequiredOK.UseVisualStyleBackColor = false;
            this.btnAppRestartRequiredOK.UseWaitCursor = true;
            this.btnAppRestartRequiredOK.Click += new System.EventHandler(this.btnAppRestartRequiredOK_Click);
            // 
            // btnAppRestartRequiredCancel
            // 
            this.btnAppRestartRequiredCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(181)))), ((int)(((byte)(181)))));
            this.btnAppRestartRequiredCancel.FlatAppearance.BorderSize = 0;
            this.btnAppRestartRequiredCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(202)))), ((int)(((byte)(203)))));
            this.btnAppRestartRequiredCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAppRestartRequiredCancel.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnAppRestartRequiredCancel.Location = new System.Drawing.Point(175, 114);
            this.btnAppRestartRequiredCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnAppRestartRequiredCancel.Name = "btnAppRestartRequiredCancel";
            this.btnAppRestartRequiredCancel.Size = new System.Drawing.Size(150, 40);
            this.btnAppRestartRequiredCancel.TabIndex = 3;
            this.btnAppRestartRequiredCancel.Text = "稍後再說";
            this.btnAppRestartRequiredCancel.UseVisualStyleBackColor = false;
            this.btnAppRestartRequiredCancel.UseWaitCursor = true;
            this.btnAppRestartRequiredCancel.Click += new System.EventHandler(this.btnAppRestartRequiredCancel_Click);
            // 
            // tabPgUserLogout
            // 
            this.tabPgUserLogout.Controls.Add(this.pnlUserLogoutBk);
            this.tabPgUserLogout.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tabPgUserLogout.Location = new System.Drawing.Point(4, 29);
            this.tabPgUserLogout.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPgUserLogout.Name = "tabPgUserLogout";
            this.tabPgUserLogout.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPgUserLogout.Size = new System.Drawing.Size(340, 140);
            this.tabPgUserLogout.TabIndex = 6;
            this.tabPgUserLogout.Text = "帳號設定";
            this.tabPgUserLogout.UseVisualStyleBackColor = true;
            this.tabPgUserLogout.UseWaitCursor = true;
            // 
            // pnlUserLogoutBk
            // 
            this.pnlUserLogoutBk.Controls.Add(this.lblUserLogoutEMail);
            this.pnlUserLogoutBk.Controls.Add(this.lblUserLogoutUserName);
            this.pnlUserLogoutBk.Controls.Add(this.btnUserLogoutOK);
            this.pnlUserLogoutBk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlUserLogoutBk.Location = new System.Drawing.Point(3, 4);
            this.pnlUserLogoutBk.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlUserLogoutBk.Name = "pnlUserLogoutBk";
            this.pnlUserLogoutBk.Size = new System.Drawing.Size(334, 132);
            this.pnlUserLogoutBk.TabIndex = 0;
            this.pnlUserLogoutBk.UseWaitCursor = true;
            // 
            // lblUserLogoutEMail
            // 
            this.lblUserLogoutEMail.Location = new System.Drawing.Point(25, 55);
            this.lblUserLogoutEMail.Name = "lblUserLogoutEMail";
            this.lblUserLogoutEMail.Size = new System.Drawing.Size(300, 20);
            this.lblUserLogoutEMail.TabIndex = 2;
            this.lblUserLogoutEMail.Text = "EMail";
            this.lblUserLogoutEMail.UseWaitCursor = true;
            // 
            // lblUserLogoutUserName
            // 
            this.lblUserLogoutUserName.Font = new System.Drawing.Font("微軟正黑體", 17.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblUserLogoutUserName.Location = new System.Drawing.Point(25, 25);
            this.lblUserLogoutUserName.Name = "lblUserLogoutUserName";
            this.lblUserLogoutUserName.Size = new System.Drawing.Size(315, 24);
            this.lblUserLogoutUserName.TabIndex = 1;
            this.lblUserLogoutUserName.Text = "UserName";
            this.lblUserLogoutUserName.UseWaitCursor = true;
            // 
            // btnUserLogoutOK
            // 
            this.btnUserLogoutOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(228)))), ((int)(((byte)(0)))));
            this.btnUserLogoutOK.FlatAppearance.BorderSize = 0;
            this.btnUserLogoutOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(181)))), ((int)(((byte)(44)))));
            this.btnUserLogoutOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUserLogoutOK.Location = new System.Drawing.Point(25, 94);
            this.btnUserLogoutOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnUserLogoutOK.Name = "btnUserLogoutOK";
            this.btnUserLogoutOK.Size = new System.Drawing.Size(300, 40);
            this.btnUserLogoutOK.TabIndex = 0;
            this.btnUserLogoutOK.Text = "登出";
            this.btnUserLogoutOK.UseVisualStyleBackColor = false;
            this.btnUserLogoutOK.UseWaitCursor = true;
            this.btnUserLogoutOK.Click += new System.EventHandler(this.btnUserLogoutOK_Click);
            // 
            // pnlNMsgBK
            // 
            this.pnlNMsgBK.BackColor = System.Drawing.Color.White;
            this.pnlNMsgBK.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlNMsgBK.Controls.Add(this.tabCtlMsgBox);
            this.pnlNMsgBK.Controls.Add(this.lblNMsgFooter);
            this.pnlNMsgBK.Controls.Add(this.pnlNMsgHeader);
            this.pnlNMsgBK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlNMsgBK.Location = new System.Drawing.Point(0, 0);
            this.pnlNMsgBK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlNMsgBK.Name = "pnlNMsgBK";
            this.pnlNMsgBK.Size = new System.Drawing.Size(350, 225);
            this.pnlNMsgBK.TabIndex = 1;
            this.pnlNMsgBK.UseWaitCursor = true;
            // 
            // lblNMsgFooter
            // 
            this.lblNMsgFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(228)))), ((int)(((byte)(0)))));
            this.lblNMsgFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblNMsgFooter.Location = new System.Drawing.Point(0, 208);
            this.lblNMsgFooter.Name = "lblNMsgFooter";
            this.lblNMsgFooter.Size = new System.Drawing.Size(348, 15);
            this.lblNMsgFooter.TabIndex = 2;
            this.lblNMsgFooter.UseWaitCursor = true;
            // 
            // pnlNMsgHeader
            // 
            this.pnlNMsgHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(228)))), ((int)(((byte)(0)))));
            this.pnlNMsgHeader.Controls.Add(this.btnMsgboxClose);
            this.pnlNMsgHeader.Controls.Add(this.lblMsgBoxTitle);
            this.pnlNMsgHeader.Controls.Add(this.lblMsgBoxIcon);
            this.pnlNMsgHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlNMsgHeader.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.pnlNMsgHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlNMsgHeader.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlNMsgHeader.Name = "pnlNMsgHeader";
            this.pnlNMsgHeader.Size = new System.Drawing.Size(348, 35);
            this.pnlNMsgHeader.TabIndex = 1;
            this.pnlNMsgHeader.UseWaitCursor = true;
            this.pnlNMsgHeader.Visible = false;
            // 
            // btnMsgboxClose
            // 
            this.btnMsgboxClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMsgboxClose.BackgroundImage")));
            this.btnMsgboxClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnMsgboxClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnMsgboxClose.FlatAppearance.BorderSize = 0;
            this.btnMsgboxClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMsgboxClose.Image = global::TelvaTo.Properties.Resources.LoginClose;
            this.btnMsgboxClose.Location = new System.Drawing.Point(320, 0);
            this.btnMsgboxClose.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnMsgboxClose.Name = "btnMsgboxClose";
            this.btnMsgboxClose.Size = new System.Drawing.Size(28, 35);
            this.btnMsgboxClose.TabIndex = 3;
            this.btnMsgboxClose.UseVisualStyleBackColor = true;
            this.btnMsgboxClose.UseWaitCursor = true;
            this.btnMsgboxClose.Visible = false;
            this.btnMsgboxClose.Click += new System.EventHandler(this.btnMsgboxClose_Click);
            // 
            // lblMsgBoxTitle
            // 
            this.lblMsgBoxTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblMsgBoxTitle.Font = new System.Drawing.Font("微軟正黑體", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblMsgBoxTitle.ForeColor = System.Drawing.Color.White;
            this.lblMsgBoxTitle.Location = new System.Drawing.Point(28, 0);
            this.lblMsgBoxTitle.Name = "lblMsgBoxTitle";
            this.lblMsgBoxTitle.Size = new System.Drawing.Size(306, 35);
            this.lblMsgBoxTitle.TabIndex = 1;
            this.lblMsgBoxTitle.Text = "===";
            this.lblMsgBoxTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMsgBoxTitle.UseWaitCursor = true;
            // 
            // lblMsgBoxIcon
            // 
            this.lblMsgBoxIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblMsgBoxIcon.Location = new System.Drawing.Point(0, 0);
            this.lblMsgBoxIcon.Name = "lblMsgBoxIcon";
            this.lblMsgBoxIcon.Size = new System.Drawing.Size(28, 35);
            this.lblMsgBoxIcon.TabIndex = 0;
            this.lblMsgBoxIcon.UseWaitCursor = true;
            // 
            // NotifyMsgBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 225);
            this.Controls.Add(this.pnlNMsgBK);
            this.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "NotifyMsgBox";
            this.Text = "NotifyMsgBox";
            this.UseWaitCursor = true;
            this.VisibleChanged += new System.EventHandler(this.NotifyMsgBox_VisibleChanged);
            this.tabCtlMsgBox.ResumeLayout(false);
            this.tabPgAppStarting.ResumeLayout(false);
            this.pnlAppStartingBK.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picbAppStartLoading)).EndInit();
            this.tabPgFirstLogin.ResumeLayout(false);
            this.pnlFirstLoginBK.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picbLoginLoading)).EndInit();
            this.tabPgAutoLogin.ResumeLayout(false);
            this.pnlAutoLoginBK.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picbAutoLoginLoading)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.tblLPnlButtons.ResumeLayout(false);
            this.tabPgSystemMissmatched.ResumeLayout(false);
            this.pnlSystemMissmatchedBK.ResumeLayout(false);
            this.tabPgAppRestartRequired.ResumeLayout(false);
            this.pnlAppRestartRequiredBK.ResumeLayout(false);
            this.tabPgUserLogout.ResumeLayout(false);
            this.pnlUserLogoutBk.ResumeLayout(false);
            this.pnlNMsgBK.ResumeLayout(false);
            this.pnlNMsgHeader.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Page switcher. Its tab strip is collapsed in the constructor, so the pages are selected
        /// only from UpdateUI.
        /// </summary>
        private System.Windows.Forms.TabControl tabCtlMsgBox;
        private System.Windows.Forms.TabPage tabPgAppStarting;
        private System.Windows.Forms.Panel pnlAppStartingBK;
        private System.Windows.Forms.TabPage tabPgFirstLogin;
        private System.Windows.Forms.TabPage tabPgAutoLogin;
        private System.Windows.Forms.TableLayoutPanel tblLPnlButtons;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlFirstLoginBK;
        private System.Windows.Forms.Panel pnlAutoLoginBK;
        private System.Windows.Forms.Label lblMsgStart;
        private System.Windows.Forms.Label lblMsgFirstLogin;
        private System.Windows.Forms.Label lblMsgAutoLogin;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel pnlNMsgBK;
        private System.Windows.Forms.Label lblNMsgFooter;
        private System.Windows.Forms.Panel pnlNMsgHeader;
        private System.Windows.Forms.Label lblMsgBoxTitle;
        private System.Windows.Forms.Label lblMsgBoxIcon;
        private System.Windows.Forms.TabPage tabPgSystemMissmatched;
        private System.Windows.Forms.Panel pnlSystemMissmatchedBK;
        private System.Windows.Forms.Button btnSystemMissmatchedOK;
        private System.Windows.Forms.Label lblSystemMissmatchedMsg;
        private System.Windows.Forms.TabPage tabPgAppRestartRequired;
        private System.Windows.Forms.Button btnAppRestartRequiredCancel;
        private System.Windows.Forms.Button btnAppRestartRequiredOK;
        private System.Windows.Forms.Label lblAppRestartRequiredText;
        private System.Windows.Forms.Panel pnlAppRestartRequiredBK;
        private System.Windows.Forms.PictureBox picbAppStartLoading;
        private System.Windows.Forms.PictureBox picbLoginLoading;
        private System.Windows.Forms.PictureBox picbAutoLoginLoading;
        private System.Windows.Forms.TabPage tabPgUserLogout;
        private System.Windows.Forms.Panel pnlUserLogoutBk;
        private System.Windows.Forms.Label lblUserLogoutEMail;
        private System.Windows.Forms.Label lblUserLogoutUserName;
        private System.Windows.Forms.Button btnUserLogoutOK;
        private System.Windows.Forms.Button btnMsgboxClose;
    }
}
