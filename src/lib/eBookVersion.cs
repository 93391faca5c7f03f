/*
 * Describes one version entry: a node name to expand, an optional name/value trigger pair, and a
 * list of file records. The lookup helpers scan files in order and stop at the first record whose
 * id or gid matches exactly. The constructor creates files, so lookups on a fresh object simply
 * find nothing. updateGidById changes the stored record in place, so later getIdByGid and
 * ContainGid calls see the new gid.
 */
using System;
using System.Collections.Generic;

using TelvaTo.lib;

namespace TelvaTo.lib
{
    class eBookVersion
    {
        public string               expandNode;
        public string               trikName;
        public string               trikValue;
        public List<FileData>       files;

        public bool isTriker(string name, string value)
        {
            bool rVal = false;
            // A version with no trigger configured never matches, even when both arguments are
            // empty.
            if (string.IsNullOrEmpty(trikName) || string.IsNullOrEmpty(trikValue))
            {
                return rVal;
            }
            // Comparison is exact and case-sensitive on both name and value.
            if (name == trikName && value == trikValue)
            {
                rVal = true;
            }
            return rVal;
        }

        public class FileData
        {
            public string           name; // org name
            public string           type;
            public string           version;
            public string           settingName;
            public string           uri;
            public string           id;
            public string           gid;
            public string           destFilename;
            public string           destPath;
            public string           executeFilename;
            public int              MsgType;

            public string getFilename()
            {
                // Example: name "setup" and type "exe" give "setup.exe"; if either is empty the
                // result is empty rather than a bare dot.
                if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(type))
                {
                    return string.Empty;
                }

                return String.Format("{0}.{1}", name, type);
            }

            protected void init()
            {
                name = string.Empty;
                type = string.Empty;
                version = string.Empty;
                uri = string.Empty;
                settingName = string.Empty;
                id = string.Empty;
                gid = string.Empty;
                destPath = string.Empty;
                destFilename = string.Empty;
                executeFilename = string.Empty;
                MsgType = 0;
            }
            
            public FileData()
            {
                init();
            }
        }

        /// <summary>
        /// Returns the record itself, so a caller's changes affect this list; returns null when no
        /// id matches.
        /// </summary>
        public FileData getFileDataById(string id)
        {
            foreach (FileData file in files)
            {
                if (file.id == id)
                {
                    return file;
                }
            }
            return null;
        }

        public string getFileNameById(string id)
        {
            string rVal = string.Empty;
            foreach (FileData file in files)
            {
                if (file.id == id)
                {
                    // Unlike getFilename, this formats without checking for empty parts, so an
                    // empty name and type give ".".
                    rVal = string.Format("{0}.{1}", file.name, file.type);
                    break;
                }
            }
            return rVal;
        }

        /// <summary>
        /// An empty result means no match, but a matching record with an empty id returns the same.
        /// </summary>
        public string getIdByGid(string gid)
        {
            string rVal = string.Empty;
            foreach (FileData file in files)
            {
                if (file.gid == gid)
                {
                    rVal = file.id;
                    break;
                }
            }
            return rVal;
        }

        public bool updateGidById(string id, string gid)
        {
            bool rVal = false;
            foreach (FileData file in files)
            {
                if (file.id == id)
                {
                    file.gid = gid;
                    rVal = true;
                    break;
                }
            }
            return rVal;
        }

        public bool ContainGid(string gid)
        {
            bool rVal = false;

            foreach (FileData file in files)
            {
                if (file.gid == gid)
                {
                    rVal = true;
                    break;
                }
            }
            return rVal;
        }

        public eBookVersion()
        {
            init();
        }

        /// <summary>
        /// Called by the constructor so every field starts non-null.
        /// </summary>
        protected void init()
        {
            files = new List<FileData>();
            expandNode = string.Empty;
            trikName = string.Empty;
            trikValue = string.Empty;
        }
    }

}
