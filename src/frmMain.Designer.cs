using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace TelvaTo
{
    partial class frmMain
    {
        private void bgTimer_Tick(object sender, EventArgs e)
        {
            if (!_bIsNetworkAvailable)
            {
                return;
            }
            if (bInited)
            {

                if (_DLFiles != null && _DLFiles.Count > 0)
                {

                    try
                    {
                        foreach (S3Files onefile in _DLFiles)
                        {
                            if (!string.IsNullOrEmpty(onefile.ID) && !string.IsNullOrEmpty(onefile.GID))
                            {
                                if (onefile.Status == S3Files.DownloadStatus.Downloading)
                                {
                                    sendRPC(createDLStatusJson(onefile.ID, onefile.GID));
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                }
                try
                {
                    if (_WorldOneInfos != null && _WorldOneInfos.Count > 0)
                    {
                        Console.WriteLine("Got WorldOneInfo");
                        TelvaTo.lib.WorldOneInfo woi = _WorldOneInfos.Dequeue();
                        Console.WriteLine("確認是否 WorldOneInfo 為 NULL");
                        if (woi != null && woi.IsValid)
                        {
                            Console.WriteLine("Call LoginAndDownload({0}, {1}, {2})", woi.Token, woi.FileID, woi.OIDUsername);
                            if (woi.ActionCode == 1)
                            {
                                Console.WriteLine("下載檔案。");
                                LoginAndDownload(woi.Token, woi.FileID, woi.OIDUsername);
                            }
                            else if (woi.ActionCode == 2)
                            {
                                Console.WriteLine(string.Format("已取得登入資訊 Access Token = {0}", woi.OIDToken));
                                Console.WriteLine(string.Format("使用者：{0}", woi.OIDUsername));
                                Console.WriteLine(string.Format("權限：{0}", System.Web.HttpUtility.UrlDecode(woi.OIDRole)));

                                if (woi.OIDRole.IndexOf("老師") >= 0)
                                {
                                    Console.WriteLine("User is RIght, now go login");
                                    OpenIDLogin(woi.OIDUsername, woi.OIDRole, woi.OIDToken);
                                }
                                else
                                {
                                    Console.WriteLine("User is incorrenct, abort");
                                    lblLogingWaiting.Text = "您的帳號無法登入";
                                    Console.WriteLine(string.Format("UserName = {0} 權限不符合", woi.OIDUsername));
                                }
                                Console.WriteLine("Done.");
                            }
                        }
                        else
                        {
                            Console.WriteLine("[bgTimer_Tick]:訊息為空的或是不合法。");
                        }
                    }
                    else
                    {
                        Console.WriteLine("[bgTimer_Tick]:無啟動訊息"); // 這個訊息會一直出現
                    }
                }
                catch (Exception eX)
                {
                    Console.WriteLine("[bgTimer_Tick]: " + eX.Message);
                }
            }
            else
            {
                if (bgTimer == null)
                {
                    return;
                }

                int iProc = 0;
                try
                {
                    bgTimer.Enabled = false;
                    iProc = 1;

                    bInited = true;
                    iProc = 2;
                    
                    try
                    {
                        Console.WriteLine(string.Format("bgTimer_click_else call init."));
                        init();
                        Console.WriteLine(string.Format("bgTimer_click_else init has done."));

                        iProc = 3;

                        // 隱藏 notifyMsgBox
                        if (_notifyMsgBox != null)
                        {
                            _notifyMsgBox.Hide();
                        }

                        iProc = 4;

                        // Update 啟動的時候
                        if (!_bShowOnLoad)
                        {
                            this.Location = new Point(-4000, 0);
                        }

                        if (!this.Visible)
                        {
                            this.Show();
                        }

                        iProc = 5;
                        
                        TelvaTo.lib.WorldOneInfo woi = TelvaTo.lib.WorldOneInfo.GetInstance();
                        // 自動登入
                        if (ckbAutoLogin.Checked && HLWin32.IsV1UI)
                        {
                            btnLogin_Click(btnLogin, null);
                        }
                        else if (woi != null && woi.IsValid)
                        {
                            if (_WorldOneInfos == null)
                            {
                                _WorldOneInfos = new Queue<TelvaTo.lib.WorldOneInfo>();
                            }
                            _WorldOneInfos.Enqueue(woi);

                        }
                        iProc = 6;
                    }
                    catch (System.Exception iX)
                    {
                        Console.WriteLine(string.Format("{0}({1}):{2}", "bgTimer_Tick", iProc, iX.Message));
                    }
                }
                catch (Exception oops)
                {
                    Console.WriteLine(string.Format("bgTimer_Tick:{0}", oops.Message));
                }
                bgTimer.Enabled = true;
            } // if (bInited)
        }

        private void runSendFirebase()
        {
            if (string.IsNullOrEmpty(_publicIP))
            {
                _publicIP = getPublicIP();
            }

            if (!string.IsNullOrEmpty(_publicIP))
            {
                foreach (string sIP in _telledorIPs)
                {
                    if (sIP.Equals(_publicIP))
                    {
                        _isTelledorIPs = true;
                        break;
                    }
                }
            }

            while (!_terminateSendFirebase)
            {
                for (int idx = 0; idx < _DequeueInterval; idx += 1)
                {
                    // 分段作凍結
                    Thread.Sleep(1000);
                    if (_terminateSendFirebase)
                    {
                        break;
                    }
                }

                if (_terminateSendFirebase)
                {
                    break;
                }

                if (_bIsNetworkAvailable && firebaseQueue != null && firebaseQueue.Count > 0)
                {
                    try
                    {
                        string sBody = firebaseQueue.Dequeue();
                        if (!string.IsNullOrEmpty(sBody))
                        {
                            TelvaTo.lib.Google.sendFireBase(sBody);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }


        private string getPublicIP()
        {
            string sRes = string.Empty;

            try
            {
                WebClient client = new WebClient();
                client.Proxy = null;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                string sHTML = client.DownloadString(string.Format("http://{0}", _CheckPublicIPServer));

                if (!string.IsNullOrEmpty(sHTML))
                {
                    string[] sPublicIPaddress = sHTML.Split(':');
                    if (sPublicIPaddress != null && sPublicIPaddress.Length > 1)
                    {
                        string[] Source = sPublicIPaddress[1].Split('<');
                        if (Source != null && Source.Length > 0)
                        {
                            sRes = Source[0].Trim();
                        }
                        Source = null;
                    }
                    sPublicIPaddress = null;
                }
            }
            catch (Exception)
            {
            }
            return sRes;
        }

        private string createDLList(QueryDownloadList qLst)
        {
            Newtonsoft.Json.Linq.JObject jRPC = new Newtonsoft.Json.Linq.JObject();
            jRPC["jsonrpc"] = "2.0";
            jRPC["id"] = string.Format("{0}-List", Aria2Status._HLQuery);

            if (qLst == QueryDownloadList.QueryActive)
            {
                jRPC["method"] = "aria2.tellActive";
            }
            else if (qLst == QueryDownloadList.QueryWaiting)
            {
                jRPC["method"] = "aria2.tellWaiting";
                jRPC["params"] = new Newtonsoft.Json.Linq.JArray(0, 1000);
            }
            else if (qLst == QueryDownloadList.QueryStopped)
            {
                jRPC["method"] = "aria2.tellStopped";
                jRPC["params"] = new Newtonsoft.Json.Linq.JArray(0, 1000);
            }
            else if (qLst == QueryDownloadList.QueryAllState)
            {
                jRPC["method"] = "aria2.getGlobalStat";
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(jRPC);
        }

        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }

            _terminateSendFirebase = true;
            try 
            {
                if (_sendFirebaseThread != null)
                {
                    _sendFirebaseThread.Abort();
                    _sendFirebaseThread = null;
                }
            }
            catch (Exception)
            {
            }

            string sMenuEntryName = string.Empty;
            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
                sMenuEntryName = tsmi.Name;
            }
            else if (sender.GetType() == typeof(Button))
            {
                Button m_Button = (Button)sender;
                sMenuEntryName = m_Button.Name;
            }
            else if (sender.GetType() == typeof(Label))
            {
                Label m_Label = (Label)sender;
                sMenuEntryName = m_Label.Name;
            }
            else
            {
                return;
            }

            if (sMenuEntryName == "openToolStripMenuItem")
            {
                if (!this.Visible)
                {
                    this.Show();
                }
                return;
            }
            else if (sMenuEntryName == "downloadToolStripMenuItem")
            {
                TreeNode tnDL = tvFiles.SelectedNode;
                if (tnDL == null)
                {
                    return;
                }
                S3Files s3DL = (S3Files)tnDL.Tag;
                if (s3DL == null || s3DL.Path.EndsWith("/"))
                {
                    return;
                }

                AddDownloadList(s3DL);
                return;
            }
            else if (sMenuEntryName == "runAtStartToolStripMenuItem")
            {
                runAtStartToolStripMenuItem.Checked = !runAtStartToolStripMenuItem.Checked;
                runOnStartup(runAtStartToolStripMenuItem.Checked);
                Aria2Status._AppSetting.RunOnStart = runAtStartToolStripMenuItem.Checked;
                lib.appSetting.save(Aria2Status._AppSetting);
                return;
            }
            else if (sMenuEntryName == "shutdownOnFinishedToolStripMenuItem")
            {
                shutdownOnFinishedToolStripMenuItem.Checked = !shutdownOnFinishedToolStripMenuItem.Checked;
                return;
            }
            else if (sMenuEntryName == "settingToolStripMenuItem" ||
                sMenuEntryName == "lblMasterSetting")
            {
                _settingForm.RunOnStartup = runAtStartToolStripMenuItem.Checked;
                if (_settingForm.ShowDialog() == DialogResult.OK)
                {
                    if (runAtStartToolStripMenuItem.Checked != _settingForm.RunOnStartup)
                    {
                        ToolStripMenuItem_Click(runAtStartToolStripMenuItem, null);
                    }

                    _notifyMsgBox.msgboxIcon = Properties.Resources.Warning;
                    _notifyMsgBox.msgboxTitle = "系統訊息";
                    _notifyMsgBox.ShowForm(this, UI.NotifyMsgBox.MessageAction.MA_RestartDownloadApp);
                    return;
                }
            }
            else if (sMenuEntryName == lblMasterRemote.Name)
            {
                lblLoginURL_Click(lblLoginRemote, null);
                return;
            }
            else if (sMenuEntryName == lblMasterFeedback.Name)
            {
                lblLoginURL_Click(lblLoginFeedback, null);
                return;
            }
            else if (sMenuEntryName == "exitToolStripMenuItem")
            {
                if (_newsDlg != null)
                {
                    _newsDlg.Close();
                }
                if (bgTimer != null)
                {
                    bgTimer.Enabled = false;
                    Thread.Sleep(bgTimer.Interval);
                    Application.DoEvents();
                }
                this.Hide();
                bAllowClose = true;
                Application.DoEvents();
                btnClose_Click(null, null);
                return;
            }
            else if (sMenuEntryName == "btnDLToolsLogout")
            {
                _notifyMsgBox.msgboxIcon = Properties.Resources.Setting1;
                _notifyMsgBox.msgboxTitle = "帳號設定";
                if (HLWin32.IsV1UI)
                {
                    _notifyMsgBox.logoutUserName = string.Format("{0}{1}", _CurentUser.LastName, _CurentUser.FirstName);
                }
                else
                {
                    _notifyMsgBox.logoutUserName = _CurentUser.AccountID;
                }
                if (string.IsNullOrEmpty(_notifyMsgBox.logoutUserName))
                {
                    _notifyMsgBox.logoutUserName = btnDLToolsLogout.Text;
                }
                if (_CurentUser.AccountID == "teacherilc")
                {
                    _notifyMsgBox.logoutEMail = string.Empty;
                }
                else
                {
                    _notifyMsgBox.logoutEMail = string.Format("{0}", _CurentUser.EMail);
                }
                _notifyMsgBox.ShowForm(this, UI.NotifyMsgBox.MessageAction.MA_UserLogout);
                return;
            }
        }

        public void RestartDownloadApp()
        {
            Process processA = null;
            string strCurProcessID = "null";
            string strCommand = string.Format(Aria2Status._updateParams
                                        , (int)Aria2Status.UpdateActionCode.RestartProgram
                                        , _ClassName
                                        , strCurProcessID
                                        , Application.ExecutablePath);

            this.Hide();
            terminateDLService();
            saveHistory();
            HLWin32.runCommand(ProcessWindowStyle.Hidden, Aria2Status._suExe, strCommand, ref processA, true);
            processA.Close();
            ToolStripMenuItem_Click(exitToolStripMenuItem, null);
        }

        private void tvFiles_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var node = tvFiles.HitTest(e.X, e.Y).Node;
                if (node != null)
                {
                    menuStripForTreeView.Show(tvFiles, e.Location);
                }
            }
        }

        private void appendDLPanel()
        {
            Panel dlPanel = new Panel();
            dlPanel.Name = "Pnl" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
            pnlDLContent.AutoScroll = true;
            pnlDLContent.Controls.Add(dlPanel);
        }

        private void btnAddDLPnl_Click(object sender, EventArgs e)
        {
            // 加入下載面板
            appendDLPanel();
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            if (btn == null)
            {
                return;
            }
            string sBtnName = btn.Name;
            string sSendOut = string.Empty;

            if (sBtnName == "btnTellActive")
            {
                sSendOut = createDLList(QueryDownloadList.QueryActive);
            }
            else if (sBtnName == "btnTellWaiting")
            {
                sSendOut = createDLList(QueryDownloadList.QueryWaiting);
            }
            else if (sBtnName == "btnTellStopped")
            {
                sSendOut = createDLList(QueryDownloadList.QueryStopped);
            }
            else if (sBtnName == "btngetGlobalStat")
            {
                sSendOut = createDLList(QueryDownloadList.QueryAllState);
            }

            if (!string.IsNullOrEmpty(sSendOut))
            {
                sendRPC(sSendOut);
            }
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_uid) && !string.IsNullOrEmpty(_pwd) && tabCMain.SelectedTab == tabPgLogin)
            {
                txtbUID.Text = _uid;
                msktxtbPWD.Text = _pwd;
            }

            if (_bShowOnLoad)
            {
                setFormToCenterPosition();
            }
        }

        private void pnlDLContent_SizeChanged(object sender, EventArgs e)
        {
        }

        protected void modifyProperties(string propName, string sVal)
        {
            System.Configuration.Configuration configA = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
            configA.AppSettings.Settings[propName].Value = sVal;
            configA.Save(System.Configuration.ConfigurationSaveMode.Modified);
        }

        private void pnlDLItems_ControlRemoved(object sender, ControlEventArgs e)
        {
            updateDLListUILocation();
        }

        private void checkUpdate()
        {
            string ebookCopy = string.Empty;
            if (_eBookVers != null && _eBookVers.files != null && _eBookVers.files.Count > 0)
            {
                string sBKName = string.Empty;
                string sFullName = string.Empty;
                System.Version VerLocal = null;
                System.Version VerRemote = null;
                System.Diagnostics.FileVersionInfo fileInfo;
                List<string> lstUrl = new List<string>();
                string[] sURLs = null;

                _updateNow = false;

                foreach (var f in _eBookVers.files)
                {
                    sBKName = string.Format("{0}.{1}", f.name, f.type);
                    sFullName = Path.Combine(Application.StartupPath, sBKName);
                    if (!isInsideFolder(Application.StartupPath, sFullName))
                    {
                        continue;
                    }

                    if (f.settingName == string.Empty)
                    {
                        if (File.Exists(sFullName))
                        {
                            fileInfo = HLWin32.GetFileInfo(sFullName);
                            if (fileInfo != null && !string.IsNullOrEmpty(fileInfo.FileVersion))
                            {
                                VerLocal = new System.Version(fileInfo.FileVersion);
                            }
                            else
                            {
                                if (f.type == "zip" || f.type == "iso")
                                {
                                    try
                                    {
                                        VerLocal = new System.Version(Aria2Status._AppSetting.eBookZipVer);
                                    }
                                    catch (Exception)
                                    {
                                        VerLocal = new System.Version("1.0.0.0");
                                    }
                                }
                                else
                                {
                                    VerLocal = new System.Version("1.0.0.0");
                                }
                            }
                        }
                        else
                        {
                            VerLocal = new System.Version("1.0.0.0");
                        }
                    }
                    else
                    {
                        // No local file version for it: not the previous file's version either.
                        VerLocal = new System.Version("1.0.0.0");
                    }

                    //新版本
                    if (f == null)
                    {
                        VerRemote = new System.Version("1.0.0.0");
                    }
                    else if (string.IsNullOrEmpty(f.version))
                    {
                        VerRemote = new System.Version("1.0.0.0");
                    }
                    else
                    {
                        VerRemote = new System.Version(f.version);
                    }

                    if (VerRemote.CompareTo(VerLocal) > 0)
                    {
                        lstUrl.Clear();
                        lstUrl.Add(f.uri);
                        sURLs = lstUrl.ToArray();
                        ebookCopy = createDownloadBackGroundJson(f.id, string.Format("{0}{1}", sBKName, Aria2Status._DLBKFileExt), sURLs);
                        sendDLRequest(ebookCopy);
                    }
                }
                sURLs = null;
            }
        }

        private static bool isInsideFolder(string baseDir, string fullPath)
        {
            string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(fullPath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private void resetFormSize(TabPage tp)
        {
            if (tp == null)
            {
                return;
            }
            #region Resize Form Size
            string sTabPageName = tp.Name;
            if (sTabPageName == tabPgLogin.Name)
            {
                this.Width = 800;
                this.Height = 600;
                this.MaximizeBox = false;
                this.FormBorderStyle = FormBorderStyle.FixedSingle;
            }
            else
            {
                this.SuspendLayout();
                // Resize Form
                this.Width = 800;
                this.Height = 600;
                this.MaximizeBox = true;
                this.FormBorderStyle = FormBorderStyle.Sizable;

                // Move Controls
                pnlDLContent.Location = new Point(0, 0);
                pnlMainToolbar.Update();
                this.ResumeLayout();
            }
            #endregion
        }

        private void setFormToCenterPosition()
        {
            if (_notifyMsgBox != null && _notifyMsgBox.Visible)
            {
                this.Left = ((Screen.PrimaryScreen.Bounds.Width - this.ClientSize.Width) / 2) + 100000;
            }
            else
            {
                this.Left = (Screen.PrimaryScreen.Bounds.Width - this.ClientSize.Width) / 2;
            }
            this.Top = (Screen.PrimaryScreen.Bounds.Height - this.ClientSize.Height) / 2;
        }

        private void runLogin(object sender)
        {
        }

        private string getOAuthUserID()
        {
            return string.Empty;
        }

        private string getAPIToken(TelvaTo.UI.frmLogin.LoginType theLT)
        {
            string sRes = string.Empty;
            string ws_api_profile = string.Empty;
            string sLoginURL = string.Empty;

            if (theLT == UI.frmLogin.LoginType.LT_FB ||
                theLT == UI.frmLogin.LoginType.LT_Google)
            {
                if (_frmLogin.ShowModal(theLT) == DialogResult.Yes)
                {
                    string sOAuthUserID = _frmLogin.UserID;

                    Aria2Status._AppSetting.FirstLogin = sOAuthUserID == Aria2Status._AppSetting.UserID && !string.IsNullOrEmpty(sOAuthUserID) && !ckbAutoLogin.Checked;
                    Aria2Status._AppSetting.TempUserID = sOAuthUserID;

                    if (theLT == UI.frmLogin.LoginType.LT_FB)
                    {
                        sLoginURL = string.Format(_fastLogin, _apiUrl, sOAuthUserID, "wo", "fb");
                    }
                    else if (theLT == UI.frmLogin.LoginType.LT_Google)
                    {
                        sLoginURL = string.Format(_fastLogin, _apiUrl, sOAuthUserID, "wo", "google");
                    }
                }
                else
                {
                    lblLoginMsg.Text = "使用者取消登入!";
                    pnlLoginMsg.Show();
                }
            }
            else if (theLT == UI.frmLogin.LoginType.LT_EMail)
            {
                string sUID = txtbUID.Text;
                string sPwd = msktxtbPWD.Text;

                if (string.IsNullOrEmpty(sUID) || string.IsNullOrEmpty(sPwd))
                {
                    lblLoginMsg.Text = "請先輸入帳號/密碼";
                    pnlLoginMsg.Show();
                }
                else
                {
                    // Each is one path segment: escaped, so that /, ?, # or % stay part of it.
                    sLoginURL = string.Format(_loginUrl, _apiUrl, Uri.EscapeDataString(sUID), Uri.EscapeDataString(sPwd), "wo");
                }
            }

            if (string.IsNullOrEmpty(sLoginURL))
            {
                // 空白欄位與取消登入已各有訊息
                if (theLT != UI.frmLogin.LoginType.LT_EMail && theLT != UI.frmLogin.LoginType.LT_FB && theLT != UI.frmLogin.LoginType.LT_Google)
                {
                    lblLoginMsg.Text = "不支援的登入方式!";
                }
                pnlLoginMsg.Show();
            }
            else
            {
                ws_api_profile = ssWebClient.getPost(sLoginURL);
                TelvaTo.lib.WoAuth woAuth = Newtonsoft.Json.JsonConvert.DeserializeObject<TelvaTo.lib.WoAuth>(ws_api_profile);
                if (woAuth == null)
                {
                    // 沒有回應 (連線失敗或空白)
                    lblLoginMsg.Text = @"無法連線網路，請確認網路是否正常！";
                    pnlLoginMsg.Show();
                }
                else if (woAuth.isTeacherAuth())
                {
                    sRes = woAuth.token;
                }
                else if (woAuth.data_status != "succeed")
                {
                    if (theLT == UI.frmLogin.LoginType.LT_EMail)
                    {
                        lblLoginMsg.Text = string.Format("帳號密碼錯誤，無法登入!");
                    }
                    else
                    {
                        lblLoginMsg.Text = string.Format("尚未註冊，無法登入!");
                    }
                    pnlLoginMsg.Show();
                }
                else if (!woAuth.emailConfirm.StartsWith("true") && !woAuth.phoneConfirm.StartsWith("true"))
                {
                    lblLoginMsg.Text = string.Format("登入失敗，請至範例網完成註冊流程");
                    pnlLoginMsg.Show();
                }
                else if (woAuth.authKind.IndexOf("老師") < 0)
                {
                    lblLoginMsg.Text = string.Format("登入失敗，需為教師身份才能使用");
                    pnlLoginMsg.Show();
                }
            }

            if (string.IsNullOrEmpty(sRes))
            {
                Aria2Status._AppSetting.TempUserID = string.Empty;
            }
            return sRes;
        }

        private TelvaTo.UI.frmLogin.LoginType getType(string btnName)
        {
            TelvaTo.UI.frmLogin.LoginType res = TelvaTo.UI.frmLogin.LoginType.LT_None;
            if (btnName == "btnFaceBook")
            {
                res = TelvaTo.UI.frmLogin.LoginType.LT_FB;
            }
            else if (btnName == "btnGoogle")
            {
                res = TelvaTo.UI.frmLogin.LoginType.LT_Google;
            }
            else if (btnName == "btnLogin")
            {
                res = TelvaTo.UI.frmLogin.LoginType.LT_EMail;
            }
            return res;
        }

        private TelvaTo.lib.EDiscUser getUserProfile(string apiToken)
        {
            TelvaTo.lib.EDiscUser user = null;
            string sProfileUrl = string.Format(_userProfileUrl, _apiUrl, apiToken, "wo");
            Console.WriteLine(string.Format("[getUserProfile]: URL = {0}", sProfileUrl));
            string sJsonProfile = string.Empty;
            try
            {
                if (ssWebClient == null)
                {
                    ssWebClient = new HLSSocket();
                }

                Console.WriteLine(sProfileUrl);
                sJsonProfile = ssWebClient.get(sProfileUrl);
                if (string.IsNullOrEmpty(sJsonProfile))
                {
                    Console.WriteLine("sJsonProfile is Empty");
                }
            }
            catch (System.Exception getUserProfileEx)
            {
                Console.WriteLine(string.Format("[getUserProfile]: Error Message = {0}", getUserProfileEx.Message));
                return user;
            }

            Console.WriteLine("getUserProfile 1.");
            if (string.IsNullOrEmpty(sJsonProfile))
            {
                Console.WriteLine("sJsonProfile is Empty");
            }
            TelvaTo.lib.WoUserProfile woP = Newtonsoft.Json.JsonConvert.DeserializeObject<TelvaTo.lib.WoUserProfile>(sJsonProfile);

            Console.WriteLine("getUserProfile 2.");
            int[] lstSubjectA = null;
            if (woP != null && woP.data != null)
            {
                lstSubjectA = woP.data.SubjectIDs();
            }

            Console.WriteLine("getUserProfile 3.");
            string[] lstSubjectB = null;
            if (lstSubjectA != null && lstSubjectA.Length > 0)
            {
                string sSchoolListNGrade = string.Format(_schooSystemNGradeUrl, _apiUrl, apiToken, woP.data.SystemTopicID, _SubjuectSize);
                string sListB = ssWebClient.get(sSchoolListNGrade);
                TelvaTo.lib.WoSubjects woSubs = Newtonsoft.Json.JsonConvert.DeserializeObject<TelvaTo.lib.WoSubjects>(sListB);
                lstSubjectB = woSubs.getSubjectNames(lstSubjectA);
            }

            Console.WriteLine("getUserProfile 1.");
            user = new TelvaTo.lib.EDiscUser();

            Console.WriteLine("getUserProfile 2.");
            if (woP != null && woP.data != null)
            {
                Console.WriteLine("getUserProfile 3.");
                user.AccountID = woP.data.username;
                Console.WriteLine("getUserProfile 4.");
                user.AccountType = woP.data.petName;
                Console.WriteLine("getUserProfile 5.");
                user.Birthday = woP.data.birthday;
                Console.WriteLine("getUserProfile 6.");
                user.LastName = woP.data.lastname;
                Console.WriteLine("getUserProfile 7.");
                user.FirstName = woP.data.firstname;
                Console.WriteLine("getUserProfile 8.");
                user.EMail = woP.data.registeredemail;
                Console.WriteLine("getUserProfile 9.");
                user.Grade = woP.data.grade_Name;
                Console.WriteLine("getUserProfile 10.");
                user.ID = woP.data.id;
                Console.WriteLine("getUserProfile 11.");
                user.Phone = woP.data.phone;
                Console.WriteLine("getUserProfile 12.");
                user.PhoneExt = woP.data.phoneExtension;
                Console.WriteLine("getUserProfile 13.");
                user.Sex = woP.data.sex_Name;
                Console.WriteLine("getUserProfile 14.");
                if (lstSubjectB != null)
                {
                    // 授課科目加入進來
                    Console.WriteLine("getUserProfile 15.");
                    user.Subjects = new List<string>();
                    Console.WriteLine("getUserProfile 16.");
                    user.Subjects.AddRange(lstSubjectB);
                    Console.WriteLine("getUserProfile 17.");
                }
                Console.WriteLine("getUserProfile 18.");
                if (string.IsNullOrEmpty(woP.data.schoolSystem_Name))
                {
                    user.System = woP.data.schoolSystem_id_Name;
                }
                else
                {
                    user.System = woP.data.schoolSystem_Name;
                }
                Console.WriteLine("getUserProfile 19.");
                user.TeachLicenseNo = woP.data.teacherNumber;
                Console.WriteLine("getUserProfile 20.");
                user.IsEmailVerified = woP.data.emailConfirm.StartsWith("true");
                Console.WriteLine("getUserProfile 21.");
                user.IsMobilePhoneVerified = woP.data.phoneConfirm.StartsWith("true");

                Console.WriteLine("getUserProfile 22.");
                Console.WriteLine("getUserProfile 23.");
                user.City = woP.data.city_id_Name;
                Console.WriteLine("getUserProfile 24.");
                user.Area = woP.data.cityArea_id_Name;
                Console.WriteLine("getUserProfile 25.");
                if (!string.IsNullOrEmpty(woP.data.school_Name))
                {
                    user.UnitName = woP.data.school_Name;
                }
                else if (!string.IsNullOrEmpty(woP.data.school_id_Name))
                {
                    user.UnitName = woP.data.school_id_Name;
                }
                else if (!string.IsNullOrEmpty(woP.data.school_Name_Others))
                {
                    user.UnitName = woP.data.school_Name_Others;
                }

                Console.WriteLine("getUserProfile 26.");
                user.UpdateDate = woP.data.isSetName;
                Console.WriteLine("getUserProfile 27.");
            }
            Console.WriteLine("getUserProfile 28.");

            return user;
        }

        private string getHidingNID(string sid)
        {
            string sRes = string.Empty;
            if (string.IsNullOrEmpty(sid))
            {
                return sRes;
            }

            if (sid.Length > 5)
            {
                sRes = sid.Substring(0, 1);
                sRes += new string('*', sid.Length - 5);
                sRes += sid.Substring(sid.Length - 4, 4);
            }

            return sRes;
        }

        private string getUserDetail(string schoolName, string firstName, string lastName, string accountType, string phoneNo)
        {
            string sUser = string.Empty;
            try
            {
                sUser = string.Format("{0}, {1} {2}", schoolName, lastName, accountType);
            }
            catch (Exception)
            {
                sUser = string.Empty;
            }
            return sUser;
        }

        protected void showNews()
        {
            string sNews = string.Empty;
            if (_newsDlg == null)
            {
                _newsDlg = UI.NewsForm.Instance;
                _newsDlg.Owner = this;
            }

            // Read NewsUrl
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    client.Proxy = null;
                    sNews = client.DownloadString(_s3NewsUrl);
                }
            }
            catch (Exception)
            {
                sNews = string.Empty;
            }

            if (_newsDlg.setNews(sNews))
            {
                _newsDlg.ShowDialog();
            }
        }

        private void reInitOnLogon()
        {
            string ebookCopy = string.Empty;
            byte[] ebookBuff = null;

            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Proxy = null;
                    ebookBuff = client.DownloadData(_eBookVersion);
                    if (ebookBuff != null && ebookBuff.Length > 0)
                    {
                        ebookCopy = Encoding.UTF8.GetString(ebookBuff);
                    }
                }
            }
            catch (Exception ddx)
            {
                string sErrorLog = Path.Combine(Application.StartupPath, "WcDLError.log");
                if (ebookBuff != null)
                {
                    File.WriteAllBytes(sErrorLog, ebookBuff);
                }
                ebookCopy = string.Empty;
                MessageBox.Show(string.Format("更新下載失敗(reInitOnLogon{0})", ddx.Message));
            }

            if (!string.IsNullOrEmpty(ebookCopy))
            {
                try
                {
                    loadFileVersion(ebookCopy);
                    checkUpdate();
                }
                catch (Exception dxx)
                {
                    Console.WriteLine(string.Format("[reInitOnLogon]：{0}", dxx.Message));
                }
            }
        }

        private void RunPushUpdate(lib.HLPushUpdate.UpdateInfo ui)
        {
            if (ui == null)
            {
                return;
            }

            TreeNode tn;
            foreach (string s in ui.UpdateIDs)
            {
                tn = GetNodeByFileID(s);

                if (tn != null)
                {
                    tvFiles.SelectedNode = tn;
                    tvFiles_DoubleClick(tvFiles, null);
                }
            }
        }

        #region Windows Form 設計工具產生的程式碼
        /// <summary>
        /// 建立畫面上的控制項與事件
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabCMain = new TabControl();
            this.tabPgLogin = new TabPage();
            this.pnlLoginFormBox = new Panel();
            this.btnLoginMinimized = new Button();
            this.btnLoginClose = new Button();
            this.pnlAccount = new Panel();
            this.lblUIDIcon = new Label();
            this.txtbUID = new TextBox();
            this.label1 = new Label();
            this.msktxtbPWD = new MaskedTextBox();
            this.ckbKeepPwd = new CheckBox();
            this.ckbAutoLogin = new CheckBox();
            this.lnkLblForgotPwd = new LinkLabel();
            this.btnLoginCreateAccount = new Button();
            this.btnLogin = new Button();
            this.pnlLoginMsg = new Panel();
            this.lblLoginMsg = new Label();
            this.lblLoginWarringIcon = new Label();
            this.lblOtherLogin = new Label();
            this.btnFaceBook = new Button();
            this.btnGoogle = new Button();
            this.lblLoginFeedback = new Label();
            this.lblLoginRemote = new Label();
            this.btnLoginRemoteControl = new Button();
            this.lblAppVersion = new Label();
            this.tabPgLoginWindows7OrNewer = new TabPage();
            this.pnlWin7LoginSysButtons = new Panel();
            this.btnWin7LoginMinmize = new Button();
            this.btnWin7LoginHide = new Button();
            this.panel2 = new Panel();
            this.label2 = new Label();
            this.btnWin7Login = new Button();
            this.lblLogingWaiting = new Label();
            this.linkLblCreateAccount = new LinkLabel();
            this.lblWin7LoginRemoteConnect = new Label();
            this.lblWin7LoginVersion = new Label();
            this.tabPgMobileMaster = new TabPage();
            this.pnlMainContent = new Panel();
            this.pnlDLContent = new Panel();
            this.pnlDLItems = new Panel();
            this.lblDLResources = new Label();
            this.lblDLTitle = new Label();
            this.splitter1 = new Splitter();
            this.filesPNL = new Panel();
            this.tvFilesFilter = new TreeView();
            this.tvFiles = new TreeView();
            this.pnlSearch = new Panel();
            this.txtbSearch = new TextBox();
            this.lblSearchCancel = new Label();
            this.lblSearchIcon = new Label();
            this.pnlMainToolbar = new Panel();
            this.btnDLToolsLogout = new Button();
            this.lblMasterSetting = new Label();
            this.lblMasterRemote = new Label();
            this.lblMasterFeedback = new Label();
            this.pnlMasterFormBox = new Panel();
            this.btnMainMinimize = new Button();
            this.btnMainClose = new Button();
            this.tblMasterToolbar = new TableLayoutPanel();
            this.btnDLToolsAllItems = new Button();
            this.btnDLToolsDLing = new Button();
            this.btnDLToolsDLDone = new Button();
            this.tabPgTest = new TabPage();
            this.lstbMsg = new ListBox();
            this.statusPnl = new Panel();
            this.testPnl = new Panel();
            this.btnTellActive = new Button();
            this.btnTellWaiting = new Button();
            this.btnTellStopped = new Button();
            this.btngetGlobalStat = new Button();
            this.btnAddDLPnl = new Button();
            this.btnShutDown = new Button();
            this.btnReboot = new Button();
            this.btnAutoStart = new Button();
            this.btnClose = new Button();
            this.bgTimer = new System.Windows.Forms.Timer(this.components);
            this.menuStripForTreeView = new ContextMenuStrip(this.components);
            this.downloadToolStripMenuItem = new ToolStripMenuItem();
            this.notifyIcon = new NotifyIcon(this.components);
            this.MenuStripForNotifyIcon = new ContextMenuStrip(this.components);
            this.openToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.runAtStartToolStripMenuItem = new ToolStripMenuItem();
            this.shutdownOnFinishedToolStripMenuItem = new ToolStripMenuItem();
            this.settingToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.tabCMain.SuspendLayout();
            this.tabPgLogin.SuspendLayout();
            this.pnlLoginFormBox.SuspendLayout();
            this.pnlAccount.SuspendLayout();
            this.pnlLoginMsg.SuspendLayout();
            this.tabPgLoginWindows7OrNewer.SuspendLayout();
            this.pnlWin7LoginSysButtons.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPgMobileMaster.SuspendLayout();
            this.pnlMainContent.SuspendLayout();
            this.pnlDLContent.SuspendLayout();
            this.filesPNL.SuspendLayout();
            this.pnlSearch.SuspendLayout();
            this.pnlMainToolbar.SuspendLayout();
            this.pnlMasterFormBox.SuspendLayout();
            this.tblMasterToolbar.SuspendLayout();
            this.tabPgTest.SuspendLayout();
            this.testPnl.SuspendLayout();
            this.menuStripForTreeView.SuspendLayout();
            this.MenuStripForNotifyIcon.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCMain
            // 
            this.tabCMain.Controls.Add(this.tabPgLogin);
            this.tabCMain.Controls.Add(this.tabPgLoginWindows7OrNewer);
            this.tabCMain.Controls.Add(this.tabPgMobileMaster);
            this.tabCMain.Controls.Add(this.tabPgTest);
            this.tabCMain.Dock = DockStyle.Fill;
            this.tabCMain.Location = new Point(0, 0);
            this.tabCMain.Name = "tabCMain";
            this.tabCMain.SelectedIndex = 0;
            this.tabCMain.Size = new Size(800, 600);
            this.tabCMain.TabIndex = 0;
            // 
            // tabPgLogin
            // 
            this.tabPgLogin.BackColor = Color.White;
            this.tabPgLogin.Controls.Add(this.pnlAccount);
            this.tabPgLogin.Controls.Add(this.lblLoginFeedback);
            this.tabPgLogin.Controls.Add(this.lblLoginRemote);
            this.tabPgLogin.Controls.Add(this.btnLoginRemoteControl);
            this.tabPgLogin.Controls.Add(this.lblAppVersion);
            this.tabPgLogin.Controls.Add(this.pnlLoginFormBox);
            this.tabPgLogin.Location = new Point(4, 22);
            this.tabPgLogin.Name = "tabPgLogin";
            this.tabPgLogin.Size = new Size(792, 574);
            this.tabPgLogin.TabIndex = 0;
            this.tabPgLogin.Text = "登入";
            // 
            // pnlLoginFormBox
            // 
            this.pnlLoginFormBox.Controls.Add(this.btnLoginMinimized);
            this.pnlLoginFormBox.Controls.Add(this.btnLoginClose);
            this.pnlLoginFormBox.Dock = DockStyle.Top;
            this.pnlLoginFormBox.Location = new Point(0, 0);
            this.pnlLoginFormBox.Name = "pnlLoginFormBox";
            this.pnlLoginFormBox.Size = new Size(792, 35);
            this.pnlLoginFormBox.TabIndex = 10;
            // 
            // btnLoginMinimized
            // 
            this.btnLoginMinimized.Dock = DockStyle.Right;
            this.btnLoginMinimized.FlatAppearance.BorderSize = 0;
            this.btnLoginMinimized.FlatStyle = FlatStyle.Flat;
            this.btnLoginMinimized.Image = global::TelvaTo.Properties.Resources.LoginTiny;
            this.btnLoginMinimized.Location = new Point(722, 0);
            this.btnLoginMinimized.Name = "btnLoginMinimized";
            this.btnLoginMinimized.Size = new Size(35, 35);
            this.btnLoginMinimized.TabIndex = 1;
            this.btnLoginMinimized.TabStop = false;
            this.btnLoginMinimized.Text = "_";
            this.btnLoginMinimized.UseVisualStyleBackColor = true;
            this.btnLoginMinimized.Click += new EventHandler(this.btnMinimize_Click);
            this.btnLoginMinimized.MouseEnter += new EventHandler(this.btnMouse_Enter);
            this.btnLoginMinimized.MouseLeave += new EventHandler(this.btnMouse_Leave);
            // 
            // btnLoginClose
            // 
            this.btnLoginClose.Dock = DockStyle.Right;
            this.btnLoginClose.FlatAppearance.BorderSize = 0;
            this.btnLoginClose.FlatStyle = FlatStyle.Flat;
            this.btnLoginClose.Image = global::TelvaTo.Properties.Resources.LoginClose;
            this.btnLoginClose.Location = new Point(757, 0);
            this.btnLoginClose.Name = "btnLoginClose";
            this.btnLoginClose.Size = new Size(35, 35);
            this.btnLoginClose.TabIndex = 0;
            this.btnLoginClose.TabStop = false;
            this.btnLoginClose.Text = "X";
            this.btnLoginClose.UseVisualStyleBackColor = true;
            this.btnLoginClose.Click += new EventHandler(this.btnHide_Click);
            this.btnLoginClose.MouseEnter += new EventHandler(this.btnMouse_Enter);
            this.btnLoginClose.MouseLeave += new EventHandler(this.btnMouse_Leave);
            // 
            // pnlAccount
            // 
            this.pnlAccount.Anchor = AnchorStyles.None;
            this.pnlAccount.Controls.Add(this.lblUIDIcon);
            this.pnlAccount.Controls.Add(this.txtbUID);
            this.pnlAccount.Controls.Add(this.label1);
            this.pnlAccount.Controls.Add(this.msktxtbPWD);
            this.pnlAccount.Controls.Add(this.ckbKeepPwd);
            this.pnlAccount.Controls.Add(this.ckbAutoLogin);
            this.pnlAccount.Controls.Add(this.lnkLblForgotPwd);
            this.pnlAccount.Controls.Add(this.btnLoginCreateAccount);
            this.pnlAccount.Controls.Add(this.btnLogin);
            this.pnlAccount.Controls.Add(this.pnlLoginMsg);
            this.pnlAccount.Controls.Add(this.lblOtherLogin);
            this.pnlAccount.Controls.Add(this.btnFaceBook);
            this.pnlAccount.Controls.Add(this.btnGoogle);
            this.pnlAccount.Location = new Point(206, 110);
            this.pnlAccount.Name = "pnlAccount";
            this.pnlAccount.Size = new Size(380, 330);
            this.pnlAccount.TabIndex = 0;
            // 
            // lblUIDIcon
            // 
            this.lblUIDIcon.Location = new Point(0, 0);
            this.lblUIDIcon.Name = "lblUIDIcon";
            this.lblUIDIcon.Size = new Size(70, 27);
            this.lblUIDIcon.TabIndex = 20;
            this.lblUIDIcon.Text = "帳號";
            this.lblUIDIcon.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtbUID
            // 
            this.txtbUID.Location = new Point(70, 0);
            this.txtbUID.Name = "txtbUID";
            this.txtbUID.Size = new Size(310, 27);
            this.txtbUID.TabIndex = 0;
            this.txtbUID.KeyPress += new KeyPressEventHandler(this.onLoginTBKeyPressed);
            // 
            // label1
            // 
            this.label1.Location = new Point(0, 40);
            this.label1.Name = "label1";
            this.label1.Size = new Size(70, 27);
            this.label1.TabIndex = 21;
            this.label1.Text = "密碼";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // msktxtbPWD
            // 
            this.msktxtbPWD.Location = new Point(70, 40);
            this.msktxtbPWD.Name = "msktxtbPWD";
            this.msktxtbPWD.PasswordChar = '*';
            this.msktxtbPWD.Size = new Size(310, 27);
            this.msktxtbPWD.TabIndex = 1;
            this.msktxtbPWD.KeyPress += new KeyPressEventHandler(this.onLoginTBKeyPressed);
            // 
            // ckbKeepPwd
            // 
            this.ckbKeepPwd.Location = new Point(70, 78);
            this.ckbKeepPwd.Name = "ckbKeepPwd";
            this.ckbKeepPwd.Size = new Size(120, 24);
            this.ckbKeepPwd.TabIndex = 2;
            this.ckbKeepPwd.Text = "記住密碼";
            this.ckbKeepPwd.UseVisualStyleBackColor = false;
            this.ckbKeepPwd.CheckedChanged += new EventHandler(this.ckbKeepPwd_CheckedChanged);
            // 
            // ckbAutoLogin
            // 
            this.ckbAutoLogin.Location = new Point(200, 78);
            this.ckbAutoLogin.Name = "ckbAutoLogin";
            this.ckbAutoLogin.Size = new Size(120, 24);
            this.ckbAutoLogin.TabIndex = 3;
            this.ckbAutoLogin.Text = "自動登入";
            this.ckbAutoLogin.UseVisualStyleBackColor = false;
            this.ckbAutoLogin.CheckedChanged += new EventHandler(this.ckbAutoLogin_CheckedChanged);
            // 
            // lnkLblForgotPwd
            // 
            this.lnkLblForgotPwd.Location = new Point(70, 110);
            this.lnkLblForgotPwd.Name = "lnkLblForgotPwd";
            this.lnkLblForgotPwd.Size = new Size(120, 26);
            this.lnkLblForgotPwd.TabIndex = 5;
            this.lnkLblForgotPwd.TabStop = true;
            this.lnkLblForgotPwd.Text = "忘記密碼?";
            this.lnkLblForgotPwd.TextAlign = ContentAlignment.MiddleLeft;
            this.lnkLblForgotPwd.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkLblForgotPwd_LinkClicked);
            // 
            // btnLoginCreateAccount
            // 
            this.btnLoginCreateAccount.FlatAppearance.BorderSize = 0;
            this.btnLoginCreateAccount.FlatStyle = FlatStyle.Flat;
            this.btnLoginCreateAccount.ForeColor = Color.FromArgb(23, 119, 239);
            this.btnLoginCreateAccount.Location = new Point(260, 110);
            this.btnLoginCreateAccount.Name = "btnLoginCreateAccount";
            this.btnLoginCreateAccount.Size = new Size(120, 26);
            this.btnLoginCreateAccount.TabIndex = 6;
            this.btnLoginCreateAccount.Text = "建立帳號";
            this.btnLoginCreateAccount.TextAlign = ContentAlignment.MiddleRight;
            this.btnLoginCreateAccount.UseVisualStyleBackColor = true;
            this.btnLoginCreateAccount.Click += new EventHandler(this.btnLoginCreateAccount_Click);
            this.btnLoginCreateAccount.MouseEnter += new EventHandler(this.btnMouse_Enter);
            this.btnLoginCreateAccount.MouseLeave += new EventHandler(this.btnMouse_Leave);
            // 
            // btnLogin
            // 
            this.btnLogin.BackColor = Color.FromArgb(183, 228, 0);
            this.btnLogin.FlatAppearance.BorderSize = 0;
            this.btnLogin.FlatStyle = FlatStyle.Flat;
            this.btnLogin.Location = new Point(70, 145);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(310, 40);
            this.btnLogin.TabIndex = 4;
            this.btnLogin.Text = "登入";
            this.btnLogin.UseVisualStyleBackColor = false;
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            // 
            // pnlLoginMsg
            // 
            this.pnlLoginMsg.BackColor = Color.FromArgb(255, 243, 224);
            this.pnlLoginMsg.Controls.Add(this.lblLoginMsg);
            this.pnlLoginMsg.Controls.Add(this.lblLoginWarringIcon);
            this.pnlLoginMsg.Location = new Point(70, 193);
            this.pnlLoginMsg.Name = "pnlLoginMsg";
            this.pnlLoginMsg.Size = new Size(310, 48);
            this.pnlLoginMsg.TabIndex = 22;
            // 
            // lblLoginMsg
            // 
            this.lblLoginMsg.Dock = DockStyle.Fill;
            this.lblLoginMsg.ForeColor = Color.FromArgb(192, 0, 0);
            this.lblLoginMsg.Location = new Point(30, 0);
            this.lblLoginMsg.Name = "lblLoginMsg";
            this.lblLoginMsg.Size = new Size(280, 48);
            this.lblLoginMsg.TabIndex = 1;
            this.lblLoginMsg.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblLoginWarringIcon
            // 
            this.lblLoginWarringIcon.Dock = DockStyle.Left;
            this.lblLoginWarringIcon.Image = global::TelvaTo.Properties.Resources.Warning;
            this.lblLoginWarringIcon.Location = new Point(0, 0);
            this.lblLoginWarringIcon.Name = "lblLoginWarringIcon";
            this.lblLoginWarringIcon.Size = new Size(30, 48);
            this.lblLoginWarringIcon.TabIndex = 0;
            // 
            // lblOtherLogin
            // 
            this.lblOtherLogin.Location = new Point(70, 250);
            this.lblOtherLogin.Name = "lblOtherLogin";
            this.lblOtherLogin.Size = new Size(310, 24);
            this.lblOtherLogin.TabIndex = 23;
            this.lblOtherLogin.Text = "或使用以下帳號登入";
            this.lblOtherLogin.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnFaceBook
            // 
            this.btnFaceBook.Image = global::TelvaTo.Properties.Resources.fb_Color;
            this.btnFaceBook.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnFaceBook.Location = new Point(70, 280);
            this.btnFaceBook.Name = "btnFaceBook";
            this.btnFaceBook.Size = new Size(150, 40);
            this.btnFaceBook.TabIndex = 7;
            this.btnFaceBook.Text = "Facebook";
            this.btnFaceBook.UseVisualStyleBackColor = true;
            this.btnFaceBook.Click += new EventHandler(this.btnLogin_Click);
            this.btnFaceBook.MouseEnter += new EventHandler(this.btnMouse_Enter);
            this.btnFaceBook.MouseLeave += new EventHandler(this.btnMouse_Leave);
            // 
            // btnGoogle
            // 
            this.btnGoogle.Image = global::TelvaTo.Properties.Resources.Google_Color;
            this.btnGoogle.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnGoogle.Location = new Point(230, 280);
            this.btnGoogle.Name = "btnGoogle";
            this.btnGoogle.Size = new Size(150, 40);
            this.btnGoogle.TabIndex = 8;
            this.btnGoogle.Text = "Google";
            this.btnGoogle.UseVisualStyleBackColor = true;
            this.btnGoogle.Click += new EventHandler(this.btnLogin_Click);
            this.btnGoogle.MouseEnter += new EventHandler(this.btnMouse_Enter);
            this.btnGoogle.MouseLeave += new EventHandler(this.btnMouse_Leave);
            // 
            // lblLoginFeedback
            // 
            this.lblLoginFeedback.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblLoginFeedback.Cursor = Cursors.Hand;
            this.lblLoginFeedback.Image = global::TelvaTo.Properties.Resources.Info_Gray;
            this.lblLoginFeedback.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblLoginFeedback.Location = new Point(12, 538);
            this.lblLoginFeedback.Name = "lblLoginFeedback";
            this.lblLoginFeedback.Size = new Size(110, 26);
            this.lblLoginFeedback.TabIndex = 11;
            this.lblLoginFeedback.Text = "意見回饋";
            this.lblLoginFeedback.TextAlign = ContentAlignment.MiddleRight;
            this.lblLoginFeedback.Click += new EventHandler(this.lblLoginURL_Click);
            this.lblLoginFeedback.MouseEnter += new EventHandler(this.lblLoginURL_Enter);
            this.lblLoginFeedback.MouseLeave += new EventHandler(this.lblLoginURL_Leave);
            // 
            // lblLoginRemote
            // 
            this.lblLoginRemote.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblLoginRemote.Cursor = Cursors.Hand;
            this.lblLoginRemote.Image = global::TelvaTo.Properties.Resources.Camera_Gray;
            this.lblLoginRemote.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblLoginRemote.Location = new Point(132, 538);
            this.lblLoginRemote.Name = "lblLoginRemote";
            this.lblLoginRemote.Size = new Size(110, 26);
            this.lblLoginRemote.TabIndex = 12;
            this.lblLoginRemote.Text = "遠端協助";
            this.lblLoginRemote.TextAlign = ContentAlignment.MiddleRight;
            this.lblLoginRemote.Click += new EventHandler(this.lblLoginURL_Click);
            this.lblLoginRemote.MouseEnter += new EventHandler(this.lblLoginURL_Enter);
            this.lblLoginRemote.MouseLeave += new EventHandler(this.lblLoginURL_Leave);
            // 
            // btnLoginRemoteControl
            // 
            this.btnLoginRemoteControl.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnLoginRemoteControl.Location = new Point(252, 537);
            this.btnLoginRemoteControl.Name = "btnLoginRemoteControl";
            this.btnLoginRemoteControl.Size = new Size(130, 28);
            this.btnLoginRemoteControl.TabIndex = 13;
            this.btnLoginRemoteControl.Text = "下載遠端工具";
            this.btnLoginRemoteControl.UseVisualStyleBackColor = true;
            this.btnLoginRemoteControl.Click += new EventHandler(this.btnRemote_Clicked);
            // 
            // lblAppVersion
            // 
            this.lblAppVersion.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.lblAppVersion.ForeColor = Color.Gray;
            this.lblAppVersion.Location = new Point(590, 538);
            this.lblAppVersion.Name = "lblAppVersion";
            this.lblAppVersion.Size = new Size(190, 26);
            this.lblAppVersion.TabIndex = 14;
            this.lblAppVersion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tabPgLoginWindows7OrNewer
            // 
            this.tabPgLoginWindows7OrNewer.BackColor = Color.White;
            this.tabPgLoginWindows7OrNewer.Controls.Add(this.panel2);
            this.tabPgLoginWindows7OrNewer.Controls.Add(this.lblWin7LoginRemoteConnect);
            this.tabPgLoginWindows7OrNewer.Controls.Add(this.lblWin7LoginVersion);
            this.tabPgLoginWindows7OrNewer.Controls.Add(this.pnlWin7LoginSysButtons);
            this.tabPgLoginWindows7OrNewer.Location = new Point(4, 22);
            this.tabPgLoginWindows7OrNewer.Name = "tabPgLoginWindows7OrNewer";
            this.tabPgLoginWindows7OrNewer.Size = new Size(792, 574);
            this.tabPgLoginWindows7OrNewer.TabIndex = 1;
            this.tabPgLoginWindows7OrNewer.Text = "登入 (Windows 7)";
            // 
            // pnlWin7LoginSysButtons
            // 
            this.pnlWin7LoginSysButtons.Controls.Add(this.btnWin7LoginMinmize);
            this.pnlWin7LoginSysButtons.Controls.Add(this.btnWin7LoginHide);
            this.pnlWin7LoginSysButtons.Dock = DockStyle.Top;
            this.pnlWin7LoginSysButtons.Location = new Point(0, 0);
            this.pnlWin7LoginSysButtons.Name = "pnlWin7LoginSysButtons";
            this.pnlWin7LoginSysButtons.Size = new Size(792, 35);
            this.pnlWin7LoginSysButtons.TabIndex = 10;
            // 
            // btnWin7LoginMinmize
            // 
            this.btnWin7LoginMinmize.Dock = DockStyle.Right;
            this.btnWin7LoginMinmize.FlatAppearance.BorderSize = 0;
            this.btnWin7LoginMinmize.FlatStyle = FlatStyle.Flat;
            this.btnWin7LoginMinmize.Location = new Point(722, 0);
            this.btnWin7LoginMinmize.Name = "btnWin7LoginMinmize";
            this.btnWin7LoginMinmize.Size = new Size(35, 35);
            this.btnWin7LoginMinmize.TabIndex = 1;
            this.btnWin7LoginMinmize.TabStop = false;
            this.btnWin7LoginMinmize.Text = "_";
            this.btnWin7LoginMinmize.UseVisualStyleBackColor = true;
            this.btnWin7LoginMinmize.Click += new EventHandler(this.btnMinimize_Click);
            // 
            // btnWin7LoginHide
            // 
            this.btnWin7LoginHide.Dock = DockStyle.Right;
            this.btnWin7LoginHide.FlatAppearance.BorderSize = 0;
            this.btnWin7LoginHide.FlatStyle = FlatStyle.Flat;
            this.btnWin7LoginHide.Location = new Point(757, 0);
            this.btnWin7LoginHide.Name = "btnWin7LoginHide";
            this.btnWin7LoginHide.Size = new Size(35, 35);
            this.btnWin7LoginHide.TabIndex = 0;
            this.btnWin7LoginHide.TabStop = false;
            this.btnWin7LoginHide.Text = "X";
            this.btnWin7LoginHide.UseVisualStyleBackColor = true;
            this.btnWin7LoginHide.Click += new EventHandler(this.btnHide_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = AnchorStyles.None;
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.btnWin7Login);
            this.panel2.Controls.Add(this.lblLogingWaiting);
            this.panel2.Controls.Add(this.linkLblCreateAccount);
            this.panel2.Location = new Point(236, 170);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(320, 200);
            this.panel2.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Location = new Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(320, 40);
            this.label2.TabIndex = 10;
            this.label2.Text = "請按「登入」，在開啟的網頁完成登入";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnWin7Login
            // 
            this.btnWin7Login.BackColor = Color.FromArgb(183, 228, 0);
            this.btnWin7Login.FlatAppearance.BorderSize = 0;
            this.btnWin7Login.FlatStyle = FlatStyle.Flat;
            this.btnWin7Login.Location = new Point(0, 50);
            this.btnWin7Login.Name = "btnWin7Login";
            this.btnWin7Login.Size = new Size(320, 40);
            this.btnWin7Login.TabIndex = 0;
            this.btnWin7Login.Text = "登入";
            this.btnWin7Login.UseVisualStyleBackColor = false;
            this.btnWin7Login.Click += new EventHandler(this.btnWin7Login_Click);
            // 
            // lblLogingWaiting
            // 
            this.lblLogingWaiting.ForeColor = Color.FromArgb(192, 0, 0);
            this.lblLogingWaiting.Location = new Point(0, 100);
            this.lblLogingWaiting.Name = "lblLogingWaiting";
            this.lblLogingWaiting.Size = new Size(320, 30);
            this.lblLogingWaiting.TabIndex = 11;
            this.lblLogingWaiting.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // linkLblCreateAccount
            // 
            this.linkLblCreateAccount.Location = new Point(128, 140);
            this.linkLblCreateAccount.Name = "linkLblCreateAccount";
            this.linkLblCreateAccount.Size = new Size(80, 26);
            this.linkLblCreateAccount.TabIndex = 1;
            this.linkLblCreateAccount.TabStop = true;
            this.linkLblCreateAccount.Text = "建立帳號";
            this.linkLblCreateAccount.TextAlign = ContentAlignment.MiddleLeft;
            this.linkLblCreateAccount.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLblCreateAccount_LinkClicked);
            // 
            // lblWin7LoginRemoteConnect
            // 
            this.lblWin7LoginRemoteConnect.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblWin7LoginRemoteConnect.Cursor = Cursors.Hand;
            this.lblWin7LoginRemoteConnect.Image = global::TelvaTo.Properties.Resources.Camera_Gray;
            this.lblWin7LoginRemoteConnect.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblWin7LoginRemoteConnect.Location = new Point(12, 538);
            this.lblWin7LoginRemoteConnect.Name = "lblWin7LoginRemoteConnect";
            this.lblWin7LoginRemoteConnect.Size = new Size(110, 26);
            this.lblWin7LoginRemoteConnect.TabIndex = 11;
            this.lblWin7LoginRemoteConnect.Text = "遠端協助";
            this.lblWin7LoginRemoteConnect.TextAlign = ContentAlignment.MiddleRight;
            this.lblWin7LoginRemoteConnect.Click += new EventHandler(this.lblLoginURL_Click);
            this.lblWin7LoginRemoteConnect.MouseEnter += new EventHandler(this.lblLoginURL_Enter);
            this.lblWin7LoginRemoteConnect.MouseLeave += new EventHandler(this.lblLoginURL_Leave);
            // 
            // lblWin7LoginVersion
            // 
            this.lblWin7LoginVersion.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.lblWin7LoginVersion.ForeColor = Color.Gray;
            this.lblWin7LoginVersion.Location = new Point(590, 538);
            this.lblWin7LoginVersion.Name = "lblWin7LoginVersion";
            this.lblWin7LoginVersion.Size = new Size(190, 26);
            this.lblWin7LoginVersion.TabIndex = 12;
            this.lblWin7LoginVersion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tabPgMobileMaster
            // 
            this.tabPgMobileMaster.BackColor = Color.White;
            this.tabPgMobileMaster.Controls.Add(this.pnlMainContent);
            this.tabPgMobileMaster.Controls.Add(this.pnlMainToolbar);
            this.tabPgMobileMaster.Location = new Point(4, 22);
            this.tabPgMobileMaster.Name = "tabPgMobileMaster";
            this.tabPgMobileMaster.Size = new Size(792, 574);
            this.tabPgMobileMaster.TabIndex = 2;
            this.tabPgMobileMaster.Text = "下載";
            // 
            // pnlMainToolbar
            // 
            this.pnlMainToolbar.Controls.Add(this.btnDLToolsLogout);
            this.pnlMainToolbar.Controls.Add(this.lblMasterSetting);
            this.pnlMainToolbar.Controls.Add(this.lblMasterRemote);
            this.pnlMainToolbar.Controls.Add(this.lblMasterFeedback);
            this.pnlMainToolbar.Controls.Add(this.pnlMasterFormBox);
            this.pnlMainToolbar.Controls.Add(this.tblMasterToolbar);
            this.pnlMainToolbar.Dock = DockStyle.Top;
            this.pnlMainToolbar.Location = new Point(0, 0);
            this.pnlMainToolbar.Name = "pnlMainToolbar";
            this.pnlMainToolbar.Size = new Size(792, 40);
            this.pnlMainToolbar.TabIndex = 0;
            // 
            // tblMasterToolbar
            // 
            this.tblMasterToolbar.ColumnCount = 3;
            this.tblMasterToolbar.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tblMasterToolbar.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tblMasterToolbar.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tblMasterToolbar.Controls.Add(this.btnDLToolsAllItems, 0, 0);
            this.tblMasterToolbar.Controls.Add(this.btnDLToolsDLing, 1, 0);
            this.tblMasterToolbar.Controls.Add(this.btnDLToolsDLDone, 2, 0);
            this.tblMasterToolbar.Dock = DockStyle.Left;
            this.tblMasterToolbar.Location = new Point(0, 0);
            this.tblMasterToolbar.Name = "tblMasterToolbar";
            this.tblMasterToolbar.RowCount = 1;
            this.tblMasterToolbar.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tblMasterToolbar.Size = new Size(270, 40);
            this.tblMasterToolbar.TabIndex = 0;
            this.tblMasterToolbar.CellPaint += new TableLayoutCellPaintEventHandler(this.tblpnlTools_CellPaint);
            // 
            // btnDLToolsAllItems
            // 
            this.btnDLToolsAllItems.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnDLToolsAllItems.Dock = DockStyle.Fill;
            this.btnDLToolsAllItems.FlatAppearance.BorderSize = 0;
            this.btnDLToolsAllItems.FlatStyle = FlatStyle.Flat;
            this.btnDLToolsAllItems.Location = new Point(3, 3);
            this.btnDLToolsAllItems.Name = "btnDLToolsAllItems";
            this.btnDLToolsAllItems.Size = new Size(84, 34);
            this.btnDLToolsAllItems.TabIndex = 0;
            this.btnDLToolsAllItems.Text = "全部";
            this.btnDLToolsAllItems.UseVisualStyleBackColor = true;
            this.btnDLToolsAllItems.Click += new EventHandler(this.DLItemArrange_Clicked);
            // 
            // btnDLToolsDLing
            // 
            this.btnDLToolsDLing.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnDLToolsDLing.Dock = DockStyle.Fill;
            this.btnDLToolsDLing.FlatAppearance.BorderSize = 0;
            this.btnDLToolsDLing.FlatStyle = FlatStyle.Flat;
            this.btnDLToolsDLing.Location = new Point(93, 3);
            this.btnDLToolsDLing.Name = "btnDLToolsDLing";
            this.btnDLToolsDLing.Size = new Size(84, 34);
            this.btnDLToolsDLing.TabIndex = 1;
            this.btnDLToolsDLing.Text = "下載中";
            this.btnDLToolsDLing.UseVisualStyleBackColor = true;
            this.btnDLToolsDLing.Click += new EventHandler(this.DLItemArrange_Clicked);
            // 
            // btnDLToolsDLDone
            // 
            this.btnDLToolsDLDone.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnDLToolsDLDone.Dock = DockStyle.Fill;
            this.btnDLToolsDLDone.FlatAppearance.BorderSize = 0;
            this.btnDLToolsDLDone.FlatStyle = FlatStyle.Flat;
            this.btnDLToolsDLDone.Location = new Point(183, 3);
            this.btnDLToolsDLDone.Name = "btnDLToolsDLDone";
            this.btnDLToolsDLDone.Size = new Size(84, 34);
            this.btnDLToolsDLDone.TabIndex = 2;
            this.btnDLToolsDLDone.Text = "已完成";
            this.btnDLToolsDLDone.UseVisualStyleBackColor = true;
            this.btnDLToolsDLDone.Click += new EventHandler(this.DLItemArrange_Clicked);
            // 
            // pnlMasterFormBox
            // 
            this.pnlMasterFormBox.Controls.Add(this.btnMainMinimize);
            this.pnlMasterFormBox.Controls.Add(this.btnMainClose);
            this.pnlMasterFormBox.Dock = DockStyle.Right;
            this.pnlMasterFormBox.Location = new Point(712, 0);
            this.pnlMasterFormBox.Name = "pnlMasterFormBox";
            this.pnlMasterFormBox.Size = new Size(80, 40);
            this.pnlMasterFormBox.TabIndex = 5;
            // 
            // btnMainMinimize
            // 
            this.btnMainMinimize.Dock = DockStyle.Right;
            this.btnMainMinimize.FlatAppearance.BorderSize = 0;
            this.btnMainMinimize.FlatStyle = FlatStyle.Flat;
            this.btnMainMinimize.Image = global::TelvaTo.Properties.Resources.LoginTiny;
            this.btnMainMinimize.Location = new Point(0, 0);
            this.btnMainMinimize.Name = "btnMainMinimize";
            this.btnMainMinimize.Size = new Size(40, 40);
            this.btnMainMinimize.TabIndex = 1;
            this.btnMainMinimize.TabStop = false;
            this.btnMainMinimize.Text = "_";
            this.btnMainMinimize.UseVisualStyleBackColor = true;
            this.btnMainMinimize.Click += new EventHandler(this.btnMinimize_Click);
            this.btnMainMinimize.MouseEnter += new EventHandler(this.btnMouse_Enter);
            this.btnMainMinimize.MouseLeave += new EventHandler(this.btnMouse_Leave);
            // 
            // btnMainClose
            // 
            this.btnMainClose.Dock = DockStyle.Right;
            this.btnMainClose.FlatAppearance.BorderSize = 0;
            this.btnMainClose.FlatStyle = FlatStyle.Flat;
            this.btnMainClose.Image = global::TelvaTo.Properties.Resources.LoginClose;
            this.btnMainClose.Location = new Point(40, 0);
            this.btnMainClose.Name = "btnMainClose";
            this.btnMainClose.Size = new Size(40, 40);
            this.btnMainClose.TabIndex = 0;
            this.btnMainClose.TabStop = false;
            this.btnMainClose.Text = "X";
            this.btnMainClose.UseVisualStyleBackColor = true;
            this.btnMainClose.Click += new EventHandler(this.btnHide_Click);
            this.btnMainClose.MouseEnter += new EventHandler(this.btnMouse_Enter);
            this.btnMainClose.MouseLeave += new EventHandler(this.btnMouse_Leave);
            // 
            // lblMasterFeedback
            // 
            this.lblMasterFeedback.Cursor = Cursors.Hand;
            this.lblMasterFeedback.Dock = DockStyle.Right;
            this.lblMasterFeedback.Image = global::TelvaTo.Properties.Resources.Info_Gray;
            this.lblMasterFeedback.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblMasterFeedback.Location = new Point(622, 0);
            this.lblMasterFeedback.Name = "lblMasterFeedback";
            this.lblMasterFeedback.Size = new Size(90, 40);
            this.lblMasterFeedback.TabIndex = 4;
            this.lblMasterFeedback.Text = "意見回饋";
            this.lblMasterFeedback.TextAlign = ContentAlignment.MiddleRight;
            this.lblMasterFeedback.Click += new EventHandler(this.ToolStripMenuItem_Click);
            // 
            // lblMasterRemote
            // 
            this.lblMasterRemote.Cursor = Cursors.Hand;
            this.lblMasterRemote.Dock = DockStyle.Right;
            this.lblMasterRemote.Image = global::TelvaTo.Properties.Resources.Camera_Gray;
            this.lblMasterRemote.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblMasterRemote.Location = new Point(532, 0);
            this.lblMasterRemote.Name = "lblMasterRemote";
            this.lblMasterRemote.Size = new Size(90, 40);
            this.lblMasterRemote.TabIndex = 3;
            this.lblMasterRemote.Text = "遠端協助";
            this.lblMasterRemote.TextAlign = ContentAlignment.MiddleRight;
            this.lblMasterRemote.Click += new EventHandler(this.ToolStripMenuItem_Click);
            // 
            // lblMasterSetting
            // 
            this.lblMasterSetting.Cursor = Cursors.Hand;
            this.lblMasterSetting.Dock = DockStyle.Right;
            this.lblMasterSetting.Image = global::TelvaTo.Properties.Resources.Setting;
            this.lblMasterSetting.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblMasterSetting.Location = new Point(462, 0);
            this.lblMasterSetting.Name = "lblMasterSetting";
            this.lblMasterSetting.Size = new Size(70, 40);
            this.lblMasterSetting.TabIndex = 2;
            this.lblMasterSetting.Text = "設定";
            this.lblMasterSetting.TextAlign = ContentAlignment.MiddleRight;
            this.lblMasterSetting.Click += new EventHandler(this.ToolStripMenuItem_Click);
            // 
            // btnDLToolsLogout
            // 
            this.btnDLToolsLogout.Dock = DockStyle.Right;
            this.btnDLToolsLogout.FlatAppearance.BorderSize = 0;
            this.btnDLToolsLogout.FlatStyle = FlatStyle.Flat;
            this.btnDLToolsLogout.Location = new Point(322, 0);
            this.btnDLToolsLogout.Name = "btnDLToolsLogout";
            this.btnDLToolsLogout.Size = new Size(140, 40);
            this.btnDLToolsLogout.TabIndex = 1;
            this.btnDLToolsLogout.TextAlign = ContentAlignment.MiddleRight;
            this.btnDLToolsLogout.UseVisualStyleBackColor = true;
            this.btnDLToolsLogout.Click += new EventHandler(this.ToolStripMenuItem_Click);
            // 
            // pnlMainContent
            // 
            this.pnlMainContent.Controls.Add(this.pnlDLContent);
            this.pnlMainContent.Controls.Add(this.splitter1);
            this.pnlMainContent.Controls.Add(this.filesPNL);
            this.pnlMainContent.Dock = DockStyle.Fill;
            this.pnlMainContent.Location = new Point(0, 40);
            this.pnlMainContent.Name = "pnlMainContent";
            this.pnlMainContent.Size = new Size(792, 534);
            this.pnlMainContent.TabIndex = 1;
            // 
            // filesPNL
            // 
            this.filesPNL.Controls.Add(this.tvFilesFilter);
            this.filesPNL.Controls.Add(this.tvFiles);
            this.filesPNL.Controls.Add(this.pnlSearch);
            this.filesPNL.Dock = DockStyle.Left;
            this.filesPNL.Location = new Point(0, 0);
            this.filesPNL.Name = "filesPNL";
            this.filesPNL.Size = new Size(220, 534);
            this.filesPNL.TabIndex = 0;
            // 
            // pnlSearch
            // 
            this.pnlSearch.Controls.Add(this.txtbSearch);
            this.pnlSearch.Controls.Add(this.lblSearchCancel);
            this.pnlSearch.Controls.Add(this.lblSearchIcon);
            this.pnlSearch.Dock = DockStyle.Top;
            this.pnlSearch.Location = new Point(0, 0);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Padding = new Padding(3);
            this.pnlSearch.Size = new Size(220, 32);
            this.pnlSearch.TabIndex = 0;
            // 
            // lblSearchIcon
            // 
            this.lblSearchIcon.Dock = DockStyle.Left;
            this.lblSearchIcon.Location = new Point(3, 3);
            this.lblSearchIcon.Name = "lblSearchIcon";
            this.lblSearchIcon.Size = new Size(40, 26);
            this.lblSearchIcon.TabIndex = 0;
            this.lblSearchIcon.Text = "搜尋";
            this.lblSearchIcon.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblSearchCancel
            // 
            this.lblSearchCancel.Cursor = Cursors.Hand;
            this.lblSearchCancel.Dock = DockStyle.Right;
            this.lblSearchCancel.Location = new Point(193, 3);
            this.lblSearchCancel.Name = "lblSearchCancel";
            this.lblSearchCancel.Size = new Size(24, 26);
            this.lblSearchCancel.TabIndex = 2;
            this.lblSearchCancel.Text = "X";
            this.lblSearchCancel.TextAlign = ContentAlignment.MiddleCenter;
            this.lblSearchCancel.Click += new EventHandler(this.lblSearchCancel_Click);
            // 
            // txtbSearch
            // 
            this.txtbSearch.Dock = DockStyle.Fill;
            this.txtbSearch.Location = new Point(43, 3);
            this.txtbSearch.Name = "txtbSearch";
            this.txtbSearch.Size = new Size(150, 27);
            this.txtbSearch.TabIndex = 1;
            this.txtbSearch.Text = _defaultSearch;
            this.txtbSearch.TextChanged += new EventHandler(this.txtbSearch_TextChanged);
            this.txtbSearch.Enter += new EventHandler(this.txtbSearch_Enter);
            this.txtbSearch.Leave += new EventHandler(this.txtbSearch_Leave);
            // 
            // tvFiles
            // 
            this.tvFiles.Dock = DockStyle.Fill;
            this.tvFiles.HideSelection = false;
            this.tvFiles.Location = new Point(0, 32);
            this.tvFiles.Name = "tvFiles";
            this.tvFiles.Size = new Size(220, 502);
            this.tvFiles.TabIndex = 1;
            this.tvFiles.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.downloadNode_Click);
            this.tvFiles.DoubleClick += new EventHandler(this.tvFiles_DoubleClick);
            this.tvFiles.MouseDown += new MouseEventHandler(this.tvFiles_MouseDown);
            // 
            // tvFilesFilter
            // 
            this.tvFilesFilter.Dock = DockStyle.Fill;
            this.tvFilesFilter.HideSelection = false;
            this.tvFilesFilter.Location = new Point(0, 32);
            this.tvFilesFilter.Name = "tvFilesFilter";
            this.tvFilesFilter.Size = new Size(220, 502);
            this.tvFilesFilter.TabIndex = 2;
            this.tvFilesFilter.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.downloadNode_Click);
            this.tvFilesFilter.DoubleClick += new EventHandler(this.tvFiles_DoubleClick);
            // 
            // splitter1
            // 
            this.splitter1.Location = new Point(220, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(3, 534);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // pnlDLContent
            // 
            this.pnlDLContent.Controls.Add(this.pnlDLItems);
            this.pnlDLContent.Controls.Add(this.lblDLResources);
            this.pnlDLContent.Controls.Add(this.lblDLTitle);
            this.pnlDLContent.Dock = DockStyle.Fill;
            this.pnlDLContent.Location = new Point(223, 0);
            this.pnlDLContent.Name = "pnlDLContent";
            this.pnlDLContent.Size = new Size(569, 534);
            this.pnlDLContent.TabIndex = 2;
            this.pnlDLContent.SizeChanged += new EventHandler(this.pnlDLContent_SizeChanged);
            this.pnlDLContent.Resize += new EventHandler(this.pnlDLContent_Resize);
            // 
            // lblDLTitle
            // 
            this.lblDLTitle.Dock = DockStyle.Top;
            this.lblDLTitle.Location = new Point(0, 0);
            this.lblDLTitle.Name = "lblDLTitle";
            this.lblDLTitle.Padding = new Padding(8, 0, 0, 0);
            this.lblDLTitle.Size = new Size(569, 36);
            this.lblDLTitle.TabIndex = 0;
            this.lblDLTitle.Text = "下載清單";
            this.lblDLTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDLResources
            // 
            this.lblDLResources.Dock = DockStyle.Top;
            this.lblDLResources.Location = new Point(0, 36);
            this.lblDLResources.Name = "lblDLResources";
            this.lblDLResources.Size = new Size(569, 4);
            this.lblDLResources.TabIndex = 1;
            this.lblDLResources.Paint += new PaintEventHandler(this.lblDLResources_Paint);
            // 
            // pnlDLItems
            // 
            this.pnlDLItems.AutoScroll = true;
            this.pnlDLItems.Dock = DockStyle.Fill;
            this.pnlDLItems.Location = new Point(0, 40);
            this.pnlDLItems.Name = "pnlDLItems";
            this.pnlDLItems.Size = new Size(569, 494);
            this.pnlDLItems.TabIndex = 2;
            this.pnlDLItems.ControlRemoved += new ControlEventHandler(this.pnlDLItems_ControlRemoved);
            // 
            // tabPgTest
            // 
            this.tabPgTest.Controls.Add(this.lstbMsg);
            this.tabPgTest.Controls.Add(this.statusPnl);
            this.tabPgTest.Controls.Add(this.testPnl);
            this.tabPgTest.Location = new Point(4, 22);
            this.tabPgTest.Name = "tabPgTest";
            this.tabPgTest.Size = new Size(792, 574);
            this.tabPgTest.TabIndex = 3;
            this.tabPgTest.Text = "測試";
            this.tabPgTest.UseVisualStyleBackColor = true;
            // 
            // testPnl
            // 
            this.testPnl.Controls.Add(this.btnTellActive);
            this.testPnl.Controls.Add(this.btnTellWaiting);
            this.testPnl.Controls.Add(this.btnTellStopped);
            this.testPnl.Controls.Add(this.btngetGlobalStat);
            this.testPnl.Controls.Add(this.btnAddDLPnl);
            this.testPnl.Controls.Add(this.btnShutDown);
            this.testPnl.Controls.Add(this.btnReboot);
            this.testPnl.Controls.Add(this.btnAutoStart);
            this.testPnl.Controls.Add(this.btnClose);
            this.testPnl.Dock = DockStyle.Top;
            this.testPnl.Location = new Point(0, 0);
            this.testPnl.Name = "testPnl";
            this.testPnl.Size = new Size(792, 76);
            this.testPnl.TabIndex = 0;
            // 
            // btnTellActive
            // 
            this.btnTellActive.Location = new Point(6, 6);
            this.btnTellActive.Name = "btnTellActive";
            this.btnTellActive.Size = new Size(150, 28);
            this.btnTellActive.TabIndex = 0;
            this.btnTellActive.Text = "tellActive";
            this.btnTellActive.UseVisualStyleBackColor = true;
            this.btnTellActive.Click += new EventHandler(this.btnQuery_Click);
            // 
            // btnTellWaiting
            // 
            this.btnTellWaiting.Location = new Point(162, 6);
            this.btnTellWaiting.Name = "btnTellWaiting";
            this.btnTellWaiting.Size = new Size(150, 28);
            this.btnTellWaiting.TabIndex = 1;
            this.btnTellWaiting.Text = "tellWaiting";
            this.btnTellWaiting.UseVisualStyleBackColor = true;
            this.btnTellWaiting.Click += new EventHandler(this.btnQuery_Click);
            // 
            // btnTellStopped
            // 
            this.btnTellStopped.Location = new Point(318, 6);
            this.btnTellStopped.Name = "btnTellStopped";
            this.btnTellStopped.Size = new Size(150, 28);
            this.btnTellStopped.TabIndex = 2;
            this.btnTellStopped.Text = "tellStopped";
            this.btnTellStopped.UseVisualStyleBackColor = true;
            this.btnTellStopped.Click += new EventHandler(this.btnQuery_Click);
            // 
            // btngetGlobalStat
            // 
            this.btngetGlobalStat.Location = new Point(474, 6);
            this.btngetGlobalStat.Name = "btngetGlobalStat";
            this.btngetGlobalStat.Size = new Size(150, 28);
            this.btngetGlobalStat.TabIndex = 3;
            this.btngetGlobalStat.Text = "getGlobalStat";
            this.btngetGlobalStat.UseVisualStyleBackColor = true;
            this.btngetGlobalStat.Click += new EventHandler(this.btnQuery_Click);
            // 
            // btnAddDLPnl
            // 
            this.btnAddDLPnl.Location = new Point(6, 40);
            this.btnAddDLPnl.Name = "btnAddDLPnl";
            this.btnAddDLPnl.Size = new Size(150, 28);
            this.btnAddDLPnl.TabIndex = 4;
            this.btnAddDLPnl.Text = "加入下載面板";
            this.btnAddDLPnl.UseVisualStyleBackColor = true;
            this.btnAddDLPnl.Click += new EventHandler(this.btnAddDLPnl_Click);
            // 
            // btnShutDown
            // 
            this.btnShutDown.Location = new Point(162, 40);
            this.btnShutDown.Name = "btnShutDown";
            this.btnShutDown.Size = new Size(150, 28);
            this.btnShutDown.TabIndex = 5;
            this.btnShutDown.Text = "關機";
            this.btnShutDown.UseVisualStyleBackColor = true;
            this.btnShutDown.Click += new EventHandler(this.btnShutDown_Click);
            // 
            // btnReboot
            // 
            this.btnReboot.Location = new Point(318, 40);
            this.btnReboot.Name = "btnReboot";
            this.btnReboot.Size = new Size(150, 28);
            this.btnReboot.TabIndex = 6;
            this.btnReboot.Text = "重新開機";
            this.btnReboot.UseVisualStyleBackColor = true;
            this.btnReboot.Click += new EventHandler(this.btnReboot_Click);
            // 
            // btnAutoStart
            // 
            this.btnAutoStart.Location = new Point(474, 40);
            this.btnAutoStart.Name = "btnAutoStart";
            this.btnAutoStart.Size = new Size(150, 28);
            this.btnAutoStart.TabIndex = 7;
            this.btnAutoStart.Text = "開機啟動";
            this.btnAutoStart.UseVisualStyleBackColor = true;
            this.btnAutoStart.Click += new EventHandler(this.btnAutoStart_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(630, 40);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(150, 28);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "結束";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // statusPnl
            // 
            this.statusPnl.Dock = DockStyle.Bottom;
            this.statusPnl.Location = new Point(0, 550);
            this.statusPnl.Name = "statusPnl";
            this.statusPnl.Size = new Size(792, 24);
            this.statusPnl.TabIndex = 2;
            // 
            // lstbMsg
            // 
            this.lstbMsg.Dock = DockStyle.Fill;
            this.lstbMsg.HorizontalScrollbar = true;
            this.lstbMsg.IntegralHeight = false;
            this.lstbMsg.Location = new Point(0, 76);
            this.lstbMsg.Name = "lstbMsg";
            this.lstbMsg.Size = new Size(792, 474);
            this.lstbMsg.TabIndex = 1;
            // 
            // bgTimer
            // 
            this.bgTimer.Enabled = true;
            this.bgTimer.Interval = 1000;
            this.bgTimer.Tick += new EventHandler(this.bgTimer_Tick);
            // 
            // menuStripForTreeView
            // 
            this.menuStripForTreeView.Items.AddRange(new ToolStripItem[] {
            this.downloadToolStripMenuItem});
            this.menuStripForTreeView.Name = "menuStripForTreeView";
            this.menuStripForTreeView.Size = new Size(101, 26);
            // 
            // downloadToolStripMenuItem
            // 
            this.downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
            this.downloadToolStripMenuItem.Size = new Size(100, 22);
            this.downloadToolStripMenuItem.Text = "下載";
            this.downloadToolStripMenuItem.Click += new EventHandler(this.ToolStripMenuItem_Click);
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.MenuStripForNotifyIcon;
            this.notifyIcon.Icon = this.Icon;
            this.notifyIcon.Text = "數位教材下載器";
            this.notifyIcon.Visible = true;
            this.notifyIcon.MouseDoubleClick += new MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // MenuStripForNotifyIcon
            // 
            this.MenuStripForNotifyIcon.Items.AddRange(new ToolStripItem[] {
            this.openToolStripMenuItem,
            this.toolStripSeparator1,
            this.runAtStartToolStripMenuItem,
            this.shutdownOnFinishedToolStripMenuItem,
            this.settingToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.MenuStripForNotifyIcon.Name = "MenuStripForNotifyIcon";
            this.MenuStripForNotifyIcon.Size = new Size(161, 148);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new Size(160, 22);
            this.openToolStripMenuItem.Text = "開啟";
            this.openToolStripMenuItem.Click += new EventHandler(this.ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(157, 6);
            // 
            // runAtStartToolStripMenuItem
            // 
            this.runAtStartToolStripMenuItem.Name = "runAtStartToolStripMenuItem";
            this.runAtStartToolStripMenuItem.Size = new Size(160, 22);
            this.runAtStartToolStripMenuItem.Text = "開機時啟動";
            this.runAtStartToolStripMenuItem.Click += new EventHandler(this.ToolStripMenuItem_Click);
            // 
            // shutdownOnFinishedToolStripMenuItem
            // 
            this.shutdownOnFinishedToolStripMenuItem.Name = "shutdownOnFinishedToolStripMenuItem";
            this.shutdownOnFinishedToolStripMenuItem.Size = new Size(160, 22);
            this.shutdownOnFinishedToolStripMenuItem.Text = "下載完成後關機";
            this.shutdownOnFinishedToolStripMenuItem.Click += new EventHandler(this.ToolStripMenuItem_Click);
            // 
            // settingToolStripMenuItem
            // 
            this.settingToolStripMenuItem.Name = "settingToolStripMenuItem";
            this.settingToolStripMenuItem.Size = new Size(160, 22);
            this.settingToolStripMenuItem.Text = "設定";
            this.settingToolStripMenuItem.Click += new EventHandler(this.ToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new Size(160, 22);
            this.aboutToolStripMenuItem.Text = "關於";
            this.aboutToolStripMenuItem.Click += new EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(157, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(160, 22);
            this.exitToolStripMenuItem.Text = "結束";
            this.exitToolStripMenuItem.Click += new EventHandler(this.ToolStripMenuItem_Click);
            // 
            // frmMain
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.tabCMain);
            this.Font = new Font("微軟正黑體", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "數位教材下載器";
            this.Activated += new EventHandler(this.frmMain_Activated);
            this.Shown += new EventHandler(this.frmMain_Shown);
            this.SizeChanged += new EventHandler(this.frmMain_SizeChanged);
            this.VisibleChanged += new EventHandler(this.frmMain_VisibleChanged);
            this.tabCMain.ResumeLayout(false);
            this.tabPgLogin.ResumeLayout(false);
            this.pnlLoginFormBox.ResumeLayout(false);
            this.pnlAccount.ResumeLayout(false);
            this.pnlAccount.PerformLayout();
            this.pnlLoginMsg.ResumeLayout(false);
            this.tabPgLoginWindows7OrNewer.ResumeLayout(false);
            this.pnlWin7LoginSysButtons.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabPgMobileMaster.ResumeLayout(false);
            this.pnlMainContent.ResumeLayout(false);
            this.pnlDLContent.ResumeLayout(false);
            this.filesPNL.ResumeLayout(false);
            this.pnlSearch.ResumeLayout(false);
            this.pnlSearch.PerformLayout();
            this.pnlMainToolbar.ResumeLayout(false);
            this.pnlMasterFormBox.ResumeLayout(false);
            this.tblMasterToolbar.ResumeLayout(false);
            this.tabPgTest.ResumeLayout(false);
            this.testPnl.ResumeLayout(false);
            this.menuStripForTreeView.ResumeLayout(false);
            this.MenuStripForNotifyIcon.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region 初始化 UI
        /// <summary>
        /// 建構式在 InitializeComponent 之後呼叫：依系統設定還原畫面、讀取記住的登入資訊
        /// </summary>
        private void initUI()
        {
            //影藏tab菜單
            tabCMain.Appearance = TabAppearance.FlatButtons;
            // As SettingForm and NotifyMsgBox do: fixed 1-pixel tab headers, so pages change only
            // from code.
            tabCMain.ItemSize = new Size(0, 1);
            tabCMain.SizeMode = TabSizeMode.Fixed;

            //記住密碼、自動登入、開機時啟動
            lib.appSetting setting = Aria2Status._AppSetting;
            if (setting != null)
            {
                // The boxes only show the saved values here. Their CheckedChanged handlers would
                // save the half-restored pair (and clear the kept login), so they are held off.
                ckbKeepPwd.CheckedChanged -= new EventHandler(this.ckbKeepPwd_CheckedChanged);
                ckbAutoLogin.CheckedChanged -= new EventHandler(this.ckbAutoLogin_CheckedChanged);
                ckbKeepPwd.Checked = setting.RememberPassword;
                ckbAutoLogin.Checked = setting.AutoLogin;
                ckbKeepPwd.CheckedChanged += new EventHandler(this.ckbKeepPwd_CheckedChanged);
                ckbAutoLogin.CheckedChanged += new EventHandler(this.ckbAutoLogin_CheckedChanged);
                runAtStartToolStripMenuItem.Checked = setting.RunOnStart;
            }

            //讀取記住的帳號密碼 (由 frmMain_Shown 填入欄位)
            loadLoginInfo();

            //版本
            string sVersion = string.Format("V.{0}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
            lblAppVersion.Text = sVersion;
            lblWin7LoginVersion.Text = sVersion;

            //各頁的初始狀態：隱藏登入訊息，檔案樹在搜尋結果之前
            pnlLoginMsg.Hide();
            lblSearchCancel.Visible = false;
            tvFiles.BringToFront();

            //FB/Google 登入視窗
            _frmLogin = UI.frmLogin.getInstance(this);

            //公告視窗：以 Hide() 結束 ShowDialog 時給 Cancel
            _newsDlg.VisibleChanged += new EventHandler(this.newsDlg_VisibleChanged);
        }

        /// <summary>
        /// The news box ends its ShowDialog with Hide() alone. .NET then returns Cancel; Mono's
        /// ShowDialog disables every other open form and enables them again only when the dialog
        /// closes with a DialogResult, so without one the main form stays disabled. The box gets
        /// the Cancel here as it hides.
        /// </summary>
        private void newsDlg_VisibleChanged(object sender, EventArgs e)
        {
            if (!_newsDlg.Visible && _newsDlg.Modal)
            {
                _newsDlg.DialogResult = DialogResult.Cancel;
            }
        }
        #endregion
    }
}
