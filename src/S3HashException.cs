/*
 * Exception that S3ResultInfo.CheckETag throws when the header ETag and body hash differ.
 */
using System;

using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    public class S3HashException : UserException
    {
        public S3HashException(String inMessage)
            : base(inMessage)
        { }
    }
}
