using System;
using System.Windows.Forms;
namespace TelvaTo.lib
{
    class ediscSetting
    {
        public string preAlloc;
        public int ConCurentDownloadCount;
        public string MaxConCurentDownloadSpeed;
        private string _downloadFolder;
        public string downloadFolder
        {
            set
            {
                // Paths inside the application folder are stored relative to it with a trailing
                // backslash. With startup path C:\App, "C:\App\Dl" becomes "Dl\" and "C:\App" itself
                // ".\"; "C:\App2" is not inside it. Any other path is kept exactly as given.
                if (value == System.Windows.Forms.Application.StartupPath || value.StartsWith(System.Windows.Forms.Application.StartupPath + "\\"))
                {
                    _downloadFolder = value.Substring(System.Windows.Forms.Application.StartupPath.Length);
                    if (_downloadFolder.StartsWith("\\")) { _downloadFolder = _downloadFolder.Substring(1); }
                    if (_downloadFolder == string.Empty) { _downloadFolder = "."; }
                    if(!_downloadFolder.EndsWith("\\")) { _downloadFolder += "\\"; }
                }
                else
                {
                    _downloadFolder = value;
                }
            }
            get { return _downloadFolder;  }
        }
        /// <summary>
        /// Defaults: no preallocation, 10 concurrent downloads, a 128K speed cap, and the relative
        /// Downloads folder.
        /// </summary>
        public void reset()
        {
            preAlloc = "none";
            ConCurentDownloadCount =10;
            MaxConCurentDownloadSpeed = "128K";
            _downloadFolder = "Downloads\\";
        }
        public ediscSetting()
        {
            reset();
        }
    }
}
