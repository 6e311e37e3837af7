using System;

namespace lorrevia.com.AWS.Common
{
    /// <summary>
    /// Thrown for a request that the service answered with a failure.
    /// </summary>
    public class AWSRestException : Exception
    {
        public AWSRestException(AWSResultInfo inAWSResultInfo)
            : base("HttpStatus=" + (int)inAWSResultInfo.HttpStatus + " " + inAWSResultInfo.HttpStatus + " URL=" + inAWSResultInfo.RequestURL + " Content=" + inAWSResultInfo.StringContent)
        { }
    }
}
