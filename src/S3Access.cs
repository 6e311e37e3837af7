/*
 * Holds the access key, secret key and system name that the S3Access-taking S3Client constructors
 * copy, and resolves an AWSEndpoint from the system name the first time that property is read.
 */
using System;

namespace lorrevia.com.AWS.Common
{
    public class S3Access
    {
        public String AccessKey { get; set; }
        public String SecretAccessKey { get; set; }
        public String SystemName { get; set; }

        private AWSEndpoint m_AWSEndpoint;
        public AWSEndpoint AWSEndpoint
        {
            get
            {
                // A null lookup result leaves the field null, so the lookup repeats on later
                // reads; a non-null endpoint stays cached even if SystemName is changed
                // afterwards.
                if (m_AWSEndpoint == null)
                {
                    m_AWSEndpoint = AWSEndpoint.GetAWSEndpoint(SystemName);
                }

                return m_AWSEndpoint;
            }

            set
            {
                m_AWSEndpoint = value;
            }
        }

        public S3Access(String inAccessKey,String inSecretAccessKey,String inSystemName)
        {
            AccessKey = inAccessKey;
            SecretAccessKey = inSecretAccessKey;
            SystemName = inSystemName;

        }
    }
}
