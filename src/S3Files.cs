/*
 * Holds the state of one file entry as it moves through downloading: identity, bucket and path
 * data, size, progress counts, speed text and error details. The constructor calls reset, which
 * also lets a caller reuse an instance. After reset every string is empty, every number is zero,
 * Status is None, both lists are null and Visible is true. The class is marked Serializable so the
 * runtime formatters can persist it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace TelvaTo
{
    [Serializable()]
    public class S3Files
    {
        // DownloadStatus
        public enum DownloadStatus
        {
            None,
            Wait,
            Downloading,
            Finished,
            Paused,
            Remove,
            Resume
        }

        public string ID;
        public DownloadStatus Status;
        public long FileSize;
        public string FileID;
        public bool Visible;

        public string Path;
        public string GID;
        public string ParentPath;

        public string DisplayName; // File Display Name

        public string ParentID;

        public string BucketName;
        public List<string> keywords;

        public List<string> urls;

        public string DownloadSpeed;
        public string UploadSpeed;

        public long ErrorCode;
        public string ErrorMessage;

        public long CompletedLength;
        public long VerifiedLength;

        public bool isPathWithSystem
        {
            get {
                bool ret = false;

                // Each segment includes both slashes, so only a whole folder name inside the path
                // matches. "/a/國中/b.pdf" gives true, while a path ending in "/國中" gives false.
                // Path must not be null; after reset it is empty, which gives false.
                if((this.Path.IndexOf("/國小/")>=0)||
                    (this.Path.IndexOf("/國中/") >= 0) ||
                    (this.Path.IndexOf("/高中/") >= 0) ||
                    (this.Path.IndexOf("/高職/") >= 0))
                {
                    ret = true;
                }

                return ret;
            }
        }

        public S3Files()
        {
            reset();
        }

        public void reset()
        {
            ID = string.Empty;
            ParentID = string.Empty;
            FileSize = 0;
            FileID = string.Empty;
            CompletedLength = 0;
            ErrorCode = 0;
            VerifiedLength = 0;

            ErrorMessage = string.Empty;

            DownloadSpeed = string.Empty;
            UploadSpeed = string.Empty;

            Status = DownloadStatus.None;
            Path = String.Empty;
            GID = String.Empty;
            ParentPath = String.Empty;
            DisplayName = string.Empty;
            BucketName = String.Empty;
            // The lists are reset to null, not to empty lists, so code that reads them must check
            // for null first.
            keywords = null;
            urls = null;
            Visible = true;
        }
    }
}
