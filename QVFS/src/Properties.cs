using System;

namespace QVFS
{
    /// <summary>
    /// Flags of a directory entry's property byte; 0 marks the end of a listing.
    /// </summary>
    [Flags]
    public enum Properties : byte
    {
        EmptyEntry = 0,
        IsFile = 1,
        IsHidden = 2,
        WaitToParse = 4,
        IsDirectory = 16,
        IsDeleted = 64
    }
}
