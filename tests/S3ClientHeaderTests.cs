using System;
using System.Collections.Generic;

using Xunit;

namespace lorrevia.com.AWS.Common.Tests
{
    public class S3ClientHeaderTests
    {
        [Fact]
        public void GetEncryptHeaders_BothForms()
        {
            Dictionary<String, String> headers = S3Client.GetEncryptHeaders("password");
            S3Client.SetEncryptHeaders_CopySource("password", headers);

            foreach (String prefix in new String[] { "x-amz-", "x-amz-copy-source-" })
            {
                Assert.Equal("AES256", headers[prefix + "server-side-encryption-customer-algorithm"]);
                Assert.Equal("XohImNooBHFR0OVvjcYpJ3NgPQ1qq73WKhHvch0VQtg=", headers[prefix + "server-side-encryption-customer-key"]);
                Assert.Equal("pavKnOV9S5NDAzE71jz0/w==", headers[prefix + "server-side-encryption-customer-key-MD5"]);
            }
        }

        [Fact]
        public void GetRangeHeaders_EndIsInclusive()
        {
            Assert.Equal("bytes=5000000000-5000000009", S3Client.GetRangeHeaders(5000000000, 10)["Range"]);
        }
    }
}
