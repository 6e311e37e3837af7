using System;

using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    /// <summary>
    /// Base for parsing the XML responses of AWS services.
    /// </summary>
    public abstract class AWSXMLBase
    {
        /// <summary>
        /// Reads a date of a response as a UTCDateTime.
        /// </summary>
        /// <param name="inValue">日時</param>
        /// <returns></returns>
        public static UTCDateTime GetUTCDateTime(String inValue)
        {
            return new UTCDateTime(inValue);
        }
    }
}
