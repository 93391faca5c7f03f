/*
 * Holds aria2 download settings in one shared instance, reading them from a key=value file and
 * writing them back through a fixed template. getInstance builds the instance with defaults from
 * reset, then overlays values read by LoadFromFile on first use only; later calls return the same
 * object and ignore their filename. LoadFromFile may rewrite the file itself when the download
 * directory must become an absolute path. save formats every field into the template by position,
 * so the template and its argument list must stay aligned.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace TelvaTo.lib
{
    /// <summary>
    /// Aria2配置文件類，用於生成aria2配置文件
    /// </summary>
    class AriaConfig
    {
        /// <summary>
        /// Created lazily by getInstance and reused for every later call.
        /// </summary>
        private static AriaConfig _instance;
        /// <summary>
        /// Filled by save with String.Format; placeholders {0} to {13} match save's arguments in
        /// order, and the two leading comment lines are written out unchanged. Any literal brace
        /// added here would need doubling.
        /// </summary>
        private string _configContent = 
@"## '#'開頭為註釋內容, 選項都有相應的註釋說明, 根據需要修改 ##
## 被註釋的選項填寫的是預設值, 建議在需要修改時再取消註釋 ##
dir={0}
file-allocation={1}
continue={2}
max-concurrent-downloads={3}
max-connection-per-server={4}
max-overall-download-limit={5}
min-split-size={6}
split={7}
disable-ipv6={8}
enable-rpc={9}
rpc-listen-port={10}
ca-certificate={11}
log={12}
log-level={13}";

        /// <summary>
        /// Always true, so save writes enable-rpc=true and LoadFromFile has no branch for that key.
        /// </summary>
        public bool EnableRpc
        {
            get { return true; }

        }
        public static string ConfigureFile
        {
            get { return "dl.data"; }
        }

        /// <summary>
        /// 下載文件保存目錄
        /// </summary>
        public string Dir;

        /// <summary>
        /// 文件配置類型，none 不配置;prealloc 預先分配全部需要的磁盤空間(建議使用);
        /// trunc 用ftruncate()系統調用來分配磁盤空間;falloc 用posix_fallocate()系統調用來分配磁盤空間(效率最好但文件系統必須有高效率的支持:btrfs,xfs,ext4)
        /// </summary>
        public string FileAllocation;

        /// <summary>
        /// 指定是否啟用斷點續傳
        /// 比如開始下載一個10G的文件，下載一半，用戶需要關機了。那麼可以設置了continue=true！ 這樣Aria2就會接著下載文件，而不是重新下載一個文件了!
        /// </summary>
        public bool DownloadContinue;

        /// <summary>
        /// 最大同時下載任務數
        /// </summary>
        public int MaxConcurrentDownloads;

        /// <summary>
        /// 單服務器最大連接線程數, 1-16
        /// </summary>
        public int MaxConnectionPerServer;

        /// <summary>
        /// 尺寸可以是1K, 1M。預設值 10M(last 20M)最小值1M 如果下載 ISO 或者CHD文件請注意，文件越大的優化效果越明顯
        /// </summary>
        public string MinSplitSize;

        /// <summary>
        /// 單文件最大線程數, 1-16, 預設:5
        /// </summary>
        public int Split;

        /// <summary>
        /// 允許下載者禁用IPv6
        /// </summary>
        public bool DisableIpv6;

        /// <summary>
        /// PRC監聽端口, 預設:6800
        /// </summary>
        public int RpcListenPort;

        /// <summary>
        /// ca-certificate pem
        /// </summary>
        public string CaCertificate;


        /// <summary>
        /// log 預設-輸出到Console
        /// </summary>
        public string Log;

        /// <summary>
        /// log-level
        /// </summary>
        public string LogLevel;

        /// <summary>
        /// 下載限速
        /// </summary>
        public string MaxOverAllDownloadLimit;

        private AriaConfig()
        {
            reset();
        }

        /// <summary>
        /// The filename matters only on the first call; if it is null, empty or names no existing
        /// file, the instance keeps the defaults from reset.
        /// </summary>
        public static AriaConfig getInstance(string filename)
        {
            if (_instance == null)
            {
                _instance = new AriaConfig();
                if (!String.IsNullOrEmpty(filename) && File.Exists(filename))
                {
                    _instance.LoadFromFile(filename);
                }
                    
            }
            return _instance;
        }

        public void resetDownloadFolder()
        {
            Dir = Path.Combine(Application.StartupPath, "Downloads");
        }
        public void reset()
        {
            resetDownloadFolder();
            FileAllocation = "none";
            DownloadContinue = true;
            MaxConcurrentDownloads = 2;
            MaxConnectionPerServer = 1;
            MaxOverAllDownloadLimit = "0";
            MinSplitSize = "10M";
            Split = 5;
            DisableIpv6 = true;
            RpcListenPort = 6800;
            CaCertificate = "telledor.txt";
            Log = "-";
            LogLevel = "warn";
        }
        /// <summary>
        /// Returns true when the file exists and every line was processed; values applied before a
        /// failing line are not rolled back.
        /// </summary>
        public bool LoadFromFile(string filename)
        {
            bool result = false;
            if (File.Exists(filename))
            {
                String[] lines = File.ReadAllLines(filename);
                try
                {
                    bool bForceSave = false;
                    foreach (string line in lines)
                    {
                        // Skips blank lines, lines starting with '#', and lines without '='; keys
                        // are compared exactly, so a key with spaces around it is ignored.
                        if (!String.IsNullOrEmpty(line) && !line.StartsWith("#") && line.IndexOf("=") >= 0)
                        {
                            // The value is the text between the first and second '='; for
                            // "split=5" keyPair is ["split", "5"].
                            string[] keyPair = line.Split('=');
                            string key = keyPair[0];
                            string val = keyPair[1];

                            
                            // Boolean keys become true only for the exact text "true"; numeric
                            // keys use int.Parse, which throws on non-numeric text and ends the
                            // load through the catch with a false result.
                            if (key == "dir")
                            {
                                // An empty or relative default directory is replaced by the
                                // absolute Downloads folder under the application path and marks
                                // the file for rewriting; for example "dir=Downloads" lowercases
                                // to "downloads", matches, and is saved back as an absolute path.
                                if (String.IsNullOrEmpty(val) || val.ToLower().Equals(@".\downloads") || val.ToLower().Equals("downloads"))
                                {
                                    Dir = Path.Combine(Application.StartupPath, "Downloads");
                                    bForceSave = true;
                                }
                                else if (!String.IsNullOrEmpty(val))
                                {
                                    Dir = val;
                                }
                                
                            }
                            else if (key == "file-allocation")
                            {
                                // Values outside these four modes are ignored and the previous
                                // setting stays.
                                if (val == "none" || val == "prealloc" || val == "trunc" || val == "falloc")
                                {
                                    FileAllocation = val;
                                }
                            }
                            else if (key == "continue") DownloadContinue = val == "true";
                            else if (key == "max-concurrent-downloads") MaxConcurrentDownloads = int.Parse(val);
                            else if (key == "max-connection-per-server") MaxConnectionPerServer = int.Parse(val);
                            else if (key == "max-overall-download-limit") MaxOverAllDownloadLimit = val;
                            else if (key == "min-split-size") MinSplitSize = val;
                            else if (key == "split") Split = int.Parse(val);
                            else if (key == "disable-ipv6") DisableIpv6 = val == "true";
                            else if (key == "rpc-listen-port") RpcListenPort = int.Parse(val);
                            else if (key == "ca-certificate") CaCertificate = val;
                            else if (key == "log") Log = val;
                            else if (key == "log-level") LogLevel = val;
                        }
                    }
                    // The rewrite happens only after every line has been read, and is skipped if
                    // parsing threw.
                    if (bForceSave)
                    {
                        save(filename);
                    }
                    result = true;
                }
                catch (Exception){ }
            }

            return result;
        }

        private string boolToString(bool bVal)
        {
            // Formats the bool as "True" or "False" and lowercases it, giving the exact
            // "true"/"false" text that LoadFromFile compares against.
            return String.Format("{0}", bVal).ToLower();
        }

        public void save(string filename)
        {
            string result = String.Format(_configContent, Dir, FileAllocation, boolToString(DownloadContinue),
                MaxConcurrentDownloads, MaxConnectionPerServer, MaxOverAllDownloadLimit, MinSplitSize, Split, boolToString(DisableIpv6),
                boolToString(EnableRpc), RpcListenPort, CaCertificate, Log, LogLevel);
         
            // Overwrites the whole file, so lines in the old file that the template does not
            // produce are lost.
            File.WriteAllText(filename, result, Encoding.UTF8);
        }
    }
}
