/*
 * Wraps a UserDetail payload together with version, status and error strings. reset resets an
 * existing payload in place and creates one only when none is present. The constructor calls
 * reset, so data is never null on a new object.
 */
using System.Windows.Forms;

namespace TelvaTo.lib
{
    class WoUserProfile
    {
        public string data_ver;
        public string api_ver;
        public string data_status;
        public string error;
        public UserDetail data;
        public void reset()
        {
            if(data == null)
            {
                data = new UserDetail();
            }
            else
            {
                data.reset();
            }
            this.data_ver = string.Empty;
            this.api_ver = string.Empty;
            this.data_status = string.Empty;
            this.error = string.Empty;
        }
        /// <summary>
        /// Labels schoolSystem_id exactly as UserDetail.getSchoolSystem does. It reads data without
        /// a null check, so data must be non-null.
        /// </summary>
        public string getSchoolSystem_Name()
        {
            string result = string.Empty;
            if (this.data.schoolSystem_id == 47)
            {
                result = "國小";
            }
            else if (this.data.schoolSystem_id == 46)
            {
                result = "國中";
            }
            else if (this.data.schoolSystem_id == 45)
            {
                result = "高中";
            }
            else if (this.data.schoolSystem_id == 209)
            {
                result = "高職";
            }
            return result;
        }
        public WoUserProfile()
        {
            reset();
        }
    }
}
