/*
 * Parses one page of a bucket listing response into paging fields and an array of S3BucketObject.
 * The base constructor parses the XML first, so S3XDocument and S3XNamespace are ready when this
 * constructor runs, and each Contents element becomes one object, in document order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Net.Http;

using System.Net.Http.Headers;
using System.Xml.Linq;

namespace lorrevia.com.AWS.Common
{
    public class S3BucketObjectList : S3XMLBase
    {
        public Boolean IsTruncated { get; private set; }
        public int KeyCount { get; private set; }
        public string NextContinuationToken { get; private set; }
        public S3BucketObject[] S3BucketObjects { get; private set; }

        public S3BucketObjectList(String inStringContent)
            : base(inStringContent)
        {
            // The query is deferred and runs in the foreach below, after the paging fields are
            // read; a Contents element lacking Key, ETag, LastModified or Size makes Element
            // return null and the .Value access throw.
            var s3BucketObjects = from content in this.S3XDocument.Descendants(this.S3XNamespace + "Contents")
                                  select new
                                  {
                                      Key = content.Element(this.S3XNamespace + "Key").Value,
                                      ETag = content.Element(this.S3XNamespace + "ETag").Value,
                                      LastModified = content.Element(this.S3XNamespace + "LastModified").Value,
                                      Size = content.Element(this.S3XNamespace + "Size").Value
                                  };

            // GetSingleValue gives an empty string for an absent element, which Int32.Parse and
            // Boolean.Parse reject with FormatException, while a missing NextContinuationToken
            // simply stays empty.
            KeyCount = Int32.Parse(this.GetSingleValue("KeyCount"));
            NextContinuationToken = this.GetSingleValue("NextContinuationToken");
            IsTruncated = Boolean.Parse(this.GetSingleValue("IsTruncated"));


            List<S3BucketObject> s3ObjectList = new List<S3BucketObject>();
            foreach (var s3BucketObject in s3BucketObjects)
            {
                S3BucketObject s3Object = new S3BucketObject();
                s3Object.Key = s3BucketObject.Key;
                s3Object.ETag = s3BucketObject.ETag;
                s3Object.LastModified = s3BucketObject.LastModified;
                s3Object.Size = long.Parse(s3BucketObject.Size);

                s3ObjectList.Add(s3Object);
            }
            this.S3BucketObjects = s3ObjectList.ToArray();
        }
    }
}
