using System;
using System.Collections.Generic;

using Xunit;

namespace lorrevia.com.AWS.Common.Tests
{
    public class AWSClientTests
    {
        /// <summary>
        /// AWS's published Signature Version 4 examples for S3: GET Object with a Range header,
        /// and GET Bucket with arguments, which must be sorted; and a key with a space and
        /// non-ASCII characters, each segment encoded once (signed alike by botocore).
        /// </summary>
        [Fact]
        public void SetSignature_MatchesAWSExamples()
        {
            using (BucketS3Client s3Client = new BucketS3Client("examplebucket", "us-east-1", false))
            {
                Dictionary<String, String> headers = S3Client.GetRangeHeaders(0, 10);
                headers.Add("x-amz-date", "20130524T000000Z");

                Assert.Equal("AWS4-HMAC-SHA256 Credential=AKIAIOSFODNN7EXAMPLE/20130524/us-east-1/s3/aws4_request, "
                    + "SignedHeaders=host;range;x-amz-content-sha256;x-amz-date, "
                    + "Signature=f0e8bdb87c964420e857bd35b5d6ed310bd44f0170aba48dd91039c6036bdb41",
                    s3Client.GetAuthorization("/test.txt", new Dictionary<String, String>(), headers));

                Dictionary<String, String> arguments = new Dictionary<String, String>() { { "prefix", "J" }, { "max-keys", "2" } };
                Assert.EndsWith("Signature=34b48302e7b5fa45bde8084f4b7868a86f0a534bc59db6670ed5711ef69dc6f7",
                    s3Client.GetAuthorization("/", arguments, new Dictionary<String, String>() { { "x-amz-date", "20130524T000000Z" } }));

                Assert.EndsWith("Signature=5515caf7820c12fb9933c6a2e0ed5136588fd78ecd447af71c79fae41d2554b9",
                    s3Client.GetAuthorization("/フォルダ/file 1.txt", new Dictionary<String, String>(), new Dictionary<String, String>() { { "x-amz-date", "20130524T000000Z" } }));
            }
        }

        [Theory]
        [InlineData("us-east-1", false, "examplebucket.s3.amazonaws.com")]
        [InlineData("ap-northeast-1", false, "examplebucket.s3-ap-northeast-1.amazonaws.com")]
        [InlineData("us-east-1", true, "examplebucket.s3-accelerate.amazonaws.com")]
        public void FQDN_RegisteredRegionFallbackAndAccelerate(String inRegionSystemName, Boolean inAccelerate, String inFQDN)
        {
            using (BucketS3Client s3Client = new BucketS3Client("examplebucket", inRegionSystemName, inAccelerate))
            {
                Assert.Equal(inFQDN, s3Client.FQDN);
            }
        }
    }
}
