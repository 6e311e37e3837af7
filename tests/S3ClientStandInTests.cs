using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

using Xunit;

namespace lorrevia.com.AWS.Common.Tests
{
    /// <summary>
    /// Each job through S3Client against the S3 stand-in of stubs/s3_stand_in.py, which creates the
    /// bucket; the keys come from the settings file beside the tests.
    /// </summary>
    public class S3ClientStandInTests : IDisposable
    {
        private const String c_BucketName = "lorrevia-example";

        private S3Client m_S3Client = new S3Client("us-east-1");
        private String m_Folder = "/" + Guid.NewGuid().ToString("N");
        private byte[] m_Bytes = Encoding.UTF8.GetBytes("hello");

        public void Dispose()
        {
            m_S3Client.Dispose();
        }

        [Fact]
        public void PutThenGet_ReturnsBytesETagAndLastModified()
        {
            S3ResultInfo putResult = m_S3Client.Put(c_BucketName, m_Folder + "/a.txt", m_Bytes);
            S3ResultInfo getResult = m_S3Client.Get(c_BucketName, m_Folder + "/a.txt");

            Assert.Equal(HttpStatusCode.OK, putResult.HttpStatus);
            Assert.Equal(m_Bytes, getResult.Content);
            Assert.Equal("hello", getResult.StringContent);
            Assert.Equal("5d41402abc4b2a76b9719d911017c592", getResult.ETag);
            Assert.Equal(putResult.ETag, getResult.ETag);
            Assert.InRange(getResult.LastModified_UTCDateTime.DateTime, DateTime.UtcNow.AddMinutes(-5), DateTime.UtcNow.AddMinutes(5));
        }

        [Fact]
        public void CheckETag_PassesWholeAndThrowsForRange()
        {
            m_S3Client.Put(c_BucketName, m_Folder + "/a.txt", m_Bytes);

            m_S3Client.Get(c_BucketName, m_Folder + "/a.txt").CheckETag();

            S3ResultInfo rangeResult = m_S3Client.Get(c_BucketName, m_Folder + "/a.txt", null, S3Client.GetRangeHeaders(1, 3));
            Assert.Equal("ell", rangeResult.StringContent);
            Assert.Throws<S3HashException>(() => rangeResult.CheckETag());
        }

        [Fact]
        public void Head_ReturnsMetadataWithoutBody()
        {
            m_S3Client.Put(c_BucketName, m_Folder + "/a.txt", m_Bytes);

            S3ResultInfo headResult = m_S3Client.Head(c_BucketName, m_Folder + "/a.txt");

            Assert.Equal(HttpStatusCode.OK, headResult.HttpStatus);
            Assert.Equal("5", headResult.Headers["Content-Length"]);
            Assert.Equal("5d41402abc4b2a76b9719d911017c592", headResult.ETag);
            Assert.Empty(headResult.Content);
        }

        [Fact]
        public void DownloadFile_ToFileAndToStream()
        {
            m_S3Client.Put(c_BucketName, m_Folder + "/a.txt", m_Bytes);
            String saveFilePath = Path.GetTempFileName();

            m_S3Client.DownloadFile(c_BucketName, m_Folder + "/a.txt", null, null, saveFilePath);
            using (MemoryStream stream = new MemoryStream())
            {
                m_S3Client.DownloadFile(c_BucketName, m_Folder + "/a.txt", null, null, stream);

                Assert.Equal(m_Bytes, stream.ToArray());
            }

            Assert.Equal(m_Bytes, File.ReadAllBytes(saveFilePath));
            File.Delete(saveFilePath);
        }

        [Fact]
        public void Delete_ThenHeadAnswersNotFound()
        {
            m_S3Client.Put(c_BucketName, m_Folder + "/a.txt", m_Bytes);

            Assert.Equal(HttpStatusCode.NoContent, m_S3Client.Delete(c_BucketName, m_Folder + "/a.txt").HttpStatus);
            Assert.Equal(HttpStatusCode.NotFound, m_S3Client.Head(c_BucketName, m_Folder + "/a.txt").HttpStatus);
        }

        [Fact]
        public void Listing_PagesWithPrefixThroughEachCall()
        {
            for (int index = 1; index <= 5; index++)
            {
                m_S3Client.Put(c_BucketName, m_Folder + "/" + index + ".txt", m_Bytes);
            }
            String prefix = m_Folder.Substring(1) + "/";
            String[] keys = Enumerable.Range(1, 5).Select(index => prefix + index + ".txt").ToArray();

            S3BucketObjectList s3BucketObjectList = m_S3Client.GetBucketObjectList(c_BucketName, doGetListArguments(prefix), null);
            Assert.Equal(2, s3BucketObjectList.KeyCount);
            Assert.True(s3BucketObjectList.IsTruncated);

            S3BucketObject[] s3BucketObjects = m_S3Client.GetBucketObjects(c_BucketName, doGetListArguments(prefix), null);
            Assert.Equal(keys, s3BucketObjects.Select(s3BucketObject => s3BucketObject.Key));
            Assert.Equal(5, s3BucketObjects[4].Size);

            List<S3BucketObject[]> pages = new List<S3BucketObject[]>();
            m_S3Client.CallBackBucketObjects(c_BucketName, doGetListArguments(prefix), null, pages.Add);
            Assert.Equal(new int[] { 2, 2, 1 }, pages.Select(page => page.Length));
            Assert.Equal(keys, pages.SelectMany(page => page).Select(s3BucketObject => s3BucketObject.Key));
        }

        [Fact]
        public void Listing_MissingBucketThrows()
        {
            Assert.Throws<AWSRestException>(() => m_S3Client.GetBucketObjectList("lorrevia-missing-bucket"));
        }

        [Fact]
        public void Key_WithSpaceAndNonASCII_GoesThereAndBack()
        {
            m_S3Client.Put(c_BucketName, m_Folder + "/フォルダ/file 1.txt", m_Bytes);

            Assert.Equal(m_Bytes, m_S3Client.Get(c_BucketName, m_Folder + "/フォルダ/file 1.txt").Content);
            Assert.Equal(m_Folder.Substring(1) + "/フォルダ/file 1.txt", m_S3Client.GetBucketObjects(c_BucketName, doGetListArguments(m_Folder.Substring(1) + "/"), null).Single().Key);
        }

        private static Dictionary<String, String> doGetListArguments(String inPrefix)
        {
            return new Dictionary<String, String>()
            {
                { S3Client.c_GetArguments_Prefix, inPrefix },
                { S3Client.c_GetArguments_MaxKeys, "2" }
            };
        }
    }
}
