using System;
using System.Security.Cryptography;
using System.Text;

namespace Brilatra.Core.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// MD5 of the UTF-8 text as lower-case hex.
        /// </summary>
        public static string GetMD5(this string text)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
        }
    }
}
