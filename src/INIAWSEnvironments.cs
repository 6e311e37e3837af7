using System;
using System.Collections.Generic;
using System.IO;

namespace lorrevia.com.AWS.Common
{
    /// <summary>
    /// The settings file AWSEnvironments.ini beside the program, read once: the [AWS] section holds
    /// the keys, the scheme of request URIs and the HTTP timeout; a section per region holds that
    /// region's endpoints.
    /// </summary>
    public class INIAWSEnvironments
    {
        private const String c_FileName = "AWSEnvironments.ini";

        private const String c_Section_AWS = "AWS";

        private static readonly Lazy<INIAWSEnvironments> m_INIInstance = new Lazy<INIAWSEnvironments>(
            () => new INIAWSEnvironments(Path.Combine(AppContext.BaseDirectory, c_FileName)));

        public static INIAWSEnvironments INIInstance
        {
            get
            {
                return m_INIInstance.Value;
            }
        }

        private Dictionary<String, Dictionary<String, String>> m_Sections = new Dictionary<String, Dictionary<String, String>>(StringComparer.OrdinalIgnoreCase);

        public String AccessKey
        {
            get
            {
                return GetValue(c_Section_AWS, "AccessKey");
            }
        }

        public String SecretAccessKey
        {
            get
            {
                return GetValue(c_Section_AWS, "SecretAccessKey");
            }
        }

        /// <summary>
        /// Scheme of request URIs; https where not set.
        /// </summary>
        public String Scheme
        {
            get
            {
                return GetValue(c_Section_AWS, "Scheme") ?? Uri.UriSchemeHttps;
            }
        }

        /// <summary>
        /// S3のHTTPタイムアウト（ミリ秒）; 100000 where not set.
        /// </summary>
        public int S3_HttpTimeoutMilliseconds
        {
            get
            {
                String value = GetValue(c_Section_AWS, "S3_HttpTimeoutMilliseconds");

                return value == null ? 100000 : int.Parse(value);
            }
        }

        /// <summary>
        /// 設定ファイルの読み込み
        /// </summary>
        /// <param name="inFilePath">ファイルパス</param>
        public INIAWSEnvironments(String inFilePath)
        {
            Dictionary<String, String> section = null;

            foreach (String fileLine in File.ReadAllLines(inFilePath))
            {
                String line = fileLine.Trim();
                int index = line.IndexOf('=');

                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);
                    m_Sections[line.Substring(1, line.Length - 2).Trim()] = section;
                }
                else if (section != null && !line.StartsWith(";") && index > 0)
                {
                    section[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
                }
            }
        }

        /// <summary>
        /// Returns the value of the key in the section, or null where either is absent.
        /// </summary>
        /// <param name="inSection">セクション</param>
        /// <param name="inKey">キー</param>
        /// <returns></returns>
        public String GetValue(String inSection, String inKey)
        {
            if (!m_Sections.ContainsKey(inSection) || !m_Sections[inSection].ContainsKey(inKey))
            {
                return null;
            }

            return m_Sections[inSection][inKey];
        }
    }
}
