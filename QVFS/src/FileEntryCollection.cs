/*
 * A plain list of directory entries, adding nothing to List<FileEntry>.
 */
using System.Collections.Generic;

namespace QVFS
{
    public class FileEntryCollection : List<FileEntry>
    {
    }
}
