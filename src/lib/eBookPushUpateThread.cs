/*
 * A single shared instance downloads a JSON push-update list on a new thread. It then scans every
 * drive for the two root folder names. Each subfolder name is used as a book key, and a key with
 * an entry in the list raises Notifycation with ThreadAction.Update and that entry. Control runs
 * from Start to Execute, then to downloadPushUpdateList, then through one GetUpdateInfo lookup per
 * folder. A failed download or parse is written to the console and ends the scan with no
 * notifications.
 */
using System;
using System.Text;
using System.Threading;
using System.Net.Http;
using System.Net;
using Newtonsoft.Json;
using System.IO;

namespace TelvaTo.lib
{
    class eBookPushUpateThread
    {
        public enum ThreadAction
        {
            None,
            Update
        };

        /// <summary>
        /// The action argument is a ThreadAction cast to int; this class only raises Update.
        /// </summary>
        public delegate void NotifyAction(int action, object UpdInfo);

        static eBookPushUpateThread _instance = null;

        public event NotifyAction Notifycation;
        
        #region Members
        private bool _Break;
        private string _s3ServerHost = "cdn.ebook.example";

        protected string _eBookPushUpdateListUrl
        {
            get
            {
                return String.Format("https://{0}/edisc2/eBookPushUpdateList.json", this._s3ServerHost);
            }
           
        }
        #endregion

        /// <summary>
        /// Every drive is checked for both names, in this order.
        /// </summary>
        public readonly String[] _RootFolderNames = new String[] { "翰林電子教科書", "Telledor" };

        private eBookPushUpateThread()
        {
            this.Reset();
        }

        public void Reset()
        {
            this._Break = false;
        }

        protected DriveInfo[] getDrivers()
        {
            return DriveInfo.GetDrives();
        }

        public static eBookPushUpateThread Instance
        {
            get {
                // The instance is created on first access, and later accesses return the same
                // object.
                if (_instance == null)
                {
                    _instance = new eBookPushUpateThread();
                }
                return _instance;
            }
        }

        protected HLPushUpdate downloadPushUpdateList()
        {
            HLPushUpdate PushUpdateInfo = null;
            using (var DownloadClient = new WebClient())
            {
                try
                {
                    // This sets the protocols for the whole process, so it also affects other
                    // connections made later.
                    System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
                    DownloadClient.Encoding = Encoding.UTF8;
                    // With a null proxy, the client connects directly and ignores the system proxy
                    // settings.
                    DownloadClient.Proxy = null;
                    string responseData = DownloadClient.DownloadString(this._eBookPushUpdateListUrl);
                    
                    responseData = responseData.Trim();
                    // An empty or whitespace-only response leaves the result null, just like a
                    // network or JSON error.
                    if (!String.IsNullOrEmpty(responseData))
                    {
                        try
                        {
                            PushUpdateInfo = JsonConvert.DeserializeObject<HLPushUpdate>(responseData);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            return PushUpdateInfo;
        }

        protected void Execute()
        {
            // Drives that are not ready still appear in this list; Directory.Exists returns false
            // for them, so they are skipped.
            DriveInfo[] drivers = getDrivers();

            string sFolderPath = string.Empty;
            string sBookKey = string.Empty;

            HLPushUpdate PushUpdateInfo = downloadPushUpdateList();
            if (PushUpdateInfo == null)
                return;


            foreach (DriveInfo drv in drivers)
            {
                foreach (String sRootFolderName in this._RootFolderNames)
                {
                    // For example, a drive named "D:\" combined with "Telledor" gives
                    // "D:\Telledor".
                    sFolderPath = Path.Combine(drv.Name, sRootFolderName);
                    if (Directory.Exists(sFolderPath))
                    {
                        String[] GUIDFolders = Directory.GetDirectories(sFolderPath);
                        foreach (String GUIDFolder in GUIDFolders)
                        {
                            sBookKey = GUIDFolder;
                            // Path.GetFileName returns an empty string for a path ending in a
                            // separator, so one trailing backslash is removed first.
                            if (sBookKey.EndsWith("\\"))
                            {
                                sBookKey = sBookKey.Substring(0,sBookKey.Length-1);
                            }
                            // The folder name is the book key, for example "D:\Telledor\abc" gives
                            // "abc".
                            sBookKey = Path.GetFileName(sBookKey);


                            // A null result means the list has no update for this book key.
                            HLPushUpdate.UpdateInfo UpdInfo = PushUpdateInfo.GetUpdateInfo(sBookKey);
                            if ((UpdInfo != null) && (this.Notifycation != null))
                            {
                                // This runs on the worker thread, so handlers that touch controls
                                // must marshal to the UI thread.
                                this.Notifycation((int)ThreadAction.Update, UpdInfo);
                            }
                        }
                    }
                }           
            }
        }

        public void Start()
        {
            // Each call starts a new foreground thread, which keeps the process alive until its
            // scan ends. Two calls run two scans at once that raise the same event.
            Thread t1 = new Thread(
                new ThreadStart(Execute)
                );
            t1.Start();
        }

    }
}
