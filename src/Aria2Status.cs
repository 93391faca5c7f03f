/*
 * Models an aria2 JSON-RPC reply (result, id, jsonrpc) for Newtonsoft to fill by field name, and
 * holds static helpers used around it. The helpers build request strings by hand, prefixing each
 * request id with a kind tag such as HLQuery or HLRemove; aria2 echoes the id back in its reply. A
 * separate group maps the su, edisc2 and telledor_installer executables to BKActionCode values and
 * back, building backup paths from the configured program directory. Application settings are
 * loaded once and cached in a static field shared by every caller of _AppSetting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using System.Windows.Forms;

namespace TelvaTo
{
    //这是定义aria2下载状态的类
    public class Aria2Status
    {
        /// <summary>
        /// Cache behind _AppSetting; stays null until the first successful load.
        /// </summary>
        private static TelvaTo.lib.appSetting theAppSetting = null;
        //以下是回传jsonrpc格式的定义
        public ResultInfo result;
        public string id;
        public string jsonrpc;

        //以下是更新身分ID
        //查询之身分ID
        public static string _HLQuery
        {
            get
            {
                return "HLQuery";
            }
        }

        //查询之操作动作ID
        public static string _HLQperation
        {
            get
            {
                return "HLOperation";
            }
        }

        //暂停之操作动作ID
        public static string _HLPauseOperation
        {
            get
            {
                return "HLPauseOperation";
            }
        }

        //刪除之操作动作ID
        public static string _HLRemove
        {
            get
            {
                return "HLRemove";
            }
        }

        //命令執行
        public static string _HLCmd
        {
            get
            {
                return "HLCommand";
            }
        }

        //后台下载 标志
        public static string _HLBackgrounDownload
        {
            get
            {
                return "HLBKDL";
            }
        }

        //备份档案名称
        public static string _DLExeName
        {
            get
            {
                return "telledor.mdb";
            }
        }

        //备份档案副档名
        public static string _DLBKFileExt
        {
            get
            {
                return ".su";
            }
        }

        public static string _SysPath
        {
            get
            {
                return "Sys";
            }
        }

        //1.启动hanlin_installer.exe
        //2.关闭edisc2.exe要被取代的档案
        //3.移动更新档案
        //4.被覆盖后的edisc2.exe档案
        //5.更新后要重啟的程式            
        public static string _updateParams
        {
            get
            {
                // Placeholders 0 and 1 are left bare and 2 and 3 are wrapped in quotes, so
                // string.Format(_updateParams, "a", "b", "c d", "e") gives a b "c d" "e".
                return "{0} {1} \"{2}\" \"{3}\"";
            }
        }

        public static TelvaTo.lib.appSetting _AppSetting
        {
            get
            {
                // Loads and deserializes only on first use. If the settings text deserializes to
                // null, a default instance is used instead. If loading throws, null is returned,
                // and because the cache stays null the next access tries again.
                if (theAppSetting == null)
                {
                    try
                    {
                        string tempSettingString= TelvaTo.lib.appSetting.load();
                        theAppSetting = Newtonsoft.Json.JsonConvert.DeserializeObject<TelvaTo.lib.appSetting>(tempSettingString);
                        if (theAppSetting == null)
                        {
                            theAppSetting = new TelvaTo.lib.appSetting();
                        }
                    }
                    catch (Exception)
                    {
                        theAppSetting = null;
                    }
                }
                return theAppSetting;
            }
        }

        public static string _suExe
        {
            get
            {
                return @"su.exe";
            }
        }

        public static string _ediscExe
        {
            get
            {
                return @"edisc2.exe";
            }
        }

        public static string _telledor_installerExe
        {
            get
            {
                return @"telledor_installer.exe";
            }
        }

        /// <summary>
        /// The action codes match BKActionCode: 1 is edisc2, 2 is su, 3 is telledor_installer. Any
        /// other code returns an empty string, and the extension is then not appended. For example,
        /// code 2 with ".su" gives Dir\su.exe.su.
        /// </summary>
        public static string getBKFile(int actionCode,string sExt)
        {
            string backupFilePath = string.Empty;
            string tempProgramPath = string.Empty;
            TelvaTo.lib.AriaConfig theAC = TelvaTo.lib.AriaConfig.getInstance(string.Empty);
            tempProgramPath = theAC.Dir;
            if (actionCode == (int)BKActionCode.su)
            {
                backupFilePath = Path.Combine(tempProgramPath, _suExe);
            }
            else if (actionCode == (int)BKActionCode.edisc2)
            {
                backupFilePath = Path.Combine(tempProgramPath, _ediscExe);
            }
            else if (actionCode == (int)BKActionCode.telledor_installer)
            {
                backupFilePath = Path.Combine(tempProgramPath, _telledor_installerExe);
            }

            if (!string.IsNullOrEmpty(backupFilePath) && !string.IsNullOrEmpty(sExt))
            {
                backupFilePath = backupFilePath + sExt;
            }

            return backupFilePath;
        }

        public Aria2Status()
        {
            result = null;
            id = string.Empty;
            jsonrpc = string.Empty;
        }

        public static int getBKActionCode(string fileName)
        {
            int backupFileCode = (int)BKActionCode.None;

            // Reverses getBKFile's mapping by suffix, so "C:\x\su.exe" gives 2. A path that
            // already carries a backup extension, such as "su.exe.su", matches none of the names
            // and gives None (0). EndsWith here is case-sensitive.
            if (fileName.EndsWith(Aria2Status._suExe) == true)
            {
                backupFileCode = (int)BKActionCode.su;
            }
            else if (fileName.EndsWith(Aria2Status._ediscExe) == true)
            {
                backupFileCode = (int)BKActionCode.edisc2;
            }
            else if (fileName.EndsWith(Aria2Status._telledor_installerExe) == true)
            {
                backupFileCode = (int)BKActionCode.telledor_installer;
            }

            return backupFileCode;
        }

        public static string toJsonRemove(string id,string gid)
        {
            // Builds the request by concatenation, without escaping. For example,
            // toJsonRemove("7", "abc") gives
            // {"jsonrpc":"2.0","id":"HLRemove-7","method":"aria2.remove","params":["abc"]}.
            return "{\"jsonrpc\":\"2.0\",\"id\":\""
                + _HLRemove + "-" + id 
                + "\",\"method\":\"aria2.remove\",\"params\":[\""
                + gid + "\"]}";
        }

        public static string toJsonPause(string id, string gid)
        {
            // Same shape as toJsonRemove, but the id is tagged with HLOperation (from
            // _HLQperation) rather than a pause-specific tag, so a pause reply's id starts with
            // HLOperation-.
            return "{\"jsonrpc\":\"2.0\",\"id\":\""
                + _HLQperation + "-" + id 
                + "\",\"method\":\"aria2.pause\",\"params\":[\""
                + gid + "\"]}";
        }

        public static string toJsonForcePauseAll(string id)
        {
            string jsonString = string.Empty;
            // An empty id gives the bare id "HLPauseOperation" with no dash. A null id goes to the
            // else branch, where concatenation treats null as empty and gives "HLPauseOperation-".
            if (id == string.Empty)
            {
                jsonString = "{\"jsonrpc\":\"2.0\",\"id\":\"" + _HLPauseOperation + "\",\"method\":\"aria2.forcePauseAll\"}";
            }
            else
            {
                jsonString = "{\"jsonrpc\":\"2.0\",\"id\":\""
                    + _HLPauseOperation + "-" + id
                    + "\",\"method\":\"aria2.forcePauseAll\"}";
            }
            return jsonString;
        }

        public static string toJsonQuery(string id, string gid)
        {
            // The second parameter limits aria2.tellStatus to the listed keys, which match the
            // ResultInfo fields. "files" is not requested, so ResultInfo.files is not filled from
            // this query.
            return "{\"jsonrpc\":\"2.0\",\"id\":\""
                + _HLQuery + "-" + id
                + "\",\"method\":\"aria2.tellStatus\",\"params\":[\""
                + gid +
                "\",[\"gid\",\"status\",\"totalLength\",\"completedLength\",\"uploadLength\",\"downloadSpeed\",\"numSeeders\",\"seeder\",\"pieceLength\",\"numPieces\",\"connections\",\"errorCode\",\"errorMessage\",\"dir\",\"verifiedLength\",\"verifyIntegrityPending\"]]}";
        }

        /// <summary>
        /// Holds one download's status as returned by aria2.tellStatus. Each field name matches a
        /// reply key so deserialization can fill it directly.
        /// </summary>
        public class ResultInfo
        {
            public string gid;//UUID
            public string status;//Status ["active:下载中"|"waiting：等待中"|"paused：已暂停"|"error：连線错误"|"complete"]
            public long totalLength;//长度
            public long completedLength;//总共已完成
            public long uploadLength;//上传量
            public string downloadSpeed;//下载速度
            //bitTorrent
            public int numSeeders;//已连线的种子数
            public bool seeder;//本机端是不是种子    
            
            //pieces
            public long pieceLength;
            public int numPieces;
            public int connections;

            public int errorCode;//错误代码
            public string errorMessage;//错误讯息
            public string dir;//位置

            /// <summary>
            /// Not set by reset, so it stays null unless a reply supplies it.
            /// </summary>
            public List<string> files;

            //verify
            public long verifiedLength;
            public bool verifyIntegrityPending;

            public ResultInfo()
            {
                reset();
            }

            /// <summary>
            /// Sets every field except files to a neutral default, with status starting as
            /// "waiting" rather than empty.
            /// </summary>
            protected void reset()
            {
                gid = string.Empty;
                status = "waiting";
                totalLength = 0;
                completedLength = 0;
                uploadLength = 0;
                downloadSpeed = string.Empty;
                numSeeders = 0;
                seeder = false;
                pieceLength = 0;
                numPieces = 0;
                connections = 0;
                errorCode = 0;
                errorMessage = string.Empty;
                dir = string.Empty;
                verifiedLength = 0;
                verifyIntegrityPending = false;
            }
        }
        
        /// <summary>
        /// The numeric values (None 0, edisc2 1, su 2, telledor_installer 3) are what getBKFile
        /// takes and getBKActionCode returns as int, so reordering the members changes those codes.
        /// </summary>
        public enum BKActionCode
        {
            None=0,
            edisc2,
            su,
            telledor_installer
        }

        /// <summary>
        /// Values run None 0, UpdateOnly 1, UpdateNRestart 2, RestartProgram 3.
        /// </summary>
        public enum UpdateActionCode
        {
            None = 0,
            UpdateOnly,
            UpdateNRestart,
            RestartProgram
        }

        public struct BitTorrentInfo
        {
            public string name;
        }

        /// <summary>
        /// All fields are private and this struct has no members of its own to read or set them.
        /// </summary>
        public struct BitTorrentStrc
        {
            private List<string> announceList;
            private string comment;
            private int creationDate;
            private string mode;
            private BitTorrentInfo info;
        }
    }
}
