/*
 * Sends S3 REST requests for one region and bucket host and pages through bucket listings. Every
 * request method takes the same path: replace null arguments or headers with empty dictionaries,
 * store the bucket name that FQDN reads, call SetSignature with the method, path, arguments,
 * headers and body, then send to the URI from GetUri and wrap the response in S3ResultInfo.
 * BucketName is instance state that each call overwrites. The static helpers build SSE-C and Range
 * header dictionaries for callers to pass in as inHeaders.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Net;
using System.Net.Http;

using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    public class S3Client : AWSClient
    {
        /// <summary>
        /// When Accelerate is true the bucket name is put in front of this host, so the region
        /// plays no part in the host name.
        /// </summary>
        public const String c_AccelerateFQDN = "s3-accelerate.amazonaws.com";

        private const String c_ServiceName_S3 = "s3";

        public const String c_x_amz_meta = "x-amz-meta-";

        /// <summary>
        /// Query parameter names for the list request; GetBucketObjectList fills list-type and
        /// max-keys, and the paging loops fill continuation-token.
        /// </summary>
        public const String c_GetArguments_ListType = "list-type";
        public const String c_GetArguments_MaxKeys = "max-keys";
        public const String c_GetArguments_Prefix = "prefix";
        public const String c_GetArguments_ContinuationToken = "continuation-token";

        /// <summary>
        /// Page size sent as max-keys when the caller gives none, so listing 600 keys takes three
        /// requests returning 256, 256 and 88 objects.
        /// </summary>
        protected const int c_DefaultMaxKeys = 256;

        /// <summary>
        /// With Accelerate the host is the bucket plus the accelerate host; otherwise it is the
        /// bucket plus the S3Endpoint looked up from SystemName, or a pattern built from SystemName
        /// when that lookup returns null.
        /// </summary>
        public override String FQDN
        {
            get
            {
                if (Accelerate)
                {
                    return this.BucketName + "." + c_AccelerateFQDN;
                }
                else
                {
                    // The lookup runs on every read of FQDN; nothing is cached here.
                    AWSEndpoint awsEndpoint = AWSEndpoint.GetAWSEndpoint(SystemName);

                    if (awsEndpoint == null)
                    {
                        // Example: SystemName "ap-northeast-1" and bucket "photos" give
                        // "photos.s3-ap-northeast-1.amazonaws.com".
                        return string.Format("{1}.s3-{0}.amazonaws.com", SystemName, this.BucketName);
                    }
                    else
                    {
                        return this.BucketName + "." + awsEndpoint.S3Endpoint;
                    }
                }
            }
        }

        /// <summary>
        /// Set by each request method before signing, so it holds the bucket of the most recent
        /// call; the protected setter lets subclasses change it.
        /// </summary>
        public String BucketName { get; protected set; }
        /// <summary>
        /// Fixed at construction; only the two constructors taking a Boolean can make it true.
        /// </summary>
        public Boolean Accelerate { get; private set; }

        /// <summary>
        /// S3接続クライアントの生成
        /// </summary>
        /// <param name="inS3Access">接続情報</param>
        public S3Client(S3Access inS3Access)
            : this(inS3Access.AccessKey, inS3Access.SecretAccessKey, inS3Access.SystemName, false, INIAWSEnvironments.INIInstance.S3_HttpTimeoutMilliseconds)
        {
          
        }

        /// <summary>
        /// S3接続クライアントの生成（タイムアウト指定）
        /// </summary>
        /// <param name="inS3Access"></param>
        /// <param name="inHttpTimeoutMilliseconds"></param>
        public S3Client(S3Access inS3Access, int inHttpTimeoutMilliseconds)
            : this(inS3Access.AccessKey, inS3Access.SecretAccessKey, inS3Access.SystemName, false, inHttpTimeoutMilliseconds)
        {

        }

        /// <summary>
        /// S3接続クライアントの生成
        /// </summary>
        /// <param name="inAccessKey">アクセスキー</param>
        /// <param name="inSecretAccessKey">秘密アクセスキー</param>
        /// <param name="inRegionSystemName">リージョンシステム名</param>
        public S3Client(String inAccessKey, String inSecretAccessKey, String inRegionSystemName)
            : this(inAccessKey, inSecretAccessKey, inRegionSystemName, false, INIAWSEnvironments.INIInstance.S3_HttpTimeoutMilliseconds)
        {
        }

        /// <summary>
        /// S3接続クライアントの生成（タイムアウト指定）
        /// </summary>
        /// <param name="inAccessKey"></param>
        /// <param name="inSecretAccessKey"></param>
        /// <param name="inRegionSystemName"></param>
        /// <param name="inHttpTimeoutMilliseconds"></param>
        public S3Client(String inAccessKey, String inSecretAccessKey, String inRegionSystemName, int inHttpTimeoutMilliseconds)
            : this(inAccessKey, inSecretAccessKey, inRegionSystemName, false, inHttpTimeoutMilliseconds)
        {
            this.AddRelease(doRelease);
        }

        /// <summary>
        /// S3接続クライアントの生成
        /// </summary>
        /// <param name="inAccessKey">アクセスキー</param>
        /// <param name="inSecretAccessKey">秘密アクセスキー</param>
        /// <param name="inRegionSystemName">リージョンシステム名</param>
        /// <param name="inAccelerate">Accelerate機能の有効化</param>
        public S3Client(String inAccessKey, String inSecretAccessKey, String inRegionSystemName, Boolean inAccelerate, int inHttpTimeoutMilliseconds)
            : base(inAccessKey, inSecretAccessKey, inRegionSystemName, c_ServiceName_S3, inHttpTimeoutMilliseconds)
        {
            this.AddRelease(doRelease);

            // Only this constructor and the region-only one with a Boolean take the caller's
            // Accelerate value; every other overload passes or sets false.
            this.Accelerate = inAccelerate;
        }

        /// <summary>
        /// S3接続クライアントの生成
        /// </summary>
        /// <param name="inRegionSystemName">リージョンシステム名</param>
        public S3Client(String inRegionSystemName)
            : base(inRegionSystemName, c_ServiceName_S3, INIAWSEnvironments.INIInstance.S3_HttpTimeoutMilliseconds)
        {
            // This overload hands no keys to the base constructor and takes its timeout from
            // INIAWSEnvironments.
            this.AddRelease(doRelease);

            this.Accelerate = false;
        }

        /// <summary>
        /// S3接続クライアントの生成（タイムアウト指定）
        /// </summary>
        /// <param name="inRegionSystemName"></param>
        /// <param name="inHttpTimeoutMilliseconds"></param>
        public S3Client(String inRegionSystemName,int inHttpTimeoutMilliseconds)
            : base(inRegionSystemName, c_ServiceName_S3, inHttpTimeoutMilliseconds)
        {
            this.AddRelease(doRelease);

            this.Accelerate = false;
        }

        /// <summary>
        /// S3接続クライアントの生成
        /// </summary>
        /// <param name="inRegionSystemName">リージョンシステム名</param>
        /// <param name="inAccelerate">Accelerate機能の有効化</param>
        public S3Client(String inRegionSystemName, Boolean inAccelerate, int inHttpTimeoutMilliseconds)
            : base(inRegionSystemName, c_ServiceName_S3, inHttpTimeoutMilliseconds)
        {
            this.AddRelease(doRelease);

            this.Accelerate = inAccelerate;
        }

        /// <summary>
        /// 解放処理
        /// </summary>
        private void doRelease()
        {
        }

        #region HTTP Method
        #region GET
        /// <summary>
        /// GET
        /// </summary>
        /// <param name="inBucketName">バケット名</param>
        /// <param name="inURI">URI</param>
        /// <returns></returns>
        public S3ResultInfo Get(String inBucketName, String inURI)
        {
            // The overload it calls turns the null arguments and headers into empty dictionaries.
            return this.Get(inBucketName, inURI, null, null);
        }

        /// <summary>
        /// GET
        /// </summary>
        /// <param name="inBucketName">バケット名</param>
        /// <param name="inUri">URI</param>
        /// <param name="inArguments">引数</param>
        /// <param name="inHeaders">ヘッダー</param>
        /// <returns></returns>
        public S3ResultInfo Get(String inBucketName, String inUri, Dictionary<String, String> inArguments, Dictionary<String, String> inHeaders)
        {
            // Empty dictionaries replace nulls so SetSignature and GetUri always receive a
            // dictionary; a non-null dictionary is the caller's own and is passed on as is.
            if (inArguments == null)
            {
                inArguments = new Dictionary<String, String>();
            }

            if (inHeaders == null)
            {
                inHeaders = new Dictionary<String, String>();
            }

            // BucketName is set first because FQDN builds the host from it; SetSignature then gets
            // the same path and arguments that GetUri uses, so signing and the request URI are
            // built from the same values.
            this.BucketName = inBucketName;
            SetSignature(HttpMethod.Get, inUri, inArguments, inHeaders, null);

            // The response is wrapped whatever its status; unlike GetBucketObjectList this method
            // does not throw on a non-200 status, so callers check HttpStatus.
            return new S3ResultInfo(base.Get(GetUri(inUri, inArguments)));
        }

        /// <summary>
        /// GET
        /// </summary>
        /// <param name="inBucketName">バケット名</param>
        /// <param name="inUri">URI</param>
        /// <param name="inArguments">引数</param>
        /// <param name="inHeaders">ヘッダー</param>
        /// <param name="inSaveFilePath">保存先ファイルパス</param>
        public void DownloadFile(String inBucketName, String inUri, Dictionary<String, String> inArguments, Dictionary<String, String> inHeaders, String inSaveFilePath)
        {
            if (inArguments == null)
            {
                inArguments = new Dictionary<String, String>();
            }

            if (inHeaders == null)
            {
                inHeaders = new Dictionary<String, String>();
            }

            this.BucketName = inBucketName;
            SetSignature(HttpMethod.Get, inUri, inArguments, inHeaders, null);

            // Same preparation as Get, but the base DownloadFile writes the body to inSaveFilePath
            // and nothing is returned.
            base.DownloadFile(GetUri(inUri, inArguments), inSaveFilePath);
        }

        /// <summary>
        /// GET
        /// </summary>
        /// <param name="inBucketName">バケット名</param>
        /// <param name="inUri">URI</param>
        /// <param name="inArguments">引数</param>
        /// <param name="inHeaders">ヘッダー</param>
        /// <param name="inStream">出力先ストリーム</param>
        public void DownloadFile(String inBucketName, String inUri, Dictionary<String, String> inArguments, Dictionary<String, String> inHeaders, System.IO.Stream inStream)
        {
            if (inArguments == null)
            {
                inArguments = new Dictionary<String, String>();
            }

            if (inHeaders == null)
            {
                inHeaders = new Dictionary<String, String>();
            }

            this.BucketName = inBucketName;
            SetSignature(HttpMethod.Get, inUri, inArguments, inHeaders, null);

            // Same as the file overload, except that the body is written to inStream.
            base.DownloadFile(GetUri(inUri, inArguments), inStream);
        }
        #endregion

        #region HEAD
        /// <summary>
        /// HEAD
        /// </summary>
        /// <param name="inBucketName">バケット名</param>
        /// <param name="inUri">URI</param>
        /// <returns></returns>
        public S3ResultInfo Head(String inBucketName, String inUri)
        {
            return this.Head(inBucketName, inUri, null, null);
        }

        /// <summary>
        /// HEAD
        /// </summary>
        /// <param name="inBucketName">バケット名</param>
        /// <param name="inUri">URI</param>
        /// <param name="inArguments">引数</param>
        /// <param name="inHeaders">ヘッダー</param>
        /// <returns></returns>
        public S3ResultInfo Head(String inBucketName, String inUri, Dictionary<String, String> inArguments, Dictionary<String, String> inHeaders)
        {
            if (inArguments == null)
            {
                inArguments = new Dictionary<String, String>();
            }

            if (inHeaders == null)
            {
                inHeaders = new Dictionary<String, String>();
            }

            this.BucketName = inBucketName;
            SetSignature(HttpMethod.Head, inUri, inArguments, inHeaders, null);

            return new S3ResultInfo(base.Head(GetUri(inUri, inArguments)));
        }

        /// <summary>
        /// HEAD
        /// </summary>
        /// <param name="inBucketName">バケット名</param>
        /// <param name="inUri">URI</param>
        /// <param name="inArguments">引数</param>
        /// <param name="inHeaders">ヘッダー</param>
        /// <param name="inHttpCompletionOption">完了オプション</param>
        /// <returns></returns>
        public S3ResultInfo Head(String inBucketName, String inUri, Dictionary<String, String> inArguments, Dictionary<String, String> inHeaders, HttpCompletionOption inHttpCompletionOption)
        {
            if (inArguments == null)
            {
                inArguments = new Dictionary<String, String>();
            }

            if (inHeaders == null)
            {
                inHeaders = new Dictionary<String, String>();
            }

            this.BucketName = inBucketName;
            SetSignature(HttpMethod.Head, inUri, inArguments, inHeaders, null);

            // inHttpCompletionOption is passed through so the caller decides whether the base call
            // completes after the headers or after the whole content is read.
            return new S3ResultInfo(base.Head(GetUri(inUri, inArguments),inHttpCompletionOption));
        }
        #endregion

        #region Put
        /// <summary>
        /// Put
        /// </summary>
        /// <param name="inBucketName">バケット名</param>
        /// <param name="inUri">URI</param>
        /// <param name="inBytes">データ</param>
        /// <returns></returns>
        public S3ResultInfo Put(String inBucketName, String inUri, byte[] inBytes)
        {
            return this.Put(inBucketName, inUri, null, null, inBytes);
        }

        /// <summary>
        /// PUT
        /// </summary>
        /// <param name="inBucketName">バケット名</param>
        /// <param name="inUri">URI</param>
        /// <param name="inArguments">引数</param>
        /// <param name="inHeaders">ヘッダー</param>
        /// <param name="inBytes">データ</param>
        /// <returns></returns>
        public S3ResultInfo Put(String inBucketName, String inUri, Dictionary<String, String> inArguments, Dictionary<String, String> inHeaders, byte[] inBytes)
        {
            if (inArguments == null)
            {
                inArguments = new Dictionary<String, String>();
            }

            if (inHeaders == null)
            {
                inHeaders = new Dictionary<String, String>();
            }

            // The content is disposed when the using block ends, after base.Put has returned and
            // its response has been wrapped.
            using (var content = new ByteArrayContent(inBytes))
            {
                this.BucketName = inBucketName;
                // SetSignature receives the same byte array that forms the request body.
                SetSignature(HttpMethod.Put, inUri, inArguments, inHeaders, inBytes);

                return new S3ResultInfo(base.Put(GetUri(inUri, inArguments), content));
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// DELETE
        /// </summary>
        /// <param name="inBucketName">バケット名</param>
        /// <param name="inUri">URI</param>
        /// <returns></returns>
        public S3ResultInfo Delete(String inBucketName, String inUri)
        {
            return this.Delete(inBucketName, inUri, null, null);
        }

        /// <summary>
        /// DELETE
        /// </summary>
        /// <param name="inBucketName">バケット名</param>
        /// <param name="inUri">URI</param>
        /// <param name="inArguments">引数</param>
        /// <param name="inHeaders">ヘッダー</param>
        /// <returns></returns>
        public S3ResultInfo Delete(String inBucketName, String inUri, Dictionary<String, String> inArguments, Dictionary<String, String> inHeaders)
        {
            if (inArguments == null)
            {
                inArguments = new Dictionary<String, String>();
            }

            if (inHeaders == null)
            {
                inHeaders = new Dictionary<String, String>();
            }

            this.BucketName = inBucketName;
            SetSignature(HttpMethod.Delete, inUri, inArguments, inHeaders, null);

            // DELETE follows the same order of steps as Get and, like it, returns the response
            // without checking the status.
            return new S3ResultInfo(base.Delete(GetUri(inUri, inArguments)));
        }
        #endregion
        #endregion

        #region バケット情報
        /// <summary>
        /// Receives one page of objects at a time and is never called with an empty page.
        /// </summary>
        public delegate void CallBackBusketObjectsFundtion(S3BucketObject[] inS3BucketObjects);
        public void CallBackBucketObjects(String inBucketName, CallBackBusketObjectsFundtion inCallBack)
        {
            this.CallBackBucketObjects(inBucketName, null, null, inCallBack);
        }

        /// <summary>
        /// Walks every page of the listing and hands each non-empty page to inCallBack, so a large
        /// bucket can be processed without holding all of it. The caller's inArguments is changed:
        /// GetBucketObjectList adds list-type and max-keys, and this loop adds or updates
        /// continuation-token.
        /// </summary>
        public void CallBackBucketObjects(
            String inBucketName, 
            Dictionary<String, String> inArguments,
            Dictionary<string, string> inHeaders, 
            CallBackBusketObjectsFundtion inCallBack)
        {
            if (inArguments == null)
            {
                inArguments = new Dictionary<String, String>();
            }

            if (inHeaders == null)
            {
                inHeaders = new Dictionary<String, String>();
            }

            while (true)
            {
                S3BucketObjectList s3BucketObjectList = this.GetBucketObjectList(inBucketName, inArguments, inHeaders);

                if (s3BucketObjectList.S3BucketObjects.Length > 0)
                {
                    inCallBack(s3BucketObjectList.S3BucketObjects);
                }
                
                // IsTruncated false marks the last page; the continuation token is needed only
                // while more pages remain.
                if (s3BucketObjectList.IsTruncated == false)
                {
                    break;
                }

                // The token may already be present from the caller or from an earlier turn, so it
                // is overwritten there, since Add would throw on a duplicate key.
                if (inArguments.ContainsKey(c_GetArguments_ContinuationToken))
                {
                    inArguments[c_GetArguments_ContinuationToken] = s3BucketObjectList.NextContinuationToken;
                }
                else
                {
                    inArguments.Add(c_GetArguments_ContinuationToken, s3BucketObjectList.NextContinuationToken);
                }
            }
        }


        /// <summary>
        /// Returns every object in the bucket as one array built from all pages.
        /// </summary>
        public S3BucketObject[] GetBucketObjects(String inBucketName)
        {
            return this.GetBucketObjects(inBucketName,null,null);
        }
        /// <summary>
        /// Same paging as CallBackBucketObjects, but every page is appended to one list, so memory
        /// grows with the bucket; with the default page size a 600-key bucket takes three requests
        /// and yields 600 objects.
        /// </summary>
        public S3BucketObject[] GetBucketObjects(String inBucketName, Dictionary<String, String> inArguments, Dictionary<String, String> inHeaders)
        {
            if (inArguments == null)
            {
                inArguments = new Dictionary<String, String>();
            }

            if (inHeaders == null)
            {
                inHeaders = new Dictionary<String, String>();
            }

            List<S3BucketObject> s3ObjectList = new List<S3BucketObject>();

            while (true)
            {
                S3BucketObjectList s3BucketObjectList = this.GetBucketObjectList(inBucketName, inArguments, inHeaders);

                // An empty page adds nothing, and the loop still continues while IsTruncated is
                // true.
                s3ObjectList.AddRange(s3BucketObjectList.S3BucketObjects);

                if (s3BucketObjectList.IsTruncated == false)
                {
                    break;
                }

                if (inArguments.ContainsKey(c_GetArguments_ContinuationToken))
                {
                    inArguments[c_GetArguments_ContinuationToken] = s3BucketObjectList.NextContinuationToken;
                }
                else
                {
                    inArguments.Add(c_GetArguments_ContinuationToken, s3BucketObjectList.NextContinuationToken);
                }
            }

            return s3ObjectList.ToArray();
        }

        /// <summary>
        /// Fetches one page with default arguments.
        /// </summary>
        public S3BucketObjectList GetBucketObjectList(String inBucketName)
        {
            return this.GetBucketObjectList(inBucketName, null, null);
        }
        /// <summary>
        /// Fetches a single page as a GET on "/" of the bucket host, with list-type and max-keys
        /// filled in when absent.
        /// </summary>
        public S3BucketObjectList GetBucketObjectList(String inBucketName, Dictionary<String, String> inArguments, Dictionary<String, String> inHeaders)
        {
            if (inArguments == null)
            {
                inArguments = new Dictionary<String, String>();
            }

            if (inHeaders == null)
            {
                inHeaders = new Dictionary<String, String>();
            }

            if(!inArguments.ContainsKey(c_GetArguments_ListType))
            {
                // "2" selects the ListObjectsV2 API, whose response carries the KeyCount,
                // NextContinuationToken and IsTruncated fields that S3BucketObjectList reads.
                inArguments.Add(c_GetArguments_ListType, "2");
            }

            if(!inArguments.ContainsKey(c_GetArguments_MaxKeys))
            {
                // A caller-supplied max-keys is kept; otherwise 256 is sent.
                inArguments.Add(c_GetArguments_MaxKeys, c_DefaultMaxKeys.ToString());
            }

            this.BucketName = inBucketName;
            SetSignature(HttpMethod.Get, "/", inArguments, inHeaders, null);

            Uri uri = GetUri("/", inArguments);

            S3ResultInfo resultInfo = new S3ResultInfo(base.Get(uri));

            // Any status other than 200 becomes an AWSRestException carrying the whole result, so
            // an error body is never parsed as a listing.
            if (resultInfo.HttpStatus != HttpStatusCode.OK)
            {
                throw new AWSRestException(resultInfo);
            }

            // Parsing throws if the body is not XML or lacks the numeric and Boolean fields
            // S3BucketObjectList reads.
            S3BucketObjectList s3BucketObjectList = new S3BucketObjectList(resultInfo.StringContent);

            return s3BucketObjectList;
        }
        #endregion

        /// <summary>
        /// SSE-C暗号化ヘッダー作成
        /// </summary>
        /// <param name="inPassword">パスワード</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetEncryptHeaders(string inPassword)
        {
            // Returns a new dictionary holding only the three SSE-C headers; SetEncryptHeaders
            // adds them to an existing one instead.
            Dictionary<string, string> headers = new Dictionary<string, string>();
            SetEncryptHeaders(inPassword, headers);

            return headers;
        }

        /// <summary>
        /// SSE-C暗号化ヘッダー作成
        /// </summary>
        /// <param name="inPassword">パスワード</param>
        /// <param name="inHeaders">ヘッダー</param>
        public static void SetEncryptHeaders(string inPassword, Dictionary<string, string> inHeaders)
        {
            // アルゴリズム設定
            inHeaders.Add("x-amz-server-side-encryption-customer-algorithm", "AES256");

            // 32bytesのキー生成
            byte[] aes256Key = ConvertMethod.GetSHA256_UTF8(inPassword);
            // The key depends only on the password, so the same password gives the same key on
            // every call, and reading the object back must send the password it was stored with.
            // Dictionary.Add throws ArgumentException if this header is already present.
            inHeaders.Add("x-amz-server-side-encryption-customer-key", ConvertMethod.Byte2Base64(aes256Key));

            // キーのMD5チェックサム生成
            byte[] aes256KeyMD5 = ConvertMethod.GetMD5(aes256Key);
            // The checksum is taken over the raw 32-byte key, not over the password text.
            inHeaders.Add("x-amz-server-side-encryption-customer-key-MD5", ConvertMethod.Byte2Base64(aes256KeyMD5));
        }

        /// <summary>
        /// サーバーサイド暗号化 (SSE-C)コピー元ヘッダー作成
        /// </summary>
        /// <param name="inPassword">パスワード</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetEncryptHeaders_CopySource(string inPassword)
        {
            // Same as GetEncryptHeaders, but with the copy-source header names, which describe how
            // the source object of a copy is encrypted.
            Dictionary<string, string> headers = new Dictionary<string, string>();
            SetEncryptHeaders_CopySource(inPassword, headers);

            return headers;
        }

        /// <summary>
        /// サーバーサイド暗号化 (SSE-C)コピー元ヘッダー作成
        /// </summary>
        /// <param name="inPassword">パスワード</param>
        /// <param name="inHeaders">ヘッダー</param>
        public static void SetEncryptHeaders_CopySource(string inPassword, Dictionary<string, string> inHeaders)
        {
            // アルゴリズム設定
            inHeaders.Add("x-amz-copy-source-server-side-encryption-customer-algorithm", "AES256");

            // 32bytesのキー生成
            byte[] aes256Key = ConvertMethod.GetSHA256_UTF8(inPassword);
            // Same key derivation as SetEncryptHeaders, so a source stored with a given password
            // is read by passing that same password here.
            inHeaders.Add("x-amz-copy-source-server-side-encryption-customer-key", ConvertMethod.Byte2Base64(aes256Key));

            // キーのMD5チェックサム生成
            byte[] aes256KeyMD5 = ConvertMethod.GetMD5(aes256Key);
            inHeaders.Add("x-amz-copy-source-server-side-encryption-customer-key-MD5", ConvertMethod.Byte2Base64(aes256KeyMD5));
        }


        /// <summary>
        /// Rangeヘッダー作成
        /// </summary>
        /// <param name="inPosition">位置</param>
        /// <param name="inLength">長さ</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetRangeHeaders(long inPosition,int inLength)
        {
            // Returns a new dictionary holding only the Range header.
            Dictionary<string, string> headers = new Dictionary<string, string>();
            SetRangeHeaders(inPosition, inLength, headers);

            return headers;
        }

        /// <summary>
        /// Rangeヘッダー作成
        /// </summary>
        /// <param name="inPosition">位置</param>
        /// <param name="inLength">長さ</param>
        /// <param name="inHeaders">ヘッダー</param>
        public static void SetRangeHeaders(long inPosition, int inLength, Dictionary<string, string> inHeaders)
        {
            // An HTTP byte range is inclusive at its end, hence the minus one: position 100 and
            // length 50 give end 149 and "bytes=100-149".
            long end = inPosition + inLength - 1;
            // Add throws ArgumentException when inHeaders already contains a Range header.
            inHeaders.Add("Range", string.Format("bytes={0}-{1}", inPosition.ToString(), end.ToString()));
        }
    }
}
