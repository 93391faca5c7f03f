using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using IWshRuntimeLibrary;
using File = System.IO.File;

namespace TelvaTo
{
    /// <summary>
    /// Win32 helper: window messages between copies of the program, shell and shutdown calls,
    /// processes, file versions, free space and the start-up shortcut.
    /// </summary>
    class HLWin32
    {
        #region 訊息
        public const int WM_ACTIVATE = 0x0006;
        public const int WA_ACTIVE = 1;
        public const int WM_COPYDATA = 0x004A;
        public const int WM_NCHITTEST = 0x0084;
        public const int HT_CAPTION = 0x2;
        private const int WM_APP = 0x8000;
        /// <summary>本程式自訂訊息：顯示 lParam 所指的 Unicode 字串</summary>
        public const int WM_HL_FIND_MSG = WM_APP + 1;
        /// <summary>本程式自訂訊息：結束程式（更新程式要求關閉）</summary>
        public const int WM_HL_CLOSE_FORM = WM_APP + 2;

        /// <summary>
        /// Registered once in Program.Main under a fixed name; 0 until then.
        /// </summary>
        public static int WM_HL_MSG = 0;

        /// <summary>WM_COPYDATA 的訊息類型 (wParam 與 dwData)：啟動資訊</summary>
        public const int COPYDATA_STARTUP_INFO = 2;

        [StructLayout(LayoutKind.Sequential)]
        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageW", CharSet = CharSet.Unicode)]
        public static extern int RegisterWindowMessage(string lpString);

        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, ulong lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        [DllImport("user32.dll", EntryPoint = "GetClassNameW", CharSet = CharSet.Unicode)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// Sends msg as ANSI text with WM_COPYDATA (type 2) to the main window of every other
        /// running process named processName; ownPid is the sender, which is skipped. Returns
        /// whether a window was sent to.
        /// </summary>
        public static bool SendWindowsStringMsg(string processName, string msg, int ownPid)
        {
            bool bSent = false;
            foreach (Process ps in Process.GetProcessesByName(processName))
            {
                if (ps.Id == ownPid)
                {
                    continue;
                }
                IntPtr hWnd = ps.MainWindowHandle;
                if (hWnd == IntPtr.Zero)
                {
                    Console.WriteLine(string.Format("[SendWindowsStringMsg]: PID {0} 沒有主視窗", ps.Id));
                    continue;
                }

                COPYDATASTRUCT cds;
                cds.dwData = (IntPtr)COPYDATA_STARTUP_INFO;
                cds.cbData = Encoding.Default.GetByteCount(msg) + 1;
                cds.lpData = Marshal.StringToHGlobalAnsi(msg);
                try
                {
                    SendMessage(hWnd, WM_COPYDATA, COPYDATA_STARTUP_INFO, ref cds);
                    bSent = true;
                }
                finally
                {
                    Marshal.FreeHGlobal(cds.lpData);
                }
            }
            return bSent;
        }

        /// <summary>
        /// The ANSI text of a WM_COPYDATA's COPYDATASTRUCT (lParam); null when it holds none.
        /// </summary>
        public static string GetCopyDataAnsiStr(IntPtr lParam)
        {
            if (lParam == IntPtr.Zero)
            {
                return null;
            }
            COPYDATASTRUCT cds = (COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(COPYDATASTRUCT));
            if (cds.lpData == IntPtr.Zero || cds.cbData <= 0)
            {
                return null;
            }
            return Marshal.PtrToStringAnsi(cds.lpData, cds.cbData).TrimEnd('\0');
        }
        #endregion

        #region 關機
        public const int EWX_SHUTDOWN = 0x00000001;
        public const int EWX_REBOOT = 0x00000002;

        private const int TOKEN_QUERY = 0x00000008;
        private const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
        private const int SE_PRIVILEGE_ENABLED = 0x00000002;
        private const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct TokPriv1Luid
        {
            public int Count;
            public long Luid;
            public int Attr;
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr h, int acc, ref IntPtr phtok);

        [DllImport("advapi32.dll", EntryPoint = "LookupPrivilegeValueW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool LookupPrivilegeValue(string host, string name, ref long pluid);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool AdjustTokenPrivileges(IntPtr htok, bool disall,
            ref TokPriv1Luid newst, int len, IntPtr prev, IntPtr relen);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ExitWindowsEx(int flg, int rea);

        /// <summary>
        /// Enables the shutdown privilege for this process, then shuts down or restarts Windows
        /// (EWX_SHUTDOWN, EWX_REBOOT). Returns whether Windows accepted the request.
        /// </summary>
        public static bool DoExitWin(int flg)
        {
            TokPriv1Luid tp;
            IntPtr htok = IntPtr.Zero;

            bool ok = OpenProcessToken(Process.GetCurrentProcess().Handle, TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref htok);
            tp.Count = 1;
            tp.Luid = 0;
            tp.Attr = SE_PRIVILEGE_ENABLED;
            ok = ok && LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, ref tp.Luid);
            ok = ok && AdjustTokenPrivileges(htok, false, ref tp, 0, IntPtr.Zero, IntPtr.Zero);
            ok = ok && ExitWindowsEx(flg, 0);
            if (!ok)
            {
                Console.WriteLine(string.Format("[DoExitWin]: 無法關機/重新開機 (flag={0}, error={1})", flg, Marshal.GetLastWin32Error()));
            }
            return ok;
        }
        #endregion

        #region 檔案總管
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr ILCreateFromPathW(string pszPath);

        [DllImport("shell32.dll")]
        public static extern int SHOpenFolderAndSelectItems(IntPtr pidlFolder, uint cidl, IntPtr apidl, uint dwFlags);

        [DllImport("shell32.dll")]
        public static extern void ILFree(IntPtr pidl);
        #endregion

        #region 執行程式
        [StructLayout(LayoutKind.Sequential)]
        public struct PROCESS_INFORMATION
        {
            public IntPtr hProcess;
            public IntPtr hThread;
            public int dwProcessId;
            public int dwThreadId;
        }

        /// <summary>
        /// Starts exe with args in the given window style from exe's folder; p receives the
        /// process and the call does not wait for it. bShellExecute starts it through the shell
        /// (as a double-click does) instead of directly. A start that fails throws.
        /// </summary>
        public static bool runCommand(ProcessWindowStyle style, string exe, string args, ref Process p, bool bShellExecute)
        {
            ProcessStartInfo info = new ProcessStartInfo(exe, args);
            info.WindowStyle = style;
            info.CreateNoWindow = (style == ProcessWindowStyle.Hidden);
            info.UseShellExecute = bShellExecute;
            string dir = Path.GetDirectoryName(exe);
            if (!string.IsNullOrEmpty(dir))
            {
                info.WorkingDirectory = dir;
            }
            p = Process.Start(info);
            return p != null;
        }
        #endregion

        #region 檔案與磁碟
        /// <summary>
        /// Version information of a file; null when the file does not exist.
        /// </summary>
        public static FileVersionInfo GetFileInfo(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            return FileVersionInfo.GetVersionInfo(fileName);
        }

        /// <summary>
        /// Bytes free to this user on the drive of root; false (and 0) when it cannot be read.
        /// </summary>
        public static bool DriveFreeBytes(string root, out ulong free)
        {
            free = 0;
            try
            {
                DriveInfo drive = new DriveInfo(root);
                free = (ulong)drive.AvailableFreeSpace;
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("[DriveFreeBytes]: {0}: {1}", root, ex.Message));
                return false;
            }
        }

        private static readonly string[] SizeSuffixes = { "bytes", "KB", "MB", "GB", "TB", "PB", "EB" };

        /// <summary>
        /// Size in the largest unit of 1024 that keeps the number at 1 or more, one decimal:
        /// 1536 gives "1.5 KB", 300 gives "300.0 bytes", 1048575 gives "1.0 MB".
        /// </summary>
        public static string SizeSuffix(long value)
        {
            decimal size = Math.Abs((decimal)value);
            int mag = 0;
            while (Math.Round(size, 1) >= 1024 && mag < SizeSuffixes.Length - 1)
            {
                size /= 1024;
                mag++;
            }
            return string.Format("{0}{1:n1} {2}", value < 0 ? "-" : string.Empty, size, SizeSuffixes[mag]);
        }
        #endregion

        #region 捷徑
        public static void createShortCut(string targetPath, string workingDir, string linkPath, string description)
        {
            createShortCutWithParameters(targetPath, workingDir, linkPath, description, string.Empty);
        }

        /// <summary>
        /// Writes the shortcut linkPath that starts targetPath with arguments in workingDir.
        /// </summary>
        public static void createShortCutWithParameters(string targetPath, string workingDir, string linkPath, string description, string arguments)
        {
            WshShell shell = new WshShell();
            IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(linkPath);
            shortcut.TargetPath = targetPath;
            shortcut.Arguments = arguments;
            shortcut.WorkingDirectory = workingDir;
            shortcut.Description = description;
            shortcut.Save();
        }
        #endregion

        #region 系統與介面版本
        /// <summary>
        /// Windows NT 6.1 (Windows 7) or newer. Only older Windows count as old: under Mono on
        /// another system the program is not on an old Windows and takes the newer list.
        /// </summary>
        public static bool IsWindows7OrNewer
        {
            get
            {
                OperatingSystem os = Environment.OSVersion;
                if (os.Platform == PlatformID.Win32NT)
                {
                    return os.Version >= new Version(6, 1);
                }
                return os.Platform == PlatformID.Unix || os.Platform == PlatformID.MacOSX;
            }
        }

        /// <summary>
        /// UI version 1: the e-mail login page, where auto-login is allowed; other versions show
        /// the sign-in helper's page.
        /// </summary>
        public static bool IsV1UI
        {
            get
            {
                return Properties.Settings.Default.UIVersion == 1;
            }
        }
        #endregion
    }
}
