/*
 * Tests the zip helper against real files in a temporary folder unique to each test instance; the
 * constructor creates the folder and Dispose removes it with its contents. Write creates a file
 * along with any missing folders, and Entries opens a finished archive and maps each entry name to
 * its text, so most tests compare the whole archive in one assertion. The cases cover zipping a
 * folder, a single file beside itself, into a chosen path or into bytes, and several files or file
 * URLs. They also cover extracting with a name filter, or with and without overwriting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using ProjectBase.Utils;
using Xunit;

namespace DvrDesign.Tests.ProjectBaseUtils
{
    public class CZipperTests : IDisposable
    {
        /// <summary>
        /// xUnit creates one instance per test, so the fresh GUID gives each test its own folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "czipper-" + Guid.NewGuid().ToString("N"));
        private readonly CZipper zipper = new CZipper();

        public CZipperTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        private string Write(string relative, string text)
        {
            string path = Path.Combine(dir, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        private static Dictionary<string, string> Entries(string zipPath)
        {
            // Each entry is read fully before the using block closes the archive.
            using (ZipFile zip = new ZipFile(zipPath))
                return zip.Cast<ZipEntry>().ToDictionary(e => e.Name, e => new StreamReader(zip.GetInputStream(e)).ReadToEnd());
        }

        [Fact]
        public void ZipPath_PacksTheFolderFilesWithoutSubfolders()
        {
            Write("src/a.txt", "A");
            Write("src/b.txt", "B");
            Write("src/sub/c.txt", "C");

            // Only the top-level files are packed, so sub/c.txt is left out. The archive is
            // written beside the folder, named after it with .zip added.
            string zipPath = zipper.ZipPath(Path.Combine(dir, "src"));

            Assert.Equal(Path.Combine(dir, "src.zip"), zipPath);
            Assert.Equal(new Dictionary<string, string> { { "a.txt", "A" }, { "b.txt", "B" } }, Entries(zipPath));
            // A trailing separator on the folder path gives the same archive path.
            Assert.Equal(zipPath, zipper.ZipPath(Path.Combine(dir, "src") + Path.DirectorySeparatorChar));
        }

        [Fact]
        public void ZipFile_WritesFileZipBesideIt_KeepingTheWriteTime()
        {
            string file = Write("report.txt", "hello");
            // The time uses an even number of seconds because zip entries store times with
            // two-second precision, so an odd second would not compare equal.
            DateTime written = new DateTime(2020, 5, 6, 7, 8, 10);
            File.SetLastWriteTime(file, written);

            string zipPath = zipper.ZipFile(file);

            Assert.Equal(Path.Combine(dir, "report.zip"), zipPath);
            Assert.Equal(new Dictionary<string, string> { { "report.txt", "hello" } }, Entries(zipPath));
            using (ZipFile zip = new ZipFile(zipPath))
                Assert.Equal(written, zip[0].DateTime);
        }

        [Theory]
        [InlineData("a.txt")]
        [InlineData("a;b.txt")]
        public void ZipFileToPath_PacksOnlyThatFile_NotNamesTheFilterAlsoMatches(string name)
        {
            // These decoys would be caught if the name were used as a loose pattern: data.txt if
            // the match were unanchored at the start, a.txt.bak if unanchored at the end, aXtxt if
            // the dot matched any character, and b.txt if a;b.txt were split at the semicolon.
            foreach (string other in new[] { "data.txt", "a.txt.bak", "aXtxt", "b.txt" })
                Write(other, "other");
            string file = Write(name, "A");
            string zipPath = Path.Combine(dir, "out", "a.zip");
            // The output folder is created here, so the test does not depend on ZipFile creating
            // it.
            Directory.CreateDirectory(Path.GetDirectoryName(zipPath));

            zipper.ZipFile(file, zipPath);

            Assert.Equal(new Dictionary<string, string> { { name, "A" } }, Entries(zipPath));
        }

        [Fact]
        public void ZipFileToBytes_UnzipToFile_RoundTrip()
        {
            string file = Write("attachment.bin", "payload");
            byte[] data;

            // The archive goes to a byte array instead of a file, and UnzipToFile writes its
            // single entry under the given name.
            zipper.ZipFile(file, out data);
            string restored = Path.Combine(dir, "restored.bin");
            zipper.UnzipToFile(data, restored);

            Assert.Equal("payload", File.ReadAllText(restored));
            // The entry keeps the source file's name, not the restored one.
            using (ZipFile zip = new ZipFile(new MemoryStream(data)))
                Assert.Equal("attachment.bin", zip[0].Name);
        }

        [Fact]
        public void ZipFiles_PacksEachFileUnderItsName()
        {
            // The files sit in different folders, but their entries keep only the bare file names.
            List<string> files = new List<string> { Write("one/a.txt", "A"), Write("two/b.txt", "B") };
            string zipPath = Path.Combine(dir, "list.zip");

            zipper.ZipFiles(zipPath, files);

            Assert.Equal(new Dictionary<string, string> { { "a.txt", "A" }, { "b.txt", "B" } }, Entries(zipPath));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ZipFilesOfUrls_UsesLogicalFolderAndDisplayName_AndDeletesSourcesOnRequest(bool deleteFile)
        {
            CFileUrl inFolder = new CFileUrl(Write("tmp1.dat", "A"), "a.txt");
            // The logical folder, written with backslashes, becomes the entry path with forward
            // slashes. The entry takes the display name, not the temporary file name.
            inFolder.LogicalFolder = @"docs\2";
            CFileUrl atRoot = new CFileUrl(Write("tmp2.dat", "B"), "b.txt");
            string zipPath = Path.Combine(dir, "urls.zip");

            CFileUrl result = zipper.ZipFiles(zipPath, new List<CFileUrl> { inFolder, atRoot }, deleteFile);

            // The returned URL points at the archive and shows the archive's file name.
            Assert.Equal(zipPath, result.FullFilename);
            Assert.Equal("urls.zip", result.DisplayFileName);
            Assert.Equal(new Dictionary<string, string> { { "docs/2/a.txt", "A" }, { "b.txt", "B" } }, Entries(zipPath));
            // The sources are deleted only when deleteFile is true.
            Assert.Equal(!deleteFile, File.Exists(inFolder.FullFilename));
            Assert.Equal(!deleteFile, File.Exists(atRoot.FullFilename));
        }

        [Fact]
        public void UnzipWithFilter_ExtractsOnlyMatchingEntries()
        {
            string zipPath = Path.Combine(dir, "mixed.zip");
            zipper.ZipFiles(zipPath, new List<string> { Write("a.txt", "A"), Write("b.doc", "B") });
            string target = Path.Combine(dir, "out");

            // The filter is a regular expression matched against entry names, so only names ending
            // in .txt are extracted. The target folder did not exist beforehand, so extraction
            // creates it.
            zipper.Unzip(zipPath, target, @"\.txt$");

            Assert.Equal(new[] { "a.txt" }, Directory.GetFiles(target).Select(Path.GetFileName).ToArray());
        }

        [Theory]
        [InlineData(true, "new")]
        [InlineData(false, "old")]
        public void UnzipToFolder_OverwritesExistingFilesOnlyWhenAsked(bool overwriteAlways, string expected)
        {
            string zipPath = Path.Combine(dir, "ab.zip");
            zipper.ZipFiles(zipPath, new List<string> { Write("src/a.txt", "new"), Write("src/b.txt", "B") });
            string target = Path.Combine(dir, "out");
            // An older a.txt already sits in the target folder.
            Write("out/a.txt", "old");

            zipper.Unzip(zipPath, target, overwriteAlways);

            // With overwriting off, the existing a.txt keeps "old". b.txt did not exist before, so
            // it is extracted either way.
            Assert.Equal(expected, File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal("B", File.ReadAllText(Path.Combine(target, "b.txt")));
        }
    }
}
