using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    /// <summary>
    /// Base of the service clients: each request is signed with AWS Signature Version 4 by
    /// SetSignature and then sent over one HttpClient.
    /// </summary>
    public abstract class AWSClient : IDisposable
    {
        private const String c_Algorithm = "AWS4-HMAC-SHA256";
        private const String c_Header_Date = "x-amz-date";
        private const String c_Header_ContentSHA256 = "x-amz-content-sha256";

        private String m_AccessKey;
        private String m_SecretAccessKey;
        private HttpClient m_HttpClient;
        private List<Action> m_Releases = new List<Action>();

        /// <summary>
        /// リージョンシステム名
        /// </summary>
        public String SystemName { get; private set; }
        public String ServiceName { get; private set; }

        /// <summary>
        /// Host of the requests; signed as the host header.
        /// </summary>
        public abstract String FQDN { get; }

        /// <summary>
        /// The headers signed by the last SetSignature, Authorization among them; sent with the
        /// next request.
        /// </summary>
        protected Dictionary<String, String> RequestHeaders { get; private set; }

        /// <summary>
        /// AWS接続クライアントの生成
        /// </summary>
        /// <param name="inAccessKey">アクセスキー</param>
        /// <param name="inSecretAccessKey">秘密アクセスキー</param>
        /// <param name="inRegionSystemName">リージョンシステム名</param>
        /// <param name="inServiceName">サービス名</param>
        /// <param name="inHttpTimeoutMilliseconds">HTTPタイムアウト（ミリ秒）</param>
        public AWSClient(String inAccessKey, String inSecretAccessKey, String inRegionSystemName, String inServiceName, int inHttpTimeoutMilliseconds)
        {
            m_AccessKey = inAccessKey;
            m_SecretAccessKey = inSecretAccessKey;
            this.SystemName = inRegionSystemName;
            this.ServiceName = inServiceName;
            m_HttpClient = new HttpClient() { Timeout = TimeSpan.FromMilliseconds(inHttpTimeoutMilliseconds) };
        }

        /// <summary>
        /// AWS接続クライアントの生成（キーは設定ファイルから）
        /// </summary>
        /// <param name="inRegionSystemName">リージョンシステム名</param>
        /// <param name="inServiceName">サービス名</param>
        /// <param name="inHttpTimeoutMilliseconds">HTTPタイムアウト（ミリ秒）</param>
        public AWSClient(String inRegionSystemName, String inServiceName, int inHttpTimeoutMilliseconds)
            : this(INIAWSEnvironments.INIInstance.AccessKey, INIAWSEnvironments.INIInstance.SecretAccessKey, inRegionSystemName, inServiceName, inHttpTimeoutMilliseconds)
        {
        }

        #region 解放処理
        /// <summary>
        /// Registers a release function that Dispose runs.
        /// </summary>
        /// <param name="inRelease">解放処理</param>
        public void AddRelease(Action inRelease)
        {
            m_Releases.Add(inRelease);
        }

        public void Dispose()
        {
            foreach (Action release in m_Releases)
            {
                release();
            }

            m_HttpClient.Dispose();
        }
        #endregion

        #region Signature Version 4
        /// <summary>
        /// Signs the next request: host, x-amz-date (the caller's where given), x-amz-content-sha256
        /// and every header of the caller are signed and sent.
        /// </summary>
        /// <param name="inHttpMethod">HTTPメソッド</param>
        /// <param name="inUri">URI ("/folder/file name.txt")</param>
        /// <param name="inArguments">引数</param>
        /// <param name="inHeaders">ヘッダー</param>
        /// <param name="inPayload">データ (null for no body)</param>
        protected void SetSignature(HttpMethod inHttpMethod, String inUri, Dictionary<String, String> inArguments, Dictionary<String, String> inHeaders, byte[] inPayload)
        {
            Dictionary<String, String> headers = new Dictionary<String, String>(inHeaders, StringComparer.OrdinalIgnoreCase);

            if (!headers.ContainsKey(c_Header_Date))
            {
                headers.Add(c_Header_Date, DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture));
            }

            headers[c_Header_ContentSHA256] = doGetHex(SHA256.HashData(inPayload ?? new byte[0]));

            SortedDictionary<String, String> signedHeaders = new SortedDictionary<String, String>(StringComparer.Ordinal);
            signedHeaders.Add("host", FQDN);
            foreach (var header in headers)
            {
                signedHeaders[header.Key.ToLowerInvariant()] = Regex.Replace(header.Value.Trim(), " +", " ");
            }
            String signedHeaderNames = String.Join(";", signedHeaders.Keys);

            String canonicalRequest = String.Join("\n",
                inHttpMethod.Method,
                doGetPath(inUri),
                doGetQuery(inArguments),
                String.Concat(signedHeaders.Select(header => header.Key + ":" + header.Value + "\n")),
                signedHeaderNames,
                headers[c_Header_ContentSHA256]);

            String date = headers[c_Header_Date];
            String scope = date.Substring(0, 8) + "/" + SystemName + "/" + ServiceName + "/aws4_request";
            String stringToSign = String.Join("\n", c_Algorithm, date, scope, doGetHex(ConvertMethod.GetSHA256_UTF8(canonicalRequest)));

            // The signing key is the chain of HMACs over the scope's parts: date, region, service, aws4_request.
            byte[] signingKey = Encoding.UTF8.GetBytes("AWS4" + m_SecretAccessKey);
            foreach (String scopePart in scope.Split('/'))
            {
                signingKey = HMACSHA256.HashData(signingKey, Encoding.UTF8.GetBytes(scopePart));
            }
            String signature = doGetHex(HMACSHA256.HashData(signingKey, Encoding.UTF8.GetBytes(stringToSign)));

            headers["Authorization"] = c_Algorithm + " Credential=" + m_AccessKey + "/" + scope + ", SignedHeaders=" + signedHeaderNames + ", Signature=" + signature;

            this.RequestHeaders = headers;
        }

        /// <summary>
        /// scheme://FQDN/path?query, encoded as the signature encodes them.
        /// </summary>
        /// <param name="inUri">URI ("/folder/file name.txt")</param>
        /// <param name="inArguments">引数</param>
        /// <returns></returns>
        protected Uri GetUri(String inUri, Dictionary<String, String> inArguments)
        {
            String query = doGetQuery(inArguments);

            return new Uri(INIAWSEnvironments.INIInstance.Scheme + "://" + FQDN + doGetPath(inUri) + (query.Length > 0 ? "?" + query : String.Empty));
        }

        /// <summary>
        /// Each segment URI-encoded once, '/' kept.
        /// </summary>
        private static String doGetPath(String inUri)
        {
            return String.Join("/", inUri.Split('/').Select(Uri.EscapeDataString));
        }

        /// <summary>
        /// Encoded arguments sorted by name.
        /// </summary>
        private static String doGetQuery(Dictionary<String, String> inArguments)
        {
            return String.Join("&", inArguments
                .OrderBy(argument => Uri.EscapeDataString(argument.Key), StringComparer.Ordinal)
                .Select(argument => Uri.EscapeDataString(argument.Key) + "=" + Uri.EscapeDataString(argument.Value)));
        }

        private static String doGetHex(byte[] inBytes)
        {
            return Convert.ToHexString(inBytes).ToLowerInvariant();
        }
        #endregion

        #region HTTP Method
        protected HttpResponseMessage Get(Uri inUri)
        {
            return doSend(HttpMethod.Get, inUri, null, HttpCompletionOption.ResponseContentRead);
        }

        protected HttpResponseMessage Head(Uri inUri)
        {
            return this.Head(inUri, HttpCompletionOption.ResponseContentRead);
        }

        protected HttpResponseMessage Head(Uri inUri, HttpCompletionOption inHttpCompletionOption)
        {
            return doSend(HttpMethod.Head, inUri, null, inHttpCompletionOption);
        }

        protected HttpResponseMessage Put(Uri inUri, HttpContent inContent)
        {
            return doSend(HttpMethod.Put, inUri, inContent, HttpCompletionOption.ResponseContentRead);
        }

        protected HttpResponseMessage Delete(Uri inUri)
        {
            return doSend(HttpMethod.Delete, inUri, null, HttpCompletionOption.ResponseContentRead);
        }

        /// <summary>
        /// Writes the response's body to the file.
        /// </summary>
        protected void DownloadFile(Uri inUri, String inSaveFilePath)
        {
            using (FileStream fileStream = new FileStream(inSaveFilePath, FileMode.Create))
            {
                this.DownloadFile(inUri, fileStream);
            }
        }

        /// <summary>
        /// Writes the response's body to the stream.
        /// </summary>
        protected void DownloadFile(Uri inUri, Stream inStream)
        {
            using (HttpResponseMessage response = doSend(HttpMethod.Get, inUri, null, HttpCompletionOption.ResponseHeadersRead))
            {
                response.Content.CopyTo(inStream, null, CancellationToken.None);
            }
        }

        /// <summary>
        /// Sends the request with the headers of the last SetSignature; those that are not request
        /// headers go with the content.
        /// </summary>
        private HttpResponseMessage doSend(HttpMethod inHttpMethod, Uri inUri, HttpContent inContent, HttpCompletionOption inHttpCompletionOption)
        {
            HttpRequestMessage request = new HttpRequestMessage(inHttpMethod, inUri) { Content = inContent };

            foreach (var header in this.RequestHeaders)
            {
                if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                {
                    inContent?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            return m_HttpClient.Send(request, inHttpCompletionOption);
        }
        #endregion
    }
}
