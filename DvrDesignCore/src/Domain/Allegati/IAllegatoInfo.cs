/*
 * Describes a compressed attachment: file name, emptiness, original and compressed sizes, last
 * write time and a printable compression ratio, and extracts it to a file through a bin-item store
 * manager.
 */
using System;
using DvrDesign.Core.Domain.VRE;
using DvrDesign.Core.DomainDB;

namespace DvrDesign.Core.Domain.Allegati {
    public interface IAllegatoInfo {
        String NomeFile { get; }
        bool IsEmpty { get; }
        int FileSize { get; set; }
        int FileSizeCompressed { get; set; }
        DateTime FileLastWriteTime { get; set; }
        String CompressionRatioAsString { get; }
        void UnzipToFile(String filename, mivatix.ActDoc.Core.IBinItemStoreManager manager);
    }
}
