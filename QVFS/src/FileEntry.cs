using System;

namespace QVFS
{
    /// <summary>
    /// One 64-byte directory entry: property byte, name, create and modify times, start
    /// cluster and size (-1 for a directory).
    /// </summary>
    public class FileEntry
    {
        public string Name { get; set; }
        public Properties Property { get; set; }
        public DateTime CreateDateTime { get; set; }
        public DateTime ModifyDateTime { get; set; }
        public int ClusterStartIndex { get; set; }
        public int Size { get; set; }
    }
}
