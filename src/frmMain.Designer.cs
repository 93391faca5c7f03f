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
                                string strJson = string.Empty;
                                if (onefile.Status == S3Files.DownloadStatus.Downloading)
                                {
                                    strJson = createDLStatusJson(onefile.ID, onefile.GID);
                                    sendRPC(strJson);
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
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;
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
            string sRes = string.Empty;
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
            }
            else if (qLst == QueryDownloadList.QueryStopped)
            {
                jRPC["method"] = "aria2.tellStopped";
            }
            else if (qLst == QueryDownloadList.QueryAllState)
            {
                jRPC["method"] = "aria2.getGlobalStat";
            }


            sRes = Newtonsoft.Json.JsonConvert.SerializeObject(jRPC);
            return sRes;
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
            string strCurProcessID = string.Empty;
            string strExeLocation = string.Empty;

            strCurProcessID = "null";
            strExeLocation = Application.ExecutablePath;
            string strCommand = Aria2Status._updateParams;

            strCommand = string.Format(strCommand
                                        , 3
                                        , _ClassName
                                        , strCurProcessID
                                        , strExeLocation);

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
            dlPanel.Name = "Pnl" + System.DateTime.Now.ToString("yyyyMMddHHnnss");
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
                                        VerLocal = new System.Version(Aria2Status._AppSetting.eBookZipVer.ToString());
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
            string sRes = string.Empty;

            return sRes;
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
                    sLoginURL = string.Format(_loginUrl, _apiUrl, sUID, sPwd, "wo");
                }
            }

            if (string.IsNullOrEmpty(sLoginURL))
            {
                lblLoginMsg.Text = "不支援的登入方式!";
                pnlLoginMsg.Show();
            }
            else
            {
                ws_api_profile = ssWebClient.getPost(sLoginURL);
                TelvaTo.lib.WoAuth woAuth = Newtonsoft.Json.JsonConvert.DeserializeObject<TelvaTo.lib.WoAuth>(ws_api_profile);
                if (woAuth.isTeacherAuth())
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
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;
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
    }
}
