using System;
using System.Security.Cryptography;
using System.Text;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Conversions between text, digests and encodings.
    /// </summary>
    public static class ConvertMethod
    {
        /// <summary>
        /// SHA-256 digest of the text's UTF-8 bytes
        /// </summary>
        /// <param name="inText">テキスト</param>
        /// <returns></returns>
        public static byte[] GetSHA256_UTF8(String inText)
        {
            return SHA256.HashData(Encoding.UTF8.GetBytes(inText));
        }

        /// <summary>
        /// MD5 digest
        /// </summary>
        /// <param name="inBytes">データ</param>
        /// <returns></returns>
        public static byte[] GetMD5(byte[] inBytes)
        {
            return MD5.HashData(inBytes);
        }

        /// <summary>
        /// Base64 text
        /// </summary>
        /// <param name="inBytes">データ</param>
        /// <returns></returns>
        public static String Byte2Base64(byte[] inBytes)
        {
            return Convert.ToBase64String(inBytes);
        }
    }
}
