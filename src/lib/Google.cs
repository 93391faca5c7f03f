using System.Net;
using System.Text;

namespace TelvaTo.lib
{
    /// <summary>
    /// Google services the program writes to: the Firebase database of the download records.
    /// </summary>
    class Google
    {
        private const string _firebaseHost = "firebase.textbook-press.example";
        private const string _firebaseUrl = @"https://{0}/edisc2/messages.json";

        /// <summary>
        /// Posts one message (EDiscUser.toFireBaseJson) to the database. Failures are thrown to the
        /// caller.
        /// </summary>
        public static void sendFireBase(string json)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.UploadString(string.Format(_firebaseUrl, _firebaseHost), "POST", json);
            }
        }
    }
}
