using System;
using System.Collections.Generic;
using System.Net.Http;

namespace lorrevia.com.AWS.Common.Tests
{
    /// <summary>
    /// S3Client with AWS's example keys and a bucket set, as its request methods set it, so that
    /// the host and the signature can be read without a request.
    /// </summary>
    internal class BucketS3Client : S3Client
    {
        public BucketS3Client(String inBucketName, String inRegionSystemName, Boolean inAccelerate)
            : base("AKIAIOSFODNN7EXAMPLE", "wJalrXUtnFEMI/K7MDENG/bPxRfiCYEXAMPLEKEY", inRegionSystemName, inAccelerate, 1000)
        {
            this.BucketName = inBucketName;
        }

        public String GetAuthorization(String inUri, Dictionary<String, String> inArguments, Dictionary<String, String> inHeaders)
        {
            SetSignature(HttpMethod.Get, inUri, inArguments, inHeaders, null);

            return this.RequestHeaders["Authorization"];
        }
    }
}
