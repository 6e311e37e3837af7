using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using lorrevia.com.AWS.Common;

namespace lorrevia.com.AWS.Common.Example
{
    /// <summary>
    /// Runs each job of S3Client once on objects of its own, printing what came back.
    /// </summary>
    public class Program
    {
        private const String c_BucketName = "lorrevia-example";
        private const String c_Uri = "/フォルダ/file 1.txt";
        private const String c_EncryptedUri = "/secret.txt";

        public static void Main(String[] inArgs)
        {
            // Region only: the keys come from AWSEnvironments.ini beside the program.
            using (S3Client s3Client = new S3Client("us-east-1"))
            {
                S3ResultInfo putResult = s3Client.Put(c_BucketName, c_Uri, Encoding.UTF8.GetBytes("Hello, S3 stand-in"));
                Console.WriteLine("Put " + c_Uri + ": " + putResult.HttpStatus + " ETag=" + putResult.ETag);

                S3ResultInfo getResult = s3Client.Get(c_BucketName, c_Uri);
                getResult.CheckETag();
                Console.WriteLine("Get: " + getResult.HttpStatus + " \"" + getResult.StringContent + "\" ETag=" + getResult.ETag
                    + " LastModified=" + getResult.LastModified_UTCDateTime.DateTime.ToString("o") + ", CheckETag passed");

                S3ResultInfo headResult = s3Client.Head(c_BucketName, c_Uri);
                Console.WriteLine("Head: " + headResult.HttpStatus + " Content-Length=" + headResult.Headers["Content-Length"] + " Last-Modified=" + headResult.LastModified);

                String saveFilePath = Path.Combine(Path.GetTempPath(), "lorrevia-example.txt");
                s3Client.DownloadFile(c_BucketName, c_Uri, null, null, saveFilePath);
                Console.WriteLine("DownloadFile to " + saveFilePath + ": \"" + File.ReadAllText(saveFilePath) + "\"");

                using (MemoryStream stream = new MemoryStream())
                {
                    s3Client.DownloadFile(c_BucketName, c_Uri, null, null, stream);
                    Console.WriteLine("DownloadFile to a stream: " + stream.Length + " bytes");
                }

                S3ResultInfo rangeResult = s3Client.Get(c_BucketName, c_Uri, null, S3Client.GetRangeHeaders(7, 2));
                Console.WriteLine("Get with Range bytes=7-8: " + rangeResult.HttpStatus + " \"" + rangeResult.StringContent + "\"");

                Console.WriteLine("Put with SSE-C: " + s3Client.Put(c_BucketName, c_EncryptedUri, null, S3Client.GetEncryptHeaders("password"), Encoding.UTF8.GetBytes("secret")).HttpStatus);
                Console.WriteLine("Get with SSE-C: \"" + s3Client.Get(c_BucketName, c_EncryptedUri, null, S3Client.GetEncryptHeaders("password")).StringContent + "\"");
                Console.WriteLine("Head with SSE-C: " + s3Client.Head(c_BucketName, c_EncryptedUri, null, S3Client.GetEncryptHeaders("password")).HttpStatus);

                for (int index = 1; index <= 5; index++)
                {
                    s3Client.Put(c_BucketName, "/list/" + index + ".txt", Encoding.UTF8.GetBytes("entry " + index));
                }

                S3BucketObjectList s3BucketObjectList = s3Client.GetBucketObjectList(c_BucketName, doGetListArguments(), null);
                Console.WriteLine("GetBucketObjectList: KeyCount=" + s3BucketObjectList.KeyCount + " IsTruncated=" + s3BucketObjectList.IsTruncated);

                foreach (S3BucketObject s3BucketObject in s3Client.GetBucketObjects(c_BucketName, doGetListArguments(), null))
                {
                    Console.WriteLine("GetBucketObjects: " + s3BucketObject.Key + " ETag=" + s3BucketObject.ETag + " Size=" + s3BucketObject.Size
                        + " LastModified=" + s3BucketObject.LastModified_UTCDateTime.DateTime.ToString("o"));
                }

                s3Client.CallBackBucketObjects(c_BucketName, doGetListArguments(), null, inS3BucketObjects =>
                    Console.WriteLine("CallBackBucketObjects page: " + String.Join(", ", inS3BucketObjects.Select(s3BucketObject => s3BucketObject.Key))));

                foreach (S3BucketObject s3BucketObject in s3Client.GetBucketObjects(c_BucketName))
                {
                    Console.WriteLine("Delete /" + s3BucketObject.Key + ": " + s3Client.Delete(c_BucketName, "/" + s3BucketObject.Key).HttpStatus);
                }
                Console.WriteLine("Head after Delete: " + s3Client.Head(c_BucketName, c_Uri).HttpStatus);

                try
                {
                    s3Client.GetBucketObjectList("lorrevia-missing-bucket");
                }
                catch (AWSRestException ex)
                {
                    Console.WriteLine("AWSRestException: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Two entries a page under the prefix "list/"; the listing calls add to the dictionary.
        /// </summary>
        private static Dictionary<String, String> doGetListArguments()
        {
            return new Dictionary<String, String>()
            {
                { S3Client.c_GetArguments_Prefix, "list/" },
                { S3Client.c_GetArguments_MaxKeys, "2" }
            };
        }
    }
}
