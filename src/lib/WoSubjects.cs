using System.Collections.Generic;

namespace TelvaTo.lib
{
    /// <summary>
    /// Response envelope whose data field holds the subjects (id and name) of a school system.
    /// </summary>
    class WoSubjects
    {
        public class Subject
        {
            public int id;
            public string name;
        }

        public string data_ver;
        public string api_ver;
        public string data_status;
        public string error;
        public List<Subject> data;

        public void reset()
        {
            if (data == null)
            {
                data = new List<Subject>();
            }
            else
            {
                data.Clear();
            }
            this.data_ver = string.Empty;
            this.api_ver = string.Empty;
            this.data_status = string.Empty;
            this.error = string.Empty;
        }

        /// <summary>
        /// Names of the given subject ids, in the order of ids; ids not in data are skipped.
        /// </summary>
        public string[] getSubjectNames(int[] ids)
        {
            List<string> names = new List<string>();
            if (ids != null && data != null)
            {
                foreach (int id in ids)
                {
                    Subject subject = data.Find(s => s != null && s.id == id);
                    if (subject != null)
                    {
                        names.Add(subject.name);
                    }
                }
            }
            return names.ToArray();
        }

        /// <summary>
        /// Guarantees data is non-null before deserialization fills the object.
        /// </summary>
        public WoSubjects()
        {
            reset();
        }
    }
}
