/*
 * A user control shows one download row: its file name, a progress bar with size and
 * time-remaining text, a status icon, and buttons for start/pause, remove, open folder and
 * install. The owning frmMain creates each row, feeds byte counts through setProgressbar and state
 * changes through setDLStatus, and receives the user's pause, resume and remove requests through
 * DownloadOperation, keyed by the row's id and gid. _status drives most of the display:
 * setDLStatus stores it, and setProgressbar, the hover handlers and ShowAskUpdateEBook read it.
 * The Tag of the start/pause button, compared with btnStartTitle and btnPauseTitle, decides
 * whether a click resumes or pauses.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using static TelvaTo.S3Files;


namespace TelvaTo.UI
{
    public partial class DownloadItem : UserControl
    {
        /// <summary>
        /// Prepended to the id to form the control's Name, e.g. id "42" gives "Ctrl-42".
        /// </summary>
        public static String PrefixName = "Ctrl-";
        /// <summary>
        /// Compared with the start/pause button's Tag; the designer gives that Tag this same text,
        /// so a fresh row's first click resumes.
        /// </summary>
        public static String btnStartTitle = "開始";
        public static String btnPauseTitle = "暫停";

        /// <summary>
        /// Cast to int and passed as the first installer argument, so the numeric values matter:
        /// Normal 1, EBook 2, Exam 3.
        /// </summary>
        public enum ActionCode
        {
            None = 0,
            Normal = 1,
            EBook = 2,
            Exam = 3
        }

        protected string _installExeName = "telledor_installer.exe";
	    /// <summary>
	    /// Placeholders: {0} action code number, {1} file name without extension, {2} full file
	    /// path, {3} destination drive, {4} item id; the last four are quoted to survive spaces.
	    /// </summary>
	    protected string _installCmd     = "{0} \"{1}\" \"{2}\" \"{3}\" \"{4}\"";

        protected string _id;
        protected string _gid;
        protected string _DisplayName;
        protected string _relativePath = string.Empty;
        protected string _destDriver   = string.Empty;
        protected DownloadStatus _status;

        /// <summary>
        /// _CurVal holds the latest computed percentage and _PreVal the percentage at the last
        /// PerformStep, so a step happens only when the percentage rises.
        /// </summary>
        protected int _PreVal;
        protected int _CurVal;
        protected Int64 _filesize;
        protected ActionCode _actionCode;
        // Each read of a resource makes a new bitmap: one, kept, for the comparison in setProgressbar.
        private static readonly Image DownloadingStatusImage = Properties.Resources.DownloadingStatus;

        private frmMain _mainForm = null;

        /// <summary>
        /// The row starts as paused-looking at 0 of 100 percent; _status keeps its default until
        /// setDLStatus is called.
        /// </summary>
        public DownloadItem(frmMain mainForm, string id, string gid, string displayName, string path, string destDriver, Int64 filesize)
        {
            InitializeComponent();
            _id = id;

            Name = PrefixName + id;

            _gid = gid;
            DisplayName = displayName;

            lblDLItemDLSpeed.Text = string.Empty;
            progbDLItem.Maximum = 100;
            progbDLItem.Minimum = 0;
            progbDLItem.Value = progbDLItem.Minimum;

            _filesize = filesize;
            _relativePath = path;
            _destDriver = destDriver;
            _mainForm = mainForm;

            // The first match wins, so a path holding both the e-book and question-bank words is
            // classed as EBook.
            if (path.IndexOf("電子書") >= 0)
            {
                _actionCode = ActionCode.EBook;
            }
            else if (path.StartsWith("題庫/"))
            {
                _actionCode = ActionCode.Exam;
            }
            else if (path.IndexOf("題庫") >= 0)
            {
                _actionCode = ActionCode.Exam;
            }
            else
            {
                _actionCode = ActionCode.Normal;
            }

            lblDLStatus.Image = Properties.Resources.PauseStatus;

            // 設定 ToolTips 提示訊息
            dlInstallToolTip.SetToolTip(btnDLItemInstall, "安裝");
            dlRemoveToolTip.SetToolTip(btnDLItemRemove, "刪除");
            dlOpenToolTip.SetToolTip(btnDLItemOpen, "開啟目錄");

            _PreVal = 0;
            _CurVal = 0;
        }

        private void setProgressbarText(string text)
        {
			// Draws directly on the bar's surface once; the text is centred by subtracting half
			// its measured width and height from the bar's centre.
			using (Graphics g = progbDLItem.CreateGraphics())
			{
				g.DrawString(text,
					SystemFonts.DefaultFont,
					Brushes.Black,	
					new PointF(progbDLItem.Width / 2 - (g.MeasureString(text, SystemFonts.DefaultFont).Width / 2.0F),
					progbDLItem.Height / 2 - (g.MeasureString(text, SystemFonts.DefaultFont).Height / 2.0F)));
			}
        }

        /// <summary>
        /// Also sets the Tag, which onDLItemBtn_Click reads to pick resume or pause; any text other
        /// than the two titles clears the image and tooltip.
        /// </summary>
        public void setStartPauseBtnText(string text)
        {
            btnDLItemStopPause.Tag = text;
            dlStartPauseToolTip.SetToolTip(btnDLItemStopPause, text);
            
            if (btnDLItemStopPause.Tag.ToString() == btnStartTitle)
            {
                btnDLItemStopPause.Image = Properties.Resources.Contiune;
            }
            else if (btnDLItemStopPause.Tag.ToString() == btnPauseTitle)
            {
                btnDLItemStopPause.Image = Properties.Resources.Pause;
            }
            else
            {
                btnDLItemStopPause.Image = null;
                dlStartPauseToolTip.SetToolTip(btnDLItemStopPause, string.Empty);
            }
        }

        public string ID
        {
            get { return _id; }
        }

        public string GID
        {
            get { return _gid; }
            set { _gid = value; }
        }

        public ActionCode actionCode
        {
            get { return _actionCode; }
        }

        public string DisplayName
        {
            get { return _DisplayName; }
            set
            {
                _DisplayName = value;
                lblDLItemFileName.Text = _DisplayName;
                dlInstallToolTip.SetToolTip(lblDLItemFileName, _DisplayName);
            }
        }

        public DownloadStatus Status
        {
            get { return _status; }
        }

        /// <summary>
        /// Only Finished, Paused and Downloading change the display; any other status is just
        /// stored. _status is assigned after the try, so it is updated even if a UI step throws.
        /// </summary>
        public void setDLStatus(DownloadStatus status)
        {
            try
            {
                if (status == DownloadStatus.Finished)
                {
                    progbDLItem.ProgressColor = Color.FromArgb(0, 206, 255);
                    progbDLItem.Value = progbDLItem.Maximum;
                    lblDLItemDLSpeed.ForeColor = Color.FromArgb(0, 206, 255);
                    lblDLItemDLSpeed.Text = string.Empty;
                    lblDLStatus.Image = Properties.Resources.DoneStatus;
                    // A finished row swaps the start/pause button for install and open.
                    btnDLItemInstall.Visible = true;
                    btnDLItemOpen.Visible = true;
                    btnDLItemStopPause.Visible = false;
                }
                else if (status == DownloadStatus.Paused)
                {
                    progbDLItem.ProgressColor = Color.FromArgb(227, 0, 38);
                    lblDLItemDLSpeed.ForeColor = Color.FromArgb(227, 0, 38);
                    lblDLItemDLSpeed.Text = string.Empty;
                    lblDLStatus.Image = Properties.Resources.PauseStatus;
                    btnDLItemStopPause.Image = Properties.Resources.Contiune;
                    btnDLItemStopPause.Tag = btnStartTitle;
                }
                else if (status == DownloadStatus.Downloading)
                {
                    progbDLItem.ProgressColor = Color.FromArgb(183, 228, 00);
                    lblDLItemDLSpeed.ForeColor = Color.FromArgb(183, 228, 00);
                    lblDLItemDLSpeed.Text = string.Empty;
                    lblDLStatus.Image = null;
                    btnDLItemStopPause.Image = Properties.Resources.Pause;
                    btnDLItemStopPause.Tag = btnPauseTitle;
                }
                else
                {
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}: {1}", "setDLStatus", ex.Message));
            }

            _status = status;
        }

        /// <summary>
        /// Does nothing unless the download has finished; on OK it runs the same path as clicking
        /// the install button.
        /// </summary>
        public void ShowAskUpdateEBook()
        {
            if (_status != DownloadStatus.Finished)
            {
                return;
            }

            if (MessageBox.Show(string.Format("要安裝 {0} 嗎?", Path.GetFileNameWithoutExtension(DisplayName)), "通知", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                onDLItemBtn_Click(btnDLItemInstall, null);
            }
        }

        public void setFinishedButton(bool bVal)
        {
            btnDLItemInstall.Visible = bVal;
            btnDLItemOpen.Visible = bVal;
        }

        /// <summary>
        /// Percent is downloadedBytes*100/totalBytes in 64-bit arithmetic, e.g. 250 of 1000 bytes
        /// gives 25. A zero totalBytes or a downloadSpeed that long.Parse rejects throws, and the
        /// empty catch skips the rest of the update.
        /// </summary>
        public void setProgressbar(Int64 downloadedBytes, Int64 totalBytes, string downloadSpeed)
        {
            string text = string.Empty;

            if (_status == DownloadStatus.Downloading)
            {
                try
                {
                    if (downloadedBytes >= 0 && progbDLItem.Value != downloadedBytes && totalBytes > 0)
                    {
                        // Updates _CurVal only while downloading; the second try below computes
                        // its own curval for the bar.
                        _CurVal = (int)((downloadedBytes * 100) / totalBytes);
                    }
                }
                catch (Exception)
                {
                }
            }
            else if (_status == DownloadStatus.Finished)
            {
                _CurVal = 100;
            }

            try
            {
                int curval = (int)((downloadedBytes * 100) / totalBytes);
                long filespeed = long.Parse(downloadSpeed);
                string ETA = string.Empty;
                int ETAToSec = 0;
                // Time left is remaining bytes over bytes per second: 750 bytes left at 50/s gives
                // 15 seconds, shown by TimeSpan as "00:00:15".
                if (filespeed > 0 && totalBytes >= downloadedBytes && downloadedBytes >= 0)
                {
                    ETAToSec = (int)((totalBytes - downloadedBytes) / filespeed);
                    TimeSpan span = TimeSpan.FromSeconds(ETAToSec);
                    ETA = span.ToString();
                }

                // Clamps to the bar's 0–100 range, which covers totals smaller than the downloaded
                // count.
                if (curval < progbDLItem.Minimum)
                {
                    curval = progbDLItem.Minimum;
                }

                if (curval > progbDLItem.Maximum)
                {
                    curval = progbDLItem.Maximum;
                }

                string downloaded = HLWin32.SizeSuffix(downloadedBytes);
                string downloadsize = HLWin32.SizeSuffix(totalBytes);

                if (_status == DownloadStatus.Finished)
                {
                    text = string.Format("{0} / {1} ({2}/s)", 
                        downloadsize, downloadsize, HLWin32.SizeSuffix(long.Parse(downloadSpeed)));
                }
                else
                {
                    text = string.Format("{0} / {1} ({2}/s)", 
                        downloaded, downloadsize, HLWin32.SizeSuffix(long.Parse(downloadSpeed)));
                }

                // The step is only a visual advance; the bar's Value is overwritten with curval at
                // the end.
                if (_CurVal > _PreVal)
                {
                    progbDLItem.PerformStep();
                    _PreVal = _CurVal;
                }

                lblDLItemDLSpeed.ForeColor = Color.FromArgb(23, 119, 239);
                if (string.IsNullOrEmpty(downloadSpeed) || downloadSpeed == "0")
                {
                    lblDLItemDLSpeed.Text = string.Empty;
                }
                else
                {
                    lblDLItemDLSpeed.Text = string.Format("剩餘時間\r\n{0}", ETA);
                }

                // Compares image references, so the cached field is what lets this skip
                // reassigning an identical bitmap on every update.
                if (lblDLStatus.Image != DownloadingStatusImage && _status != DownloadStatus.Finished)
                {
                    lblDLStatus.Image = DownloadingStatusImage;
                }

                if (_status == DownloadStatus.Finished)
                {
                    // Re-applies the finished look each time, which also forces the bar to Maximum
                    // and hides the start/pause button.
                    setDLStatus(_status);
                    curval = progbDLItem.Maximum;
                    lblDLitemDLSize.Text = string.Empty;
                }
                else
                {
                    lblDLitemDLSize.Text = text;
                }

                progbDLItem.Value = curval;
            }
            catch (Exception)
            {
            }
        }

        // 刪除下載檔案
        public void DeleteFile()
        {
            // The path is built from the startup folder's Downloads directory and the display
            // name; the open and install buttons use config.Dir instead.
            string localfile = Path.Combine(Application.StartupPath, "Downloads");
            localfile = Path.Combine(localfile, this.DisplayName);

            // The ".aria2" file is aria2's control file that sits next to a partial download; both
            // are deleted together.
            string aria2FileName = localfile + ".aria2";
            File.Delete(localfile);
            File.Delete(aria2FileName);
        }

        public void removeCurrentDownload()
        {
            // Shown after installation to offer deleting the disk image; confirming removes the
            // whole download record through excuteRemoveDLItem.
            string msg = string.Format("「{0}」已安裝完成，是否刪除 iso 檔案，刪除 iso 檔案可節省磁碟空間，不影響程式（電子書或題庫等）執行", DisplayName);
            excuteRemoveDLItem(msg);
        }

        // 刪除目前下載記錄
        private void excuteRemoveDLItem(string msg)
        {
            // On OK the main form is asked to remove the download by id and gid, and the row is
            // only hidden, not disposed or taken out of its parent.
            if (MessageBox.Show(msg,
                    "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1) == DialogResult.OK)
            {
                if (_mainForm != null)
                {
                    _mainForm.DownloadOperation(DownloadStatus.Remove, _id, _gid);
                    this.Visible = false;
                }
                else
                {
                    MessageBox.Show(@"目前作業中，無法移除");
                }
            }
        }

        // 滑鼠進入按鈕時顯示不同的高亮按鈕
        private void btnMouse_Enter(object sender, EventArgs e)
        {
            if (sender == null) return;
            // Matches the exact runtime type name, so a class derived from Button is ignored.
            if (sender.GetType().Name.CompareTo("Button") != 0) return;

            Button btn = (Button)sender;
            string btnName = btn.Name;

            // For the start/pause button the hover image follows _status rather than the Tag:
            // paused shows the continue icon, every other status the pause icon.
            if (btnName == "btnDLItemStopPause")
            {
                if (_status == DownloadStatus.Paused)
                {
                    btn.Image = Properties.Resources.ContiuneHover;
                }
                else
                {
                    btn.Image = Properties.Resources.PauseHover;
                }
            }
            else if (btnName == "btnDLItemInstall")
            {
                btn.Image = Properties.Resources.InstallHover; 
            }
            else if (btnName == "btnDLItemOpen")
            {
                btn.Image = Properties.Resources.OpenHover;
            }
            else if (btnName == "btnDLItemRemove")
            {
                btn.Image = Properties.Resources.DelHover;
            }
        }

        //  滑鼠離開按鈕時顯示按鈕為原始按鈕
        private void btnMouse_Leave(object sender, EventArgs e)
        {
            if (sender == null) return;
            if (sender.GetType().Name.CompareTo("Button") != 0) return;

            Button btn = (Button)sender;
            string btnName = btn.Name;

            // Restores the same normal images that setDLStatus assigns, with the same status-based
            // choice for start/pause.
            if (btnName == "btnDLItemStopPause")
            {
                if (_status == DownloadStatus.Paused)
                {
                    btn.Image = Properties.Resources.Contiune;
                }
                else
                {
                    btn.Image = Properties.Resources.Pause;
                }
            }
            else if (btnName == "btnDLItemInstall")
            {
                btn.Image = Properties.Resources.Install;
            }
            else if (btnName == "btnDLItemOpen")
            {
                btn.Image = Properties.Resources.Open;
            }
            else if (btnName == "btnDLItemRemove")
            {
                btn.Image = Properties.Resources.Del;
            }
        }

        /// <summary>
        /// Shared click handler for all four buttons, dispatched on the button's Name;
        /// ShowAskUpdateEBook calls it directly with the install button.
        /// </summary>
        private void onDLItemBtn_Click(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            if (sender.GetType().Name.CompareTo("Button") != 0)
            {
                return;
            }

            Button btn = (Button)sender;
            if (btn == null)
            {
                return;
            }
            string strName = btn.Name;
            
            TelvaTo.lib.AriaConfig config = TelvaTo.lib.AriaConfig.getInstance(string.Empty);

            if (strName == "btnDLItemStopPause")
            {
                // The row's own state is switched even when no main form is set, so the display
                // can change without any request being sent.
                if (btn.Tag.ToString() == btnStartTitle)
                {
                    if (_mainForm != null)
                    {
                        _mainForm.DownloadOperation(DownloadStatus.Resume, _id, _gid);
                    }
                    setDLStatus(DownloadStatus.Downloading);
                }
                else if (btn.Tag.ToString() == btnPauseTitle)
                {
                    if (_mainForm != null)
                    {
                        _mainForm.DownloadOperation(DownloadStatus.Paused, _id, _gid);
                    }
                    setDLStatus(DownloadStatus.Paused);
                }
            }
            else if(strName == "btnDLItemRemove")
            {
                excuteRemoveDLItem("刪除下載，將同時刪除該下載檔案，確認是否要刪除？");
            }
            else if (strName == "btnDLItemOpen")
            {
                string dir = Path.Combine(config.Dir, DisplayName);

                // The shell builds an item list for the file, opens its containing folder with the
                // file selected, and the list is then freed.
                IntPtr pidlFolder;
                pidlFolder = HLWin32.ILCreateFromPathW(dir);
                HLWin32.SHOpenFolderAndSelectItems(pidlFolder, 0, IntPtr.Zero, 0);
                HLWin32.ILFree(pidlFolder);
            }
            else if (strName == "btnDLItemInstall")
            {
                Process child = null;
                _mainForm.sendDLItemGA(DisplayName);
                string dir      = Path.Combine(config.Dir, DisplayName);
                // Example: an EBook row for "D:\dl\book.iso" produces arguments starting 2 "book"
                // "D:\dl\book.iso".
                string arg      = string.Format(_installCmd, ((int)_actionCode), Path.GetFileNameWithoutExtension(dir), dir, _destDriver, ID);
                string exeName  = Path.Combine(Application.StartupPath, _installExeName);

                Console.WriteLine(string.Format("ExeName:{0}\r\nParameters:{1}", exeName, arg));

                // Executable downloads are run directly instead of through the installer.
                if (dir.EndsWith(".exe") || dir.EndsWith(".com"))
                {
                    HLWin32.runCommand(ProcessWindowStyle.Normal, dir, string.Empty, ref child, true);
                    child = null;
                }
                else
                {
                    HLWin32.runCommand(ProcessWindowStyle.Normal, exeName, arg, ref child, true);

                    // Blocks this handler until the installer exits while DoEvents keeps the
                    // window painting, polling every 100 ms; the loop uses the child process that
                    // runCommand received by ref.
                    while (!child.HasExited)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(100);
                    }

                    child.Close();
                }
            }
        }

        private void DownloadItem_MouseEnter(object sender, EventArgs e)
        {
        }

        private void DownloadItem_MouseLeave(object sender, EventArgs e)
        {
            // 判斷滑鼠位置是否再控件的範圍內
            if (this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
            {
                return;
            }
            else
            {
            }
        }
    }
}
