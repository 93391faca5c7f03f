using Newtonsoft.Json.Linq;
using TelvaTo.lib;
using System;
using System.Windows.Forms;

namespace TelvaTo
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// 查詢下載清單種類
        /// </summary>
        public enum QueryDownloadList
        {
            /// <summary>
            /// 下載中
            /// </summary>
            QueryActive = 1,

            /// <summary>
            /// 下載列隊中
            /// </summary>
            QueryWaiting,

            /// <summary>
            /// 停止中
            /// </summary>
            QueryStopped,

            /// <summary>
            /// 全部
            /// </summary>
            QueryAllState
        }

        /// <summary>
        /// 跨執行緒執行的 delegate
        /// </summary>
        /// <param name="control">控制載具</param>
        /// <param name="propertyName">Property 名稱</param>
        /// <param name="propertyValue">Property 值</param>
        private delegate void SetControlPropertyThreadSafeDelegate(Control control,
                                                string propertyName, object propertyValue);

        /// <summary>
        /// UI 更新 Delegate
        /// </summary>
        /// <param name="control"></param>
        /// <param name="action"></param>
        /// <param name="msg"></param>
        /// <param name="evJson"></param>
        /// <param name="param"></param>
        private delegate void SetUIRefreshDelegate(Control control, int action, string msg, string evJson, object param);

        /// <summary>
        ///  推播書籍更新 Delegate
        /// </summary>
        /// <param name="control"></param>
        /// <param name="action"></param>
        /// <param name="updInfo"></param>
        private delegate void UpdatePushNotifyDelegate(Control control, int action, object updInfo);
    }
}
