/*
 * Base for parsed S3 XML responses: the constructor parses the body into S3XDocument and fixes
 * S3XNamespace to the S3 document namespace, which every element lookup must include because S3
 * response elements live in it. XDocument.Parse throws on text that is not well-formed XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Xml.Linq;

using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    public abstract class S3XMLBase : AWSXMLBase
    {
        /// <summary>
        /// S3名前空間
        /// </summary>
        public XNamespace S3XNamespace { get; private set; }
        /// <summary>
        /// S3XDocument属性
        /// </summary>
        public XDocument S3XDocument { get; private set; }

        public S3XMLBase(String inStringContent)
        {
            this.S3XNamespace = "http://s3.amazonaws.com/doc/2006-03-01/";
            this.S3XDocument = XDocument.Parse(inStringContent);
        }

        public String GetSingleValue(String inName)
        {
            // Searches the whole document rather than only the root's children and takes the first
            // match in document order; an absent element gives String.Empty.
            IEnumerable<String> values = from Name in this.S3XDocument.Descendants(this.S3XNamespace + inName)
                                       select Name.Value;

            foreach (String value in values)
            {
                return value;
            }

            return String.Empty;
        }
    }
}
