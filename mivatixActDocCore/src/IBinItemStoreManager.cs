using System;
using DMSoft.ObjectRepository.Interf;

namespace mivatix.ActDoc.Core
{
    /// <summary>
    /// Byte store behind the bin items (attachments).
    /// </summary>
    public interface IBinItemStoreManager
    {
        /// <summary>
        /// The bytes stored for item, or null.
        /// </summary>
        byte[] GetData(CBinItem item);

        /// <summary>
        /// Stores data for item, giving it an ID if it has none; null data removes what is stored.
        /// </summary>
        void SetData(CBinItem item, byte[] data);
    }
}
