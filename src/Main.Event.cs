/*
 * Handles the main form's UI events, centred on login, which builds the current user in one of
 * three ways. A button click checks the credentials and loads the user profile, an OpenID callback
 * supplies the user, or a parameterised call logs in and downloads a file. Every successful path
 * ends the same way: it stores _CurentUser, downloads the _eBookFiles listing into the file tree
 * with loadFileStruct, and switches to tabPgMobileMaster. The remaining handlers cover several
 * smaller jobs: tray restore, the startup-folder shortcut, the remember and auto-login checkboxes
 * saved through lib.appSetting, download-list filtering, search, and hover images. They also share
 * state through Aria2Status._AppSetting and the form's fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using TelvaTo.Properties;
using Newtonsoft.Json;
using TelvaTo.lib;
using System.Drawing;
using System.IO;
using IWshRuntimeLibrary;
using File = System.IO.File;
using System.Reflection;
using System.Threading;
using WebSocketSharp.Server;
using System.Net;
using System.Web;
using WebSocketSharp;
using TelleDor;
using System.Web.UI;

namespace TelvaTo
{
    /// <summary>
    /// 使用行大簡要說明
    /// </summary>
    public partial class frmMain : Form
    {
        #region UI Events
        // 登入按鈕
        private void btnLogin_Click(object sender, EventArgs e)
        {
            
            // index records how far the login has progressed. The catch block prints it, so a
            // user's error report points at the step that threw.
            int index = 0;
            // Pressing Enter reaches this handler through onLoginTBKeyPressed, which passes
            // btnLogin as the sender, so a null sender only comes from some other caller.
            if(sender == null)
            {
                MessageBox.Show(@"請正確點擊按鈕!");
                return;
            }
            index = 1;
            Button btn = (Button)sender;
            index = 2;
            // The button's Name selects the login type through getType. Unknown names come back as
            // LT_Invaid and are rejected a few lines below.
            String name = btn.Name;
            index = 3;
            
            try
            {
                // The socket client is created lazily on the first login attempt and kept on the
                // form for later attempts.
                if (ssWebClient == null)
                {
                    ssWebClient = new HLSSocket();
                }
                index = 4;
                UI.frmLogin.LoginType type = getType(name);
                index = 5;
                // With the auto-login box ticked, FB and Google logins are refused before any
                // network check or credential check runs.
                if (ckbAutoLogin.Checked)
                {
                    if (type == UI.frmLogin.LoginType.LT_FB || type == UI.frmLogin.LoginType.LT_Google)
                    {
                        MessageBox.Show("目前不提供 FB/Google 的自動登入");
                        return ;
                    }
                }
                
                if(type == UI.frmLogin.LoginType.LT_Invaid)
                {
                    MessageBox.Show(string.Format(@"請先選定登入方式，再點選登入方式({0})", name));
                    return;
                }
                if(!_bIsNetworkAvailable)
                {
                    MessageBox.Show(@"無法連線網路，請確認網路是否正常！");
                    return;
                }
                lblLoginMsg.Text = string.Format(@"系統登入中，請稍後...");
                index = 6;
                // reInitOnLogon is expected to set _eBookVers, because the next statement
                // dereferences it. If it stays null, the resulting exception lands in the catch
                // with index 1000006.
                if(_eBookVers == null)
                {
                    index = 1000006;
                    reInitOnLogon();
                }
                // When isTriker accepts the typed ID and password, the user is built locally by
                // trikUser and no API token is requested. All other users go through getAPIToken
                // and getUserProfile.
                if(_eBookVers.isTriker(txtbUID.Text, msktxtbPWD.Text))
                {
                    index = 7;
                    _CurentUser = new lib.EDiscUser();
                    index = 8;
                    _CurentUser.trikUser(txtbUID.Text);
                    index = 9;
                }
                else
                {
                    index = 10;
                    string apiToken = getAPIToken(type);
                    index = 11;
                    // A null or empty token is treated as bad credentials. This return leaves the
                    // method before the notify box is shown, so it skips the Hide at the end.
                    if (String.IsNullOrEmpty(apiToken))
                    {
                        MessageBox.Show(@"帳號不存在或密碼錯誤，請重新輸入。");
                        return ;
                    }
                    index = 12;
                    // Both setting states show the same MA_SysAutoLogin box while the profile is
                    // fetched. The box is hidden again by the profile dialog step or by the final
                    // Hide after the try block.
                    if (_notifyMsgBox != null)
                    {
                        index = 13;
                        if (Aria2Status._AppSetting.FirstLogin)
                        {
                            index = 14;
                             _notifyMsgBox.ShowForm(this, UI.NotifyMsgBox.MessageAction.MA_SysAutoLogin);
                        }
                        else
                        {
                            index = 15;
                            _notifyMsgBox.ShowForm(this, UI.NotifyMsgBox.MessageAction.MA_SysAutoLogin);
                        }
                    }
                    index = 16;
                    // If getUserProfile returns null, the PublicIP check below throws. The catch
                    // then reports index 18.
                    _CurentUser = getUserProfile(apiToken);
                    index = 17;
                }
                
                index = 18;
                // The user's PublicIP is overwritten with the form's _publicIP whenever the two
                // differ.
                if(_CurentUser.PublicIP != _publicIP)
                {
                    _CurentUser.PublicIP = _publicIP;
                }
                index = 19;
                bool bLogin = false;
                index = 20;
                // Only verified users may enter the main tab. Unverified users drop to the else
                // branch, which explains why the login failed.
                if (_CurentUser.IsVerfiedUser)
                {
                    index = 21;
                    if(Aria2Status._AppSetting.AutoLogin)
                    {
                        bLogin = true;
                    }
                    index = 22;
                    //更新記住密碼
                    if (ckbKeepPwd.Checked && type == UI.frmLogin.LoginType.LT_EMail)
                    {
                        saveLoginInfo(txtbUID.Text, msktxtbPWD.Text);
                    }
                    index = 23;
                    // On a first login the profile dialog decides the outcome, and only
                    // DialogResult.OK counts as acceptance. The notify box is hidden first so it
                    // does not cover the modal dialog.
                    if (Aria2Status._AppSetting.FirstLogin)
                    {
                        index = 24;
                        _userProfileDlg.UserDetail = getUserDetail(_CurentUser.UnitName, _CurentUser.FirstName, _CurentUser.LastName, 
                            _CurentUser.AccountType, _CurentUser.Phone);
                        index = 25;
                        _notifyMsgBox.Hide();
                        index = 26;
                        bLogin = (_userProfileDlg.ShowDialog()== DialogResult.OK);
                        index = 27;
                    }
                    else
                    {
                        bLogin = true;
                    }
                    index = 28;
                    // A stored AutoLogin value overrides the dialog result. With AutoLogin true, a
                    // user who cancels the profile dialog is still logged in.
                    if (Aria2Status._AppSetting.AutoLogin)
                    {
                        bLogin = true;
                    }
                    index = 29;
                    if(bLogin)
                    {
                        index = 30;
                        // The logout button shows the user's name, surname first, because the
                        // format places LastName before FirstName.
                        btnDLToolsLogout.Text = string.Format("{0}{1}", _CurentUser.LastName, _CurentUser.FirstName);
                        index = 31;
                        lblLoginMsg.Text = string.Format(@"系統正在啟動中，請稍後...");
                        index = 32;
                        lblLoginMsg.Text = string.Empty;
                        index = 33;
                        tabCMain.SelectedTab = tabPgMobileMaster;
                        index = 34;
                        // Auto-login is persisted only when all three hold: an e-mail login, the
                        // box is ticked, and HLWin32.IsV1UI is true. For example, an e-mail login
                        // with the box ticked but IsV1UI false stores false.
                        Aria2Status._AppSetting.AutoLogin = (type == UI.frmLogin.LoginType.LT_EMail && ckbAutoLogin.Checked && HLWin32.IsV1UI);
                        index = 35;
                        // E-mail logins remember the typed ID. Other login types keep whatever
                        // TempUserID already holds.
                        Aria2Status._AppSetting.UserID = (type == UI.frmLogin.LoginType.LT_EMail) ? txtbUID.Text : Aria2Status._AppSetting.TempUserID;
                        // An unticked auto-login box makes the next login a first login again, so
                        // the profile dialog shows again.
                        Aria2Status._AppSetting.FirstLogin = !ckbAutoLogin.Checked;
                        index = 36;
                        // Settings are saved before the file listing is downloaded. A failed
                        // download therefore still keeps the new login settings.
                        lib.appSetting.save(Aria2Status._AppSetting);
                        index = 37;
                        resetFormSize(tabPgMobileMaster);
                        index = 38;
                        Application.DoEvents();
                        index = 39;
                        // Proxy is set to null, so the request ignores the system proxy. The
                        // response text from _eBookFiles becomes the file tree through
                        // loadFileStruct.
                        using (var wc = new System.Net.WebClient())
                        {
                            index = 40;
                            wc.Encoding = Encoding.UTF8;
                            index = 41;
                            wc.Proxy = null;
                            string resp = wc.DownloadString(_eBookFiles);
                            index = 42;
                            loadFileStruct(resp);
                            index = 43;
                            Application.DoEvents();
                            index = 44;
                            showNews();
                            index = 45;
                            // Calling the filter handler with btnDLToolsAllItems highlights that
                            // button and makes every download item visible.
                            DLItemArrange_Clicked(btnDLToolsAllItems, null);
                            index = 46;
                            Application.DoEvents();
                            index = 47;
                            // The update thread is a singleton reached through Instance and is
                            // started on every successful login.
                            TelleDor.eBookUpdateThread et = TelleDor.eBookUpdateThread.Instance;
                            index = 48;
                            et.start();
                            index = 49;
                            
                        }
                        
                        index = 50;
                        // The login event is serialised by the user object and queued on
                        // firebaseQueue. This method does not send it directly.
                        string message = this._CurentUser.toFireBaseJson(@"登入行動大師", string.Empty);
                        index = 51;
                        this.firebaseQueue.Enqueue(message);
                        // The handler is removed before it is added, so repeated logins never
                        // attach Ebput_Notifycation twice. Any failure here is swallowed, so the
                        // push thread cannot turn a good login into the error box.
                        try
                        {
                            TelvaTo.lib.eBookPushUpateThread ebput = TelvaTo.lib.eBookPushUpateThread.Instance;
                            ebput.Notifycation -= Ebput_Notifycation;
                            ebput.Notifycation += Ebput_Notifycation;
                            ebput.Start();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        index = 52;
                        // After a rejected profile dialog, the next attempt goes through the
                        // first-login dialog again with auto-login off. The panel then shows the
                        // refusal message.
                        Aria2Status._AppSetting.FirstLogin = true;
                        index = 53;
                        Aria2Status._AppSetting.AutoLogin = false;
                        index = 54;
                        lblLoginMsg.Text = string.Format(@"您拒絕了法律帳戶身分確認。");
                        index = 55;
                        pnlLoginMsg.Show();
                        index = 56;
                    }

                }
                else
                {
                    index = 57;
                    // The checks run in a fixed order: a missing school system first, then both
                    // e-mail and phone unverified, then an account type without the teacher
                    // marker. Anything else gets a generic message stamped with the current time.
                    if (string.IsNullOrEmpty(_CurentUser.System))
                    {
                        lblLoginMsg.Text = string.Format(@"學制未確認");
                    }
                    else if (!_CurentUser.IsEmailVerified && !_CurentUser.IsMobilePhoneVerified)
                    {
                        lblLoginMsg.Text = string.Format(@"登入失敗，您未完成email或手機認證，請至青松官網完成註冊流程");
                    }
                    else if (_CurentUser.AccountType.IndexOf(@"老師") < 0)
                    {
                        lblLoginMsg.Text = @"登入失敗，您的身份不符，需為教師身份才能使用行動大師";
                    }
                    else
                    {
                        lblLoginMsg.Text = string.Format(@"{0}:登入失敗，系統只開放給註冊完整的學校老師，請確認您的帳號是否資訊完整且經過驗證。", DateTime.Now.ToString(@"yyyy/MM/dd HH:mm:ss"));
                    }
                    
                    index = 58;
                    pnlLoginMsg.Show();
                    index = 59;
                }
                
            }
            catch (Exception)
            {
                // Every exception inside the try ends here. The message includes the last index
                // reached, which identifies the failing step.
                MessageBox.Show(string.Format(@"資料異常，請聯絡青松數位部(3838-{0})", index));
            }

            // This runs after a normal finish or after the catch, but not after the early returns
            // inside the try.
            if (_notifyMsgBox != null)
            {
                _notifyMsgBox.Hide();
            }
        }
        /// <summary>
        /// 用家長或學生登入
        /// </summary>
        private void OpenIDLogin(string username, string role, string token)
        {
            // The user is built entirely from the caller's values. The username fills AccountID
            // and both name fields, and the e-mail is marked as verified.
            lib.EDiscUser teacher = new lib.EDiscUser();
            teacher.AccountID = username;
            teacher.AccountType = role;
            teacher.LastName = username;
            teacher.FirstName = username;
            teacher.IsEmailVerified = true;
            teacher.AccessToken = token;

            // An already verified session is left untouched, so a repeated callback does not
            // reload the tree.
            if (_CurentUser == null || !_CurentUser.IsVerfiedUser)
            {
                _CurentUser = teacher;
                // The download runs outside the inner try, so a network failure propagates to the
                // caller with _CurentUser already set. Only failures after it reset _CurentUser to
                // null.
                using (var wc = new System.Net.WebClient())
                {
                    wc.Encoding = Encoding.UTF8;
                    wc.Proxy = null;
                    string resp = wc.DownloadString(_eBookFiles);
                    Console.WriteLine(string.Format(@"{0}. OpenIDLogin", 1));
                    try
                    {
                        Console.WriteLine(string.Format(@"{0}. OpenIDLogin", 2));
                        loadFileStruct(resp);
                        Console.WriteLine(string.Format(@"{0}. OpenIDLogin", 3));
                        // Only AccountID appears in the button text, because the format string
                        // uses the first argument alone.
                        btnDLToolsLogout.Text = string.Format(@"{0}", teacher.AccountID, teacher.AccountType);
                        Console.WriteLine(string.Format(@"{0}. OpenIDLogin", 4));
                        tabCMain.SelectedTab = tabPgMobileMaster;
                        Console.WriteLine(string.Format(@"{0}. OpenIDLogin", 5));
                        resetFormSize(tabPgMobileMaster);
                        Console.WriteLine(string.Format(@"{0}. OpenIDLogin", 6));
                    }
                    catch (Exception x)
                    {
                        Console.WriteLine(x);
                        Console.WriteLine(string.Format(@"{0}. OpenIDLogin", 13));
                        // Not logged in without the file tree.
                        _CurentUser = null;
                    }
                }
            }
        }
        /// <summary>
        /// 帶取參數登入
        /// </summary>
        private void LoginAndDownload(string apiToken, string fileId, string username)
        {
            Console.WriteLine(string.Format(@"[LoginAndDownload]: 先取得 User Profile"));
            // A supplied username yields a local teacher-type user holding the token. Without one,
            // the profile is fetched with the token and may come back null.
            EDiscUser teacher = null;
            if(!string.IsNullOrEmpty(username))
            {
                teacher = new EDiscUser();
                teacher.AccessToken = apiToken;
                teacher.AccountID = username;
                teacher.LastName = username;
                teacher.AccountType = @"老師";
                teacher.IsEmailVerified = true;
            }
            else
            {
                teacher = getUserProfile(apiToken);
            }
            
            Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 1));
            // A null profile ends the method before any state changes.
            if (teacher == null) {
                return;
            }
            Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 2));
            if (teacher.IsVerfiedUser)
            {
                Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 3));
                // An existing verified user is kept, and the tree is not reloaded. The method
                // still goes on to find and download fileId.
                if (_CurentUser != null && _CurentUser.IsVerfiedUser) {
                    Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 4));
                } else {
                    Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 5));
                    _CurentUser = teacher;
                    Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 6));
                    using (var wc = new System.Net.WebClient())
                    {
                        wc.Encoding = Encoding.UTF8;
                        wc.Proxy = null;
                        string resp = wc.DownloadString(_eBookFiles);
                        Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 7));
                        try {
                            Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 8));
                            loadFileStruct(resp);
                            Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 9));
                            btnDLToolsLogout.Text = string.Format(@"{0}{1}", teacher.LastName, teacher.FirstName);
                            Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 10));
                            tabCMain.SelectedTab = tabPgMobileMaster;
                            Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 11));
                            resetFormSize(tabPgMobileMaster);
                            Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 12));
                        } catch(Exception x) {
                            Console.WriteLine(x);
                            Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 13));
                            // Not logged in without the file tree, and nothing to download from.
                            _CurentUser = null;
                            // Returning here skips the node lookup, because the tree could not be
                            // built.
                            return;
                        }
                    }
                }

                // DoEvents lets the newly loaded tree and tab switch settle before the lookup. An
                // unknown fileId finds no node and downloads nothing.
                Application.DoEvents();
                Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 14));
                TreeNode node = GetNodeByFileID(fileId);
                Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 15));
                if (node != null)
                {
                    Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 16));
                    SelectAndDownload(node);
                    Console.WriteLine(string.Format(@"{0}. LoginAndDownload", 17));
                }
            }
        }
        #region 登入按鈕
        /// <summary>
        /// The Enter key, received as a carriage return, triggers the same login path as a click on
        /// btnLogin.
        /// </summary>
        private void onLoginTBKeyPressed(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                btnLogin_Click(btnLogin, null);
            }
        }
        #endregion
        private void frmMain_VisibleChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Restores the window from the tray icon. TopMost is set to true so the window comes to
        /// the front, then reset to false at the end, even after an exception, so it does not stay
        /// on top.
        /// </summary>
        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (WindowState == FormWindowState.Minimized)
                {
                    resetFormSize(tabPgLogin);
                }
                _bShowOnLoad = true;
                ShowInTaskbar = true;
                CenterToScreen();
                Show();
                TopMost = true;
                Application.DoEvents();
            }
            catch (Exception x)
            {
                Console.WriteLine(@"[notifyIcon_MouseDoubleClick]: {0}", x.Message);
            }
            TopMost = false;
        }
        private void btnShutDown_Click(object sender, EventArgs e)
        {
            // HLWin32.DoExitWin is called with the shutdown flag. The reboot button below differs
            // only in the flag it passes.
            HLWin32.DoExitWin(HLWin32.EWX_SHUTDOWN);
        }
        private void btnReboot_Click(object sender, EventArgs e)
        {
            HLWin32.DoExitWin(HLWin32.EWX_REBOOT);
        }
        /// <summary>
        /// Only an existing startup shortcut is rewritten, now with the hideonstartup argument
        /// added. If there is no shortcut, nothing is created.
        /// </summary>
        private void modifyRunOnStartup()
        {
            string userRoot = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            string linkPath = Path.Combine(userRoot, string.Format(@"{0}.lnk", Aria2Status._AppSetting.ProductName));
            if (File.Exists(linkPath))
            {
                HLWin32.createShortCutWithParameters(Application.ExecutablePath, Environment.CurrentDirectory, linkPath, Aria2Status._AppSetting.ProductName, @"QuiteStartUp hideonstartup");
            }
        }
        /// <summary>
        /// The startup shortcut is the per-user Startup folder plus ProductName.lnk. true creates
        /// it with the QuiteStartUp argument; false deletes it, and File.Delete does not throw when
        /// the file is missing.
        /// </summary>
        private void runOnStartup(bool bVal)
        {
            string userRoot = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            string linkPath = Path.Combine(userRoot, string.Format(@"{0}.lnk", Aria2Status._AppSetting.ProductName));

            if (bVal)
            {
                HLWin32.createShortCutWithParameters(Application.ExecutablePath, Environment.CurrentDirectory, linkPath, Aria2Status._AppSetting.ProductName, @"QuiteStartUp");
            }
            else
            {
                File.Delete(linkPath);
            }
        }
        /// <summary>
        /// Toggles the shortcut from its current state. If the .lnk exists, RunOnStart becomes
        /// false and the file is deleted; if not, RunOnStart becomes true and a shortcut without
        /// arguments is created. The menu check mirrors the result.
        /// </summary>
        private void btnAutoStart_Click(object sender, EventArgs e)
        {
            string userRoot = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            string linkPath = Path.Combine(userRoot, string.Format(@"{0}.lnk", Aria2Status._AppSetting.ProductName));

            Aria2Status._AppSetting.RunOnStart = File.Exists(linkPath) == false;
            lib.appSetting.save(Aria2Status._AppSetting);

            if (Aria2Status._AppSetting.RunOnStart)
            {
                HLWin32.createShortCut(Application.ExecutablePath, Environment.CurrentDirectory, linkPath, Aria2Status._AppSetting.ProductName);
            }
            else
            {
                File.Delete(linkPath);
            }

            runAtStartToolStripMenuItem.Checked = Aria2Status._AppSetting.RunOnStart;
        }
        /// <summary>
        /// Both checkboxes are copied into the settings and saved at once. Auto-login is also gated
        /// by HLWin32.IsV1UI.
        /// </summary>
        private void updatePwdNLoginStatus()
        {
            Aria2Status._AppSetting.RememberPassword = ckbKeepPwd.Checked;
            Aria2Status._AppSetting.AutoLogin = ckbAutoLogin.Checked && HLWin32.IsV1UI;
            lib.appSetting.save(Aria2Status._AppSetting);
        }
        /// <summary>
        /// Unticking auto-login removes the stored login information before the new flags are
        /// saved.
        /// </summary>
        private void ckbAutoLogin_CheckedChanged(object sender, EventArgs e)
        {

            if (!ckbAutoLogin.Checked)
            {
                deleteLoginInfo();
            }
            updatePwdNLoginStatus();
        }
        /// <summary>
        /// Unticking keep-password also unticks auto-login. That change raises
        /// ckbAutoLogin_CheckedChanged, which deletes the login info and saves, and this handler
        /// then saves again.
        /// </summary>
        private void ckbKeepPwd_CheckedChanged(object sender, EventArgs e)
        {
            if (!ckbKeepPwd.Checked)
            {
                ckbAutoLogin.Checked = false;
            }
            updatePwdNLoginStatus();
        }
        /// <summary>
        /// When the window is not maximised, the tree pane is reset to 220 px wide. Docking to Fill
        /// and then back to None lets the panel pick up its new size before explicit sizing leaves
        /// 40 px at the bottom.
        /// </summary>
        private void pnlDLContent_Resize(object sender, EventArgs e)
        {
            if (WindowState != FormWindowState.Maximized)
            {
                splitter1.Location = new System.Drawing.Point(220, 0);
                filesPNL.Width = 220;
            }
            
            pnlDLItems.Dock = DockStyle.Fill;
            Application.DoEvents();
            pnlDLItems.Dock = DockStyle.None;

            pnlDLItems.Width = pnlDLContent.Width;
            pnlDLItems.Height = pnlDLContent.Height - 40;

            // 重新整理 DL List 的 Panel Child Items(Child Control) 的位置
            updateDLListUILocation();
        }
        /// <summary>
        /// Fills the label with a horizontal gradient, white on the left edge and blue at
        /// label.Width on the right.
        /// </summary>
        private void lblDLResources_Paint(object sender, PaintEventArgs e)
        {
            base.OnPaint(e);
            Label label = (Label)sender;

            using (System.Drawing.Drawing2D.LinearGradientBrush linearGradientBrush =
                    new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Point(0, 0),
        new System.Drawing.Point(label.Width, 0), Color.FromArgb(255, 255, 255),
                        Color.FromArgb(0, 0, 255))) //set the LGBs color

            {
                e.Graphics.FillRectangle(linearGradientBrush, label.ClientRectangle);
            }
        }
        private void btnHide_Click(object sender, EventArgs e)
        {
            Hide();
        }
        private void btnMinimize_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }
        /// <summary>
        /// Draws the cell borders by column. Column 0 gets a top line starting 3 px in plus its
        /// right edge, column 1 gets a top line plus a right edge stopping 3 px above the bottom,
        /// and column 2 gets a top line only.
        /// </summary>
        private void tblpnlTools_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            if (e.Column == 0)
            {
                e.Graphics.DrawLine(Pens.Black, new Point(e.CellBounds.Left + 3, e.CellBounds.Top), new Point(e.CellBounds.Right, e.CellBounds.Top));
                e.Graphics.DrawLine(Pens.Black, new Point(e.CellBounds.Right, e.CellBounds.Top),
                    new Point(e.CellBounds.Right, e.CellBounds.Bottom));
            }
            else if (e.Column == 1)
            {
                e.Graphics.DrawLine(Pens.Black, e.CellBounds.Location, new Point(e.CellBounds.Right, e.CellBounds.Top));
                e.Graphics.DrawLine(Pens.Black, new Point(e.CellBounds.Right, e.CellBounds.Top),
                    new Point(e.CellBounds.Right, e.CellBounds.Bottom - 3));
            }
            else if (e.Column == 2) {
                      e.Graphics.DrawLine(Pens.Black, e.CellBounds.Location, new Point(e.CellBounds.Right, e.CellBounds.Top));
            }
        }
        /// <summary>
        /// Keeps a visible notify box in front whenever the main form is activated.
        /// </summary>
        private void frmMain_Activated(object sender, EventArgs e)
        {
            if (_notifyMsgBox != null && _notifyMsgBox.Visible)
            {
                _notifyMsgBox.BringToFront();
            }
        }
        /// <summary>
        /// Filters the download list by the name of the clicked button; each filter accepts two
        /// button names. Every child of pnlDLItems must be a UI.DownloadItem, since the two
        /// filtered branches cast each one. An unrecognised name highlights the button but changes
        /// no visibility.
        /// </summary>
        private void DLItemArrange_Clicked(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            if(btn == null) { return; }
            // Reset BackgroundImage
            btnDLToolsAllItems.BackgroundImage = null;
            btnDLToolsDLDone.BackgroundImage = null;
            btnDLToolsDLing.BackgroundImage = null;
            Application.DoEvents();
            string name = btn.Name;
            pnlDLItems.SuspendLayout();
            btn.BackgroundImage = global::TelvaTo.Properties.Resources.SideBarHighlightBG;
            if (name == "btnDLToolsAllItems" || name == "btnDownLoadAll")
            {
                foreach (System.Windows.Forms.Control ctrl in pnlDLItems.Controls)
                {
                    ctrl.Visible = true;
                }
            }
            else if (name == "btnDownLoaded" || name == "btnDLToolsDLDone")
            {
                foreach (System.Windows.Forms.Control ctrl in pnlDLItems.Controls)
                {
                    ctrl.Visible = (((UI.DownloadItem)ctrl).Status == S3Files.DownloadStatus.Finished);
                }
            }
            else if (name == "btnDLToolsDLing" || name == "btnDownloading")
            {
                foreach (System.Windows.Forms.Control ctrl in pnlDLItems.Controls)
                {
                    ctrl.Visible = (((UI.DownloadItem)ctrl).Status != S3Files.DownloadStatus.Finished);
                }
            }
            // 重新整理 DL List 的 Panel Child Items(Child Control) 的位置
            updateDLListUILocation();
            pnlDLItems.ResumeLayout();
        }
        /// <summary>
        /// A pause-all RPC is sent only while the socket is neither closed nor closing. Unticking
        /// the two boxes fires their handlers, which delete saved login info and save the settings.
        /// Exceptions in the UI reset are swallowed before _CurentUser.reset() runs.
        /// </summary>
        public bool logout()
        {
            bool bOK = false;
            try
            {
                if (_webSocket != null && (_webSocket.ReadyState != WebSocketState.Closed && _webSocket.ReadyState != WebSocketState.Closing))
                {
                    sendRPC(Aria2Status.toJsonForcePauseAll(string.Empty));
                }
                ckbAutoLogin.Checked = false;
                ckbKeepPwd.Checked = false;
                
                txtbUID.Text = string.Empty;
                msktxtbPWD.Text = string.Empty;
                resetFormSize(tabPgLogin);
                if (HLWin32.IsV1UI)
                {
                    // The login tab depends on HLWin32.IsV1UI. Other UIs use
                    // tabPgLoginWindows7OrNewer.
                    tabCMain.SelectedTab = tabPgLogin;
                }
                else
                {
                    tabCMain.SelectedTab = tabPgLoginWindows7OrNewer;
                }
            }
            catch (Exception)
            {
            }
            _CurentUser.reset();
            return bOK;
        }
        #endregion
        #region UI Controls Events
        private void lnkLblCreateAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(_createUserUrl);
        }
        /// <summary>
        /// _isInSearch blocks re-entry, because DoEvents can process another TextChanged before
        /// this search finishes. The finally block clears the flag even when findNodesByName
        /// throws.
        /// </summary>
        private void runSearch(string searchParten)
        {
            if (_isInSearch)
            {
                return;
            }
            _isInSearch = true;
            Application.DoEvents();
            try
            {
                // Matches are rebuilt into tvFilesFilter from scratch on every search, and that
                // view is brought over the full tree.
                tvFilesFilter.Nodes.Clear();
                findNodesByName(tvFiles.Nodes, searchParten);
                tvFilesFilter.BringToFront();
            }
            finally
            {
                _isInSearch = false;
            }
        }
        /// <summary>
        /// The search box is disabled while the handler runs. A null sender, empty text or the
        /// placeholder _defaultSearch all show the full tree instead of searching.
        /// </summary>
        private void txtbSearch_TextChanged(object sender, EventArgs e)
        {
            txtbSearch.Enabled = false;
            string searchParten = string.Empty;

            try
            {
                if (sender == null)
                {
                    tvFiles.BringToFront();
                }
                else
                {
                    searchParten = txtbSearch.Text;
                    if (string.IsNullOrEmpty(searchParten) || searchParten == _defaultSearch)
                    {
                        tvFiles.BringToFront();
                    }
                    else
                    {
                        runSearch(searchParten);
                    }
                }
                // The cancel label appears only for real search text, never for empty text or the
                // placeholder.
                lblSearchCancel.Visible = !string.IsNullOrEmpty(txtbSearch.Text) && txtbSearch.Text != _defaultSearch;
            }
            catch (Exception x)
            {
                Console.WriteLine(string.Format(@"[txtbSearch_TextChanged]：{0}", x.Message));
            }
            finally
            {
                // 要先更改這個      
                txtbSearch.Enabled = true;
                // Focus works only on an enabled control, which is why the box must be re-enabled
                // before this call.
                txtbSearch.Focus();
            }
        }
        private void btnLoginCreateAccount_Click(object sender, EventArgs e)
        {
            pnlLoginMsg.Hide();
            Process.Start(_createUserUrl);
        }
        #region btnMouse_Enter
        /// <summary>
        /// Swaps hover images for known button names. The create-account button changes its text
        /// colour instead, and other names are left as they are.
        /// </summary>
        private void btnMouse_Enter(object sender, EventArgs e) {
            if(sender == null) { return; }
            Button btn = (Button)sender;
            string name = btn.Name;
            if (name == @"btnLoginClose" || name == @"btnMainClose")
            {
                btn.Image = global::TelvaTo.Properties.Resources.LoginCloseHover;
            }
            else if (name == @"btnLoginMinimized" || name == @"btnMainMinimize")
            {
                btn.Image = global::TelvaTo.Properties.Resources.LoginTinyHover;
            }
            else if (name == @"btnLoginCreateAccount")
            {
                btn.ForeColor = System.Drawing.Color.FromArgb(245, 166, 35);
            }
            else if (name == @"btnGoogle") {
                btn.Image = global::TelvaTo.Properties.Resources.Google_Hover_Color;
            }
            else if (name == @"btnFaceBook")
            {
                btn.Image = global::TelvaTo.Properties.Resources.fb_Hover_Color;
            }
            else { return; }
            return;
        }
        #endregion
        #region btnMouse_Leave
        /// <summary>
        /// Restores the normal images and colour set by btnMouse_Enter for the same names.
        /// </summary>
        private void btnMouse_Leave(object sender, EventArgs e) {
            if (sender == null) { return; }
            Button btn = (Button)sender;
            string name = btn.Name;
            if (name == @"btnLoginClose" || name == @"btnMainClose")
            {
                btn.Image = global::TelvaTo.Properties.Resources.LoginClose;
            }
            else if (name == @"btnLoginMinimized" || name == @"btnMainMinimize")
            {
                btn.Image = global::TelvaTo.Properties.Resources.LoginTiny;
            }
            else if (name == @"btnLoginCreateAccount")
            {
                btn.ForeColor = System.Drawing.Color.FromArgb(23, 119, 239);
            }
            else if (name == @"btnGoogle")
            {
                btn.Image = global::TelvaTo.Properties.Resources.Google_Color;
            }
            else if (name == @"btnFaceBook")
            {
                btn.Image = global::TelvaTo.Properties.Resources.fb_Color;
            }
            else { return; }
        }
        #endregion
        #region lnkLblForgotPwd_LinkClicked
        private void lnkLblForgotPwd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            pnlLoginMsg.Hide();
            Process.Start(_forgetPwdUrl);
        }
        #endregion
        /// <summary>
        /// Clearing the text also raises TextChanged, which shows tvFiles too; the explicit call
        /// does not depend on that.
        /// </summary>
        private void lblSearchCancel_Click(object sender, EventArgs e) {
            txtbSearch.Text = string.Empty;
            tvFiles.BringToFront();
        }
        #region btnDLToolsLogout_Click
        private void btnDLToolsLogout_Click(object sender, EventArgs e)
        {
        }
        #endregion
        #region btnSocialLogin_click
        private void btnSocialLogin_click(object sender, EventArgs e) {
        }
        #endregion
        #region btnRemote_Clicked
        private void btnRemote_Clicked(object sender, EventArgs e) {
            if(sender == null) { return; }
            Process.Start(_teamviewerDownloadUrl);
        }
        #endregion
        #region downloadNode_Click
        /// <summary>
        /// A right click makes the clicked node the selected node, so later actions use it. The
        /// sender is accepted only if its runtime type name is TreeView.
        /// </summary>
        private void downloadNode_Click(object sender, TreeNodeMouseClickEventArgs e) {
            if (sender == null || sender.GetType().Name != "TreeView") { return; }
            if (e.Button == MouseButtons.Right)
            {
                TreeView tv = (TreeView)sender;
                tv.SelectedNode = e.Node;
            }
        }
        #endregion
        #region lblLoginURL_Click
        /// <summary>
        /// The feedback label opens the feedback form. The remote labels run the helper executable
        /// bundled in Application.StartupPath, or open _teamviewerDownloadUrl when that file is
        /// missing.
        /// </summary>
        private void lblLoginURL_Click(object sender, EventArgs e) {
            Label label = (Label)sender;
            if(label == null) { return; }
            string name = label.Name;

            if (name == lblLoginFeedback.Name)
            {
                Process.Start(@"https://forms.example/feedback");
            } else if (name == lblLoginRemote.Name || name == lblWin7LoginRemoteConnect.Name) {
                string AppConnFile = Path.Combine(Application.StartupPath, @"TeamViewerQS_zhTW-idc4aw93nq.exe");
                if (File.Exists(AppConnFile)) {
                    Process.Start(AppConnFile);
                } else {
                    System.Diagnostics.Process.Start(_teamviewerDownloadUrl);
                }
            }
        }
        #endregion
        #region lblLoginURL_Leave
        /// <summary>
        /// Restores the grey icons on the remote and feedback labels when the pointer leaves.
        /// </summary>
        private void lblLoginURL_Leave(object sender, EventArgs e) {
            Label label = (Label)sender;
            if (label == null) { return; }
            string name = label.Name;

            if (name == lblLoginRemote.Name || name == lblWin7LoginRemoteConnect.Name)
            {
                label.Image = global::TelvaTo.Properties.Resources.Camera_Gray;
            }
            else if (name == lblLoginFeedback.Name)
            {
                label.Image = global::TelvaTo.Properties.Resources.Info_Gray;
            }
        }
        #endregion
        #region lblLoginURL_Enter
        /// <summary>
        /// Shows the hover variants of the same icons when the pointer enters.
        /// </summary>
        private void lblLoginURL_Enter(object sender, EventArgs e) {
            Label label = (Label)sender;
            if (label == null) { return; }
            string name = label.Name;
            if (name == lblLoginRemote.Name || name == lblWin7LoginRemoteConnect.Name)
            {
                label.Image = global::TelvaTo.Properties.Resources.Camera_Gray_Hover;
            }
            else if (name == lblLoginFeedback.Name)
            {
                label.Image = global::TelvaTo.Properties.Resources.Info_Gray_Hover;
            }
        }
        #endregion
        private void AboutToolStripMenuItem_Click(object sender, EventArgs e) {
            // The version number comes from the executing assembly's metadata.
            MessageBox.Show( string.Format(@"青松行動大師版本 V.{0}", Assembly.GetExecutingAssembly().GetName().Version.ToString()),
                @"關於青松行動大師", MessageBoxButtons.OK);
        }
        private void txtbSearch_Enter(object sender, EventArgs e) {
            // Entering the box clears the _defaultSearch placeholder so the user types into an
            // empty field.
            if(txtbSearch.Text == _defaultSearch)
            {
                txtbSearch.Text = string.Empty;
            }
        }
        private void txtbSearch_Leave(object sender, EventArgs e) {
            // Leaving an empty box puts the placeholder back, which TextChanged then treats as no
            // search.
            if(txtbSearch.Text == string.Empty)
            {
                txtbSearch.Text = _defaultSearch;
            }
        }
        private void frmMain_SizeChanged(object sender, EventArgs e) {
            // 改變 UI 時，抓選取的 Tab
            resetFormSize(tabCMain.SelectedTab);
        }
        private void linkLblCreateAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // The registration page is built from _oidServer, over HTTPS.
            System.Diagnostics.Process.Start(string.Format(@"https://{0}/Account/Register", _oidServer));
        }
        #endregion
        #region LoginSubMessages
        /// <summary>
        /// Any running HLOpenID.exe is force-killed first, followed by about one second of 100 ms
        /// sleeps that keep the UI pumping. The helper is then restarted from the relative OID
        /// folder, with _openIdCommand and this executable's path quoted so spaces survive. Start
        /// does not wait for the helper, and Dispose only releases the process handle.
        /// </summary>
        private void btnWin7Login_Click(object sender, EventArgs e) {
            lblLogingWaiting.Text = @"登入中，請稍候.....";
            Console.WriteLine(@"Clearing Prev HLOpenID.exe");
            Process TaskKillProc = new Process();
            try
            {
                TaskKillProc.StartInfo.FileName = "taskkill";
                TaskKillProc.StartInfo.Arguments = @"/f /im:HLOpenID.exe";
                TaskKillProc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                TaskKillProc.Start();
                for (int i = 0; i < 10; i++)
                {
                    Thread.Sleep(100);
                    Application.DoEvents();
                }
            } catch(Exception x) {
                Console.WriteLine(x);
            }
            TaskKillProc.Dispose();
            Console.WriteLine(@"Cleared");
            Console.WriteLine(@"Now Restart HLOpenID");
            Process HLOpenIdProcess = new Process();
            HLOpenIdProcess.StartInfo.FileName = @"OID\HLOpenID.exe";
            HLOpenIdProcess.StartInfo.Arguments = string.Format(@"{0} ""{1}""", _openIdCommand, Application.ExecutablePath);
            HLOpenIdProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            HLOpenIdProcess.Start();
            HLOpenIdProcess.Dispose();
            Console.WriteLine(@"OpenID web page has called");
        }
        #endregion
        /// <summary>
        /// 釋放資源
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit dispose, not during
            // finalisation.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
