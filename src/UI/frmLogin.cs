/*
 * Runs a Facebook or Google sign-in inside an embedded browser and yields the signed-in user's id.
 * ShowModal records the provider, shows the shared form and calls runLogin, which navigates to the
 * provider's token URL and pumps UI messages until an id arrives or the form is hidden.
 * Wb_Navigated inspects each page; when the address carries an access token it asks getUserId to
 * check the token and fetch the id, sets DialogResult, and hides the form, which ends the wait.
 * Cookies are cleared on every visibility change, and a user close only hides the form so the one
 * instance is reused.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Web;
using System.Text;

namespace TelvaTo.UI
{
    public partial class frmLogin : Form
    {
        /// <summary>
        /// Provider chosen for a login; LT_Invaid is the same value as LT_None (0), so LT_FB is 1,
        /// LT_Google 2 and LT_EMail 3.
        /// </summary>
        public enum LoginType
        {
            LT_None = 0,
            LT_Invaid = LT_None,
            LT_FB,
            LT_Google,
            LT_EMail
        }

        private string _googleCID = "GOOGLE_CLIENT_ID_PLACEHOLDER";
        private string _googleScope = "https://www.googleapis.com/auth/userinfo.profile";
        private string _googleRedirectUrl = "https://accounts.login.example/login/sitelogin/";
        /// <summary>
        /// Template whose {0}, {1} and {2} are filled by runLogin with the client id, redirect URL
        /// and scope; response_type=token makes the provider return the token in the redirect
        /// address.
        /// </summary>
        private string _googleLoginUrl = "https://accounts.google.com/o/oauth2/auth?response_type=token&client_id={0}&redirect_uri={1}&scope={2}";

        private string _fbCID = "FACEBOOK_APP_ID_PLACEHOLDER";
        private string _fbsecret = "FACEBOOK_APP_SECRET_PLACEHOLDER";
        private string _fbRedirectUrl = "https://www.facebook.com/connect/login_success.html";
        /// <summary>
        /// Filled by runLogin the same way as the Google template, with {0}, {1} and {2} taken from
        /// the three fields above.
        /// </summary>
        private string _fbLoginUrl = "https://www.facebook.com/v2.8/dialog/oauth?client_id={0}&response_type=token&redirect_uri={1}&state={2}&locale=zh_TW";

        /// <summary>
        /// Receives the Graph /me reply; fields start empty so a reply missing a property leaves an
        /// empty string.
        /// </summary>
        protected class fbuser
        {
            public string name;
            public string id;

            public fbuser()
            {
                name = string.Empty;
                id = string.Empty;
            }
        }
        /// <summary>
        /// Receives the Google tokeninfo reply; only aud is read, to check which client the token
        /// was issued to.
        /// </summary>
        protected class googleverify
        {
            public string azp;
            public string aud;
            public string sub;
            public string scope;
            public string exp;
            public string expires_in;
            public string access_type;

            public googleverify()
            {
                azp = string.Empty;
                aud = string.Empty;
                sub = string.Empty;
                scope = string.Empty;
                exp = string.Empty;
                expires_in = string.Empty;
                access_type = string.Empty;
            }
        }
        /// <summary>
        /// Receives the Google userinfo reply; only id is used.
        /// </summary>
        protected class googleUser
        {
            public string id;
            public string name;
            public string given_name;
            public string family_name;
            public string link;
            public string gender;
            public string locale;

            public googleUser()
            {
                id = string.Empty;
                name = string.Empty;
                given_name = string.Empty;
                family_name = string.Empty;
                link = string.Empty;
                gender = string.Empty;
                locale = string.Empty;
            }
        }

        /// <summary>
        /// The one shared form, created lazily by getInstance and kept alive because closing only
        /// hides it.
        /// </summary>
        private static frmLogin _instance = null;
        private LoginType _theType;
        private string _user_id;

        /// <summary>
        /// Private so instances come only from getInstance.
        /// </summary>
        private frmLogin()
        {
            InitializeComponent();
            init();
        }

        private void init()
        {
            // Navigated is where the redirect carrying the token is caught.
            wb.Navigated += Wb_Navigated;
            wb.ScriptErrorsSuppressed = true;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            _user_id = string.Empty;
            ShowInTaskbar = false;
        }

        /// <summary>
        /// Returns the user id only when the token was issued to this app, otherwise an empty
        /// string; network or JSON errors are not caught here and reach Wb_Navigated. Setting
        /// ServicePointManager.SecurityProtocol changes it for the whole process.
        /// </summary>
        private string getUserId(LoginType type, string access_token)
        {
            string id = string.Empty;
            string userInfoStr = string.Empty;
            if (type == LoginType.LT_FB)
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Encoding = System.Text.Encoding.UTF8;
                    wc.Proxy = null;  //帶著Proxy會需要認證，所以斷絕念頭   
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    string appInfoStr = wc.DownloadString(string.Format("https://graph.facebook.com/app?access_token={0}", access_token));
                    JObject app = JObject.Parse(appInfoStr);
                    // The /app call returns the app the token belongs to; a token from another app
                    // gives no id.
                    if ((string)app["id"] == _fbCID)
                    {
                        userInfoStr = wc.DownloadString(string.Format("https://graph.facebook.com/me?access_token={0}", access_token));
                        fbuser user = JsonConvert.DeserializeObject<fbuser>(userInfoStr);

                        id = user.id;
                    }
                }
            }else if(type == LoginType.LT_Google)
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = System.Text.Encoding.UTF8;
                    client.Proxy = null;//帶著Proxy會需要認證，所以斷絕念頭
                    client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    userInfoStr = client.UploadString(string.Format("https://www.googleapis.com/oauth2/v3/tokeninfo?access_token={0}", access_token), string.Empty);
                    googleverify verify = JsonConvert.DeserializeObject<googleverify>(userInfoStr);
                    // aud must equal our client id, otherwise the token was issued to a different
                    // client and no user lookup is made.
                    if (verify.aud == _googleCID)
                    {
                        userInfoStr = client.DownloadString(string.Format("https://www.googleapis.com/oauth2/v1/userinfo?access_token={0}", access_token));
                        googleUser user = JsonConvert.DeserializeObject<googleUser>(userInfoStr);

                        id = user.id;
                    }
                }
            }

            return id;
        }

        private void Wb_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            try
            {
                // The whole address is parsed, so with a reply like
                // ...login_success.html#access_token=abc&expires_in=5000 the first key is
                // ...login_success.html#access_token with value abc, which is why the key is
                // matched with IndexOf rather than equality.
                NameValueCollection query = HttpUtility.ParseQueryString(wb.Url.ToString());
                string val_key;
                string access_token;
                for (int i = 0; i < query.Count; i++)
                {
                    val_key = query.GetKey(i);
                    if (val_key.IndexOf("access_token") >= 0)
                    {
                        access_token = query.Get(i);
                        //取得usder id
                        try
                        {
                            // _theType was set by ShowModal before runLogin started navigating.
                            _user_id = getUserId(_theType, access_token);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                        // A token that could not be verified, or is not this app's, is no login.
                        this.DialogResult = string.IsNullOrEmpty(_user_id) ? DialogResult.No : DialogResult.Yes;
                        // Hiding makes Visible false, which ends the wait loop in runLogin even
                        // when no id was obtained.
                        TopMost = false;
                        this.Hide();
                        // Clears HTTP authentication cached by the browser control so the next
                        // login starts fresh.
                        wb.Document.ExecCommand("ClearAuthenticationCache", false, null);
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Navigates to a script that expires every cookie of the current page by rewriting it with
        /// a past date for each parent domain of the host and each prefix of the path.
        /// </summary>
        private void cleanWBCookies()
        {
            //清除wb cookies
            wb.Navigate("javascript:void((function(){var a,b,c,e,f;f=0;a=document.cookie.split('; ');for(e=0;e<a.length&&a[e];e++){f++;for(b='.'+location.host;b;b=b.replace(/^(?:%5C.|[^%5C.]+)/,'')){for(c=location.pathname;c;c=c.replace(/.$/,'')){document.cookie=(a[e]+'; domain='+b+'; path='+c+'; expires='+new Date((new Date()).getTime()-1e11).toGMTString());}}}})())");
        }

        /// <summary>
        /// owner is not used; every call returns the same instance.
        /// </summary>
        public static frmLogin getInstance(Form owner)
        {
            if (_instance == null)
            {
                _instance = new frmLogin();
            }

            return _instance;
        }

        public String UserID
        {
            get { return _user_id; }
        }

        /// <summary>
        /// Blocks on the UI thread while still letting events run: DoEvents lets Wb_Navigated fire,
        /// and the loop stops once _user_id is set or the form is hidden by that handler or by the
        /// user closing it. The caller's result comes from DialogResult, which Wb_Navigated sets.
        /// </summary>
        protected bool runLogin()
        {
            bool ret = false;

            string uri = string.Empty;

            if (_theType == LoginType.LT_FB)
            {
                uri = string.Format(_fbLoginUrl, _fbCID, _fbRedirectUrl, _fbsecret);
            }
            else if (_theType == LoginType.LT_Google)
            {
                uri = string.Format(_googleLoginUrl, _googleCID, _googleRedirectUrl, _googleScope);
            }

            // Cleared before navigating so the loop condition cannot see an id from an earlier
            // login.
            _user_id = string.Empty;
            wb.Navigate(uri);
            while (string.IsNullOrEmpty(_user_id) && this.Visible)
            {
                // Without this pump the browser's events would never run and the loop would never
                // end.
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);//要休息一下，要不然會吃掉太多CPU
            }

            return ret;
        }
        /// <summary>
        /// Must run on the UI thread; returns Yes only when Wb_Navigated obtained a user id, and No
        /// for a failed check or a window closed by the user.
        /// </summary>
        public DialogResult ShowModal(LoginType ltType)
        {
            try
            {
                // Blanks the previous page so the last provider's content is not seen while the
                // new one loads.
                wb.Navigate("about:blank");
            }catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            Application.DoEvents();
            if (ltType == LoginType.LT_FB)
            {
                this.Text = string.Format("登入 Facebook");
            }
            else if (ltType == LoginType.LT_Google)
            {
                this.Text = string.Format("登入 Google");
            }
            else
                this.Text = string.Empty;
            // Preset to No so any exit that never reaches the token handler reports failure.
            this.DialogResult = DialogResult.No;
            this.Show();
            this.TopMost = true;
            _user_id = string.Empty;
            // Stored before runLogin, since both runLogin and Wb_Navigated read it.
            _theType = ltType;
            this.CenterToParent();
            Application.DoEvents();

            if (runLogin())
                this.DialogResult = DialogResult.Yes;

            this.TopMost = false;

            return this.DialogResult;
        }

        private void frmLogin_VisibleChanged(object sender, EventArgs e)
        {
            // Fires on both show and hide, so cookies are cleared before and after each login.
            cleanWBCookies();
        }

        private void frmLogin_Shown(object sender, EventArgs e)
        {
            // Only takes effect for later showings, since the form is already placed when Shown
            // fires.
            if (Screen.AllScreens.Length == 1)
            {
                this.StartPosition = FormStartPosition.CenterScreen;
            }
        }

        private void frmLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by the user is turned into a hide so the shared instance is not disposed;
            // DialogResult stays No.
            if(e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
