/*
 * Describes one object from a bucket listing; S3BucketObjectList fills it through the internal
 * setters, and LastModified_UTCDateTime converts the raw LastModified text with
 * AWSXMLBase.GetUTCDateTime on first read and keeps the result.
 */
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    public class S3BucketObject
    {
        public string Key { get; internal set; }
        public string LastModified { get; internal set; }
        private UTCDateTime m_LastModified_UTCDateTime;
        public UTCDateTime LastModified_UTCDateTime
        {
            get
            {
                if (m_LastModified_UTCDateTime == null)
                {
                    m_LastModified_UTCDateTime = AWSXMLBase.GetUTCDateTime(LastModified);
                }

                return m_LastModified_UTCDateTime;
            }
        }
        public string ETag { get; internal set; }
        public long Size { get; internal set; }
    }
}
