// One test a job of the program that runs here, each through the program's own start (Program.Main
// in a child, see Child.cs) against the stub server and a real aria2 that the form starts. Not
// here: the FB/Google login (Mono's WebBrowser has no engine) and the links (Mono 6.8's
// Process.Start(url) throws before it reaches xdg-open).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Newtonsoft.Json;
using TelvaTo;
using TelvaTo.lib;
using TelvaTo.UI;
using Xunit;
using static Edisc2.Tests.Ui;

namespace Edisc2.Tests
{
    public class JobTests
    {
        private const string Token = "tk-7f3a91c2e5d84b06a1f2c3d4e5f60718";

        /// <summary>Runs the scenarios one after another in one run folder (one HOME).</summary>
        private static string Job(params Action[] scenarios) => Job(new string[0], scenarios);

        private static string Job(string[] args, params Action[] scenarios)
        {
            string output = "";
            InRun(dir => { foreach (Action s in scenarios) output += Child.Run(dir, s, args); });
            return output;
        }

        /// <summary>A new run folder (Child.NewRun) for the body, removed afterwards.</summary>
        private static void InRun(Action<string> body)
        {
            string dir = Child.NewRun();
            try { body(dir); }
            finally { Child.Clean(dir); }
        }

        private static string[] Lines(string file) => File.ReadAllLines(Path.Combine(Dir, file));
        private static string Downloaded(string name) => Path.Combine(AriaConfig.getInstance("").Dir, name);
        private static appSetting Saved() => JsonConvert.DeserializeObject<appSetting>(File.ReadAllText(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TelleDor", "edisc2.json")));
        /// <summary>
        /// A login downloads the program update and the next start would hand over to
        /// su.exe: for the jobs that restart, the downloaded update is taken away again.
        /// </summary>
        private static void DropUpdate()
        {
            Until(() => Aria2Status._AppSetting.RunUpdate, 20, "the program update downloaded");
            File.Delete(Downloaded("edisc2.exe.su"));
        }

        private static string[] TopNodes() => Do(() => C<TreeView>("tvFiles").Nodes.Cast<TreeNode>().Select(n => n.Name).ToArray());

        // Start: the edisc protocol registered, dl.data kept with its download folder reset
        // when that folder is gone (and the list dropped), the login page, the engine connected.
        [Fact]
        public void Start()
        {
            InRun(dir =>
            {
                File.WriteAllText(Path.Combine(dir, "dl.data"), "dir=/gone/folder\nmax-concurrent-downloads=4\n");
                File.WriteAllText(Path.Combine(dir, "hlHis.bin"), "old list");
                Child.Run(dir, Starts);
            });
        }

        private static void Starts()
        {
            Begin();
            Assert.Equal("tabPgLogin", Page.Name);
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Classes\edisc\shell\open\command"))
                Assert.Equal("\"" + Application.ExecutablePath + "\" /dl \"%1\"", key.GetValue(""));
            Assert.Contains("dir=" + Path.Combine(Dir, "Downloads"), Lines("dl.data"));
            Assert.Contains("max-concurrent-downloads=4", Lines("dl.data"));
            Assert.False(File.Exists(Path.Combine(Dir, "hlHis.bin")));
        }

        // E-mail login: profile confirmed, main page with only the teacher's school system, the
        // news, the user's name on the logout button.
        [Fact]
        public void EmailLogin() => Job(LogsIn);

        private static void LogsIn()
        {
            long from = Child.LogLength(Child.ServerLog);
            Begin();
            Login();
            Assert.Equal("tabPgMobileMaster", Page.Name);
            Assert.Equal(new[] { "國中" }, TopNodes());
            Assert.Equal("王小明", Do(() => C<Button>("btnDLToolsLogout").Text));
            Assert.StartsWith("2024/09/01\r\n新學期教材已上架", DialogTexts.Last());
            // The news is fetched over TLS 1.2, not held to TLS 1.0.
            Assert.Contains(Child.LogSince(from, Child.ServerLog).Split('\n'), l => l.Contains("https/TLSv1.2 ") && l.Contains("/news.json"));
        }

        // Wrong password, empty fields, a non-teacher and an unverified account: each its
        // message, and the login page stays; then a password with URL characters logs in.
        [Fact]
        public void LoginRefused() => Job(RefusesLogins);

        private static void RefusesLogins()
        {
            Begin();
            foreach (var c in new[]
            {
                new[] { "teacher@example.com", "wrong", "帳號密碼錯誤，無法登入!" },
                new[] { "", "", "請先輸入帳號/密碼" },
                new[] { "student@example.com", "secret3", "登入失敗，您的身份不符，需為教師身份才能使用行動大師" },
                new[] { "unverified@example.com", "secret2", "登入失敗，請至範例網完成註冊流程" },
            })
            {
                Login(c[0], c[1]);
                Assert.Equal(c[2], Do(() => C<Label>("lblLoginMsg").Text));
                Assert.Equal("tabPgLogin", Page.Name);
            }
            // A password with /, ? and # reaches the api host whole.
            Login("primary@example.com", "secret/4?#");
            Assert.Equal("tabPgMobileMaster", Page.Name);
        }

        // Remember password and auto-login: the password kept encrypted, filled in at the next
        // start, and the login done at start.
        [Fact]
        public void RememberedLogin() => Job(LogsInRemembering, LogsInAtStart);

        private static void LogsInRemembering()
        {
            Begin();
            Do(() => { C<CheckBox>("ckbKeepPwd").Checked = true; C<CheckBox>("ckbAutoLogin").Checked = true; });
            Login();
            Assert.Equal("tabPgMobileMaster", Page.Name);
            string[] kept = File.ReadAllLines(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TelleDor", ".data"));
            Assert.Equal("teacher@example.com", kept[0]);
            Assert.DoesNotContain("secret1", kept[1]);
            DropUpdate();
        }

        private static void LogsInAtStart()
        {
            Begin();
            Assert.Equal("secret1", Do(() => C<MaskedTextBox>("msktxtbPWD").Text));
            Until(() => Page.Name == "tabPgMobileMaster", 20, "the automatic login");
        }

        // Catalogue: the tree by path, search by name, cancel back to the tree.
        [Fact]
        public void Catalogue() => Job(BrowsesAndSearches);

        private static void BrowsesAndSearches()
        {
            Begin();
            Login();
            Assert.Equal(@"國中\數學\第一冊\第2章 分數的運算.pdf", Node("2112").FullPath);
            Do(() => C<TextBox>("txtbSearch").Text = "分數");
            Assert.Equal(new[] { "第2章 分數的運算.pdf" }, Do(() => C<TreeView>("tvFilesFilter").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));
            Assert.Equal(0, Do(() => C<TreeView>("tvFilesFilter").Parent.Controls.GetChildIndex(C<TreeView>("tvFilesFilter"))));
            Click("lblSearchCancel");
            Assert.Equal(0, Do(() => C<TreeView>("tvFiles").Parent.Controls.GetChildIndex(C<TreeView>("tvFiles"))));
        }

        // Download: a double-clicked file gets a row whose progress shows, aria2 fetches it into
        // the download folder and the row ends finished; without room, a message and no row.
        [Fact]
        public void Download() => Job(Downloads);

        private static void Downloads()
        {
            Begin();
            Login();
            var file = (S3Files)Node("2111").Tag;
            long size = file.FileSize;
            file.FileSize = long.MaxValue / 2;
            Ui.Download("2111");
            Assert.Equal("目前沒有足夠的空間下載，請先清除磁碟空間再下載！", DialogTexts.Last());
            Assert.Null(Status("2111"));
            file.FileSize = size;
            Ui.Download("2111");
            Until(() => Do(() => Find(Row("2111"), "lblDLitemDLSize").Text).Contains(" / 3.0 MB ("), 20, "the progress text");
            UntilFinished("2111");
            Assert.Equal(S3Files.DownloadStatus.Finished, Row("2111").Status);
            Assert.Equal(3145739, new FileInfo(Downloaded("第1章 整數的運算.pdf")).Length);
        }

        // Rows: pause and resume, the filters, install and open, remove (file and .aria2 gone).
        [Fact]
        public void Rows()
        {
            string output = Job(WorksRows);
            Assert.Contains("SHOpenFolderAndSelectItems(", output);
        }

        private static void WorksRows()
        {
            Begin();
            Login();
            Ui.Download("2211");
            Until(() => ((List<S3Files>)Get("_DLFiles"))[0].CompletedLength > 0, 20, "progress");
            RowClick("2211", "btnDLItemStopPause");
            Until(() => Status("2211") == S3Files.DownloadStatus.Paused, 10, "paused");
            Click("btnDLToolsDLDone");
            Assert.False(Do(() => Row("2211").Visible));
            Click("btnDLToolsDLing");
            Assert.True(Do(() => Row("2211").Visible));
            RowClick("2211", "btnDLItemStopPause");
            UntilFinished("2211");
            Assert.Equal(5242907, new FileInfo(Downloaded("實驗影片.mp4")).Length);
            Click("btnDLToolsDLDone");
            Assert.True(Do(() => Row("2211").Visible));
            Click("btnDLToolsAllItems");
            RowClick("2211", "btnDLItemInstall");
            Assert.EndsWith("[1] [實驗影片] [" + Downloaded("實驗影片.mp4") + "] [/] [2211]", Lines("telledor_installer.log").Last());
            RowClick("2211", "btnDLItemOpen");

            Ui.Download("2212");
            Until(() => File.Exists(Downloaded("教師手冊.pdf.aria2")), 20, "the .aria2 file");
            RowClick("2212", "btnDLItemStopPause");
            Until(() => Status("2212") == S3Files.DownloadStatus.Paused, 10, "paused");
            RowClick("2212", "btnDLItemRemove");
            Assert.Null(Status("2212"));
            Until(() => !File.Exists(Downloaded("教師手冊.pdf")) && !File.Exists(Downloaded("教師手冊.pdf.aria2")), 10, "the files removed");
            Assert.Null(Row("2212"));
        }

        // The list survives a restart (hlHis.bin): finished stays finished, the rest paused.
        [Fact]
        public void ListRestored() => Job(DownloadsAndPauses, RestoresList);

        private static void DownloadsAndPauses()
        {
            Begin();
            Login();
            Ui.Download("2112");
            UntilFinished("2112");
            Ui.Download("2211");
            Until(() => Status("2211") == S3Files.DownloadStatus.Downloading, 10, "downloading");
            DropUpdate();
        }

        private static void RestoresList()
        {
            Begin();
            Assert.Equal(S3Files.DownloadStatus.Finished, Status("2112"));
            Assert.Equal(S3Files.DownloadStatus.Finished, Row("2112").Status);
            Assert.Equal(S3Files.DownloadStatus.Paused, Status("2211"));
            Assert.Equal(S3Files.DownloadStatus.Paused, Row("2211").Status);
        }

        // A link from the browser: /dl logs in with the user name and downloads the file.
        [Fact]
        public void LinkDownload() => Job(new[] { "/dl", "edisc://fileid=2111&token=" + Token + "&username=teacher%40example.com" }, DownloadsLink);

        private static void DownloadsLink()
        {
            Begin();
            UntilFinished("2111");
            Assert.Equal("tabPgMobileMaster", Page.Name);
            Assert.Equal("teacher@example.com", Do(() => C<Button>("btnDLToolsLogout").Text));
        }

        // Sign-in helper: /token with a teacher role logs in; another role is refused; the V2
        // page's button starts OID\HLOpenID.exe.
        [Fact]
        public void TokenLogin()
        {
            Job(new[] { "/token", "student@example.com", "學生", "tk-5c9e1a3b7d2f4068a4c6e8f0b2d4f6a8" }, RefusesToken);
            Job(new[] { "/token", "teacher@example.com", "老師", Token }, LogsInWithToken);
        }

        private static void RefusesToken()
        {
            Begin();
            Until(() => Do(() => C<Label>("lblLogingWaiting").Text) == "您的帳號無法登入", 10, "the refusal");
            Assert.Equal("tabPgLogin", Page.Name);
            Click("btnWin7Login");
            Until(() => File.Exists(Path.Combine(Dir, "OID", "HLOpenID.log")), 10, "HLOpenID.exe");
            Assert.Contains("[HLOidCmd] [" + Application.ExecutablePath + "]", Lines("OID/HLOpenID.log")[0]);
        }

        private static void LogsInWithToken()
        {
            Begin();
            Until(() => Page.Name == "tabPgMobileMaster", 10, "the main page");
            Assert.Equal("teacher@example.com", Do(() => C<Button>("btnDLToolsLogout").Text));
            Assert.Contains("國中", TopNodes());
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct CopyData { public IntPtr dwData; public int cbData; public IntPtr lpData; }

        // A second copy forwards: its "show" broadcast (WM_HL_MSG) shows the window, and its
        // link (WM_COPYDATA, type 2) logs in with the token and downloads.
        [Fact]
        public void SecondCopy() => Job(TakesForwardedLink);

        private static void TakesForwardedLink()
        {
            Begin();
            Do(() => Main.Hide());
            SendMessage(HLWin32.WM_HL_MSG, (IntPtr)0xcdcd, (IntPtr)0xefef);
            Assert.True(Do(() => Main.Visible));

            string info = "1;edisc://fileid=2112&token=" + Token;
            var cds = new CopyData { dwData = (IntPtr)HLWin32.COPYDATA_STARTUP_INFO, cbData = info.Length + 1, lpData = Marshal.StringToHGlobalAnsi(info) };
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
            Marshal.StructureToPtr(cds, p, false);
            SendMessage(HLWin32.WM_COPYDATA, (IntPtr)HLWin32.COPYDATA_STARTUP_INFO, p);
            UntilFinished("2112");
            Assert.Equal("王小明", Do(() => C<Button>("btnDLToolsLogout").Text));
        }

        private static void SendMessage(int msg, IntPtr wParam, IntPtr lParam) => Do(() =>
        {
            object[] m = { Message.Create(Main.Handle, msg, wParam, lParam) };
            typeof(frmMain).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Main, m);
        });

        // Settings (tray menu): saved to dl.data; the restart prompt's OK runs su.exe and exits.
        [Fact]
        public void Settings()
        {
            InRun(dir =>
            {
                Child.Run(dir, true, SavesSettings);
                Assert.Contains(File.ReadAllLines(Path.Combine(dir, "su.log")), l => l.EndsWith("[3] [null] [" + Path.Combine(dir, "edisc2.Tests.exe") + "]"));
            });
        }

        private static void SavesSettings()
        {
            Begin();
            string folder = Directory.CreateDirectory(Path.Combine(Dir, "Other")).FullName;
            OnDialog = f =>
            {
                if (!(f is SettingForm)) return false;
                Find(f, "tbConcurentDLCount").Text = "3";
                ((RadioButton)Find(f, "raoBtnLimitedSpeed")).Checked = true;
                Find(f, "tbDLSpeed").Text = "128";
                ((CheckBox)Find(f, "ckbPreAllocate")).Checked = true;
                Find(f, "tbDLFolder").Text = folder;
                Click(Find(f, "btnSettingSave"));
                return true;
            };
            Click("settingToolStripMenuItem");
            foreach (string line in new[] { "max-concurrent-downloads=3", "max-overall-download-limit=128k", "file-allocation=prealloc", "dir=" + folder })
                Assert.Contains(line, Lines("dl.data"));
            // Opened again, the box shows the number alone, and a save without a change keeps it.
            string shown = null;
            OnDialog = f =>
            {
                if (!(f is SettingForm)) return false;
                shown = Find(f, "tbDLSpeed").Text;
                Click(Find(f, "btnSettingSave"));
                return true;
            };
            Click("settingToolStripMenuItem");
            Assert.Equal("128", shown);
            Assert.Contains("max-overall-download-limit=128k", Lines("dl.data"));
            // A typed K is the same unit, and an emptied count keeps the saved one.
            OnDialog = f =>
            {
                if (!(f is SettingForm)) return false;
                Find(f, "tbDLSpeed").Text = "64K";
                Find(f, "tbConcurentDLCount").Text = "";
                Click(Find(f, "btnSettingSave"));
                return true;
            };
            Click("settingToolStripMenuItem");
            Assert.Contains("max-overall-download-limit=64k", Lines("dl.data"));
            Assert.Contains("max-concurrent-downloads=3", Lines("dl.data"));
            Do(() => Assert.True(NotifyMsgBox.Instance.Visible));
            Do(() => Click(Find(NotifyMsgBox.Instance, "btnAppRestartRequiredOK")));
            throw new Exception("the restart did not end the program");
        }

        // Run at start-up (tray menu): the start-up shortcut created, then removed.
        [Fact]
        public void RunAtStartup() => Job(TogglesStartupShortcut);

        private static void TogglesStartupShortcut()
        {
            Begin();
            string link = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "翰林行動大師.lnk");
            Assert.True(Do(() => ((ToolStripMenuItem)Get("runAtStartToolStripMenuItem")).Checked));
            Click("runAtStartToolStripMenuItem");
            Assert.False(File.Exists(link));
            Assert.False(Saved().RunOnStart);
            Click("runAtStartToolStripMenuItem");
            Assert.Contains("TargetPath=" + Application.ExecutablePath, File.ReadAllLines(link));
            Assert.Contains("Arguments=QuiteStartUp", File.ReadAllLines(link));
            Assert.True(Saved().RunOnStart);
            Click("runAtStartToolStripMenuItem");
            Assert.False(File.Exists(link));
        }

        // Logout (the name button): the logout box, then the login page; downloads paused.
        [Fact]
        public void Logout() => Job(LogsOut);

        private static void LogsOut()
        {
            Begin();
            Login();
            Ui.Download("2211");
            Until(() => Status("2211") == S3Files.DownloadStatus.Downloading, 10, "downloading");
            Click("btnDLToolsLogout");
            Assert.Equal("王小明", Do(() => NotifyMsgBox.Instance.logoutUserName));
            Do(() => Click(Find(NotifyMsgBox.Instance, "btnUserLogoutOK")));
            Assert.Equal("tabPgLogin", Page.Name);
            Assert.Equal("", Do(() => C<TextBox>("txtbUID").Text));
            Until(() => Status("2211") == S3Files.DownloadStatus.Paused, 10, "paused");
        }

        // Tray: double-click shows the window, about, exit (engine stopped, list saved).
        [Fact]
        public void Tray()
        {
            InRun(dir =>
            {
                string output = Child.Run(dir, true, UsesTray);
                Assert.DoesNotContain("engine left over", output);
                using (var fs = File.OpenRead(Path.Combine(dir, "hlHis.bin")))
                    Assert.Equal(S3Files.DownloadStatus.Finished, ((List<S3Files>)new BinaryFormatter().Deserialize(fs)).Single(f => f.FileID == "2112").Status);
            });
        }

        private static void UsesTray()
        {
            Begin();
            Do(() => Main.Hide());
            Do(() => Invoke(Get("notifyIcon"), "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
            Assert.True(Do(() => Main.Visible));
            Click("aboutToolStripMenuItem");
            Assert.Equal("青松行動大師版本 V.2.0.0.0", DialogTexts.Last());
            Login();
            Ui.Download("2112");
            UntilFinished("2112");
            Click("exitToolStripMenuItem");
            throw new Exception("exit did not end the program");
        }

        // Program update: the newer program file downloads as *.su; the next start runs su.exe.
        // An entry whose version is kept in a setting is compared on its own.
        [Fact]
        public void ProgramUpdate()
        {
            InRun(dir =>
            {
                Child.Run(dir, DownloadsUpdate);
                Child.Run(dir, RunsUpdate);
                string dl = Path.Combine(dir, "Downloads");
                Assert.Contains(File.ReadAllLines(Path.Combine(dir, "su.log")), l => l.EndsWith("[2] [NULL] [" + Path.Combine(dl, "edisc2.exe.su") + "] [" + Path.Combine(dl, "edisc2.exe") + "]"));
            });
        }

        private static void DownloadsUpdate()
        {
            Begin();
            Login();
            Until(() => Aria2Status._AppSetting.RunUpdate, 20, "the update downloaded");
            Assert.True(Saved().RunUpdate);
            Assert.Equal(2097171, new FileInfo(Downloaded("edisc2.exe.su")).Length);
            // A file whose version is kept in a setting is compared with no version of its own,
            // not with that of the file before it (edisc2.exe, 2.0.0.0).
            string uri = "http://cdn.textbook-press.example/edisc2/update/edisc2.exe";
            string list = JsonConvert.SerializeObject(new
            {
                files = new[]
                {
                    new { name = "edisc2", type = "exe", version = "1.0.0.0", settingName = "", uri, id = "exe" },
                    new { name = "電子書", type = "zip", version = "1.5.0.0", settingName = "eBookZipVer", uri, id = "zip" },
                },
            });
            Do(() => { Invoke(Main, "loadFileVersion", list); Invoke(Main, "checkUpdate"); });
            Until(() => File.Exists(Downloaded("電子書.zip.su")), 20, "the newer zip downloaded");
        }

        private static void RunsUpdate()
        {
            Until(() => ProgramEnded.WaitOne(0), 20, "the program to hand over to su.exe");
            Assert.Empty(Application.OpenForms);
            Assert.False(Saved().RunUpdate);
        }

        // Book updates: an installed book older than the lists is offered (update list and push
        // list) and the offered files download; a book folder that cannot be written stops nothing.
        [Fact]
        public void BookUpdates()
        {
            string book = Path.Combine("/", TelleDor.eBookUpdateThread.RootFolderName, "5b0f8e2c-7a41-4d3e-9c16-2f8a0b7d4e93");
            bool made = !Directory.Exists(book);
            Directory.CreateDirectory(book);
            File.WriteAllText(Path.Combine(book, "ver"), "{\"name\":\"5b0f8e2c-7a41-4d3e-9c16-2f8a0b7d4e93\",\"date\":\"20240801000000\",\"path\":\"" + book + "\"}");
            // A book without a ver record in a folder that cannot be written (as on a disc).
            string readOnly = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(book), "0d1e2f3a-4b5c-4d6e-8f70-8192a3b4c5d6")).FullName;
            Func<string, int> chattr = flag => { using (var p = System.Diagnostics.Process.Start("chattr", flag + " \"" + readOnly + "\"")) { p.WaitForExit(); return p.ExitCode; } };
            Assert.Equal(0, chattr("+i"));
            try { Job(OffersBookUpdates); }
            finally
            {
                chattr("-i");
                Directory.Delete(readOnly);
                if (made)
                {
                    Directory.Delete(book, true);
                    if (!Directory.EnumerateFileSystemEntries(Path.GetDirectoryName(book)).Any())
                        Directory.Delete(Path.GetDirectoryName(book));
                }
            }
        }

        private static void OffersBookUpdates()
        {
            Begin();
            Login();
            Until(() => DialogTexts.Contains("電子書.zip 有新的版本，要下載更新嗎?") && DialogTexts.Contains("5b0f8e2c-7a41-4d3e-9c16-2f8a0b7d4e93 有新的版本，要下載更新嗎?"), 20, "both offers");
            foreach (string id in new[] { "2113", "2111", "2112" })
                Until(() => Status(id) != null, 10, "download " + id);
            Assert.Equal("5b0f8e2c-7a41-4d3e-9c16-2f8a0b7d4e93", Saved().PushUpdate.PushInfo.Single().Installed);
        }

        // Usage records: the launch page view (GA) and the login message (Firebase queue).
        [Fact]
        public void UsageRecords()
        {
            long from = Child.LogLength();
            Job(SendsUsage);
            string log = Child.LogSince(from);
            Assert.Contains("\"dp\": \"launcher\"", log);
            Assert.Contains("\"action\": \"登入行動大師\"", log);
        }

        private static void SendsUsage()
        {
            long from = Child.LogLength();
            Begin();
            Login();
            Until(() => Child.LogSince(from).Contains("\"kind\": \"firebase\""), 40, "the Firebase message");
        }

        // Shutdown when downloads finish (tray menu), and the test page's engine query.
        [Fact]
        public void ShutdownAndQuery()
        {
            string output = Job(ShutsDownAndQueries);
            Assert.Contains("ExitWindowsEx(flags=0x1: shutdown", output);
        }

        private static void ShutsDownAndQueries()
        {
            Begin();
            Click("shutdownOnFinishedToolStripMenuItem");
            Login();
            Ui.Download("2112");
            UntilFinished("2112");
            string gid = ((List<S3Files>)Get("_DLFiles"))[0].GID;
            Click("btnTellStopped");
            Until(() => Do(() => C<ListBox>("lstbMsg").Items.Cast<string>().Any(s => s.Contains(gid) && s.Contains("\"complete\""))), 10, "the query's reply");
        }
    }
}
