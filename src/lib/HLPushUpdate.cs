/*
 * Keeps a lazily created list of update records, each identified by its Installed string and
 * carrying a notified flag and a list of update ids. Lookups scan the list in order, compare
 * Installed by exact string equality and return the first match. When the list is null they report
 * nothing found rather than throwing.
 */
using System.Collections.Generic;

namespace TelvaTo.lib
{
    public class HLPushUpdate
    {
        public class UpdateInfo
        {
            public string Installed
            {
                get;
                set;
            }
            public bool HasNotified
            {
                get;
                set;
            }
            public List<string> UpdateIDs
            {
                get;
                set;
            }

            /// <summary>
            /// Clears identity and notified flag but leaves UpdateIDs as they are; Clear handles
            /// the ids.
            /// </summary>
            public void Reset()
            {
                Installed = string.Empty;
                HasNotified = false;
            }

            public void AddID(string fileid)
            {
                // The literal text "null" is treated the same as a missing id, so it is never
                // stored.
                if (string.IsNullOrEmpty(fileid) || fileid == "null")
                {
                    return;
                }
                if (UpdateIDs == null)
                {
                    UpdateIDs = new List<string>();
                }
                UpdateIDs.Add(fileid);
            }
            public void Clear()
            {
                if (UpdateIDs != null)
                {
                    UpdateIDs.Clear();
                    // Setting the list back to null lets AddID recreate it on the next call.
                    UpdateIDs = null;
                }
            }
        }

        public List<UpdateInfo> PushInfo;

        public bool ContainInfo(UpdateInfo theInfo)
        {
            bool rVal = false;
            if (PushInfo == null)
            {
                return rVal;
            }
            foreach (UpdateInfo uInfo in PushInfo)
            {
                if (uInfo.Installed == theInfo.Installed)
                {
                    rVal = true;
                    break;
                }
            }
            return rVal;
        }

        public UpdateInfo GetUpdateInfo(string installed)
        {
            UpdateInfo rVal = null;
            if (PushInfo == null)
            {
                return rVal;
            }
            foreach (UpdateInfo uInfo in PushInfo)
            {
                if (uInfo.Installed == installed)
                {
                    rVal = uInfo;
                    break;
                }
            }
            return rVal;
        }

        /// <summary>
        /// No duplicate check: adding a second record with the same Installed value keeps both, and
        /// GetUpdateInfo returns the earlier one.
        /// </summary>
        public void AddUpdateInfo(UpdateInfo uiInfo)
        {
            if (PushInfo == null)
            {
                PushInfo = new List<UpdateInfo>();
            }
            PushInfo.Add(uiInfo);
        }

        public void Reset()
        {
            // After this, ContainInfo returns false and GetUpdateInfo returns null until a record
            // is added again.
            PushInfo = null;
        }
    }
}
