/*
 * Holds the user's application preferences and keeps them as plain JSON in edisc2.json under the
 * per-user local application data folder. The constructor fills in defaults through init. load
 * returns the settings as JSON text rather than as an object, and falls back to the serialized
 * defaults when the file is missing, empty or not valid JSON. save writes the object back, first
 * turning AutoLogin off when no UserID is set.
 */
using Newtonsoft.Json;
using TelvaTo.UI;
using System;
using System.IO;
using System.Text;

namespace TelvaTo.lib
{

    public class appSetting
    {
        public bool RunOnStart;
        public bool RememberPassword;
        public bool AutoLogin;
        public bool FirstLogin;
        /// <summary>
        /// When true, Main starts the external updater on the next launch, as long as the backup
        /// file exists.
        /// </summary>
        public bool RunUpdate;
        public string UserID;
        public string TempUserID;

        /// <summary>
        /// 登入的類型(此為 Local 端，非 Server 端的登入類型)
        /// </summary>
        public frmLogin.LoginType LoginType;

        public string ProductName;
        public string RemainUpdate;
        public string eBookZipVer;
        /// <summary>
        /// Null by default.
        /// </summary>
        public HLPushUpdate PushUpdate;

        protected void init()
        {
            RunOnStart = true;
            ProductName = "翰林行動大師";
            RememberPassword = false;
            AutoLogin = false;
            RemainUpdate = "為了優化並加速您的下載速度及介面順暢度，建議您按「確認」更新。";
            RunUpdate = false;
            FirstLogin = true;
            LoginType = frmLogin.LoginType.LT_None;
            UserID = string.Empty;
            TempUserID = string.Empty;
            eBookZipVer = "1.0.0.0";
            PushUpdate = null;
        }

        public appSetting()
        {
            init();
        }

        /// <summary>
        /// Builds the settings path and creates its folder if needed, so load and save can use the
        /// path directly.
        /// </summary>
        protected static string getAppFileName()
        {
            string userFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string fn = Path.Combine(userFolder, @"TelleDor\edisc2.json");
            string path = Path.GetDirectoryName(fn);
            Directory.CreateDirectory(path); //成功或是資料夾已存在，都不會回報異常

            return fn;
        }

        public static string load()
        {
            appSetting aSetting;
            string vStr;

            /* 新的設定 */
            string fn = getAppFileName();
            vStr = string.Empty;
            if (File.Exists(fn))
            {
                vStr = File.ReadAllText(fn);
                if (!string.IsNullOrEmpty(vStr))
                {
                    vStr = vStr.Trim();
                }
                try
                {
                    // Deserializing here only checks that the text is valid. Empty or "null" text
                    // makes vSetting null, so the next line throws, the catch clears vStr, and the
                    // defaults are used.
                    var vSetting = JsonConvert.DeserializeObject<appSetting>(vStr);
                    if (vSetting.PushUpdate == null)
                        vSetting.PushUpdate = new HLPushUpdate();
                }
                catch (Exception)
                {
                    vStr = string.Empty;
                }
            }

            // vStr is never null at this point. For example, a missing file leaves it empty, so
            // the JSON of a freshly built appSetting with init's defaults is returned.
            if (string.IsNullOrEmpty(vStr.Trim()))
            {
                {
                    aSetting = new appSetting();
                    vStr = JsonConvert.SerializeObject(aSetting);
                    if (aSetting.PushUpdate == null)
                        aSetting.PushUpdate = new HLPushUpdate();
                }
            }

            return vStr;
        }

        public static bool save(appSetting theSetting)
        {
            bool bSuccessful = false;
            string jsonStr;

            if (theSetting == null)
            {
                return bSuccessful;
            }

            // 當不為自動登入檢查時，則把自動登入改為 No。 這是為避免使用者沒有人為操作，就被直接跳入到離線的狀況。因此
            if (theSetting.AutoLogin)
            {
                // This changes the caller's object as well. For example, AutoLogin true with an
                // empty UserID is saved, and left in memory, as false.
                theSetting.AutoLogin = !string.IsNullOrEmpty(theSetting.UserID);
            }
            // 明文儲存
            jsonStr = JsonConvert.SerializeObject(theSetting);

            // 儲存至檔案
            File.WriteAllText(getAppFileName(), jsonStr, Encoding.UTF8);
            // Only a null argument returns false. A failed write throws out of the method instead.
            bSuccessful = true;

            return bSuccessful;
        }
    }
}
