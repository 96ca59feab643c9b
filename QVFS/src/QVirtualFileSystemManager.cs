/*
 * Stores a tree of virtual files and folders inside a pair of disk files: an information file that
 * holds a header and a cluster allocation table, and a companion ".qfd" data file that holds
 * 4096-byte clusters. Each file or folder is a chain of clusters linked through the table, where 0
 * marks a free cluster and -1 the last one, and each folder's clusters hold 64-byte entries that
 * describe its children. Path lookups start at the root folder, whose first cluster is stored in
 * table entry 0, and descend one folder listing at a time. Adding or deleting an entry loads the
 * folder's whole listing into memory, edits it, and writes it back starting at the folder's own
 * first cluster. An instance must open a container with OpenQVFSFile before other instance calls
 * and release it with CloseQVFSFile, while the static methods work on whole container files.
 */
using System;
using System.Text;
using System.IO;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.Collections.Generic;

namespace QVFS
{
    public partial class QVirtualFileSystemManager
    {
        /// <summary>
        /// Written as byte 2 of the information file and checked by OpenQVFSFile. CreateQVFSFile
        /// also writes it as table entry 0, which GetVDirEntry reads as the root folder's first
        /// cluster, so the root starts at cluster 2.
        /// </summary>
        protected const byte Version = 2;
        /// <summary>
        /// Cluster n starts at byte n * 4096 of the data file, and every stored chain is padded to
        /// whole clusters.
        /// </summary>
        protected const short EachClusterLength = 4096;
        /// <summary>
        /// The table entry for cluster n sits at byte 4096 + 4 * n of the information file and
        /// holds the next cluster of the chain, 0 for a free cluster, or -1 for the last one.
        /// </summary>
        protected const short EachFATEntryLength = 4;
        /// <summary>
        /// Folder entry layout: 1 property byte, 47 name bytes, four 2-byte date and time fields, a
        /// 4-byte first cluster and a 4-byte size, which adds up to 64. The same value 64 is tested
        /// as the deleted bit of the property byte in several scans, and deletion adds 64 to that
        /// byte.
        /// </summary>
        protected const short EachDirEntryLength = 64;
        /// <summary>
        /// The first 4096 bytes of the information file are its header, so the allocation table
        /// begins here.
        /// </summary>
        protected const short FATSectionStartIndex = 4096;
        protected const short DataSectionStartIndex = 8192;
        /// <summary>
        /// Clusters 0 and 1 are not handed out: the free-space scan starts at table entry 2, and
        /// this is the start used when the table has no entry past cluster 1.
        /// </summary>
        protected const short DataClusterStartIndex = 2;
        /// <summary>
        /// Names are stored as UTF-8 padded with zero bytes to 47 bytes. A longer encoding is
        /// rejected, and readers strip the zero bytes.
        /// </summary>
        protected const short FileNameMaxLengthInBytes = 47;
        /// <summary>
        /// The two open container files. The readers and writers below wrap these same streams and
        /// so share their positions, which is why each method seeks before it reads or writes.
        /// </summary>
        protected FileStream strmInfoFile;
        protected FileStream strmDataFile;
        protected BinaryReader binDataReader;
        protected BinaryWriter binDataWriter;
        protected BinaryReader binInfoReader;
        protected BinaryWriter binInfoWriter;
        /// <summary>
        /// All stream fields stay null until OpenQVFSFile succeeds.
        /// </summary>
        public QVirtualFileSystemManager()
        {
        }
        /// <summary>
        /// Rebuilds the container compactly: exports every file to a temp disk folder, imports them
        /// into a fresh container, deletes the temp folder, then swaps file names. Returns 0 on
        /// success and -1 on any failure. A failure part way through can leave the ".tmp" container
        /// and the temp folder on disk.
        /// </summary>
        public static short Defrag(string FilePath)
        {
            try
            {
                // Creates the new empty pair as FilePath.tmp and FilePath.tmp.qfd, overwriting any
                // earlier pair of those names.
                CreateQVFSFile(FilePath + ".tmp", true);
                string tmpOut;
                QVirtualFileSystemManager newFS;
                QVirtualFileSystemManager oldFS = new QVirtualFileSystemManager();
                newFS = new QVirtualFileSystemManager();
                // Temp folder name with a random suffix from VBMath.Rnd; when the temp path is a
                // three-character root, no separator is inserted. IIf evaluates both branches
                // before choosing one.
                tmpOut = Conversions.ToString(Interaction.IIf(Path.GetTempPath().Length == 3, Path.GetTempPath() + "$QVFS$Tmp@" + Conversions.ToString(VBMath.Rnd()), Path.GetTempPath() + Path.DirectorySeparatorChar + "$QVFS$Tmp@" + Conversions.ToString(VBMath.Rnd())));
                oldFS.OpenQVFSFile(FilePath);
                // Only non-deleted entries are exported, so deleted entries and the clusters they
                // still hold are left out of the new container. Names that fail IsPlainDiskName
                // are skipped and are not carried over either.
                oldFS.ExportVFiles("\\", tmpOut, true);
                // Closing releases the exclusive handles on the old pair, so the renames below can
                // move those files.
                oldFS.CloseQVFSFile();
                newFS.OpenQVFSFile(FilePath + ".tmp");
                // Imported files are written into the fresh table's free space and get new
                // creation and modification times.
                newFS.ImportVFiles(tmpOut, "\\", true);
                newFS.CloseQVFSFile();
                // The temp folder is removed before the renames start.
                Directory.Delete(tmpOut, true);
                // The renames run in this order so the old pair is set aside before the new pair
                // takes its names; File.Move fails on an existing file, so an earlier ".old" pair
                // is deleted first.
                File.Delete(FilePath + ".old");
                File.Delete(FilePath + ".qfd.old");
                File.Move(FilePath, FilePath + ".old");
                File.Move(FilePath + ".qfd", FilePath + ".qfd.old");
                File.Move(FilePath + ".tmp", FilePath);
                File.Move(FilePath + ".tmp.qfd", FilePath + ".qfd");
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Copies the information file and then the data file to ".bak" names, overwriting older
        /// backups. If the second copy fails, the first copy stays and -1 is returned.
        /// </summary>
        public static short Backup(string FilePath)
        {
            try
            {
                File.Copy(FilePath, FilePath + ".bak", true);
                File.Copy(FilePath + ".qfd", FilePath + ".qfd.bak", true);
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Writes a fresh, empty container pair. FileMode.Create truncates any existing file of
        /// either name.
        /// </summary>
        public static void CreateQVFSFile(string FilePath, bool OverWriteIfExisted = false)
        {
            // With the flag false, an existing information file makes this throw; the data file's
            // existence is not checked.
            if ((!File.Exists(FilePath)) | OverWriteIfExisted)
            {
                BinaryWriter binIn;
                // One zeroed, cluster-sized buffer serves as the 4096-byte header of both files,
                // and only its first three bytes are set.
                byte[] tmpByte = new byte[QVirtualFileSystemManager.EachClusterLength];
                FileStream strmIn = new FileStream(FilePath, FileMode.Create, FileAccess.Write, FileShare.None);
                binIn = new BinaryWriter(strmIn);
                // The information header starts with bytes 13, 10 and the version, which
                // OpenQVFSFile checks.
                tmpByte[0] = 13;
                tmpByte[1] = 10;
                tmpByte[2] = QVirtualFileSystemManager.Version;
                binIn.Write(tmpByte);
                // These three ints, at offset 4096, are table entries 0 to 2. Entry 0 is 2, the
                // root's first cluster. Entry 1 is 0, and the free-space scan starts past it.
                // Entry 2 is -1, so the root folder is a one-cluster chain at cluster 2.
                binIn.Write((int)QVirtualFileSystemManager.Version);
                binIn.Write(0);
                binIn.Write(-1);
                // The data file gets only cluster 0. Cluster 2, the root, lies past its end, so
                // its first read yields zeros, which is an empty folder listing.
                FileStream strmData = new FileStream(FilePath + ".qfd", FileMode.Create, FileAccess.Write, FileShare.None);
                binIn = new BinaryWriter(strmData);
                tmpByte[0] = 255;
                tmpByte[1] = 13;
                tmpByte[2] = 10;
                binIn.Write(tmpByte);
                strmIn.Close();
                strmData.Close();
            }
            else
            {
                throw new Exception("File already existed");
            }
        }

        public void ExportVFiles(string VFolderName, string ExportDiskFolder, bool IncludedVSubDirectories = false)
        {
            // The virtual folder must exist; the root "\" always does.
            if (!IsExisted(VFolderName, true))
            {
                throw new Exception("VFolder Not Existed");
            }
            // FileSystem.Dir returns an empty string when no directory matches, and then the disk
            // folder is created.
            if (Operators.CompareString(FileSystem.Dir(ExportDiskFolder, Microsoft.VisualBasic.FileAttribute.Directory), "", false) == 0)
            {
                Directory.CreateDirectory(ExportDiskFolder);
            }
            // A drive root such as "C:\" is three characters and already ends in a separator, so
            // only longer paths get one appended.
            if (ExportDiskFolder.Length > 3)
            {
                ExportDiskFolder += Path.DirectorySeparatorChar;
            }
            // Deleted files are not listed, so they are never exported.
            FileEntryCollection Files = GetVFileList(VFolderName, false);
            if (Files.Count > 0)
            {
                foreach (FileEntry File in Files)
                {
                    // A failure on one file is swallowed, so the remaining files are still
                    // exported.
                    try
                    {
                        // Empty names, "." and "..", and names with characters invalid in a disk
                        // file name are skipped rather than written.
                        if (!IsPlainDiskName(File.Name))
                        {
                            continue;
                        }
                        SaveVFileToDisk(File, ExportDiskFolder + File.Name);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            if (IncludedVSubDirectories)
            {
                FileEntryCollection Directories = GetVDirectoryList(VFolderName);
                if (Directories.Count > 0)
                {
                    string newFolder;
                    // Builds the child virtual path: at the root "\" + "a" gives "\a", and below
                    // it "\a" + "\" + "b" gives "\a\b".
                    if (VFolderName == @"\")
                    {
                        newFolder = @"\";
                    }
                    else
                    {
                        newFolder = VFolderName + @"\";
                    }
                    foreach (FileEntry Directory in Directories)
                    {
                        if (!IsPlainDiskName(Directory.Name))
                        {
                            continue;
                        }
                        // Each virtual subfolder is mirrored as a disk subfolder of the same name.
                        ExportVFiles(newFolder + Directory.Name, ExportDiskFolder + Directory.Name, IncludedVSubDirectories);
                    }
                }
            }
        }

        /// <summary>
        /// True only for a non-empty name other than "." and ".." that contains none of the
        /// platform's invalid file-name characters; path separators such as "/" are among those
        /// characters.
        /// </summary>
        private static bool IsPlainDiskName(string name)
        {
            return !string.IsNullOrEmpty(name) && name != "." && name != ".." && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Copies a disk folder's files, and optionally its subfolders, into a virtual folder,
        /// creating that folder when it is missing; existing virtual files with the same names are
        /// replaced.
        /// </summary>
        public void ImportVFiles(string ImportDiskFolder, string VFolderName, bool IncludedSubDirectories = false)
        {
            // FileSystem.Dir returns an empty string when no directory matches the path.
            if (Operators.CompareString(FileSystem.Dir(ImportDiskFolder, Microsoft.VisualBasic.FileAttribute.Directory), "", false) == 0)
            {
                throw new Exception("Import Disk Folder Not Existed");
            }
            // CreateVDirectory adds only the last level, so the virtual parent must already exist.
            if (!IsExisted(VFolderName, true))
            {
                CreateVDirectory(VFolderName);
            }
            // A trailing "\" lets the disk names be appended directly; the root "\" already has
            // one.
            if (!VFolderName.EndsWith(@"\"))
            {
                VFolderName += @"\";
            }
            DirectoryInfo DI = new DirectoryInfo(ImportDiskFolder);
            foreach (FileInfo File in DI.GetFiles())
            {
                try
                {
                    // AutoOverWrite true physically deletes an existing virtual file first. Any
                    // failure, such as a name over 47 UTF-8 bytes or a disk file held open
                    // elsewhere, is swallowed and that file is skipped.
                    AddNewVFile(File.FullName, VFolderName + File.Name, true);
                }
                catch (Exception)
                {
                }
            }
            if (IncludedSubDirectories)
            {
                foreach (DirectoryInfo Directory in DI.GetDirectories())
                {
                    // VFolderName already ends in "\", so the child path is plain concatenation.
                    ImportVFiles(Directory.FullName, VFolderName + Directory.Name, IncludedSubDirectories);
                }
            }
        }
        /// <summary>
        /// Opens both container files for exclusive read and write, wraps each in a reader and a
        /// writer, and checks the information file's magic bytes and version. It returns true on
        /// success and throws otherwise.
        /// </summary>
        public bool OpenQVFSFile(string FilePath)
        {
            if (File.Exists(FilePath))
            {
                byte[] tmp;
                try
                {
                    // FileShare.None makes a second open of the same container fail, from this or
                    // another process, and that is reported as in use.
                    strmInfoFile = new FileStream(FilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    strmDataFile = new FileStream(FilePath + ".qfd", FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                }
                catch (Exception)
                {
                    throw new Exception("File is already in use by another program");
                }
                binInfoReader = new BinaryReader(strmInfoFile);
                binInfoWriter = new BinaryWriter(strmInfoFile);
                binDataReader = new BinaryReader(strmDataFile);
                binDataWriter = new BinaryWriter(strmDataFile);
                tmp = new byte[2];
                // Reads the first header bytes that CreateQVFSFile wrote; later methods seek
                // before they use the stream.
                tmp = binInfoReader.ReadBytes(2);
                if (tmp[0] == 13 & tmp[1] == 10)
                {
                    if (binInfoReader.ReadByte() == QVirtualFileSystemManager.Version)
                    {
                        return true;
                    }
                    else
                    {
                        throw new Exception("Incorrect virtual disk version");
                    }
                }
                else
                {
                    throw new Exception("Not a QVFS information file");
                }
            }
            else
            {
                throw new Exception("File not find");
            }
        }
        /// <summary>
        /// Each step has its own try, so a failure in one does not stop the rest. Closing
        /// binInfoReader or binDataReader also closes its stream and writes out buffered data, so
        /// the later Flush calls meet a closed stream and their errors are swallowed.
        /// </summary>
        public void CloseQVFSFile()
        {
            try
            {
                binInfoReader.Close();
                binInfoWriter.Close();
                binDataReader.Close();
                binDataWriter.Close();
            }
            catch (Exception)
            {
            }

            try
            {
                strmInfoFile.Flush();
                strmInfoFile.Dispose();
            }
            catch (Exception)
            {
            }

            try
            {
                strmDataFile.Flush();
                strmDataFile.Dispose();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Creates one folder under an existing parent. It writes a new one-cluster listing that
        /// holds a single hidden "." entry, then registers the folder in the parent's listing with
        /// that cluster as its start. Throws when the folder already exists.
        /// </summary>
        public void CreateVDirectory(string VDirPath)
        {
            // A bare name such as "docs" becomes "\docs", a child of the root.
            VDirPath = VFileNameStandardization(VDirPath);
            if (!IsExisted(VDirPath, true))
            {
                string parentPath = GetVParentPath(VDirPath);
                MemoryStream tempStream = new MemoryStream(QVirtualFileSystemManager.EachDirEntryLength);
                BinaryWriter tempBW = new BinaryWriter(tempStream);
                FileEntry item = new FileEntry();
                item.Name = ".";
                item.Property = Properties.IsDirectory | Properties.IsHidden;
                item.CreateDateTime = DateAndTime.Now;
                item.ModifyDateTime = DateAndTime.Now;
                // The "." entry points at no cluster and has size -1; GetList leaves it out by
                // name.
                item.ClusterStartIndex = -1;
                item.Size = -1;
                byte[] tmpByteFileName = Encoding.UTF8.GetBytes(item.Name);
                if (tmpByteFileName.Length > QVirtualFileSystemManager.FileNameMaxLengthInBytes)
                {
                    throw new Exception("The file name of " + item.Name + " is too long");
                }
                if (tmpByteFileName.Length < QVirtualFileSystemManager.FileNameMaxLengthInBytes)
                {
                    tmpByteFileName = (byte[])Utils.CopyArray(tmpByteFileName, new byte[QVirtualFileSystemManager.FileNameMaxLengthInBytes]);
                }
                // Field order must match the 64-byte layout read by GetList and GetVFileEntry:
                // property, name, create date and time, modify date and time, first cluster, size.
                tempBW.Write((byte)item.Property);
                tempBW.Write(tmpByteFileName);
                tempBW.Write(GetDateInTwoByte(item.CreateDateTime));
                tempBW.Write(GetTimeInTwoByte(item.CreateDateTime));
                tempBW.Write(GetDateInTwoByte(item.ModifyDateTime));
                tempBW.Write(GetTimeInTwoByte(item.ModifyDateTime));
                tempBW.Write(item.ClusterStartIndex);
                tempBW.Write(item.Size);
                // With no forced index, the 64 bytes get a fresh chain from free space, padded
                // with zeros to one whole cluster, and the zero byte after the "." entry ends the
                // listing.
                int tmpStartIndex = SaveFileToVDisk(tempStream, -1);
                item.Name = GetVName(VDirPath);
                // Directory entries carry only the directory flag, so file listings leave them out.
                item.Property = Properties.IsDirectory;
                item.CreateDateTime = DateAndTime.Now;
                item.ModifyDateTime = DateAndTime.Now;
                item.ClusterStartIndex = tmpStartIndex;
                // Size -1 marks a folder; reads with length -1 keep whole clusters instead of
                // truncating.
                item.Size = -1;
                RegNewFileInfoIntoDirEntry(parentPath, item);
            }
            else
            {
                throw new InvalidOperationException("Specified VDirectory already exists.");
            }
        }

        /// <summary>
        /// A folder is checked by walking to its listing, and a file by looking for a non-deleted
        /// entry in its parent. The root "\" always counts as an existing folder.
        /// </summary>
        public bool IsExisted(string VPath, bool IsDirectory = false)
        {
            VPath = VFileNameStandardization(VPath);
            int tmp;
            if (IsDirectory)
            {
                tmp = -1;
                if (GetVDirEntry(VPath, ref tmp) == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                tmp = 0;
                if (GetVFileEntry(VPath, false, ref tmp) == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Duplicates a file's data into new clusters and adds an entry for it at the destination.
        /// The copy keeps the source's property, creation time and size, and gets a new
        /// modification time.
        /// </summary>
        public void CopyVFile(string SourceVFilePath, string DestinationVFilePath, bool OverWrite = false)
        {
            if (Operators.CompareString(SourceVFilePath, DestinationVFilePath, false) == 0)
            {
                throw new Exception("The source vfile path is equal to the destination vfile path");
            }
            if (IsExisted(DestinationVFilePath))
            {
                if (!OverWrite)
                {
                    throw new Exception("The VFile is already existed");
                }
                else
                {
                    // An existing destination is only marked deleted, so its clusters stay linked
                    // in the table until a Defrag.
                    DeleteVFile(DestinationVFilePath);
                }
            }
            int tmpClusterStartIndex;
            FileEntry file;
            // GetVFileData returns exactly Size bytes, so the new chain is sized from the real
            // length, not from the source's padded clusters.
            tmpClusterStartIndex = SaveFileToVDisk(GetVFileData(SourceVFilePath));
            int tmpStartIndex = 0;
            // The entry is read again only for its metadata. GetVFileEntry builds a new object
            // each time, so the changes below do not touch the source entry.
            file = GetVFileEntry(SourceVFilePath, false, ref tmpStartIndex);
            file.Name = GetVName(DestinationVFilePath);
            file.ModifyDateTime = DateAndTime.Now;
            file.ClusterStartIndex = tmpClusterStartIndex;
            string dir = GetVParentPath(DestinationVFilePath);
            RegNewFileInfoIntoDirEntry(dir, file);
        }

        /// <summary>
        /// Moves by adding an entry at the destination that points at the same clusters, then
        /// marking the source entry deleted without freeing them. Freeing them would take the data
        /// away from the new entry.
        /// </summary>
        public void MoveVFile(string SourceVFilePath, string DestinationVFilePath, bool OverWrite = false)
        {
            if (Operators.CompareString(SourceVFilePath, DestinationVFilePath, false) == 0)
            {
                throw new Exception("The source vfile path is equal to the destination vfile path");
            }
            if (IsExisted(DestinationVFilePath))
            {
                if (!OverWrite)
                {
                    throw new Exception("The VFile is already existed");
                }
                else
                {
                    DeleteVFile(DestinationVFilePath);
                }
            }
            // The delete runs last, so if registering the new entry throws, the source is left as
            // it was.
            int tmpStartIndex = 0;
            FileEntry file = GetVFileEntry(SourceVFilePath, false, ref tmpStartIndex);
            file.Name = GetVName(DestinationVFilePath);
            string dir = GetVParentPath(DestinationVFilePath);
            RegNewFileInfoIntoDirEntry(dir, file);
            // PhysicallyDelete stays false, so the shared chain stays allocated.
            DeleteVFile(SourceVFilePath);
        }

        /// <summary>
        /// Opens the disk file for reading with no sharing, so a file held open elsewhere cannot be
        /// imported.
        /// </summary>
        public void AddNewVFile(string FilePath, string VFilePath, bool AutoOverWrite = false)
        {
            FileStream strmFile = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.None);
            AddNewVFile(strmFile, VFilePath, AutoOverWrite);
            strmFile.Close();
        }

        /// <summary>
        /// Stores a stream's whole content as a new virtual file. The data clusters are written
        /// first, then an entry with the file flags, the current times and the stream length is
        /// added to the parent folder.
        /// </summary>
        public void AddNewVFile(Stream SourceFileStream, string VFilePath, bool AutoOverWrite = false)
        {
            VFilePath = VFileNameStandardization(VFilePath);
            if (IsExisted(VFilePath))
            {
                if (AutoOverWrite)
                {
                    // Replacing frees the old file's clusters, unlike the logical deletes in
                    // CopyVFile and MoveVFile.
                    DeleteVFile(VFilePath, true);
                }
                else
                {
                    throw new Exception("VFile already existed");
                }
            }
            FileEntry item;
            // SaveFileToVDisk seeks the stream to its start itself, so the caller's position does
            // not matter. A name over 47 UTF-8 bytes is rejected only at registration, after these
            // clusters are written.
            int tmpStartIndex = SaveFileToVDisk(SourceFileStream);
            item = new FileEntry();
            item.Name = GetVName(VFilePath);
            item.Property = Properties.IsFile | Properties.WaitToParse;
            item.CreateDateTime = DateAndTime.Now;
            item.ModifyDateTime = DateAndTime.Now;
            item.ClusterStartIndex = tmpStartIndex;
            // The checked cast throws OverflowException for a stream longer than int.MaxValue
            // bytes, and that happens after its data was written.
            item.Size = checked((int)SourceFileStream.Length);
            RegNewFileInfoIntoDirEntry(GetVParentPath(VFilePath), item);
        }

        /// <summary>
        /// Writes the whole stream into clusters and links them through the allocation table.
        /// Returns the first cluster index; an error is passed on to the caller, and a partial
        /// write can leave table slots already linked. A forced start index makes the first cluster
        /// reuse that index, which is how directory clusters are rewritten in place; the old chain
        /// from that index is freed first, so its other clusters can be taken again.
        /// </summary>
        protected int SaveFileToVDisk(Stream SourceStream, int ForcedClusterStartIndex = -1)
        {
            int funResult = default(int);
            int i = default(int);
            int j = default(int);
            BinaryReader binSource;
            byte[] tmpByte;
            EmptyCluster[] freeSpots;
            int nextCluster;
            try
            {
                binSource = new BinaryReader(SourceStream);
                SourceStream.Seek(0L, SeekOrigin.Begin);
                // Frees the old chain first, so its clusters count as free again, apart from the
                // forced one, which the scan skips.
                if (ForcedClusterStartIndex != -1)
                    ClearFATEntry(ForcedClusterStartIndex);
                // Rounds up to whole clusters. A 4096-byte stream needs 1 cluster and a 4097-byte
                // stream needs 2; an empty stream still takes 1, so no other file can share it.
                if (SourceStream.Length % QVirtualFileSystemManager.EachClusterLength == 0 && SourceStream.Length > 0)
                {
                    freeSpots = GetEmptyDataLocations((int)System.Math.Round(SourceStream.Length / (double)QVirtualFileSystemManager.EachClusterLength), ForcedClusterStartIndex);
                }
                else
                {
                    freeSpots = GetEmptyDataLocations(((int)(SourceStream.Length / (long)QVirtualFileSystemManager.EachClusterLength + 1L)), ForcedClusterStartIndex);
                }
                // Each EmptyCluster is a run of consecutive free clusters. Within a run, the table
                // slots and the data clusters are contiguous, so each run needs only one seek in
                // each file.
                int arrayClusterCount = freeSpots.Length - 1;
                for (i = 0; i <= arrayClusterCount; i++)
                {
                    strmInfoFile.Seek(QVirtualFileSystemManager.FATSectionStartIndex + freeSpots[i].StartIndex * QVirtualFileSystemManager.EachFATEntryLength, SeekOrigin.Begin);
                    strmDataFile.Seek(freeSpots[i].StartIndex * QVirtualFileSystemManager.EachClusterLength, SeekOrigin.Begin);
                    for (j = 1; j <= freeSpots[i].Length; j++)
                    {
                        // Chain linking example: runs (5, 2) and (9, 1) write entry 5 = 6, entry 6
                        // = 9 and entry 9 = -1.
                        if (j == freeSpots[i].Length)
                        {
                            if (i < freeSpots.Length - 1)
                            {
                                nextCluster = freeSpots[i + 1].StartIndex;
                            }
                            else
                            {
                                nextCluster = -1;
                            }
                        }
                        else
                        {
                            nextCluster = freeSpots[i].StartIndex + j;
                        }
                        // Writing past the current end of the information file extends the table,
                        // which is how clusters beyond its end are claimed.
                        binInfoWriter.Write(nextCluster);
                        // The last read is short or empty and is padded with zeros to a full
                        // cluster; GetVFileData later trims it back using the stored size.
                        tmpByte = binSource.ReadBytes(QVirtualFileSystemManager.EachClusterLength);
                        if (tmpByte.Length < QVirtualFileSystemManager.EachClusterLength)
                        {
                            tmpByte = (byte[])Utils.CopyArray(tmpByte, new byte[QVirtualFileSystemManager.EachClusterLength]);
                        }
                        binDataWriter.Write(tmpByte);
                    }
                }
                // The first run's start is the chain start, which is the forced index when one is
                // given.
                funResult = freeSpots[0].StartIndex;
            }
            catch (Exception)
            {
                throw;
            }
            return funResult;
        }
        /// <summary>
        /// Adds one encoded entry to a folder's listing. It loads the listing, writes the entry
        /// into the first empty or deleted 64-byte slot, or after the last entry when every slot is
        /// used, and saves the listing back from the folder's own first cluster.
        /// </summary>
        protected void RegNewFileInfoIntoDirEntry(string VFolder, FileEntry file)
        {
            BinaryReader tempReader;
            BinaryWriter tempWriter;
            int parentDirStartIndex = default(int);
            int currentPosition;
            // The listing is whole clusters, so its length is a multiple of 4096 and it holds 64
            // entries per cluster.
            MemoryStream tempStream = GetVDirEntry(VFolder, ref parentDirStartIndex);
            tempReader = new BinaryReader(tempStream);
            tempStream.Seek(0L, SeekOrigin.Begin);
            // Steps 64 bytes at a time until the property byte is 0 or carries the deleted flag.
            // Reaching the end leaves the position at the end, so the entry is appended. For
            // example, a full one-cluster listing puts the entry at 4096, and the 4160-byte
            // listing then needs 2 clusters.
            while (!(tempReader.PeekChar() == 0) & !((tempReader.PeekChar() & (int)Properties.IsDeleted) == (int)Properties.IsDeleted))
            {
                tempStream.Seek(QVirtualFileSystemManager.EachDirEntryLength, SeekOrigin.Current);
                if (tempStream.Position == tempStream.Length)
                {
                    break;
                }
            }
            currentPosition = (int)tempStream.Position;
            tempStream.Seek(currentPosition, SeekOrigin.Begin);
            tempWriter = new BinaryWriter(tempStream);
            byte[] tmpByteFileName;
            tmpByteFileName = Encoding.UTF8.GetBytes(file.Name);
            if (tmpByteFileName.Length > QVirtualFileSystemManager.FileNameMaxLengthInBytes)
            {
                throw new Exception("The file name of " + file.Name + " is too long");
            }
            if (tmpByteFileName.Length < QVirtualFileSystemManager.FileNameMaxLengthInBytes)
            {
                tmpByteFileName = (byte[])Utils.CopyArray(tmpByteFileName, new byte[QVirtualFileSystemManager.FileNameMaxLengthInBytes]);
            }
            // Field order matches the 64-byte layout: 1 property byte, 47 name bytes, 8 date and
            // time bytes, then the 4-byte cluster and 4-byte size.
            tempWriter.Write((byte)file.Property);
            tempWriter.Write(tmpByteFileName);
            tempWriter.Write(GetDateInTwoByte(file.CreateDateTime));
            tempWriter.Write(GetTimeInTwoByte(file.CreateDateTime));
            tempWriter.Write(GetDateInTwoByte(file.ModifyDateTime));
            tempWriter.Write(GetTimeInTwoByte(file.ModifyDateTime));
            tempWriter.Write(file.ClusterStartIndex);
            tempWriter.Write(file.Size);
            // The directory keeps its start cluster, so entries pointing at it stay valid. The rest
            // of its old chain is freed and the listing's other clusters are taken from free space.
            SaveFileToVDisk(tempStream, parentDirStartIndex);
            tempStream.Close();
        }
        /// <summary>
        /// Marks the first live entry in the parent folder that has the wanted flag and the given
        /// name as deleted, by adding 64 to its property byte. It then saves the listing back in
        /// place and, when asked, frees the entry's data chain. Throws InvalidOperationException
        /// when no entry matches.
        /// </summary>
        protected void DeleteVFileOrDirEntry(string VFilePath, Properties FileOrDirProperty, bool PhysicallyDelete)
        {
            {
                int tmpStartIndex = default(int);
                MemoryStream tempStream = null;
                VFilePath = VFileNameStandardization(VFilePath);
                try
                {
                    tempStream = GetVDirEntry(GetVParentPath(VFilePath), ref tmpStartIndex);
                    BinaryReader tempReader = new BinaryReader(tempStream);
                    tempStream.Seek(0L, SeekOrigin.Begin);
                    byte tmpProperty;
                    string tmpFileName = GetVName(VFilePath);
                    // The scan stops at the first property byte of 0, which ends the listing.
                    while (tempStream.Position < tempStream.Length)
                    {
                        tmpProperty = tempReader.ReadByte();
                        if (tmpProperty == 0)
                        {
                            break;
                        }
                        // Only entries without the deleted bit 64 and with every bit of the wanted
                        // flag are compared; the others are skipped by their remaining 63 bytes.
                        if (tmpProperty != 0 && (tmpProperty & QVirtualFileSystemManager.EachDirEntryLength) != QVirtualFileSystemManager.EachDirEntryLength && (tmpProperty & (byte)FileOrDirProperty) == (byte)FileOrDirProperty)
                        {
                            // Reading the name leaves the position 48 bytes into the entry, and on
                            // a mismatch the remaining 16 bytes are skipped.
                            if (Operators.CompareString(tmpFileName, Encoding.UTF8.GetString(tempReader.ReadBytes(QVirtualFileSystemManager.FileNameMaxLengthInBytes)).Replace("\0", ""), false) == 0)
                            {
                                tempStream.Seek(-48L, SeekOrigin.Current);
                                int tmpPosition = (int)tempStream.Position;
                                // The test above showed the bit clear, so adding 64 sets it; the
                                // checked cast throws for a property byte of 192 or more.
                                tempStream.WriteByte(checked((byte)(tmpProperty + QVirtualFileSystemManager.EachDirEntryLength)));
                                // The listing is saved before the chain is freed, so a failure
                                // while freeing still leaves the entry marked deleted.
                                SaveFileToVDisk(tempStream, tmpStartIndex);
                                if (PhysicallyDelete)
                                {
                                    // Offset 56 in the entry is the first-cluster field, after 1
                                    // property, 47 name and 8 date and time bytes.
                                    tempStream.Seek(tmpPosition + 56, SeekOrigin.Begin);
                                    ClearFATEntry(tempReader.ReadInt32());
                                }
                                return;
                            }
                            else
                            {
                                tempStream.Seek(16L, SeekOrigin.Current);
                            }
                        }
                        else
                        {
                            tempStream.Seek(63L, SeekOrigin.Current);
                        }
                    }
                    throw new InvalidOperationException(string.Format("'{0}' is not found", VFilePath));
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    if (tempStream != null)
                        tempStream.Dispose();
                }
            }
        }

        /// <summary>
        /// With PhysicallyDelete false, only the entry is marked and the data chain stays
        /// allocated.
        /// </summary>
        public void DeleteVFile(string VFilePath, bool PhysicallyDelete = false)
        {
            DeleteVFileOrDirEntry(VFilePath, Properties.IsFile, PhysicallyDelete);
        }
        /// <summary>
        /// Refuses to delete a directory that still holds live files or subdirectories.
        /// </summary>
        public void DeleteVDirectory(string VDirPath)
        {
            if (GetList(VDirPath, Properties.EmptyEntry, false).Count > 0)
            {
                throw new InvalidOperationException("VDirectory is not empty");
            }
            // Marks the folder's entry deleted in its parent and frees its listing chain.
            DeleteVFileOrDirEntry(VDirPath, Properties.IsDirectory, true);
        }
        /// <summary>
        /// With recurse, subfolders are emptied and removed depth first, then the folder's files
        /// are freed, and then the folder's own entry is marked deleted and its listing chain
        /// freed.
        /// </summary>
        public void DeleteVDirectory(string VDirPath, bool recurse)
        {
            FileEntryCollection subDirs;
            FileEntryCollection subFiles;
            if (recurse)
            {
                // Each list is taken before its deletions run, so marking slots during the loop
                // does not change it.
                subDirs = GetList(VDirPath, Properties.IsDirectory, false);
                foreach (FileEntry entry in subDirs)
                {
                    DeleteVDirectory(VDirPath + "\\" + entry.Name, true);
                }
                subFiles = GetList(VDirPath, Properties.IsFile, false);
                foreach (FileEntry entry in subFiles)
                {
                    DeleteVFile(VDirPath + "\\" + entry.Name, true);
                }
                DeleteVFileOrDirEntry(VDirPath, Properties.IsDirectory, true);
            }
            else
            {
                DeleteVDirectory(VDirPath);
            }
        }
        /// <summary>
        /// Overwrites the name bytes of an existing non-deleted entry directly in the data file,
        /// without loading or saving the folder listing; the new name is not checked against the
        /// other entries.
        /// </summary>
        public void RenameVFile(string VFilePath, string NewVFileName)
        {
            // The new name overwrites the whole 47-byte name field of the entry.
            byte[] tmpByteFileName = Encoding.UTF8.GetBytes(NewVFileName);
            if (tmpByteFileName.Length > QVirtualFileSystemManager.FileNameMaxLengthInBytes)
            {
                throw new ArgumentOutOfRangeException("The file name of " + NewVFileName + " is too long");
            }
            if (tmpByteFileName.Length < QVirtualFileSystemManager.FileNameMaxLengthInBytes)
            {
                tmpByteFileName = (byte[])Utils.CopyArray(tmpByteFileName, new byte[QVirtualFileSystemManager.FileNameMaxLengthInBytes]);
            }
            int tmpStartIndex = default(int);
            if (GetVFileEntry(VFilePath, false, ref tmpStartIndex) != null)
            {
                // tmpStartIndex is the entry's own offset; the name follows its property byte.
                strmDataFile.Seek(tmpStartIndex + 1, SeekOrigin.Begin);
                binDataWriter.Write(tmpByteFileName);
            }
            else
            {
                throw new InvalidOperationException(string.Format("'{0}' is not found", VFilePath));
            }
        }
        /// <summary>
        /// Returns a stream that holds exactly the file's stored size, positioned at 0.
        /// </summary>
        public MemoryStream GetVFileData(string VFilePath)
        {
            VFilePath = VFileNameStandardization(VFilePath);
            FileEntry TargetFile;
            int tmpStartIndex = 0;
            TargetFile = GetVFileEntry(VFilePath, false, ref tmpStartIndex);
            if (TargetFile == null)
            {
                throw new Exception("VFile not found");
            }
            return GetVFileData(TargetFile.ClusterStartIndex, TargetFile.Size);
        }
        /// <summary>
        /// Writes a listed entry's data to a disk file, creating or truncating it. An entry that
        /// carries the deleted flag is refused before the disk file is touched.
        /// </summary>
        public void SaveVFileToDisk(FileEntry File, string FileDiskPath)
        {
            {
                if ((File.Property & Properties.IsDeleted) == Properties.IsDeleted)
                {
                    throw new Exception("No file data detected, the file may be physically deleted");
                }
                BinaryWriter binOut;
                FileStream strmOut = new FileStream(FileDiskPath, FileMode.Create, FileAccess.Write, FileShare.None);
                binOut = new BinaryWriter(strmOut);
                try
                {
                    // ToArray copies only the file's bytes, and an empty array for an empty file.
                    binOut.Write(GetVFileData(File).ToArray());
                }
                finally
                {
                    binOut.Close();
                    strmOut.Close();
                }
            }
        }

        /// <summary>
        /// The disk file is created before the lookup, so a missing virtual file leaves an empty
        /// disk file behind.
        /// </summary>
        public void SaveVFileToDisk(string VFilePath, string FileDiskPath)
        {
            {
                VFilePath = VFileNameStandardization(VFilePath);
                BinaryWriter binOut;
                FileStream strmOut = new FileStream(FileDiskPath, FileMode.Create, FileAccess.Write, FileShare.None);
                binOut = new BinaryWriter(strmOut);
                try
                {
                    binOut.Write(GetVFileData(VFilePath).ToArray());
                }
                finally
                {
                    binOut.Close();
                    strmOut.Close();
                }
            }
        }
        /// <summary>
        /// Lists live subfolders; GetList drops the hidden "." entry by name.
        /// </summary>
        public FileEntryCollection GetVDirectoryList(string VPath)
        {
            return GetList(VPath, Properties.IsDirectory);
        }

        public FileEntryCollection GetVFileList(string VPath, bool IncludeDeletedFiles = false)
        {
            return GetList(VPath, Properties.IsFile, IncludeDeletedFiles);
        }
        /// <summary>
        /// Walks the 64-byte directory entries, stopping at the first empty one. It returns entries
        /// whose flags include ListType, leaving out "." and, unless asked, deleted entries.
        /// </summary>
        protected FileEntryCollection GetList(string VPath, Properties ListType, bool IncludeDeletedFiles = false)
        {
            FileEntryCollection collection = new FileEntryCollection();
            BinaryReader tempReader;
            MemoryStream tempStream;
            FileEntry item;
            int tmpClusterStartIndex = -1;
            tempStream = GetVDirEntry(VPath, ref tmpClusterStartIndex);
            tempReader = new BinaryReader(tempStream);
            tempStream.Seek(0L, System.IO.SeekOrigin.Begin);
            while (tempStream.Position < tempStream.Length)
            {
                item = new FileEntry();
                // Each iteration consumes exactly 64 bytes: the property byte, plus either the 63
                // remaining bytes read below or a 63-byte skip.
                item.Property = (Properties)tempReader.ReadByte();
                if (item.Property == Properties.EmptyEntry)
                {
                    break;
                }
                // Deleted entries pass only with IncludeDeletedFiles, and the flags must contain
                // every bit of ListType.
                if (!(item.Property == Properties.EmptyEntry) & (IncludeDeletedFiles | !((item.Property & Properties.IsDeleted) == Properties.IsDeleted)) && (item.Property & ListType) == ListType)
                {
                    item.Name = Encoding.UTF8.GetString(tempReader.ReadBytes(QVirtualFileSystemManager.FileNameMaxLengthInBytes)).Replace("\0", "");
                    item.CreateDateTime = GetDateTimeFromFourByte(tempReader.ReadBytes(4));
                    item.ModifyDateTime = GetDateTimeFromFourByte(tempReader.ReadBytes(4));
                    item.ClusterStartIndex = tempReader.ReadInt32();
                    item.Size = tempReader.ReadInt32();
                    if (Operators.CompareString(item.Name, ".", false) != 0)
                    {
                        collection.Add(item);
                    }
                }
                else
                {
                    tempStream.Seek(63L, System.IO.SeekOrigin.Current);
                }
            }
            return collection;
        }

        /// <summary>
        /// Looks up a non-deleted entry by name in the parent directory, or a deleted one too when
        /// asked. On a match the out value becomes the byte offset of the entry itself in the data
        /// file, found by following the directory's cluster chain. Returns null when no entry
        /// matches.
        /// </summary>
        protected FileEntry GetVFileEntry(string VFilePath, bool IncludeDeletedFile, ref int VFileEntryStartPositionInDataFile)
        {
            {
                BinaryReader tempReader;
                byte tmpProperty;
                FileEntry item;
                int dirStartIndex = default(int);
                // dirStartIndex starts as the parent folder's first cluster and is walked along
                // its chain below.
                MemoryStream tempStream = GetVDirEntry(GetVParentPath(VFilePath), ref dirStartIndex);
                tempReader = new BinaryReader(tempStream);
                tempStream.Seek(0L, System.IO.SeekOrigin.Begin);
                string tmpFileName = GetVName(VFilePath);
                while (tempStream.Position < tempStream.Length)
                {
                    tmpProperty = tempReader.ReadByte();
                    if (tmpProperty == 0)
                    {
                        break;
                    }
                    // Bit 64 is the deleted bit here. Unlike GetList, no file or folder flag is
                    // required, so a folder with the same name also matches.
                    if (!(tmpProperty == 0) & (IncludeDeletedFile | !((tmpProperty & QVirtualFileSystemManager.EachDirEntryLength) == QVirtualFileSystemManager.EachDirEntryLength)))
                    {
                        item = new FileEntry();
                        item.Property = (Properties)tmpProperty;
                        item.Name = Encoding.UTF8.GetString(tempReader.ReadBytes(QVirtualFileSystemManager.FileNameMaxLengthInBytes)).Replace("\0", "");
                        if (Operators.CompareString(item.Name, tmpFileName, false) == 0)
                        {
                            item.CreateDateTime = GetDateTimeFromFourByte(tempReader.ReadBytes(4));
                            item.ModifyDateTime = GetDateTimeFromFourByte(tempReader.ReadBytes(4));
                            item.ClusterStartIndex = tempReader.ReadInt32();
                            item.Size = tempReader.ReadInt32();
                            // The position is at the end of the 64-byte entry, so subtracting 64
                            // gives the entry's offset in the listing.
                            int entryPosition = (int)tempStream.Position - QVirtualFileSystemManager.EachDirEntryLength;
                            // Follows the chain once for each whole cluster before the entry. For
                            // example, an entry at listing offset 4160 needs one step, from the
                            // first cluster c to its successor n, and gives n * 4096 + 64.
                            for (int k = 0; k < entryPosition / QVirtualFileSystemManager.EachClusterLength; k++)
                            {
                                strmInfoFile.Seek(QVirtualFileSystemManager.FATSectionStartIndex + dirStartIndex * QVirtualFileSystemManager.EachFATEntryLength, SeekOrigin.Begin);
                                dirStartIndex = binInfoReader.ReadInt32();
                            }
                            VFileEntryStartPositionInDataFile = dirStartIndex * QVirtualFileSystemManager.EachClusterLength + entryPosition % QVirtualFileSystemManager.EachClusterLength;
                            return item;
                        }
                        else
                        {
                            tempStream.Seek(16L, System.IO.SeekOrigin.Current);
                        }
                    }
                    else
                    {
                        tempStream.Seek(63L, System.IO.SeekOrigin.Current);
                    }
                }
                return null;
            }
        }
        protected MemoryStream GetVFileData(FileEntry VFileEntry)
        {
            return GetVFileData(VFileEntry.ClusterStartIndex, VFileEntry.Size);
        }
        /// <summary>
        /// Reads a chain cluster by cluster into a new stream, following the table from
        /// ClusterStartIndex until an entry of -1. FileLength -1 keeps every whole cluster, as
        /// folder listings need, and any other length cuts off the padding. For example, a
        /// 5000-byte file spans 2 clusters, so 8192 bytes are read and the length is set to 5000.
        /// </summary>
        protected MemoryStream GetVFileData(int ClusterStartIndex, int FileLength)
        {
            byte[] tempByte = new byte[QVirtualFileSystemManager.EachClusterLength];
            int tempPosition;
            MemoryStream funResult = new MemoryStream();
            // This leaves the info stream at the current cluster's table entry, which the loop
            // reads after copying the data cluster.
            strmInfoFile.Seek(QVirtualFileSystemManager.FATSectionStartIndex + QVirtualFileSystemManager.EachFATEntryLength * ClusterStartIndex, SeekOrigin.Begin);
            strmDataFile.Seek(QVirtualFileSystemManager.EachClusterLength * ClusterStartIndex, SeekOrigin.Begin);
            while (true)
            {
                strmDataFile.Read(tempByte, 0, QVirtualFileSystemManager.EachClusterLength);
                funResult.Write(tempByte, 0, QVirtualFileSystemManager.EachClusterLength);
                // If the table ends before this cluster's entry, the chain is taken to end here.
                if (strmInfoFile.Length == strmInfoFile.Position)
                {
                    break;
                }
                // Reading the entry moves past it, and the seeks below jump to the successor's
                // entry and cluster.
                tempPosition = binInfoReader.ReadInt32();
                // An entry of 0 is a freed cluster, so the chain was freed while something still
                // points at it.
                if (tempPosition == 0)
                {
                    throw new Exception("No file data detected, the file may be physically deleted");
                }
                else if (tempPosition == -1)
                {
                    break;
                }
                strmInfoFile.Seek(QVirtualFileSystemManager.FATSectionStartIndex + tempPosition * QVirtualFileSystemManager.EachFATEntryLength, System.IO.SeekOrigin.Begin);
                strmDataFile.Seek(QVirtualFileSystemManager.EachClusterLength * tempPosition, System.IO.SeekOrigin.Begin);
            }
            if (FileLength != -1)
            {
                funResult.SetLength((long)FileLength);
                // Capacity is cut to the length, so the stream holds no padding; for an empty file
                // GetBuffer then returns null.
                funResult.Capacity = FileLength;
            }
            funResult.Position = 0L;
            return funResult;
        }
        /// <summary>
        /// Unpacks the 2-byte date and 2-byte time made by GetDateInTwoByte and GetTimeInTwoByte.
        /// Byte 0 holds years since 1980 in bits 7 to 1 and the month's top bit in bit 0; byte 1
        /// holds the month's low 3 bits and a 5-bit day; byte 2 holds a 5-bit hour and the minute's
        /// top 3 bits; byte 3 holds the minute's low 3 bits and the seconds halved. Any length
        /// other than 4 gives the current time.
        /// </summary>
        protected DateTime GetDateTimeFromFourByte(byte[] buffer)
        {
            if (buffer.Length == 4)
            {
                byte tmpByte;
                short TmpYear;
                short TmpMonth;
                short TmpDay;
                short tmpHour;
                short tmpMinute;
                short tmpSecond;
                tmpByte = (byte)(buffer[0] & 254);
                tmpByte = (byte)System.Math.Round(tmpByte / 2.0);
                TmpYear = (short)(tmpByte + 1980);
                tmpByte = (byte)(buffer[0] & 1);
                byte tmpByte2 = (byte)(buffer[1] & 224);
                tmpByte2 = (byte)System.Math.Round(tmpByte2 / 32.0);
                // Example: bit 0 of byte 0 set and top bits 001 in byte 1 give month 1 * 8 + 1 =
                // 9.
                TmpMonth = (short)(tmpByte * 8 + tmpByte2);
                tmpByte = (byte)(buffer[1] & 31);
                TmpDay = tmpByte;
                tmpByte = (byte)(buffer[2] & 248);
                tmpHour = (short)System.Math.Round(tmpByte / 8.0);
                tmpByte = (byte)(buffer[2] & 7);
                tmpByte2 = (byte)(buffer[3] & 224);
                tmpByte2 = (byte)System.Math.Round(tmpByte2 / 32.0);
                tmpMinute = (short)(tmpByte * 8 + tmpByte2);
                tmpByte = (byte)(buffer[3] & 31);
                // Seconds are stored halved, so odd seconds come back one less; 31 reads back as
                // 30.
                tmpSecond = (short)(tmpByte * 2);
                // Fields that the DateTime constructor rejects, such as month 0 or day 0 from
                // zeroed bytes, make it throw ArgumentOutOfRangeException.
                return new DateTime(TmpYear, TmpMonth, TmpDay, tmpHour, tmpMinute, tmpSecond);
            }
            return DateAndTime.Now;
        }
        /// <summary>
        /// Packs the year as years since 1980 in 7 bits, the month in 4 bits split across the two
        /// bytes, and the day in 5 bits. A year outside 0 to 127 past 1980 wraps in the byte cast.
        /// </summary>
        protected byte[] GetDateInTwoByte(DateTime DT)
        {
            byte[] funResult = new byte[2];
            funResult[0] = (byte)((DT.Year - 1980) * 2);
            // For month 9, byte 0 gets bit 0 set and byte 1 gets (9 - 8) * 32 = 32 before the day
            // is added; month 3 gives 3 * 32 = 96 with bit 0 clear.
            if (DT.Month >= 8)
            {
                funResult[0]++;
                funResult[1] = (byte)((DT.Month - 8) * 32);
            }
            else
            {
                funResult[1] = (byte)(DT.Month * 32);
            }
            funResult[1] += (byte)DT.Day;
            return funResult;
        }
        /// <summary>
        /// Packs a 5-bit hour, a 6-bit minute split 3 and 3 across the bytes, and the seconds
        /// halved in 5 bits. For example, 13:45:31 gives byte 0 = 13 * 8 + 45 / 8 = 109 and byte 1
        /// = (45 % 8) * 32 + 31 / 2 = 160 + 15 = 175.
        /// </summary>
        protected byte[] GetTimeInTwoByte(DateTime DT)
        {
            byte[] funResult = new byte[2];
            funResult[0] = (byte)(DT.Hour * 8);
            // For minutes under 8, Minute / 8 is 0, so both branches give the same bytes.
            if (DT.Minute >= 8)
            {
                funResult[0] += (byte)(DT.Minute / 8);
                funResult[1] = (byte)(DT.Minute % 8 * 32);
            }
            else
            {
                funResult[1] = (byte)(DT.Minute * 32);
            }
            funResult[1] += (byte)(DT.Second / 2);
            return funResult;
        }
        /// <summary>
        /// Frees a chain by walking it from ClusterStartIndex and writing 0 into each entry,
        /// stopping after an entry that held -1 or 0. Returns the number of entries written. For
        /// example, a chain 5 then 6 then -1 zeroes entries 5 and 6 and returns 2.
        /// </summary>
        protected int ClearFATEntry(int ClusterStartIndex)
        {
            int funResult = 0;
            strmInfoFile.Seek(QVirtualFileSystemManager.FATSectionStartIndex + QVirtualFileSystemManager.EachFATEntryLength * ClusterStartIndex, SeekOrigin.Begin);
            while (true)
            {
                int tmpPosition = binInfoReader.ReadInt32();
                // Steps back over the entry just read, so the 0 overwrites it.
                strmInfoFile.Seek(-QVirtualFileSystemManager.EachFATEntryLength, SeekOrigin.Current);
                binInfoWriter.Write(0);
                funResult++;
                if (tmpPosition == -1 || tmpPosition == 0)
                {
                    break;
                }
                strmInfoFile.Seek(QVirtualFileSystemManager.FATSectionStartIndex + tmpPosition * QVirtualFileSystemManager.EachFATEntryLength, System.IO.SeekOrigin.Begin);
            }
            return funResult;
        }
        /// <summary>
        /// Picks free clusters for a chain of NeededClusterLength clusters as runs of consecutive
        /// clusters. It scans table entries from cluster 2 and takes clusters past the table's end
        /// when the free ones run out. A forced index goes first as a one-cluster run and is
        /// skipped by the scan.
        /// </summary>
        protected EmptyCluster[] GetEmptyDataLocations(int NeededClusterLength, int ForcedClusterStartIndex = -1)
        {
            int RecordedFreeSpotCount;
            EmptyCluster[] funResult = new EmptyCluster[1];
            // When the table has no entry past cluster 1, the whole chain starts at cluster 2.
            if (strmInfoFile.Length <= QVirtualFileSystemManager.FATSectionStartIndex + 8L)
            {
                funResult[0].StartIndex = QVirtualFileSystemManager.DataClusterStartIndex;
                funResult[0].Length = NeededClusterLength;
                return funResult;
            }
            strmInfoFile.Seek(QVirtualFileSystemManager.FATSectionStartIndex + 8L, SeekOrigin.Begin);
            int TmpPositionIndex;
            int TmpCount;
            int CountedClusterLength;
            // A forced start fills slot 0 of the result and counts as one cluster already found.
            if (ForcedClusterStartIndex != -1)
            {
                RecordedFreeSpotCount = 1;
                CountedClusterLength = 1;
                funResult[0].StartIndex = ForcedClusterStartIndex;
                funResult[0].Length = 1;
                if (NeededClusterLength == 1)
                {
                    return funResult;
                }
                funResult = (EmptyCluster[])Utils.CopyArray(funResult, new EmptyCluster[RecordedFreeSpotCount + 1]);
            }
            else
            {
                RecordedFreeSpotCount = 0;
                CountedClusterLength = 0;
            }
            do
            {
                TmpCount = 0;
                // Index of the entry about to be read: (position - 4096) / 4.
                TmpPositionIndex = (int)System.Math.Round((strmInfoFile.Position - QVirtualFileSystemManager.FATSectionStartIndex) / (double)QVirtualFileSystemManager.EachFATEntryLength);
                // A free entry opens a new run. The forced index is free after ClearFATEntry, but
                // it must not be taken twice.
                if (binInfoReader.ReadInt32() == 0 && TmpPositionIndex != ForcedClusterStartIndex)
                {
                    funResult[RecordedFreeSpotCount].StartIndex = TmpPositionIndex;
                    TmpCount++;
                    while (true)
                    {
                        // Reaching the table's end inside a run lets the run continue past it, so
                        // the run takes all the remaining clusters.
                        if (this.strmInfoFile.Position == this.strmInfoFile.Length)
                        {
                            funResult[RecordedFreeSpotCount].Length = NeededClusterLength - CountedClusterLength;
                            return funResult;
                        }
                        TmpPositionIndex = (int)System.Math.Round((strmInfoFile.Position - QVirtualFileSystemManager.FATSectionStartIndex) / (double)QVirtualFileSystemManager.EachFATEntryLength);
                        // The run grows only while entries stay free and more clusters are still
                        // needed. The entry that ends it has already been read, so the scan
                        // resumes after it.
                        if (binInfoReader.ReadInt32() == 0 && TmpPositionIndex != ForcedClusterStartIndex && CountedClusterLength + TmpCount < NeededClusterLength)
                        {
                            TmpCount++;
                        }
                        else
                        {
                            funResult[RecordedFreeSpotCount].Length = TmpCount;
                            CountedClusterLength += TmpCount;
                            RecordedFreeSpotCount++;
                            if (CountedClusterLength == NeededClusterLength)
                            {
                                return funResult;
                            }
                            funResult = (EmptyCluster[])Utils.CopyArray(funResult, new EmptyCluster[RecordedFreeSpotCount + 1]);
                            break;
                        }
                    }
                }
                // At the table's end, the rest is one run starting at the first cluster with no
                // entry. For example, needing 4 with entries 2 to 7 being used, free, free, used,
                // free, used, runs (3, 2) and (6, 1) are found and (8, 1) is added here.
                if (this.strmInfoFile.Position == this.strmInfoFile.Length)
                {
                    funResult = (EmptyCluster[])Utils.CopyArray(funResult, new EmptyCluster[RecordedFreeSpotCount + 1]);
                    funResult[RecordedFreeSpotCount].StartIndex = (int)System.Math.Round((strmInfoFile.Length - QVirtualFileSystemManager.FATSectionStartIndex) / (double)QVirtualFileSystemManager.EachFATEntryLength);
                    funResult[RecordedFreeSpotCount].Length = NeededClusterLength - CountedClusterLength;
                    return funResult;
                }
            }
            while (true);
        }

        /// <summary>
        /// Loads the listing of the folder at a virtual path. It starts at the root, whose first
        /// cluster is table entry 0, and descends one name at a time; the ref value ends as the
        /// first cluster of the last folder found. Returns null when the last name is not found.
        /// </summary>
        protected MemoryStream GetVDirEntry(string VFolder, ref int DirFileClusterStartIndex)
        {
            strmInfoFile.Seek(FATSectionStartIndex, SeekOrigin.Begin);
            short tmpDirLevel;
            int tmpStartIndex = binInfoReader.ReadInt32();
            DirFileClusterStartIndex = tmpStartIndex;
            // Size -1 keeps the whole listing in full clusters.
            MemoryStream tempStream = GetVFileData(tmpStartIndex, -1);
            tmpDirLevel = 1;
            // Level 1 is the first name after the root, and the walk ends when GetVSubDirName
            // returns an empty string. For example, "\a\b" yields "a", then "b", then the empty
            // string.
            string tmpSubDirName = GetVSubDirName(VFolder, tmpDirLevel);
            while (Operators.CompareString(tmpSubDirName, "", false) != 0)
            {
                tempStream = GetVDirEntry(tmpSubDirName, tempStream, ref DirFileClusterStartIndex);
                tmpDirLevel = (short)(tmpDirLevel + 1);
                tmpSubDirName = GetVSubDirName(VFolder, tmpDirLevel);
            }
            return tempStream;
        }

        /// <summary>
        /// Finds a live entry with the folder flag and the given name in a loaded listing and
        /// returns that folder's listing, setting the ref value to its first cluster. Returns null
        /// when there is no such entry.
        /// </summary>
        protected MemoryStream GetVDirEntry(string VSubFolderName, MemoryStream ParentDirStream, ref int DirFileClusterStartIndex)
        {
            BinaryReader tempReader = new BinaryReader(ParentDirStream);
            ParentDirStream.Seek(0L, SeekOrigin.Begin);
            while (ParentDirStream.Position < ParentDirStream.Length)
            {
                byte tmpProperty = tempReader.ReadByte();
                if (tmpProperty == 0)
                {
                    break;
                }
                if (tmpProperty != 0 && (tmpProperty & QVirtualFileSystemManager.EachDirEntryLength) != QVirtualFileSystemManager.EachDirEntryLength && (tmpProperty & (byte)Properties.IsDirectory) == (byte)Properties.IsDirectory)
                {
                    FileEntry item = new FileEntry();
                    item.Property = (Properties)tmpProperty;
                    item.Name = Encoding.UTF8.GetString(tempReader.ReadBytes(QVirtualFileSystemManager.FileNameMaxLengthInBytes)).Replace("\0", "");
                    if (Operators.CompareString(item.Name, VSubFolderName, false) == 0)
                    {
                        // Skips the 8 date and time bytes to reach the first-cluster field.
                        ParentDirStream.Seek(8L, SeekOrigin.Current);
                        item.ClusterStartIndex = tempReader.ReadInt32();
                        item.Size = tempReader.ReadInt32();
                        DirFileClusterStartIndex = item.ClusterStartIndex;
                        return GetVFileData(item);
                    }
                    else
                    {
                        ParentDirStream.Seek(16L, SeekOrigin.Current);
                    }
                }
                else
                {
                    ParentDirStream.Seek(63L, SeekOrigin.Current);
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the name at a given depth of a path that must start with "\". Depth 0 is the
        /// root "\", and a depth past the last part gives an empty string. Splitting "\a\b" gives
        /// "", "a" and "b", so depth 2 is "b" and depth 3 is empty; a trailing "\" adds an empty
        /// last part, which also ends the walk.
        /// </summary>
        protected string GetVSubDirName(string VDirPath, short VDirLevel)
        {
            // One pass of Replace turns each pair of backslashes into one.
            VDirPath = VDirPath.Replace(@"\\", @"\");
            if (VDirPath.StartsWith(@"\"))
            {
                if (VDirLevel == 0)
                {
                    return @"\";
                }
                else
                {
                    string[] List = VDirPath.Split(Conversions.ToChar(@"\"));
                    if (VDirLevel > List.GetUpperBound(0))
                    {
                        return "";
                    }
                    else
                    {
                        return List[VDirLevel];
                    }
                }
            }
            else
            {
                throw new Exception("Invalid format of VDirPath");
            }
        }
        /// <summary>
        /// Turns "/" into "\" and collapses doubled backslashes, then adds a leading "\" only when
        /// no backslash remains. So "file.txt" becomes "\file.txt", while "a/b" becomes "a\b" with
        /// no leading "\".
        /// </summary>
        protected string VFileNameStandardization(string VFilePath)
        {
            VFilePath = VFilePath.Replace(@"/", @"\").Replace(@"\\", @"\");
            if (VFilePath.IndexOf(@"\") == -1)
            {
                VFilePath = @"\" + VFilePath;
            }
            return VFilePath;
        }
        /// <summary>
        /// The parent folder and the last part of a virtual path, split on "\" whatever the
        /// platform's separator; a path with no parent folder has the root "\" as parent.
        /// </summary>
        private static string GetVParentPath(string VPath)
        {
            int i = VPath.LastIndexOf('\\');
            // Examples: "\a\b" gives "\a", "\a" gives "\", and a name with no "\" also gives "\".
            return i <= 0 ? @"\" : VPath.Substring(0, i);
        }
        private static string GetVName(string VPath)
        {
            // "\a\b" gives "b"; with no "\", the whole string is the name.
            return VPath.Substring(VPath.LastIndexOf('\\') + 1);
        }
        /// <summary>
        /// Deletes every non-deleted file entry in one folder and frees its clusters.
        /// </summary>
        public void DeleteAllVFiles(string VFolder)
        {
            // Strips one trailing "\" except from the root, so "\a\" becomes "\a" and the joins
            // below do not double it.
            if (Operators.CompareString(VFolder, @"\", false) != 0 && Operators.CompareString(VFolder.Substring(VFolder.Length - 1, 1), @"\", false) == 0)
            {
                VFolder = VFolder.Substring(0, VFolder.Length - 1);
            }
            VFolder = VFileNameStandardization(VFolder);
            FileEntryCollection files = GetVFileList(VFolder);
            foreach (FileEntry entry in files)
            {
                // Root files join as "\" + name and others as folder + "\" + name; each delete
                // frees the file's clusters.
                DeleteVFile(Interaction.IIf(Operators.CompareString(VFolder, @"\", false) == 0, VFolder + entry.Name, VFolder + @"\" + entry.Name).ToString(), true);
            }
        }
    }
}
