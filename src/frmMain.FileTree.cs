/*
 * Builds the form's file tree from a file-list JSON, finds and downloads nodes from it, and turns
 * book-update notices into download prompts. loadFileStruct fills tvFiles and tags each path's
 * last node with its S3Files entry. GetNodeByFileID, findNodesByName and tvFiles_DoubleClick all
 * read those tags, so they find nothing until the tree is loaded. Update notices raised on
 * background threads are moved to the UI thread with BeginInvoke or Invoke before any MessageBox
 * is shown. A Yes answer goes through SelectAndDownload, which selects the node and follows the
 * same path as a double click: a free-space check, then AddDownloadList.
 */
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

        #region 檔案目錄樹
        /// <summary>
        /// 讀取檔案清單 (eBookFiles.json)，隱藏不屬於使用者學制的檔案後重建目錄樹
        /// </summary>
        /// <param name="json">{"files":[S3Files...]}</param>
        private void loadFileStruct(string json)
        {
            // If the JSON is the literal null, DeserializeObject gives null. The empty ediscInfo
            // below lets removeOtherSystem and the tree clearing still run, so no stale tree is
            // left.
            _eInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<ediscInfo>(json);
            if (_eInfo == null)
            {
                _eInfo = new ediscInfo();
            }
            // 學制為空字串時 (OpenID / 連結登入)，只隱藏路徑中沒有學制的檔案
            _eInfo.removeOtherSystem(_CurentUser.System);

            // BeginUpdate stops repainting while nodes are added. The finally makes EndUpdate run
            // even on the early return when files is null, or on an exception; without it the tree
            // would stay frozen.
            tvFiles.BeginUpdate();
            try
            {
                // 再次登入時，先清除舊的目錄樹與搜尋結果
                tvFiles.Nodes.Clear();
                // tvFilesFilter holds clones of the old nodes, and TreeNode.Clone keeps the Tag,
                // so those clones would still point at the previous list's entries.
                tvFilesFilter.Nodes.Clear();
                if (_eInfo.files == null)
                {
                    return;
                }

                foreach (S3Files f in _eInfo.files)
                {
                    // Entries hidden by removeOtherSystem, and entries with no path, get no node
                    // at all.
                    if (f == null || !f.Visible || string.IsNullOrEmpty(f.Path))
                    {
                        continue;
                    }

                    // 路徑以 "/" 結尾者為目錄，每一段路徑為一層節點
                    string[] segments = f.Path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    // Walks down from the root, reusing a child whose Name equals the segment and
                    // creating one otherwise. For example, /國中/數學/a.pdf gives 國中, 數學 and a.pdf,
                    // and a later /國中/b.pdf reuses the 國中 node. RemoveEmptyEntries drops the empty
                    // pieces around the slashes, so a folder entry /國中/ lands on the same node
                    // that was built for its files.
                    TreeNodeCollection nodes = tvFiles.Nodes;
                    TreeNode node = null;
                    for (int idx = 0; idx < segments.Length; idx += 1)
                    {
                        node = null;
                        foreach (TreeNode child in nodes)
                        {
                            // Matching uses Name, which keeps the raw segment, not Text, which a
                            // DisplayName may replace below; renamed folders are still found.
                            if (child.Name == segments[idx])
                            {
                                node = child;
                                break;
                            }
                        }
                        if (node == null)
                        {
                            node = new TreeNode(segments[idx]);
                            node.Name = segments[idx];
                            nodes.Add(node);
                        }
                        nodes = node.Nodes;
                    }

                    // node stays null only when the path is nothing but slashes, for example /,
                    // which gives no segments.
                    if (node != null)
                    {
                        if (!string.IsNullOrEmpty(f.DisplayName))
                        {
                            node.Text = f.DisplayName;
                        }
                        // Only the last node of the path gets the entry as its Tag. Folder nodes
                        // created on the way have no Tag until their own folder entry arrives, and
                        // a later entry with the same path overwrites the Tag and the text.
                        node.Tag = f;
                    }
                }
            }
            finally
            {
                tvFiles.EndUpdate();
            }
        }

        /// <summary>
        /// 讀取版本清單 (eBookVersion.json / eBookVersionV2.json)
        /// </summary>
        /// <param name="json"></param>
        private void loadFileVersion(string json)
        {
            // If the JSON is null, _eBookVers becomes null; nothing here falls back to an empty
            // object.
            _eBookVers = Newtonsoft.Json.JsonConvert.DeserializeObject<eBookVersion>(json);
        }

        /// <summary>
        /// 以 FileID 找出目錄樹中的節點，找不到時傳回 null
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        private TreeNode GetNodeByFileID(string fileId)
        {
            // The early return keeps a null or empty id from matching entries whose FileID is
            // itself null.
            if (string.IsNullOrEmpty(fileId))
            {
                return null;
            }
            return GetNodeByFileID(tvFiles.Nodes, fileId);
        }

        private TreeNode GetNodeByFileID(TreeNodeCollection nodes, string fileId)
        {
            // Searches depth first in tree order, checking a node before its children, and the
            // first match wins. With duplicate FileIDs, the entry that came first in the file list
            // is returned.
            foreach (TreeNode node in nodes)
            {
                S3Files s3 = node.Tag as S3Files;
                if (s3 != null && s3.FileID == fileId)
                {
                    return node;
                }

                TreeNode found = GetNodeByFileID(node.Nodes, fileId);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// 選取節點並下載 (與雙擊相同)
        /// </summary>
        /// <param name="node"></param>
        private void SelectAndDownload(TreeNode node)
        {
            if (node == null)
            {
                return;
            }
            tvFiles.SelectedNode = node;
            // tvFiles_DoubleClick reads SelectedNode, so the selection must be set first; passing
            // null for the event args works because that handler never reads e.
            tvFiles_DoubleClick(tvFiles, null);
        }

        /// <summary>
        /// 下載選取的檔案節點 (目錄不下載)
        /// </summary>
        /// <param name="sender">目錄樹或搜尋結果</param>
        /// <param name="e"></param>
        private void tvFiles_DoubleClick(object sender, EventArgs e)
        {
            // Both tvFiles and tvFilesFilter use this handler. Any other sender, including the
            // form itself, falls back to the main tree.
            TreeView tv = sender as TreeView;
            if (tv == null)
            {
                tv = tvFiles;
            }

            TreeNode tnDL = tv.SelectedNode;
            if (tnDL == null)
            {
                return;
            }
            S3Files s3DL = tnDL.Tag as S3Files;
            // Untagged nodes are folders built from file paths, and tagged paths ending in / are
            // folder entries; neither kind is downloaded.
            if (s3DL == null || s3DL.Path.EndsWith("/"))
            {
                return;
            }

            // 磁碟剩餘空間需為檔案大小的 1.4 倍
            ulong FreeBytesAvailable = 0;
            // Free space is read on the drive root of AriaConfig's download folder. A false return
            // from DriveFreeBytes is treated like too little space. For example, a file of
            // 1,000,000 bytes needs at least 1,400,000 free bytes.
            bool ret = HLWin32.DriveFreeBytes(System.IO.Path.GetPathRoot(AriaConfig.getInstance(string.Empty).Dir), out FreeBytesAvailable);
            if (!ret || s3DL.FileSize * 1.4 > FreeBytesAvailable)
            {
                MessageBox.Show("目前沒有足夠的空間下載，請先清除磁碟空間再下載！");
                return;
            }

            AddDownloadList(s3DL);
        }

        /// <summary>
        /// 將名稱含有 pattern 的檔案節點 (不含目錄) 複製到搜尋結果
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="pattern"></param>
        private void findNodesByName(TreeNodeCollection nodes, string pattern)
        {
            // Recurses through the whole tree, comparing the shown Text (the DisplayName when one
            // was set) with a case-sensitive Contains; an empty pattern matches every file. Each
            // match is cloned, Tag included, and appended flat at the root of tvFilesFilter, which
            // is not cleared here.
            foreach (TreeNode node in nodes)
            {
                S3Files s3 = node.Tag as S3Files;
                if (s3 != null && !s3.Path.EndsWith("/") && node.Text.Contains(pattern))
                {
                    tvFilesFilter.Nodes.Add((TreeNode)node.Clone());
                }
                findNodesByName(node.Nodes, pattern);
            }
        }
        #endregion

        #region 書籍更新通知
        /// <summary>
        /// eBookUpdateThread 的通知 (在背景執行緒)，轉到 UI 執行緒處理
        /// </summary>
        /// <param name="action"></param>
        /// <param name="msg">更新清單 JSON</param>
        /// <param name="bookVers">已安裝書籍 JSON</param>
        /// <param name="obj">更新清單 (eBookUpdateList，沒有更新時為 null)</param>
        private void Ebut_Notifycation(TelleDor.eBookUpdateThread.ThreadAction action, string msg, string bookVers, object obj)
        {
            try
            {
                // BeginInvoke returns without waiting, so the update thread is not held by the
                // prompts. It throws when the form has no window handle, which the catch only
                // logs.
                this.BeginInvoke(new SetUIRefreshDelegate(eBookUpdateRefresh), new object[] { this, (int)action, msg, bookVers, obj });
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("[Ebut_Notifycation]: {0}", ex.Message));
            }
        }

        /// <summary>
        /// 保存更新清單，目錄樹中有的書籍詢問後下載
        /// </summary>
        private void eBookUpdateRefresh(Control control, int action, string msg, string evJson, object param)
        {
            Console.WriteLine(string.Format("[eBookUpdateRefresh]: action = {0}, 更新清單 = {1}", action, msg));
            // Only Info carries an update list; every other action is logged and then dropped.
            if (action != (int)TelleDor.eBookUpdateThread.ThreadAction.Info)
            {
                return;
            }

            // The list is kept in _eBookUpdateList even when none of its products are in the tree.
            _eBookUpdateList = param as TelleDor.eBookUpdateThread.eBookUpdateList;
            if (_eBookUpdateList == null || _eBookUpdateList.products == null)
            {
                return;
            }

            foreach (TelleDor.eBookUpdateThread.eBookProduct product in _eBookUpdateList.products)
            {
                // A product whose id has no node is skipped without a prompt, including a book
                // hidden from the tree by removeOtherSystem.
                TreeNode tn = GetNodeByFileID(product.id);
                if (tn == null)
                {
                    continue;
                }

                // Falls back to the node's Text, which is the DisplayName from the file list or
                // else the last path segment.
                string sName = string.IsNullOrEmpty(product.DisplayName) ? tn.Text : product.DisplayName;
                // One modal prompt is shown per matching product, one after another on the UI
                // thread.
                if (MessageBox.Show(string.Format("{0} 有新的版本，要下載更新嗎?", sName), "通知", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    SelectAndDownload(tn);
                }
            }
        }

        /// <summary>
        /// 推播書籍更新：每個已安裝書籍的更新只詢問一次
        /// </summary>
        /// <param name="control"></param>
        /// <param name="action">1 = eBookPushUpateThread.ThreadAction.Update</param>
        /// <param name="updInfo">HLPushUpdate.UpdateInfo</param>
        private void UpdatePushNotify(Control control, int action, object updInfo)
        {
            // Invoke, unlike the BeginInvoke above, blocks the calling thread until this call,
            // prompt included, returns.
            if (control.InvokeRequired)
            {
                control.Invoke(new UpdatePushNotifyDelegate(UpdatePushNotify), new object[] { control, action, updInfo });
                return;
            }

            HLPushUpdate.UpdateInfo info = updInfo as HLPushUpdate.UpdateInfo;
            if (action != (int)eBookPushUpateThread.ThreadAction.Update || info == null)
            {
                return;
            }

            // An appSetting without a PushUpdate record gets an empty one here, before ContainInfo
            // is called on it.
            if (Aria2Status._AppSetting.PushUpdate == null)
            {
                Aria2Status._AppSetting.PushUpdate = new HLPushUpdate();
            }
            // ContainInfo matches by the Installed name (the tests show an UpdateInfo with
            // different IDs still counts), so a later notice for the same book is dropped.
            if (Aria2Status._AppSetting.PushUpdate.ContainInfo(info))
            {
                return;
            }

            // 先記錄已通知，之後不再詢問
            info.HasNotified = true;
            Aria2Status._AppSetting.PushUpdate.AddUpdateInfo(info);
            // The record is saved before the prompt, so a No answer still counts as notified;
            // RunPushUpdate runs only after Yes.
            lib.appSetting.save(Aria2Status._AppSetting);

            if (MessageBox.Show(string.Format("{0} 有新的版本，要下載更新嗎?", info.Installed), "通知", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                RunPushUpdate(info);
            }
        }
        #endregion
    }
}
