/*
 * Makes sure only one copy of the program runs at a time and hands each launch's command-line
 * request to that copy. Every launch first records the "edisc:" link handler in the registry and
 * parses either a /dl link or /token login details. The first process takes the mutex, prepares
 * the download configuration, may hand off to an external updater, and then runs the main form. A
 * later process instead broadcasts a registered window message and passes its parsed request on,
 * both in Info.dat and as a string message.
 */
using TelvaTo.lib;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace TelvaTo
{
    internal static class Program
    {
        /// <summary>
        /// This is the Win32 broadcast handle. A message sent to it reaches every top-level window,
        /// so a second launch can wake the running copy without knowing which window is its own.
        /// </summary>
        private const int HWND_BROADCAST = 0xffff;
        /// <summary>
        /// The assembly must carry a GuidAttribute. Without one, indexing [0] throws while the
        /// class is being initialized, before Main runs.
        /// </summary>
        private static GuidAttribute attribute = (GuidAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(GuidAttribute), true)[0];
        /// <summary>
        /// The mutex is named after the assembly GUID, so every process started from this build
        /// opens the same system-wide mutex. Main probes it with a zero timeout to decide whether
        /// this process is the first instance.
        /// </summary>
        private static Mutex mutex = new Mutex(true, attribute.Value);
        #region 更變 App 註冊表
        /// <summary>
        /// Registers the "edisc" URL protocol under the current user's Software\Classes, so opening
        /// such a link starts this executable. Every key except the command is written only when
        /// its read comes back empty, so existing entries are left alone on later launches.
        /// </summary>
        private static void CheckItemReg()
        {
            string regValue = Win32Reg.ReadString(Microsoft.Win32.Registry.CurrentUser,
                           @"Software\Classes\edisc",
                           string.Empty);
            // Full path of the running executable. It serves as the protocol icon and as the
            // program the open command launches.
            string AppPath = System.Windows.Forms.Application.ExecutablePath;
            if (string.IsNullOrEmpty(regValue))
            {
                Win32Reg.Write(Microsoft.Win32.Registry.CurrentUser,
                    @"Software\Classes\edisc", "",
                    "URL:TelleDor EDisk Protocol");
            }

            regValue = Win32Reg.ReadString(Microsoft.Win32.Registry.CurrentUser,
                           @"Software\Classes\edisc\URL Protocol",
                           string.Empty);
            if (string.IsNullOrEmpty(regValue))
            {
                Win32Reg.Write(Microsoft.Win32.Registry.CurrentUser,
                    @"Software\Classes\edisc", "URL Protocol",
                    string.Empty);
            }

            regValue = Win32Reg.ReadString(Microsoft.Win32.Registry.CurrentUser,
                           @"Software\Classes\edisc\DefaultIcon",
                           string.Empty);
            if (String.IsNullOrEmpty(regValue))
            {
                Win32Reg.Write(Microsoft.Win32.Registry.CurrentUser,
                    @"Software\Classes\edisc\DefaultIcon", "", AppPath);
            }
            regValue = Win32Reg.ReadString(Microsoft.Win32.Registry.CurrentUser,
                           @"Software\Classes\edisc\shell\open",
                           string.Empty);
            if (string.IsNullOrEmpty(regValue))
            {
                Win32Reg.Write(Microsoft.Win32.Registry.CurrentUser,
                    @"Software\Classes\edisc\shell\open", "", string.Empty);
            }

            // 要再另外判斷指向的 AppPath 是否為目前版本
            regValue = Win32Reg.ReadString(Microsoft.Win32.Registry.CurrentUser,
                           @"Software\Classes\edisc\shell\open\command",
                           string.Empty);
            // For example, with AppPath C:\App\x.exe this gives "C:\App\x.exe" /dl "%1". Windows
            // puts the opened link in place of %1, so the link reaches Main as the argument after
            // /dl.
            string val = string.Format("\"{0}\" /dl \"%1\"", AppPath);
            // The command is rewritten whenever it differs from the current path, for example
            // after the executable has moved. Without this, links would keep launching the old
            // location.
            if (regValue != val || string.IsNullOrEmpty(regValue))
            {
                Win32Reg.Write(Microsoft.Win32.Registry.CurrentUser,
                    @"Software\Classes\edisc\shell\open\command", "", val);
            }
        }
        #endregion

        /// <summary>
        /// 為了測試用
        /// </summary>
        private static void TestHLPushUpdate()
        {
            // Builds two update entries, each with an installed label and two ids. It then writes
            // the whole HLPushUpdate as indented UTF-8 JSON to eBookPushUpdateList.json beside the
            // executable, replacing any earlier file.
            var pushUpdate = new HLPushUpdate();
            HLPushUpdate.UpdateInfo info = new HLPushUpdate.UpdateInfo();
            info.Installed = "Test01";
            info.AddID("testid1");
            info.AddID("testid2");

            pushUpdate.AddUpdateInfo(info);

            info = new HLPushUpdate.UpdateInfo();
            info.Installed = "Test02";
            info.AddID("testid3");
            info.AddID("testid4");

            pushUpdate.AddUpdateInfo(info);

            // Test
            var content = Newtonsoft.Json.JsonConvert.SerializeObject(pushUpdate,
        Newtonsoft.Json.Formatting.Indented);
            string fn = Path.Combine(Application.StartupPath, "eBookPushUpdateList.json");
            File.WriteAllText(fn, content, System.Text.Encoding.UTF8);
        }

        [STAThread]
        static void Main(string[] args)
        {
            // These two counts act as mode flags: 1 means a download link was given, 2 means login
            // details were given, and 0 means neither.
            int iDLArgsCount = 0;
            string dlArgsStr = string.Empty;

            int loginArgsCount = 0;
            string userID = string.Empty, token = string.Empty, eBookToken = string.Empty;
            #region 處理啟動參數
            CheckItemReg();
            // A single argument is ignored, because both /dl and /token need at least one value
            // after them.
            if ((args != null) && (args.Length > 1))
            {
                for (int iIdx = 0; iIdx < args.Length; iIdx++)
                {
                    if (args[iIdx].ToLower() == "/dl")
                    {
                        if (iIdx < (args.Length - 1))
                        {
                            // 表示有啟動 AriaNG 的參數出現
                            // 作業模式參數
                            iDLArgsCount = 1;
                            // DownloadInfo
                            dlArgsStr = args[iIdx + 1];
                            // The first /dl that has a value ends the scan, so any arguments after
                            // its link are never looked at.
                            break;
                        }
                        else
                        {
                            // 表示最後一個參數只出現 /dl，就不處理了。
                            break;
                        }
                    }
                    else if (args[iIdx].ToLower() == "/token")
                    {
                        // /token needs three more arguments. For args {"/token","u","t","e"},
                        // Length is 4 and index 0 < 1 passes. The loop does not break here, so a
                        // later /dl can still be picked up.
                        if (iIdx < (args.Length - 3))
                        {
                            // 表示目前啟動參數為 /token，且後面至少要有三個資訊才能解碼
                            loginArgsCount = 2;
                            userID = args[iIdx + 1];
                            token = args[iIdx + 2];
                            eBookToken = args[iIdx + 3];
                        }
                    }
                }
            }
            WorldOneInfo oneInfo = null;

            // A download link wins over login details when both are present.
            if (iDLArgsCount == 1)
            {
                // 處理下載來的參數
                oneInfo = WorldOneInfo.GetInstance();
                oneInfo.SetInfo(string.Format("{0};{1}", iDLArgsCount, dlArgsStr));
            }
            else if (loginArgsCount == 2)
            {
                // 處理登入來的資訊
                oneInfo = WorldOneInfo.GetInstance();
                string info = string.Format("{0};{1};{2};{3}",
                    loginArgsCount, userID, token, eBookToken);
                oneInfo.SetInfo(info);
                Console.WriteLine(string.Format("登入資訊：{0}", info));
            }
            #endregion
            Console.WriteLine(String.Format("Download Prameters [{0}]", dlArgsStr));
            Console.WriteLine("Entry Main Function.");
            // iErrNo records the last step reached and is shown in the error message, so a failure
            // inside the try can be traced to a step.
            int iErrNo = 1;
            // 確保單次執行
            if (mutex.WaitOne(TimeSpan.Zero, true))
            {
                // Only the process that acquired the mutex gets here; every other launch goes to
                // the broadcast branch.
                Console.WriteLine("Entry First startup.");
                iErrNo = 2;
                Application.EnableVisualStyles();

                #region 檢查 Configure 檔案，是否已經存在。
                // The configuration file sits beside the executable. getInstance receives the
                // path, and the file is written with defaults only when it does not exist yet.
                string fileName = Path.Combine(Application.StartupPath, AriaConfig.ConfigureFile);
                var aria_config = AriaConfig.getInstance(fileName);

                Console.WriteLine("Check AriaConfig");
                if (!File.Exists(fileName))
                {
                    aria_config.save(fileName);
                }

                // 檢查下載 directory 是否為存在，若不存在的話，則表示非正常關閉，則重新指定
                if (string.IsNullOrEmpty(aria_config.Dir) || !System.IO.Directory.Exists(aria_config.Dir))
                {
                    // 重訂下載目錄
                    aria_config.resetDownloadFolder();
                    // 刪除原下載歷史列表
                    string historyFn = Path.Combine(Application.StartupPath, "hlHis.bin");
                    if (File.Exists(historyFn))
                    {
                        File.Delete(historyFn);
                    }
                    // This saves again so the reset download folder is what later launches read.
                    aria_config.save(fileName);
                }
                #endregion

                iErrNo = 3;
                Console.WriteLine("SetCompatibleTextRenderingDefault");
                Application.SetCompatibleTextRenderingDefault(false);

                try
                {
                    Console.WriteLine("iErrNo 3");
                    iErrNo = 4;
                    // 檢查是否需執行程式更新
                    string bkfile = Aria2Status.getBKFile((int)Aria2Status.BKActionCode.edisc2, Aria2Status._DLBKFileExt);
                    iErrNo = 5;
                    string oldAriaFile = Aria2Status.getBKFile((int)Aria2Status.BKActionCode.edisc2, string.Empty);
                    iErrNo = 6;

                    // The updater runs only when the saved RunUpdate flag is set and the backup
                    // file exists.
                    if (Aria2Status._AppSetting.RunUpdate)
                    {
                        if (File.Exists(bkfile))
                        {
                            // The update is skipped when this launch carries valid link or login
                            // information, so that request is handled instead of being dropped by
                            // an update restart.
                            if ((oneInfo == null) ||
                                ((oneInfo != null) && (!oneInfo.IsValid)))
                            {
                                Console.WriteLine("runUpdate");
                                iErrNo = 7;

                                string param = string.Format(Aria2Status._updateParams,
                                    (int)Aria2Status.UpdateActionCode.UpdateNRestart, "NULL", bkfile, oldAriaFile);
                                iErrNo = 8;
                                Process objProcess = null;
                                iErrNo = 9;
                                // 把狀態設定為已完成系統更新。
                                Aria2Status._AppSetting.RunUpdate = false;
                                iErrNo = 10;
                                appSetting.save(Aria2Status._AppSetting);
                                // Starts the updater hidden, without waiting. Main then returns
                                // without showing any window, and the finally block still releases
                                // the mutex.
                                HLWin32.runCommand(ProcessWindowStyle.Hidden, Aria2Status._suExe,
                                    param, ref objProcess, false);

                                iErrNo = 11;
                                objProcess.Close();
                                iErrNo = 12;
                                // 更新完成後 return;
                                return;
                            }
                        }
                    }
                    iErrNo = 13;
                    Console.WriteLine(string.Format("Register Message = {0}", HLWin32.WM_HL_MSG));
                    if (HLWin32.WM_HL_MSG == 0)
                    {
                        // RegisterWindowMessage returns the same id for the same name in every
                        // process. This lets this process's window and a second launch's broadcast
                        // agree on WM_HL_MSG.
                        HLWin32.WM_HL_MSG = HLWin32.RegisterWindowMessage("WM_HL_MSG");
                    }
                    // Blocks until the main form closes, so iErrNo becomes 14 only after a normal
                    // shutdown.
                    Application.Run(new frmMain());
                    iErrNo = 14;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(String.Format("[{0}({1}]:{2}",
                        "Main", iErrNo, ex.Message));
                    MessageBox.Show(String.Format("[{0}]({1}]:{2}",
                        "Program.Main", iErrNo, ex.Message));
                }
                finally
                {
                    // Runs after a normal close, an update hand-off or an exception alike, so a
                    // later launch can become the first instance.
                    mutex.ReleaseMutex();
                }
            }
            else
            {
                // 已有其他執行緒正在執行，將它叫起來
                int sig = 52685;
                // Fixed values sent with the registered message for the receiving window to check.
                ulong data = 61423;

                Console.WriteLine(string.Format("執行檔已經存在，呼叫該程式起來(MSG={0})", HLWin32.WM_HL_MSG));
                // SendMessage returns only after the windows reached by the broadcast have handled
                // the message.
                HLWin32.SendMessage((IntPtr)HWND_BROADCAST, HLWin32.WM_HL_MSG, sig, data);
                if (oneInfo != null)
                {
                    Console.WriteLine("傳送資訊不為空值，繼續告知已存在執行檔相關資訊。");
                    // The info is also written to Info.dat beside the executable, giving the
                    // running copy a file copy of what the window message forwards.
                    string fileName = Path.Combine(Application.StartupPath, "Info.dat");
                    // Action code 2 writes the login text; any other code writes the download
                    // text.
                    File.WriteAllText(fileName, oneInfo.ActionCode == 2 ? oneInfo.LoginInfo : oneInfo.DownloadInfo);
                    Application.DoEvents();

                    // The process name is passed along with the text. Both copies run the same
                    // executable and so share that name, and this process's own id is passed with
                    // it.
                    Process currentPs = Process.GetCurrentProcess();
                    if (oneInfo.ActionCode == 1)
                    {
                        Console.WriteLine(string.Format("下載資訊：{0}", oneInfo.DownloadInfo));

                        HLWin32.SendWindowsStringMsg(currentPs.ProcessName, oneInfo.DownloadInfo,
                        currentPs.Id);
                    }
                    else if (oneInfo.ActionCode == 2)
                    {
                        Console.WriteLine(string.Format("登入資訊：{0}", oneInfo.LoginInfo));
                        HLWin32.SendWindowsStringMsg(currentPs.ProcessName, oneInfo.LoginInfo,
                            currentPs.Id);
                    }
                }
            }
        }
    }
}
