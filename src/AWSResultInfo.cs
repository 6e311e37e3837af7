using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;

namespace lorrevia.com.AWS.Common
{
    /// <summary>
    /// The status, headers and body of one response, read whole when it is made.
    /// </summary>
    public class AWSResultInfo
    {
        public HttpStatusCode HttpStatus { get; private set; }
        /// <summary>
        /// The body's bytes; empty for HEAD.
        /// </summary>
        public byte[] Content { get; private set; }
        public String StringContent { get; private set; }
        /// <summary>
        /// The response's and its content's headers by name, in any case.
        /// </summary>
        public Dictionary<String, String> Headers { get; private set; }
        public String RequestURL { get; private set; }

        public AWSResultInfo(HttpResponseMessage inHttpResponseMessage)
        {
            using (inHttpResponseMessage)
            {
                this.HttpStatus = inHttpResponseMessage.StatusCode;
                this.RequestURL = inHttpResponseMessage.RequestMessage.RequestUri.ToString();
                this.Content = inHttpResponseMessage.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                this.StringContent = Encoding.UTF8.GetString(this.Content);

                this.Headers = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);
                foreach (var header in inHttpResponseMessage.Headers.Concat(inHttpResponseMessage.Content.Headers))
                {
                    this.Headers[header.Key] = String.Join(",", header.Value);
                }
            }
        }
    }
}
