using System;

namespace ProjectBase.Utils
{
    /// <summary>
    /// A file on disk with the name it is shown under and, optionally, the folder it goes into inside an archive.
    /// </summary>
    public class CFileUrl
    {
        public CFileUrl(string fullFilename, string displayName)
        {
            FullFilename = fullFilename;
            DisplayFileName = displayName;
        }

        public string FullFilename { get; private set; }

        public string DisplayFileName { get; private set; }

        public string LogicalFolder { get; set; }
    }
}
