using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace DevKit.Core
{
    /// <summary>
    /// The input rules that the setters of the API classes and DTOs check their values by, and
    /// the MD5 digest that InitFactory signs each request with.
    /// </summary>
    public class Function
    {
        /// <summary>
        /// s is not null and holds iMin to iMax characters.
        /// </summary>
        public static bool checkLength(string s, int iMin, int iMax)
        {
            return s != null && s.Length >= iMin && s.Length <= iMax;
        }

        /// <summary>
        /// The length rule, and every character a digit 0-9.
        /// </summary>
        public static bool checkNumber(string s, int iMin, int iMax)
        {
            if (!checkLength(s, iMin, iMax)) return false;
            foreach (char c in s)
                if (c < '0' || c > '9') return false;
            return true;
        }

        /// <summary>
        /// Every character printable ASCII, from space to '~'.
        /// </summary>
        public static bool checkEnglish(string s)
        {
            if (s == null) return false;
            foreach (char c in s)
                if (c < ' ' || c > '~') return false;
            return true;
        }

        /// <summary>
        /// The organization's English name, under the same rule as checkEnglish.
        /// </summary>
        public static bool checkEnglish2(string s)
        {
            return checkEnglish(s);
        }

        /// <summary>
        /// The name@domain form, the domain holding a dot.
        /// </summary>
        public static bool checkEmail(string s)
        {
            return s != null && Regex.IsMatch(s, @"\A[^@\s]+@[^@\s.]+(\.[^@\s.]+)+\z");
        }

        /// <summary>
        /// An ASCII host name of two or more dot-separated labels of letters, digits and inner
        /// hyphens.
        /// </summary>
        public static bool checkDomain(string s)
        {
            return s != null && Regex.IsMatch(s, @"\A([A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?\z");
        }

        /// <summary>
        /// Dotted IPv4: four numbers 0-255.
        /// </summary>
        public static bool checkIP(string s)
        {
            if (s == null) return false;
            string[] aPart = s.Split('.');
            if (aPart.Length != 4) return false;
            foreach (string sPart in aPart)
                if (!checkNumber(sPart, 1, 3) || int.Parse(sPart) > 255) return false;
            return true;
        }

        /// <summary>
        /// The MD5 of s's UTF-8 bytes as 32 lower-case hex digits. A null s throws.
        /// </summary>
        public static string MD5Encrypt(string s)
        {
            byte[] bHash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bHash) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }
}
