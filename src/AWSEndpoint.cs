using System;

namespace lorrevia.com.AWS.Common
{
    /// <summary>
    /// The endpoints of one region, as registered in the settings file.
    /// </summary>
    public class AWSEndpoint
    {
        /// <summary>
        /// S3のホスト名
        /// </summary>
        public String S3Endpoint { get; private set; }

        /// <summary>
        /// Returns the endpoints registered for the region, or null where none is.
        /// </summary>
        /// <param name="inRegionSystemName">リージョンシステム名</param>
        /// <returns></returns>
        public static AWSEndpoint GetAWSEndpoint(String inRegionSystemName)
        {
            String s3Endpoint = INIAWSEnvironments.INIInstance.GetValue(inRegionSystemName, "S3Endpoint");

            if (s3Endpoint == null)
            {
                return null;
            }

            return new AWSEndpoint() { S3Endpoint = s3Endpoint };
        }
    }
}
