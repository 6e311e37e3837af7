using System;

using Xunit;

namespace lorrevia.com.AWS.Common.Tests
{
    public class S3BucketObjectListTests
    {
        private const String c_Page =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
            "<ListBucketResult xmlns=\"http://s3.amazonaws.com/doc/2006-03-01/\"><Name>examplebucket</Name><KeyCount>2</KeyCount>" +
            "<MaxKeys>2</MaxKeys><IsTruncated>true</IsTruncated><NextContinuationToken>1ueGcxLPRx1Tr/XYExHnhbYLgveDs2J/wm36Hy4vbOwM=</NextContinuationToken>" +
            "<Contents><Key>a.txt</Key><LastModified>2026-12-13T21:31:27.000Z</LastModified><ETag>\"5d41402abc4b2a76b9719d911017c592\"</ETag><Size>5</Size></Contents>" +
            "<Contents><Key>b/c.txt</Key><LastModified>2026-12-14T08:00:00.000Z</LastModified><ETag>\"d41d8cd98f00b204e9800998ecf8427e\"</ETag><Size>6000000000</Size></Contents>" +
            "</ListBucketResult>";

        [Fact]
        public void Parse_ListingPage()
        {
            S3BucketObjectList s3BucketObjectList = new S3BucketObjectList(c_Page);

            Assert.Equal(2, s3BucketObjectList.KeyCount);
            Assert.True(s3BucketObjectList.IsTruncated);
            Assert.Equal("1ueGcxLPRx1Tr/XYExHnhbYLgveDs2J/wm36Hy4vbOwM=", s3BucketObjectList.NextContinuationToken);
            Assert.Equal(new String[] { "a.txt", "b/c.txt" }, Array.ConvertAll(s3BucketObjectList.S3BucketObjects, s3BucketObject => s3BucketObject.Key));

            S3BucketObject s3BucketObject = s3BucketObjectList.S3BucketObjects[1];
            Assert.Equal("\"d41d8cd98f00b204e9800998ecf8427e\"", s3BucketObject.ETag);
            Assert.Equal(6000000000, s3BucketObject.Size);
            Assert.Equal(new DateTime(2026, 12, 14, 8, 0, 0, DateTimeKind.Utc), s3BucketObject.LastModified_UTCDateTime.DateTime);
            Assert.Equal(DateTimeKind.Utc, s3BucketObject.LastModified_UTCDateTime.DateTime.Kind);
        }
    }
}
