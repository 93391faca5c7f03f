/*
 * Finds e-book folders installed on every drive, downloads a JSON list of published books over
 * HTTPS, and reports which installed books are older than the published ones. One lazily created
 * instance holds the installed list and a break flag. start runs execute on a new thread, which
 * downloads the list, scans the drives, compares the two and then raises the Notifycation event
 * once with JSON of both results. Pause and stop only shorten the comparison; the download and the
 * drive scan always run to the end. getDriver reads the installed list stored by the latest run,
 * so it answers "ZZ:" until a scan has finished.
 */
using System.Net;
using System.Web;
using System.Net.Sockets;
using System.Threading;
using System;
using Newtonsoft.Json;
using System.IO;
using IWshRuntimeLibrary;
using File = System.IO.File;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Linq;
namespace TelleDor
{
    internal class eBookUpdateThread
    {
        public const string RootFolderName = "翰林電子教科書";
        private static eBookUpdateThread _instance;
        /// <summary>
        /// Set by Pause and stop, cleared by Resume and start, and read only in getUpdateList,
        /// which then returns the products it has matched so far.
        /// </summary>
        private bool _Break;
        public enum ThreadAction
        {
            None, Info, Warring, Error
        }
        /// <summary>
        /// Shape of the JSON "ver" file kept in each book folder; date uses the yyyyMMddHHmmss text
        /// form, which getUpdateList compares as a string against the product date.
        /// </summary>
        public class eBooksVer
        {
            public string name;
            public string date;
            public string path;
            public eBooksVer()
            {
                reset();
            }
            public void reset()
            {
                name = string.Empty;
                date = string.Empty;
                path = string.Empty;
            }
        }
        /// <summary>
        /// One entry of the downloaded list; only name and date are used here, to match an
        /// installed folder and decide whether it is out of date.
        /// </summary>
        public class eBookProduct
        {
            public string name;
            public string Path;
            public string date;
            public string DisplayName;
            public List<string> urls;
            public string id;
            protected void reset()
            {
                name = string.Empty;
                Path = string.Empty;
                DisplayName = string.Empty;
                date = string.Empty;
                urls = null;
                id = string.Empty;
            }
            public eBookProduct()
            {
                reset();
            }
        }
        /// <summary>
        /// Root object of the downloaded JSON; products starts as an empty list, so a response
        /// without a products field yields no products.
        /// </summary>
        public class eBookUpdateList
        {
            public List<eBookProduct> products;
            protected void reset()
            {
                if (products == null)
                {
                    products = new List<eBookProduct>();
                }
                else
                {
                    products.Clear();
                }
            }
            public eBookUpdateList()
            {
                reset();
            }
        }
        protected List<eBooksVer> _existBooks;
        /// <summary>
        /// msg is the JSON of the update list ("null" when nothing is out of date), bookVers the
        /// JSON of the installed books, and obj the update list itself or null.
        /// </summary>
        public delegate void NotifyAction(ThreadAction action, string msg, string bookVers,object obj);
        NotifyAction notifyAction;
        public event NotifyAction Notifycation
        {
            add { notifyAction += value; }
            remove { notifyAction -= value; }
        }
        private string _s3ServerHost
        {
            get
            {
                return "cdn.textbooks.example";
            }
        }
        protected string _eBookUpdateListUrl
        {
            get
            {
                return string.Format("https://{0}/edisc2/eBookUpdateList.json", _s3ServerHost);
            }
        }
        protected DriveInfo[] getDrivers()
        {
            return DriveInfo.GetDrives();
        }
        private eBookUpdateThread() {
            reset();
        }
        private void reset()
        {
            _Break = false;
            if (_existBooks == null)
            {
                _existBooks = new List<eBooksVer>();
            }
            _existBooks.Clear();
        }
        public void Pause()
        {
            _Break = true;
        }
        public void Resume()
        {
            _Break = false;
        }

        /// <summary>
        /// Created on first access and reused afterward, so every caller shares the same installed
        /// list, break flag and event subscribers.
        /// </summary>
        public static eBookUpdateThread Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new eBookUpdateThread();
                }
                return _instance;
            }
        }
        /// <summary>
        /// Only folders directly under RootFolderName at each drive root count as books. Each book
        /// gets a "ver" record, which is created when missing and the folder can be written.
        /// </summary>
        protected List<eBooksVer> getInstalledVer()
        {
            List<eBooksVer> lsteBv = new List<eBooksVer>();
            string sRootFolder = string.Empty;
            string sVerJson = string.Empty;
            DriveInfo[] drs = getDrivers();
            string sVer;
            string sTmp;
            eBooksVer cbk;
            string[] eBooks;
            sVer = string.Empty;
            sTmp = string.Empty;
            cbk = null;
            if (drs != null)
            {
                foreach (DriveInfo dr in drs)
                {
                    sRootFolder = Path.Combine(dr.Name, RootFolderName);
                    if (Directory.Exists(sRootFolder))
                    {
                        eBooks = Directory.GetDirectories(sRootFolder);
                        foreach (var sBookFolder in eBooks)
                        {
                            cbk = null;
                            sVer = Path.Combine(sBookFolder, "ver");
                            if (File.Exists(sVer))
                            {
                                sVerJson = File.ReadAllText(sVer);
                                cbk = JsonConvert.DeserializeObject<eBooksVer>(sVerJson);
                                // The stored path is replaced with the folder actually found, so a
                                // book copied to another drive or folder is reported where it is
                                // now.
                                if (cbk.path != sBookFolder)
                                {
                                    cbk.path = sBookFolder;
                                }

                            }
                            else
                            {
                                // The trailing backslash is removed first because Path.GetFileName
                                // returns an empty string for a path that ends in one.
                                if (sBookFolder.EndsWith("\\"))
                                {
                                    sTmp = sBookFolder.Substring(0, sBookFolder.Length - 1);
                                }
                                else
                                {
                                    sTmp = sBookFolder;
                                }
                                sTmp = Path.GetFileName(sTmp);
                                cbk = new eBooksVer();
                                // The earliest possible timestamp, so any product date in the same
                                // fixed-width form sorts after it and a book without a record is
                                // always offered for update.
                                cbk.date = DateTime.MinValue.ToString("yyyyMMddHHmmss");
                                cbk.name = sTmp;
                                cbk.path = sBookFolder;
                                sVerJson = JsonConvert.SerializeObject(cbk);
                                // A book on read-only media keeps no record, and still counts.
                                try
                                {
                                    File.WriteAllText(sVer, sVerJson);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                }
                            }
                            if (cbk != null)
                            {
                                lsteBv.Add(cbk);
                            }
                        }

                    }
                }
            }
            return lsteBv;
        }
        protected eBookUpdateList downloadUpdateList()
        {
            eBookUpdateList ebList = null;
            using (var webClient = new System.Net.WebClient())
            {
                // This sets the allowed TLS versions for the whole process, not only for this
                // WebClient, and must happen before the request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
                webClient.Encoding = System.Text.Encoding.UTF8;
                // No proxy is used; the request connects directly to the server.
                webClient.Proxy = null;
                string data = string.Empty;
                // Offline or a server error: no list, as with an empty response.
                try
                {
                    data = webClient.DownloadString(_eBookUpdateListUrl);
                }
                catch (WebException ex)
                {
                    Console.WriteLine(ex);
                }

                // Returns null when nothing was downloaded, which getUpdateList treats as having
                // no updates.
                if (!string.IsNullOrEmpty(data))
                {
                    ebList = JsonConvert.DeserializeObject<eBookUpdateList>(data);
                }

            }
            return ebList;
        }
        protected string getLastDirectoryName(string sPath)
        {
            if (sPath.EndsWith("\\"))
            {
                sPath = sPath.Substring(0,sPath.Length -1);
            }
            return Path.GetFileName(sPath);
        }
        protected eBookUpdateList getUpdateList(eBookUpdateList ebu,List<eBooksVer> lstebv)
        {
            eBookUpdateList ret = null;
            // Null is also returned when every installed book is current, so callers cannot tell a
            // failed download from no updates.
            if (ebu == null || lstebv == null) { return ret; }
            foreach (eBookProduct prd in ebu.products)
            {
                foreach (eBooksVer ver in lstebv)
                {
                    // This break leaves only the inner loop; the check after it leaves the outer
                    // loop too.
                    if (_Break) { break; }
                    if (string.IsNullOrEmpty(prd.name))
                    {
                        continue;
                    }
                    // Matches on the folder name, not on the name in the ver file; a folder named
                    // Math3 on any drive matches product Math3.
                    if (getLastDirectoryName(ver.path) == prd.name)
                    { 
                        // Ordering by string comparison; equal dates give zero and are not
                        // updated. After the first older copy is found the product is added once
                        // and the loop stops, so books present on several drives don't add it
                        // twice.
                        if (ver.date.CompareTo(prd.date) < 0)
                        {
                            if (ret == null) { ret = new eBookUpdateList(); }
                            if (ret.products == null) { ret.products = new List<eBookProduct>(); }
                            ret.products.Add(prd);
                            break;
                        }
                    }
                    
                }
                if (_Break) { break; }
            }
            return ret;
        }
        /// <summary>
        /// Looks up the ver name, read from the file or taken from the folder, and returns the
        /// drive root of the first match, such as "D:\"; "ZZ:" means empty input, no scan yet or no
        /// match.
        /// </summary>
        public string getDriver(string displayName)
        {
            string ret = "ZZ:";
            if (string.IsNullOrEmpty(displayName))
            {
                return ret;
            }
            if (_existBooks == null || _existBooks.Count <= 0)
            {
                return ret;
            }
            foreach (eBooksVer ver in _existBooks)
            {
                if (ver.name == displayName)
                {
                    ret = Path.GetPathRoot(ver.path);
                    break;
                }
            }
            return ret;
        }
        protected void execute()
        {
            eBookUpdateList ebu;
            string jInfo;
            string jInstalled;
            eBookUpdateList ebUpdateList;
            ebu= downloadUpdateList();
            // The installed list is replaced by a new one here, after the download has finished.
            _existBooks = getInstalledVer();
            ebUpdateList = getUpdateList(ebu, _existBooks);

            jInfo = JsonConvert.SerializeObject(ebUpdateList, Formatting.Indented);
            jInstalled = JsonConvert.SerializeObject(_existBooks, Formatting.Indented);
            if (notifyAction != null)
            {
                // The handler runs on the worker thread, so UI code must marshal back to its own
                // thread.
                notifyAction(ThreadAction.Info, jInfo, jInstalled,ebUpdateList);
            }

        }
        /// <summary>
        /// Clearing the flag here means a Pause before start has no effect. Each call starts
        /// another thread, and overlapping runs share the installed list.
        /// </summary>
        public void start()
        {
            _Break = false;
            Thread mth = new Thread(execute);
            mth.Start();
        }
        public void stop()
        {
            // Only sets the flag; the thread keeps running and still raises the event with
            // whatever the comparison found.
            Pause();
        }
    }
}
