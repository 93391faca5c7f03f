/*
 * Turns an event-driven SecureBlackbox HTTP client into blocking get and getPost calls that return
 * the response body as a string. The constructor configures the client once and attaches three
 * handlers. Each call clears the shared response buffer and done flag, then starts the request. It
 * then pumps the Windows Forms message loop until the document-end handler closes the connection
 * and sets the flag. Meanwhile the data handler appends received bytes as UTF-8 text. Certificates
 * pass only if the platform can build a chain for them, and calls on one instance must not overlap
 * because they share the buffer and flag.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Text;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using SBSocket;
using SBHTTPSConstants;
using SBHTTPSClient;



namespace TelvaTo
{
    class HLSSocket
    {
        /// <summary>
        /// Created in initSSL and attached to HTTPSClient as its DNS settings, request parameters
        /// and socket binding; this class does not touch them again after attaching them.
        /// </summary>
        TElDNSSettings tElDNSSettings1;
        TElHTTPRequestParams tElHTTPRequestParams1;
        TElClientSocketBinding tElClientSocketBinding1;
        TElHTTPSClient HTTPSClient;

        /// <summary>
        /// Shared between HTTPSClient_OnData, which appends to it, and get/getPost, which clear it
        /// before each request and return it afterward.
        /// </summary>
        string responseStr = String.Empty;
        /// <summary>
        /// Set to false before each request and to true by HTTPSClient_OnDocumentEnd; the waiting
        /// loops in get and getPost poll it.
        /// </summary>
        bool bIsDocumentDone = false;
        public HLSSocket()
        {
            initSSL();
        }

        private void initSSL()
        {
            SBUtils.__Global.SetLicenseKey("YOUR_SECUREBLACKBOX_LICENSE_KEY"); 
            #region Component Initialize Code 
            this.tElDNSSettings1 = new SBSocket.TElDNSSettings();
            this.tElHTTPRequestParams1 = new SBHTTPSClient.TElHTTPRequestParams();
            this.tElClientSocketBinding1 = new SBSocket.TElClientSocketBinding();
            this.HTTPSClient = new SBHTTPSClient.TElHTTPSClient();
            this.HTTPSClient.CertStorage = null;
            this.HTTPSClient.ClientCertStorage = null;
            this.HTTPSClient.CookieManager = null;
            this.tElDNSSettings1.AllowStatuses = 11;
            this.tElDNSSettings1.Port = 53;
            this.tElDNSSettings1.QueryTimeout = 3000;
            this.tElDNSSettings1.TotalTimeout = 15000;
            this.HTTPSClient.DNS = this.tElDNSSettings1;
            this.HTTPSClient.ForceNTLMAuth = false;
            this.HTTPSClient.ForceResumeIfDestinationChanges = false;
            this.HTTPSClient.HTTPProxyAuthentication = SBHTTPSConstants.TSBHTTPProxyAuthentication.paNone;
            this.HTTPSClient.HTTPProxyHost = "";
            this.HTTPSClient.HTTPProxyPassword = "";
            this.HTTPSClient.HTTPProxyPort = 3128;
            this.HTTPSClient.HTTPProxyUsername = "";
            this.HTTPSClient.HTTPVersion = SBHTTPSConstants.TSBHTTPVersion.hvHTTP10;
            this.HTTPSClient.IgnoreUnknownTransferEncodings = false;
            this.HTTPSClient.IncomingSpeedLimit = 0;
            this.HTTPSClient.KeepAlivePolicy = SBHTTPSClient.TSBHTTPKeepAlivePolicy.hkRequestDefined;
            this.HTTPSClient.LocalAddress = "";
            this.HTTPSClient.LocalPort = 0;
            this.HTTPSClient.MaxRedirections = 10;
            this.HTTPSClient.OutgoingSpeedLimit = 0;
            this.HTTPSClient.OutputStream = null;
            this.HTTPSClient.PersistentAuthHeader = true;
            this.HTTPSClient.PortKnock = null;
            this.HTTPSClient.RenegotiationAttackPreventionMode = SBSSLCommon.TSBRenegotiationAttackPreventionMode.rapmAuto;
            this.HTTPSClient.RequestCompressionGZip = false;
            this.HTTPSClient.RequestCompressionLevel = 0;
            this.tElHTTPRequestParams1.Accept = "";
            this.tElHTTPRequestParams1.AcceptCharset = "";
            this.tElHTTPRequestParams1.AcceptLanguage = "";
            this.tElHTTPRequestParams1.Authorization = "";
            this.tElHTTPRequestParams1.Connection = "";
            this.tElHTTPRequestParams1.ContentLength = -1;
            this.tElHTTPRequestParams1.ContentRangeEnd = -1;
            this.tElHTTPRequestParams1.ContentRangeFullSize = -1;
            this.tElHTTPRequestParams1.ContentRangeStart = -1;
            this.tElHTTPRequestParams1.ContentType = "";
            this.tElHTTPRequestParams1.Date = new System.DateTime(0);
            this.tElHTTPRequestParams1.From = "";
            this.tElHTTPRequestParams1.Host = "";
            this.tElHTTPRequestParams1.IfMatch = "";
            this.tElHTTPRequestParams1.IfModifiedSince = new System.DateTime(0);
            this.tElHTTPRequestParams1.IfNoneMatch = "";
            this.tElHTTPRequestParams1.IfUnmodifiedSince = new System.DateTime(0);
            this.tElHTTPRequestParams1.Password = "";
            this.tElHTTPRequestParams1.Referer = "";
            this.tElHTTPRequestParams1.UserAgent = "SecureBlackbox";
            this.tElHTTPRequestParams1.Username = "";
            // The same parameter object is reused for every request this client sends, so these
            // header values apply to all of them; only the user agent is non-empty.
            this.HTTPSClient.RequestParameters = this.tElHTTPRequestParams1;
            this.HTTPSClient.SAMLAdapter = null;
            this.HTTPSClient.SendBufferSize = 65535;
            this.tElClientSocketBinding1.LocalIntfAddress = "";
            this.tElClientSocketBinding1.Port = 0;
            this.tElClientSocketBinding1.PortRangeFrom = 0;
            this.tElClientSocketBinding1.PortRangeTo = 0;
            this.tElClientSocketBinding1.ReuseAddress = false;
            this.HTTPSClient.SocketBinding = this.tElClientSocketBinding1;
            this.HTTPSClient.SocketTimeout = 60000;
            this.HTTPSClient.SocksAuthentication = SBSocket.TSBSocksAuthentication.saNoAuthentication;
            this.HTTPSClient.SocksPassword = "";
            this.HTTPSClient.SocksPort = 1080;
            this.HTTPSClient.SocksResolveAddress = false;
            this.HTTPSClient.SocksServer = null;
            this.HTTPSClient.SocksUseIPv6 = false;
            this.HTTPSClient.SocksUserCode = "";
            this.HTTPSClient.SocksVersion = 1;
            this.HTTPSClient.SRPPassword = "";
            this.HTTPSClient.SRPUserName = "";
            this.HTTPSClient.SSLEnabled = false;
            this.HTTPSClient.SSLOptions = 16;
            this.HTTPSClient.SuppressRedirectionContent = true;
            this.HTTPSClient.Use100Continue = false;
            this.HTTPSClient.UseCompression = false;
            this.HTTPSClient.UseDigestAuth = false;
            this.HTTPSClient.UseHTTPProxy = false;
            this.HTTPSClient.UseIPv6 = false;
            this.HTTPSClient.UseNTLMAuth = false;
            this.HTTPSClient.UseSocks = false;
            this.HTTPSClient.UseSSLSessionResumption = false;
            this.HTTPSClient.UseWebTunneling = false;
            this.HTTPSClient.Versions = 28;
            this.HTTPSClient.WebTunnelAddress = null;
            this.HTTPSClient.WebTunnelAuthentication = SBSocket.TSBSocksAuthentication.saNoAuthentication;
            this.HTTPSClient.WebTunnelPassword = null;
            this.HTTPSClient.WebTunnelPort = 3128;
            this.HTTPSClient.WebTunnelUserId = null; 
            #endregion 
            // Handlers are attached once, after configuration, because initSSL runs only from the
            // constructor; get and getPost rely on OnData to fill the buffer and on OnDocumentEnd
            // to release their wait.
            this.HTTPSClient.OnCertificateValidate += new SBSSLCommon.TSBCertificateValidateEvent(this.HTTPSClient_OnCertificateValidate);
            this.HTTPSClient.OnDocumentEnd += new SBUtils.TNotifyEvent(HTTPSClient_OnDocumentEnd);
            this.HTTPSClient.OnData += new SBSSLCommon.TSBDataEvent(HTTPSClient_OnData);
        }

        private void HTTPSClient_OnData(object Sender, byte[] Buffer)
        {
            // Each chunk is decoded on its own and appended, so the result is the concatenation of
            // all chunks received for the current request.
            this.responseStr += Encoding.UTF8.GetString(Buffer);
        }

        private void HTTPSClient_OnCertificateValidate(object Sender, SBX509.TElX509Certificate X509Certificate, ref bool Validate)
        {
            // Rejects by default, so any path that does not reach chain.Build leaves the
            // certificate refused.
            Validate = false;
            try
            {
                // The library certificate is rebuilt from its raw bytes as a .NET certificate so
                // the platform chain engine can check it; Build returns true only when a chain can
                // be built under the chain's default policy.
                X509Certificate2 cert = new X509Certificate2(X509Certificate.CertificateBinary);
                X509Chain chain = new X509Chain();
                Validate = chain.Build(cert);
                // Releases the chain and certificate state once the verdict is already stored in
                // Validate.
                chain.Reset();
                cert.Reset();
            }
            catch (Exception)
            {
                Validate = false;
            }
        }


        private void HTTPSClient_OnDocumentEnd(object Sender)
        {
            // Closing the connection and clearing the client's response happen before the flag is
            // set, so the waiting caller resumes only after this cleanup.
            this.HTTPSClient.Close(true);
            this.HTTPSClient.ClearResponse();

            this.bIsDocumentDone = true;
        }

        public string getPost(string sUrl)
        {
            // Cleared first so text from a previous request does not carry into this result.
            responseStr = String.Empty;
            if (this.HTTPSClient != null)
            {
                try
                {
                    this.bIsDocumentDone = false;

                    // Starts the POST; response bytes arrive later through HTTPSClient_OnData.
                    this.HTTPSClient.Post(sUrl);

                    // Waits in 100 ms steps while Application.DoEvents keeps the message loop
                    // running; the loop ends only once HTTPSClient_OnDocumentEnd sets the flag.
                    while (!bIsDocumentDone)
                    {
                        Application.DoEvents();
                        Thread.Sleep(100);
                    }


                }
                catch (Exception)
                {
                }
            }

            // If starting the request threw, the exception was swallowed and this returns whatever
            // text was collected, possibly an empty string.
            return responseStr;
        }

        /// <summary>
        /// Same flow as getPost, but sends a GET request.
        /// </summary>
        public string get(string sUrl)
        {
            responseStr = String.Empty;
            if (this.HTTPSClient != null)
            {
                try
                {
                    this.bIsDocumentDone = false;

                    this.HTTPSClient.Get(sUrl);

                    while (!bIsDocumentDone)
                    {
                        Application.DoEvents();
                        Thread.Sleep(100);
                    }


                }
                catch (Exception)
                {
                }
            }

            return responseStr;
        }



    }
}
