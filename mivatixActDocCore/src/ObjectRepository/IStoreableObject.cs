using System;
using System.Runtime.Serialization;

namespace DMSoft.ObjectRepository.Interf
{
    /// <summary>
    /// An object that writes itself with SerializationWriter in GetObjectData and reads itself
    /// back in its (SerializationInfo, StreamingContext) constructor.
    /// </summary>
    public interface IStoreableObject : ISerializable
    {
        string DefaultName { get; }

        /// <summary>
        /// Format version written by GetObjectData; the reader hands it back to the constructor.
        /// </summary>
        int Version { get; }
    }
}
