using System;
using System.Web;

namespace TelvaTo.lib
{
    class WorldOneInfo
    {
        private const string _PrefixProtocol = "edisc://";

        private static WorldOneInfo        _Instance;
        private string  _FileID = string.Empty;
        private string  _Token = string.Empty;
        private string  _DownloadInfo = string.Empty;
        private string  _oidToken = string.Empty;
        private string  _oidUsername = string.Empty;
        private string  _oidRole = string.Empty;
        private int     _actionCode;

        public string FileID { get { return _FileID; } }
        public string Token { get { return _Token; } }

        public string DownloadInfo
        {
            get{ return string.Format("1;{0}", _DownloadInfo);}
        }
        public string LoginInfo
        {
            get { return string.Format("2;{0};{1};{2}", _oidUsername, _oidRole, _oidToken); }
        }
        public int ActionCode { get { return _actionCode; } }

        public string OIDUsername
        {
            get { return _oidUsername; }
        }

        public string OIDRole
        {
            get { return _oidRole; }
        }

        public string OIDToken
        {
            get { return _oidToken; }
        }
        
        public static WorldOneInfo GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new WorldOneInfo();
            }
            return _Instance;
        }

        private WorldOneInfo()
        {
            Reset();
        }

        /// <summary>
        /// Only the download fields are cleared; the login fields and action code keep values from
        /// earlier SetInfo calls.
        /// </summary>
        protected void Reset()
        {
            _FileID = string.Empty;
            _Token = string.Empty;
            _DownloadInfo = string.Empty;
        }

        public Boolean IsValid
        {
            get
            {
                bool rVal = !string.IsNullOrEmpty(_FileID) && (!string.IsNullOrEmpty(_Token)) && (!string.IsNullOrEmpty(_DownloadInfo));
                // A login token alone makes the info valid, even when the download fields are
                // empty.
                if (!string.IsNullOrEmpty(_oidToken))
                {
                    rVal = true;
                }
                return rVal;
            }

        }

        public void SetInfo(string sVal)
        {
            Reset();
            if (sVal == string.Empty)
            {
                return;
            }
            string[] arrTemp = sVal.Split(';');
            // Split always yields at least one element, so index 0 exists; the length check guards
            // index 1.
            if (arrTemp[0].Equals("1") && (arrTemp.Length > 1))
            {
                if (arrTemp[1].IndexOf(_PrefixProtocol) < 0)
                {
                    return;
                }
                _actionCode = 1;
                _DownloadInfo = arrTemp[1];
                if(_DownloadInfo.EndsWith("/"))
                {
                    _DownloadInfo = _DownloadInfo.Substring(0, _DownloadInfo.Length - 1);
                }
                string sTemp;
                sTemp = _DownloadInfo.Substring(_PrefixProtocol.Length);
                string[] arrItems = sTemp.Split('&');
                string sName = string.Empty;
                if (arrItems == null)
                {
                    return;
                }
                string[] arrTermInfos = null;
                foreach (string sSubItem in arrItems)
                {
                    arrTermInfos = sSubItem.Split('=');
                    if (arrTermInfos != null && arrTermInfos.Length >= 2)
                    {
                        // Names are matched case-insensitively. Values are kept as given, and only
                        // username is URL-decoded. Any text after a second '=' in an item is
                        // dropped.
                        sName = arrTermInfos[0].ToLower();
                        if (sName == "fileid")
                        {
                            _FileID = arrTermInfos[1];
                        }
                        else if (sName == "token")
                        {
                            _Token = arrTermInfos[1];
                        }
                        else if (sName == "username")
                        {
                            _oidUsername = HttpUtility.UrlDecode(arrTermInfos[1]);
                        }
                    }
                }
            }
            else if(arrTemp[0].Equals("2") && arrTemp.Length > 3)
            {
                _actionCode = 2;
                _oidUsername = arrTemp[1];
                _oidRole = arrTemp[2];
                _oidToken = arrTemp[3];

                // The token is printed as a fixed placeholder rather than its value.
                Console.WriteLine(string.Format("User Name : {0}\nRole : {1}\nToken : {2}", _oidUsername, _oidRole, "***"));
            }
        }
    }
}
