/*
 * Exercises the virtual file system manager against a real container created in a fresh temp
 * directory for each test, since xUnit builds a new instance per test and calls Dispose after it.
 * The constructor creates and opens the container, each test works through the shared manager, and
 * Dispose closes it and removes the directory. The helpers turn strings into streams and read
 * virtual files back as UTF-8 text or as sorted name lists. Several tests close the container
 * before calling the static Defrag or Backup methods, then reopen it to check the result.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using QVFS;
using Xunit;

namespace DvrDesign.Tests.QVFS
{
    public class QVirtualFileSystemManagerTests : IDisposable
    {
        private readonly string dir;
        private readonly string container;
        private readonly QVirtualFileSystemManager fs = new QVirtualFileSystemManager();

        public QVirtualFileSystemManagerTests()
        {
            // The "N" format gives 32 hex digits with no hyphens, so parallel or repeated runs
            // never share a directory.
            dir = Path.Combine(Path.GetTempPath(), "qvfs-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            container = Path.Combine(dir, "store.qvfs");
            QVirtualFileSystemManager.CreateQVFSFile(container);
            fs.OpenQVFSFile(container);
        }

        public void Dispose()
        {
            // Closes the container before the recursive delete removes it, its companion files and
            // everything else the test wrote there.
            fs.CloseQVFSFile();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Wraps the UTF-8 bytes in a stream positioned at 0, so AddNewVFile reads the whole text.
        /// </summary>
        private static MemoryStream Text(string s) => new MemoryStream(Encoding.UTF8.GetBytes(s));

        private string Read(string vPath) => Encoding.UTF8.GetString(fs.GetVFileData(vPath).ToArray());

        /// <summary>
        /// Sorts the names so the assertions don't depend on the order in which the manager lists
        /// entries.
        /// </summary>
        private string[] Names(FileEntryCollection list) => list.Select(e => e.Name).OrderBy(n => n).ToArray();

        [Fact]
        public void CreateOpenClose_ContainerKeepsFilesAndRefusesOverwrite()
        {
            fs.AddNewVFile(Text("kept"), @"\a.txt");
            fs.CloseQVFSFile();
            // Assert.Throws matches the exact type, so the manager must throw Exception itself,
            // not a subclass.
            Assert.Throws<Exception>(() => QVirtualFileSystemManager.CreateQVFSFile(container));
            Assert.True(fs.OpenQVFSFile(container));
            Assert.Equal("kept", Read(@"\a.txt"));
        }

        [Fact]
        public void AddFromDisk_ReadBackAndSaveToDisk()
        {
            // Byte i is i*7 truncated to a byte; for example i=40 gives 280, stored as 24. Ten
            // thousand varied bytes catch offset or truncation errors that uniform data would
            // hide.
            byte[] data = Enumerable.Range(0, 10000).Select(i => (byte)(i * 7)).ToArray();
            string src = Path.Combine(dir, "src.bin");
            File.WriteAllBytes(src, data);
            fs.AddNewVFile(src, @"\src.bin");
            Assert.Equal(data, fs.GetVFileData(@"\src.bin").ToArray());
            string dst = Path.Combine(dir, "dst.bin");
            fs.SaveVFileToDisk(@"\src.bin", dst);
            Assert.Equal(data, File.ReadAllBytes(dst));
            // Adding a second file under an existing virtual path is expected to fail with a plain
            // Exception.
            Assert.Throws<Exception>(() => fs.AddNewVFile(src, @"\src.bin"));
            // a stream that cannot be read is refused, and no entry is left behind
            using (FileStream w = new FileStream(Path.Combine(dir, "w.bin"), FileMode.Create, FileAccess.Write))
                Assert.ThrowsAny<Exception>(() => fs.AddNewVFile(w, @"\w.bin"));
            // The stream opened write-only makes AddNewVFile throw, and this checks that the
            // failed add left no entry behind.
            Assert.False(fs.IsExisted(@"\w.bin"));
        }

        [Fact]
        public void AddFromStream_InNestedSubfolders()
        {
            fs.CreateVDirectory(@"\docs");
            fs.CreateVDirectory(@"\docs\old");
            fs.AddNewVFile(Text("deep"), @"\docs\old\note.txt");
            fs.AddNewVFile(Text("top"), @"\note.txt");
            Assert.True(fs.IsExisted(@"\docs\old\note.txt"));
            Assert.Equal("deep", Read(@"\docs\old\note.txt"));
            Assert.Equal("top", Read(@"\note.txt"));
            // Listing the nested folder returns only its own file, not the same-named file at the
            // root.
            Assert.Equal(new[] { "note.txt" }, Names(fs.GetVFileList(@"\docs\old")));
        }

        [Fact]
        public void List_SeparatesFilesFromFolders()
        {
            fs.CreateVDirectory(@"\sub");
            fs.AddNewVFile(Text("1"), @"\one.txt");
            fs.AddNewVFile(Text("2"), @"\two.txt");
            fs.DeleteVFile(@"\two.txt");
            Assert.Equal(new[] { "one.txt" }, Names(fs.GetVFileList(@"\")));
            // With the second argument true, the list also includes deleted entries, so two.txt
            // appears here but not in the plain list above.
            Assert.Equal(new[] { "one.txt", "two.txt" }, Names(fs.GetVFileList(@"\", true)));
            Assert.Equal(new[] { "sub" }, Names(fs.GetVDirectoryList(@"\")));
        }

        [Fact]
        public void CreateAndDeleteFolders()
        {
            fs.CreateVDirectory(@"\a");
            fs.CreateVDirectory(@"\a\b");
            fs.AddNewVFile(Text("x"), @"\a\b\x.txt");
            Assert.Throws<InvalidOperationException>(() => fs.CreateVDirectory(@"\a"));
            // A folder that still holds a subfolder or a file cannot be deleted without the
            // recursive flag.
            Assert.Throws<InvalidOperationException>(() => fs.DeleteVDirectory(@"\a"));
            Assert.Throws<InvalidOperationException>(() => fs.DeleteVDirectory(@"\a\b"));
            fs.DeleteVFile(@"\a\b\x.txt");
            fs.DeleteVDirectory(@"\a\b");
            Assert.Empty(fs.GetVDirectoryList(@"\a"));
            fs.CreateVDirectory(@"\c");
            fs.CreateVDirectory(@"\c\d");
            fs.AddNewVFile(Text("y"), @"\c\d\y.txt");
            // The true flag deletes the folder together with its subfolder and file.
            fs.DeleteVDirectory(@"\c", true);
            Assert.False(fs.IsExisted(@"\c", true));
            Assert.Equal(new[] { "a" }, Names(fs.GetVDirectoryList(@"\")));
        }

        [Fact]
        public void CopyMoveRenameDelete()
        {
            fs.CreateVDirectory(@"\sub");
            fs.AddNewVFile(Text("data"), @"\a.txt");
            fs.CopyVFile(@"\a.txt", @"\sub\copy.txt");
            fs.MoveVFile(@"\a.txt", @"\sub\moved.txt");
            fs.RenameVFile(@"\sub\moved.txt", "renamed.txt");
            // After the delete with the true flag, a second delete of the same path throws
            // InvalidOperationException, as the last assertion checks.
            fs.DeleteVFile(@"\sub\copy.txt", true);
            Assert.False(fs.IsExisted(@"\a.txt"));
            Assert.Equal(new[] { "renamed.txt" }, Names(fs.GetVFileList(@"\sub")));
            Assert.Equal("data", Read(@"\sub\renamed.txt"));
            Assert.Throws<InvalidOperationException>(() => fs.DeleteVFile(@"\sub\copy.txt"));
        }

        [Fact]
        public void Rename_RenamesTheNamedFileOnly()
        {
            fs.AddNewVFile(Text("1"), @"\one.txt");
            // This name is 43 bytes long, and 70 empty padding files follow it before last.txt, so
            // the renames act on an entry with a long name and on one far down the list.
            fs.AddNewVFile(Text("2"), @"\a-name-longer-than-thirty-nine-bytes-xx.txt");
            for (int i = 0; i < 70; i++)
                fs.AddNewVFile(new MemoryStream(), @"\f" + i);
            fs.AddNewVFile(Text("L"), @"\last.txt");
            fs.RenameVFile(@"\a-name-longer-than-thirty-nine-bytes-xx.txt", "two.txt");
            fs.RenameVFile(@"\last.txt", "end.txt");
            // Drops the padding names, which all start with "f", leaving only the three that were
            // renamed or left alone.
            Assert.Equal(new[] { "end.txt", "one.txt", "two.txt" }, Names(fs.GetVFileList(@"\")).Where(n => !n.StartsWith("f")).ToArray());
            Assert.Equal("2", Read(@"\two.txt"));
            Assert.Equal("L", Read(@"\end.txt"));
        }

        /// <summary>
        /// Runs once deleting the empty file and once deleting the full one; the surviving file
        /// must keep its data in both cases.
        /// </summary>
        [Theory]
        [InlineData(@"\empty.txt")]
        [InlineData(@"\full.txt")]
        public void ZeroByteFile_DoesNotShareClustersWithTheNextFile(string deleted)
        {
            fs.AddNewVFile(new MemoryStream(), @"\empty.txt");
            fs.AddNewVFile(Text("content"), @"\full.txt");
            fs.DeleteVFile(deleted, true);
            if (deleted == @"\empty.txt")
                Assert.Equal("content", Read(@"\full.txt"));
            else
                Assert.Equal(0, fs.GetVFileData(@"\empty.txt").Length);
            // A later add must also read back intact after either deletion.
            fs.AddNewVFile(Text("other"), @"\again.txt");
            Assert.Equal("other", Read(@"\again.txt"));
        }

        [Fact]
        public void ImportAndExportFolder_WithSubfolders()
        {
            string src = Path.Combine(dir, "in");
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            File.WriteAllText(Path.Combine(src, "a.txt"), "A");
            File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "B");
            // The true flag imports subfolders too; \imp need not exist beforehand.
            fs.ImportVFiles(src, @"\imp", true);
            Assert.Equal("B", Read(@"\imp\sub\b.txt"));
            string dst = Path.Combine(dir, "out");
            fs.ExportVFiles(@"\imp", dst, true);
            // Only a.txt sits at the top of the export, because b.txt went into the sub folder.
            Assert.Equal(new[] { "a.txt" }, Directory.GetFiles(dst).Select(Path.GetFileName).ToArray());
            Assert.Equal("A", File.ReadAllText(Path.Combine(dst, "a.txt")));
            Assert.Equal("B", File.ReadAllText(Path.Combine(dst, "sub", "b.txt")));
        }

        [Fact]
        public void Defrag_KeepsLiveFilesAndFoldersAndDropsDeletedOnes()
        {
            fs.CreateVDirectory(@"\sub");
            fs.AddNewVFile(Text("keep"), @"\sub\keep.txt");
            fs.AddNewVFile(Text("gone"), @"\gone.txt");
            fs.DeleteVFile(@"\gone.txt");
            fs.CloseQVFSFile();
            // Records the matching temp folders that already exist, so the later comparison shows
            // Defrag left none of its own behind.
            string[] tempBefore = Directory.GetDirectories(Path.GetTempPath(), "$QVFS$Tmp@*");
            Assert.Equal(0, QVirtualFileSystemManager.Defrag(container));
            Assert.Equal(tempBefore, Directory.GetDirectories(Path.GetTempPath(), "$QVFS$Tmp@*"));
            // Defrag returns 0 here and keeps the previous container beside the new one with an
            // .old suffix.
            Assert.True(File.Exists(container + ".old"));
            fs.OpenQVFSFile(container);
            Assert.Equal("keep", Read(@"\sub\keep.txt"));
            // After Defrag, even the list that includes deleted entries is empty, so gone.txt was
            // dropped.
            Assert.Empty(fs.GetVFileList(@"\", true));
        }

        [Fact]
        public void Defrag_RunsAgainOverTheOldPair()
        {
            fs.AddNewVFile(Text("keep"), @"\keep.txt");
            fs.CloseQVFSFile();
            Assert.Equal(0, QVirtualFileSystemManager.Defrag(container));
            // A second run must succeed although an .old file from the first run already exists.
            Assert.Equal(0, QVirtualFileSystemManager.Defrag(container));
            File.Delete(container + ".old");
            Assert.Equal(0, QVirtualFileSystemManager.Defrag(container));
            // A third run, after .old was deleted, must also succeed and leave no .tmp file
            // behind.
            Assert.False(File.Exists(container + ".tmp"));
            fs.OpenQVFSFile(container);
            Assert.Equal("keep", Read(@"\keep.txt"));
        }

        [Fact]
        public void SaveVFileToDisk_WritesAnEmptyFileForAZeroByteFile()
        {
            fs.AddNewVFile(new MemoryStream(), @"\empty.txt");
            fs.SaveVFileToDisk(@"\empty.txt", Path.Combine(dir, "a.txt"));
            // Uses the overload that takes a list entry; index 0 is the only file in the root.
            fs.SaveVFileToDisk(fs.GetVFileList(@"\")[0], Path.Combine(dir, "b.txt"));
            Assert.Empty(File.ReadAllBytes(Path.Combine(dir, "a.txt")));
            Assert.Empty(File.ReadAllBytes(Path.Combine(dir, "b.txt")));
        }

        [Fact]
        public void FolderOfMoreThan64Entries_RewritingItFreesItsOldClusters()
        {
            for (int i = 0; i < 70; i++)
                fs.AddNewVFile(Text("f"), @"\f" + i);
            fs.AddNewVFile(Text("x"), @"\x.txt");
            fs.DeleteVFile(@"\x.txt", true);
            fs.CloseQVFSFile();
            // Records the size of the .qfd companion file after one add-and-delete cycle in a root
            // folder that already holds 70 entries.
            long size = new FileInfo(container + ".qfd").Length;
            fs.OpenQVFSFile(container);
            for (int i = 0; i < 5; i++)
            {
                fs.AddNewVFile(Text("x"), @"\x.txt");
                fs.DeleteVFile(@"\x.txt", true);
            }
            fs.CloseQVFSFile();
            // Five more cycles must not grow the file, so each rewrite of the folder reuses the
            // space it held before.
            Assert.Equal(size, new FileInfo(container + ".qfd").Length);
            fs.OpenQVFSFile(container);
            // x.txt was deleted with the true flag, so only the 70 padding files remain.
            Assert.Equal(70, fs.GetVFileList(@"\").Count);
        }

        [Fact]
        public void Backup_CopiesBothFiles()
        {
            fs.AddNewVFile(Text("b"), @"\b.txt");
            fs.CloseQVFSFile();
            Assert.Equal(0, QVirtualFileSystemManager.Backup(container));
            Assert.Equal(File.ReadAllBytes(container), File.ReadAllBytes(container + ".bak"));
            Assert.Equal(File.ReadAllBytes(container + ".qfd"), File.ReadAllBytes(container + ".qfd.bak"));
            File.Delete(container + ".qfd");
            // With the .qfd file missing, Backup returns -1 instead of throwing.
            Assert.Equal(-1, QVirtualFileSystemManager.Backup(container));
            // Restores the .qfd from the backup and reopens the container, so the CloseQVFSFile
            // call in Dispose has an open container to close.
            File.Copy(container + ".qfd.bak", container + ".qfd");
            fs.OpenQVFSFile(container);
        }
    }
}
