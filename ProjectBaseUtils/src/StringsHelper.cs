/*
 * Null-tolerant string helpers: each returns null for null input instead of throwing, and
 * otherwise the builder's text or the trimmed string.
 */
using System;
using System.Text;

namespace ProjectBase.Utils
{
    public static class StringsHelper
    {
        /// <summary>
        /// Null stays null.
        /// </summary>
        public static string StrBuilderToStr(StringBuilder sb)
        {
            return sb == null ? null : sb.ToString();
        }

        public static string TrimIfNotNull(this string s)
        {
            return s == null ? null : s.Trim();
        }
    }
}
