/*
 * Holds one user's profile as public fields, mostly strings, and derives a few values from them:
 * subject ids parsed from a comma-separated list, and a topic id and school-level label looked up
 * from schoolSystem_id. reset gives every string field an empty value and sets three of the four
 * integer ids to -1. The constructor calls reset, so a new object has no null strings.
 */
using System;
using System.Collections.Generic;

namespace TelvaTo.lib
{
    public class UserDetail
    {
        public string emailConfirm;
        public string phoneConfirm;
        public string user;
        public string username;
        public string registeredemail;
        public string petName;
        public string sex;
        public string sex_Name;
        public string birthday;
        public string id;
        public string phoneExtension;
        public string phone;
        public string teacherNumber;
        public string zip;
        public string address1;
        public string address2;
        public string subjectSelectClass;
        public string subject;
        public int addrCityArea_id;
        public string address;
        public int schoolSystem_id;
        public string schoolSystem_id_Name;
        public string schoolSystem_Name;
        public int city_id;
        public string city_id_Name;
        public int cityArea_id;
        public string cityArea_id_Name;
        public string school_id_Name;
        public string school_Name;
        public string school_Name_Others;
        public string grade_Name;
        public string isSetName;
        public string profileCompleted;
        public string lastname;
        public string firstname;
        public string accountKind;
        public string grade;
        public UserDetail()
        {
            reset();
        }
        /// <summary>
        /// Splits subjectSelectClass on commas and keeps the entries that parse as integers. For
        /// example, "3,,x,12" yields [3, 12]: the empty entry is skipped, and "x" fails int.Parse
        /// and is dropped. An empty or null string gives an empty array, never null.
        /// </summary>
        public int[] SubjectIDs()
        {
            string[] subjectIds = null;
            // The guard before Split matters because subjectSelectClass is a public field and can
            // be set to null after reset.
            if (!string.IsNullOrEmpty(subjectSelectClass))
            {
                subjectIds = this.subjectSelectClass.Split(',');
            }
            List<int> ids = new List<int>();
            if (subjectIds != null)
            {
                foreach (string subjectId in subjectIds)
                {
                    if (!string.IsNullOrEmpty(subjectId))
                    {
                        try
                        {
                            int sid = int.Parse(subjectId);
                            ids.Add(sid);
                        }
                        catch (Exception) { }
                    }
                }
            }
            return ids.ToArray();
        }

        /// <summary>
        /// Maps the four known schoolSystem_id values 47, 46, 45 and 209 to 149, 151, 153 and 210
        /// respectively. Any other id, including the 0 of a freshly built object, gives -1.
        /// </summary>
        public int SystemTopicID
        {
            get
            {
                int result = -1;
                if (this.schoolSystem_id == 47)
                {
                    result = 149;
                }
                else if (this.schoolSystem_id == 46)
                {
                    result = 151;
                }
                else if (this.schoolSystem_id == 45)
                {
                    result = 153;
                }
                else if (this.schoolSystem_id == 209)
                {
                    result = 210;
                }
                return result;
            }
        }
        /// <summary>
        /// Uses the same four ids as SystemTopicID but maps them to school-level labels; an unknown
        /// id gives an empty string.
        /// </summary>
        public string getSchoolSystem()
        {
            string result = string.Empty;
            if (this.schoolSystem_id == 47)
            {
                result = "國小";
            }
            else if (this.schoolSystem_id == 46)
            {
                result = "國中";
            }
            else if (this.schoolSystem_id == 45)
            {
                result = "高中";
            }
            else if (this.schoolSystem_id == 209)
            {
                result = "高職";
            }
            return result;
        }
        public string[] getSubjects()
        {
            return null;
        }
        /// <summary>
        /// schoolSystem_id is left unchanged here, so after a reset it keeps its last value, and
        /// SystemTopicID and getSchoolSystem still answer for it.
        /// </summary>
        public void reset()
        {
            this.emailConfirm = string.Empty;
            this.phoneConfirm = string.Empty;
            this.user = string.Empty;
            this.username = string.Empty;
            this.registeredemail = string.Empty;
            this.petName = string.Empty;
            this.sex = string.Empty;
            this.birthday = string.Empty;
            this.id = string.Empty;
            this.phoneExtension = string.Empty;
            this.phone = string.Empty;
            this.teacherNumber = string.Empty;
            this.zip = string.Empty;
            this.address = string.Empty;
            this.address1 = string.Empty;
            this.address2 = string.Empty;
            this.subjectSelectClass = string.Empty;
            this.subject = string.Empty;
            // -1 marks these location ids as unset.
            this.addrCityArea_id = -1;
            this.city_id = -1;
            this.cityArea_id = -1;
            this.profileCompleted = string.Empty;
            this.lastname = string.Empty;
            this.firstname = string.Empty;
            this.accountKind = string.Empty;
            this.grade = string.Empty;
            this.sex_Name = string.Empty;
            this.schoolSystem_id_Name = string.Empty;
            this.schoolSystem_Name = string.Empty;
            this.city_id_Name = string.Empty;
            this.cityArea_id_Name = string.Empty;
            this.school_id_Name = string.Empty;
            this.school_Name = string.Empty;
            this.school_Name_Others = string.Empty;
            this.grade_Name = string.Empty;
            this.isSetName = string.Empty;
        }
    }
}
