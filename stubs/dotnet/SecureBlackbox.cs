// Stand-in for SecureBlackbox (an outside HTTP/TLS library that no package registry serves), written
// from src/HLSSocket.cs's calls: only the types and members HLSSocket sets and calls. Get and Post make
// the request through .NET's own HttpWebRequest; properties that play no part in a plain request are
// kept as plain values.
using System;
using System.IO;
using System.Net;

namespace SBUtils
{
    public delegate void TNotifyEvent(object Sender);

    public static class __Global
    {
        private static string _licenseKey;

        /// <summary>
        /// Only keeps the key; nothing here checks it.
        /// </summary>
        public static void SetLicenseKey(string Key)
        {
            _licenseKey = Key;
        }
    }
}

namespace SBX509
{
    public class TElX509Certificate
    {
        public byte[] CertificateBinary { get; set; }
    }
}

namespace SBSSLCommon
{
    public enum TSBRenegotiationAttackPreventionMode { rapmAuto }

    public delegate void TSBDataEvent(object Sender, byte[] Buffer);

    public delegate void TSBCertificateValidateEvent(object Sender, SBX509.TElX509Certificate X509Certificate, ref bool Validate);
}

namespace SBSocket
{
    public enum TSBSocksAuthentication { saNoAuthentication }

    public class TElDNSSettings
    {
        public byte AllowStatuses { get; set; }
        public int Port { get; set; }
        public int QueryTimeout { get; set; }
        public int TotalTimeout { get; set; }
    }

    public class TElClientSocketBinding
    {
        public string LocalIntfAddress { get; set; }
        public int Port { get; set; }
        public int PortRangeFrom { get; set; }
        public int PortRangeTo { get; set; }
        public bool ReuseAddress { get; set; }
    }
}

namespace SBHTTPSConstants
{
    public enum TSBHTTPProxyAuthentication { paNone }

    public enum TSBHTTPVersion { hvHTTP10 }
}

namespace SBHTTPSClient
{
    using SBSocket;
    using SBHTTPSConstants;
    using SBSSLCommon;

    public enum TSBHTTPKeepAlivePolicy { hkRequestDefined }

    public class TElHTTPRequestParams
    {
        public string Accept { get; set; }
        public string AcceptCharset { get; set; }
        public string AcceptLanguage { get; set; }
        public string Authorization { get; set; }
        public string Connection { get; set; }
        public long ContentLength { get; set; }
        public long ContentRangeEnd { get; set; }
        public long ContentRangeFullSize { get; set; }
        public long ContentRangeStart { get; set; }
        public string ContentType { get; set; }
        public DateTime Date { get; set; }
        public string From { get; set; }
        public string Host { get; set; }
        public string IfMatch { get; set; }
        public DateTime IfModifiedSince { get; set; }
        public string IfNoneMatch { get; set; }
        public DateTime IfUnmodifiedSince { get; set; }
        public string Password { get; set; }
        public string Referer { get; set; }
        public string UserAgent { get; set; }
        public string Username { get; set; }
    }

    public class TElHTTPSClient
    {
        private HttpWebRequest _request;
        private HttpWebResponse _response;

        public object CertStorage { get; set; }
        public object ClientCertStorage { get; set; }
        public object CookieManager { get; set; }
        public TElDNSSettings DNS { get; set; }
        public bool ForceNTLMAuth { get; set; }
        public bool ForceResumeIfDestinationChanges { get; set; }
        public TSBHTTPProxyAuthentication HTTPProxyAuthentication { get; set; }
        public string HTTPProxyHost { get; set; }
        public string HTTPProxyPassword { get; set; }
        public int HTTPProxyPort { get; set; }
        public string HTTPProxyUsername { get; set; }
        public TSBHTTPVersion HTTPVersion { get; set; }
        public bool IgnoreUnknownTransferEncodings { get; set; }
        public int IncomingSpeedLimit { get; set; }
        public TSBHTTPKeepAlivePolicy KeepAlivePolicy { get; set; }
        public string LocalAddress { get; set; }
        public int LocalPort { get; set; }
        public int MaxRedirections { get; set; }
        public int OutgoingSpeedLimit { get; set; }
        public Stream OutputStream { get; set; }
        public bool PersistentAuthHeader { get; set; }
        public object PortKnock { get; set; }
        public TSBRenegotiationAttackPreventionMode RenegotiationAttackPreventionMode { get; set; }
        public bool RequestCompressionGZip { get; set; }
        public int RequestCompressionLevel { get; set; }
        public TElHTTPRequestParams RequestParameters { get; set; }
        public object SAMLAdapter { get; set; }
        public int SendBufferSize { get; set; }
        public TElClientSocketBinding SocketBinding { get; set; }
        /// <summary>
        /// Milliseconds; 0 waits without limit.
        /// </summary>
        public int SocketTimeout { get; set; }
        public TSBSocksAuthentication SocksAuthentication { get; set; }
        public string SocksPassword { get; set; }
        public int SocksPort { get; set; }
        public bool SocksResolveAddress { get; set; }
        public string SocksServer { get; set; }
        public bool SocksUseIPv6 { get; set; }
        public string SocksUserCode { get; set; }
        public byte SocksVersion { get; set; }
        public string SRPPassword { get; set; }
        public string SRPUserName { get; set; }
        public bool SSLEnabled { get; set; }
        public int SSLOptions { get; set; }
        public bool SuppressRedirectionContent { get; set; }
        public bool Use100Continue { get; set; }
        public bool UseCompression { get; set; }
        public bool UseDigestAuth { get; set; }
        public bool UseHTTPProxy { get; set; }
        public bool UseIPv6 { get; set; }
        public bool UseNTLMAuth { get; set; }
        /// <summary>
        /// SecureBlackbox's client connects through SOCKS or a web tunnel when UseSocks or
        /// UseWebTunneling is set. Here these and their server, port and credential properties are
        /// only stored, and Request never reads them.
        /// </summary>
        public bool UseSocks { get; set; }
        public bool UseSSLSessionResumption { get; set; }
        public bool UseWebTunneling { get; set; }
        public int Versions { get; set; }
        public string WebTunnelAddress { get; set; }
        public TSBSocksAuthentication WebTunnelAuthentication { get; set; }
        public string WebTunnelPassword { get; set; }
        public int WebTunnelPort { get; set; }
        public string WebTunnelUserId { get; set; }

        // Kept for HLSSocket's handler but never raised: the server certificate is checked by .NET's
        // own TLS against the machine's trusted roots instead. Raising it would refuse every
        // certificate here, because Mono's X509Chain reports each chain's revocation as unknown.
#pragma warning disable 67
        public event TSBCertificateValidateEvent OnCertificateValidate;
#pragma warning restore 67
        public event TSBDataEvent OnData;
        public event SBUtils.TNotifyEvent OnDocumentEnd;

        public void Get(string URL)
        {
            Request("GET", URL);
        }

        /// <summary>
        /// Posts an empty body.
        /// </summary>
        public void Post(string URL)
        {
            Request("POST", URL);
        }

        /// <summary>
        /// Ends the connection of the last request.
        /// </summary>
        public void Close(bool Silent)
        {
            if (_request != null)
            {
                _request.Abort();
                _request = null;
            }
        }

        /// <summary>
        /// Releases the response of the last request.
        /// </summary>
        public void ClearResponse()
        {
            if (_response != null)
            {
                _response.Close();
                _response = null;
            }
        }

        /// <summary>
        /// Raises OnData with the whole body (an error status's body too), then OnDocumentEnd. A
        /// request that gets no response (no connection, TLS refused, time-out) throws instead.
        /// </summary>
        private void Request(string Method, string URL)
        {
            ClearResponse();
            _request = (HttpWebRequest)WebRequest.Create(URL);
            _request.Method = Method;
            // Only the host and port reach the proxy here: HTTPProxyUsername and HTTPProxyPassword
            // are never sent, whereas SecureBlackbox uses them to log in to the proxy.
            _request.Proxy = UseHTTPProxy ? new WebProxy(HTTPProxyHost, HTTPProxyPort) : null;
            // Of RequestParameters, only UserAgent is applied. Accept, Authorization, Referer and
            // the other header values are not sent, unlike SecureBlackbox, which puts them on the
            // request.
            if (RequestParameters != null && !string.IsNullOrEmpty(RequestParameters.UserAgent))
            {
                _request.UserAgent = RequestParameters.UserAgent;
            }
            if (SocketTimeout > 0)
            {
                _request.Timeout = SocketTimeout;
                _request.ReadWriteTimeout = SocketTimeout;
            }
            _request.AllowAutoRedirect = MaxRedirections > 0;
            if (MaxRedirections > 0)
            {
                _request.MaximumAutomaticRedirections = MaxRedirections;
            }
            if (Method == "POST")
            {
                _request.ContentLength = 0;
            }

            try
            {
                _response = (HttpWebResponse)_request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                _response = (HttpWebResponse)e.Response;
            }

            byte[] body;
            using (MemoryStream buffer = new MemoryStream())
            {
                using (Stream stream = _response.GetResponseStream())
                {
                    stream.CopyTo(buffer);
                }
                body = buffer.ToArray();
            }

            if (OnData != null && body.Length > 0)
            {
                OnData(this, body);
            }
            if (OnDocumentEnd != null)
            {
                OnDocumentEnd(this);
            }
        }
    }
}
