/*
 * Wraps an S3 HTTP response and exposes its ETag and Last-Modified headers, plus an MD5 hash of
 * the body, for integrity checks. Each value is read from the base class's Headers or Content on
 * first access and cached in a field, and CheckETag compares the header ETag with the body hash,
 * throwing S3HashException on a mismatch.
 */
using System;
using System.Net.Http;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    public class S3ResultInfo : AWSResultInfo
    {
        #region ContentのETag
        private String m_Content_ETag;
        /// <summary>
        /// Computed from the body on first read and cached; the MD5 digest in lower-case hex, as S3
        /// sends a plain object's ETag.
        /// </summary>
        public string Content_ETag
        {
            get
            {
                if (m_Content_ETag == null)
                {
                    m_Content_ETag = Convert.ToHexString(ConvertMethod.GetMD5(Content)).ToLower();
                }

                return m_Content_ETag;
            }
        }
        #endregion

        #region ETag関連
        public void CheckETag()
        {
            // The comparison is ordinal and case-sensitive; Content_ETag is lower-case hex, so
            // only a lower-case header ETag with its quotes removed can match.
            if (ETag != Content_ETag)
            {
                throw new S3HashException("ETag Unmatch : URL=" + RequestURL + " Header ETag=" + ETag + " Content ETag=" + Content_ETag);
            }
        }

        private String m_ETag;
        public String ETag
        {
            get
            {
                if (m_ETag == null)
                {
                    // A missing header yields an empty string, which is cached like any other
                    // value, so the lookup happens only once.
                    String resultETag = doGetHeader("ETag");

                    if (resultETag.Length > 1) // "59d9c301e1315d9f7db1eb4e79b99e5d"
                    {
                        // Quotes are removed only when the value both starts and ends with one; a
                        // value of two quote characters becomes empty, and the length check keeps
                        // a lone quote from reaching Substring with a negative length.
                        if (resultETag.StartsWith("\"") && resultETag.EndsWith("\""))
                        {
                            resultETag = resultETag.Substring(1, resultETag.Length - 2);
                        }
                    }

                    m_ETag = resultETag;
                }

                return m_ETag;
            }
        }
        #endregion

        #region LastModified
        private String m_LastModified;
        public String LastModified
        {
            get
            {
                if (m_LastModified == null)
                {
                    m_LastModified = doGetHeader("Last-Modified");
                }

                return m_LastModified;
            }
        }

        private UTCDateTime m_LastModified_UTCDateTime;
        public UTCDateTime LastModified_UTCDateTime
        {
            get
            {
                if (m_LastModified_UTCDateTime == null)
                {
                    // Built from the cached LastModified string on first read and kept afterwards.
                    m_LastModified_UTCDateTime = new UTCDateTime(this.LastModified);
                }

                return m_LastModified_UTCDateTime;
            }
        }
        #endregion

        private String doGetHeader(String inKey)
        {
            // An absent header gives String.Empty rather than null, which the cached properties
            // rely on because null there means "not yet read".
            if (!this.Headers.ContainsKey(inKey))
            {
                return String.Empty;
            }

            return this.Headers[inKey];
        }

        public S3ResultInfo(HttpResponseMessage inHttpResponseMessage)
            : base(inHttpResponseMessage)
        { 
        }
    }
}
