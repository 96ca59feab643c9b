using System;
using System.IO;
using System.Text;

namespace ProjectBase.Utils
{
    public static class FilenameHelperClass
    {
        // The names must be valid on Windows too, whatever system writes them.
        private const string WindowsInvalidChars = "\"<>|:*?\\/";

        /// <summary>
        /// Replaces every character not allowed in a file name (Windows rules plus the running
        /// system's) with replacement. Null stays null.
        /// </summary>
        public static string ReplaceInvalidChars(string filename, char replacement)
        {
            if (filename == null) return null;
            char[] invalid = Path.GetInvalidFileNameChars();
            StringBuilder sb = new StringBuilder(filename.Length);
            foreach (char c in filename)
            {
                if (c < 32 || WindowsInvalidChars.IndexOf(c) >= 0 || Array.IndexOf(invalid, c) >= 0)
                    sb.Append(replacement);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
