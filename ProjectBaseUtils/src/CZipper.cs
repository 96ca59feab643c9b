/*
 * Wraps SharpZipLib to pack files into zip archives, either on disk or in a byte array, and to
 * unpack archives into a folder or a single-entry byte array into a file. Each method stands
 * alone, opening and closing its own streams with no shared state. ZipPath, both single-file
 * ZipFile overloads with local code, and the in-memory variant read each file whole into a buffer
 * sized to its length, while the ZipFiles overloads stream every file through a reused 128 KB
 * buffer. ZipFile(string, out byte[]) and UnzipToFile form a pair: one archive holding one entry
 * becomes bytes, and those bytes become one file again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;

namespace ProjectBase.Utils
{
    public class CZipper
    {
        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="sPath">要压缩的文件夹路径</param>
        /// <returns>压缩文件的存放路径</returns>
        public string ZipPath(string sPath)
        {
            //压缩后的文件名
            string filename = Path.ChangeExtension(sPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), ".zip");
            //创建压缩文件
            ZipOutputStream output = new ZipOutputStream(File.Create(filename));
            //遍历压缩生产的文件
            foreach (string p in Directory.GetFiles(sPath))
            {
                //打开压缩文件
                FileInfo FI = new FileInfo(p);
                //创建一个压缩的实体
                ZipEntry entry = new ZipEntry(FI.Name);
                //指向生产的文件
                FileStream fs = File.OpenRead(p);
                //声明一个long类型的字节数组
                byte[] buffer = new byte[Convert.ToInt32(fs.Length)];
                //读取文件内容，并放入刚才声明的字节数组中
                fs.Read(buffer, 0, (int)fs.Length);

                //This is very import,must set the DateTime to file's LastWriteTime
                entry.DateTime = FI.LastWriteTime;
                //获取生产的文件的大小
                entry.Size = fs.Length;
                //关闭所生产的文件
                fs.Close();
                //内存中压缩
                output.PutNextEntry(entry);
                //写数据
                output.Write(buffer, 0, buffer.Length);
            }

            //流写入完成，关闭
            output.Finish();
            // Trailing separators are trimmed before the extension changes, so C:\data\out\
            // becomes C:\data\out.zip beside the folder rather than inside it; Close also closes
            // the FileStream from File.Create, which the zip stream owns by default.
            output.Close();
            //返回压缩文件的路径
            return filename;
        }

        /// <summary>
        /// 压缩一个文件
        /// </summary>
        public string ZipFile(string fileName)
        {
            //压缩后的文件名
            string filename = Path.ChangeExtension(fileName, ".zip");
            //创建压缩文件
            ZipOutputStream output = new ZipOutputStream(File.Create(filename));
            //打开压缩文件
            FileInfo FI = new FileInfo(fileName);
            //创建一个压缩的实体
            ZipEntry entry = new ZipEntry(FI.Name);
            //指向生产的文件
            FileStream fs = File.OpenRead(fileName);
            //声明一个long类型的字节数组
            byte[] buffer = new byte[Convert.ToInt32(fs.Length)];
            //读取文件内容，并放入刚才声明的字节数组中
            fs.Read(buffer, 0, (int)fs.Length);

            //This is very import,must set the DateTime to file's LastWriteTime
            entry.DateTime = FI.LastWriteTime;
            //获取生产的文件的大小
            entry.Size = fs.Length;
            //关闭所生产的文件
            fs.Close();
            //内存中压缩
            output.PutNextEntry(entry);
            //写数据
            output.Write(buffer, 0, buffer.Length);


            //流写入完成，关闭
            output.Finish();
            // ChangeExtension replaces any existing extension, so C:\docs\report.txt is archived
            // as C:\docs\report.zip in the same folder.
            output.Close();
            //返回压缩文件的路径
            return filename;
        }

        /// <summary>
        /// Takes the archive path from the caller instead of deriving one; with recursion off the
        /// only match sits directly in the base folder, so its entry name is just the file name.
        /// </summary>
        public void ZipFile(string srcFileName, string zipFullFileName)
        {
            FastZip fastZip = new FastZip();
            // The archive is built from the source file's folder, with recursion off so that
            // subfolders are not scanned. FastZip matches the filter as a regex against each full
            // path, so the source's full path is escaped and anchored (';' splits filters unless escaped).
            fastZip.CreateZip(zipFullFileName, Path.GetDirectoryName(srcFileName), false, "^" + Regex.Escape(Path.GetFullPath(srcFileName)).Replace(";", "\\;") + "$");
        }

        /// <summary>
        /// Builds the archive in memory and hands its bytes back through data, so nothing is
        /// written to disk.
        /// </summary>
        public void ZipFile(string fullFileName, out byte[] data)
        {
            MemoryStream memoryS = new MemoryStream();
            ZipOutputStream zipS = new ZipOutputStream(memoryS);
            // Level 9 is the strongest compression on SharpZipLib's 0 to 9 scale; the disk-based
            // methods keep the library default.
            zipS.SetLevel(9);

            FileInfo fileInfo = new FileInfo(fullFileName);
            ZipEntry zipE = new ZipEntry(fileInfo.Name);
            FileStream streamReader = File.OpenRead(fullFileName);
            // Convert.ToInt32 throws OverflowException for files longer than int.MaxValue bytes,
            // so this path handles files under 2 GB only.
            byte[] buffer = new byte[Convert.ToInt32(streamReader.Length)];
            streamReader.Read(buffer, 0, (int)streamReader.Length);

            zipE.DateTime = fileInfo.LastWriteTime;
            // Size is set before PutNextEntry so the local header can record the uncompressed
            // length.
            zipE.Size = streamReader.Length;

            streamReader.Close();

            zipS.PutNextEntry(zipE);
            zipS.Write(buffer, 0, buffer.Length);
            // Finish writes the central directory; ToArray must come after it, or the copied bytes
            // would not form a readable archive.
            zipS.Finish();

            data = memoryS.ToArray();
            // ToArray has already copied the buffer, so closing the zip stream and its
            // MemoryStream loses nothing.
            zipS.Close();
        }

        /// <summary>
        /// 压缩多个文件
        /// </summary>
        public void ZipFiles(string zipFullFileName, List<string> fullFileNames)
        {
            //压缩后的文件名
            string filename = zipFullFileName;

            using (ZipOutputStream zos = new ZipOutputStream(File.Create(filename)))
            {
                // One 131072-byte buffer is reused for every file in the list.
                byte[] buffer = new byte[1024 * 128];
                foreach (string file in fullFileNames)
                {
                    FileInfo fileInfo = new FileInfo(file);
                    // Only the file name is kept, so files from different folders all land at the
                    // archive root.
                    string fileN = Path.GetFileName(file);
                    ZipEntry entry = new ZipEntry(fileN);
                    entry.DateTime = fileInfo.LastWriteTime;
                    zos.PutNextEntry(entry);
                    using (FileStream fs = File.OpenRead(file))
                    {
                        int n;
                        do
                        {
                            // Read returns 0 at end of file, which ends the loop; a 300 KB file
                            // takes reads of 128, 128 and 44 KB.
                            n = fs.Read(buffer, 0, buffer.Length);
                            if (n > 0)
                            {
                                zos.Write(buffer, 0, n);
                            }
                        }
                        while (n > 0);

                        fs.Close();
                    }
                }
                // Finish writes the central directory before the stream and file are closed.
                zos.Finish();
                zos.Close();
            }
        }

        /// <summary>
        /// 压缩多个文件
        /// </summary>
        public CFileUrl ZipFiles(string zipFileName, List<CFileUrl> generati, bool deleteFile)
        {
            //压缩后的文件名
            string filename = zipFileName;

            // Like the list overload, but entry names come from each record's display name and
            // logical folder, and the sources can be deleted afterwards.
            using (ZipOutputStream zos = new ZipOutputStream(File.Create(filename)))
            {
                byte[] buffer = new byte[1024 * 128];
                foreach (CFileUrl file in generati)
                {
                    FileInfo fileInfo = new FileInfo(file.FullFilename);
                    string fileN = file.DisplayFileName;
                    if (!string.IsNullOrEmpty(file.LogicalFolder))
                    {
                        // Zip paths use '/', so a LogicalFolder of a\b with DisplayFileName x.pdf
                        // becomes the entry a/b/x.pdf.
                        fileN = file.LogicalFolder.Replace('\\', '/') + "/" + fileN;
                    }
                    ZipEntry entry = new ZipEntry(fileN);
                    entry.DateTime = fileInfo.LastWriteTime;
                    zos.PutNextEntry(entry);
                    using (FileStream fs = File.OpenRead(file.FullFilename))
                    {
                        int n;
                        do
                        {
                            n = fs.Read(buffer, 0, buffer.Length);
                            if (n > 0)
                            {
                                zos.Write(buffer, 0, n);
                            }
                        }
                        while (n > 0);

                        fs.Close();
                    }
                }
                zos.Finish();
                zos.Close();
            }

            // The result is built from the archive path and its bare file name.
            CFileUrl ret = new CFileUrl(filename, Path.GetFileName(zipFileName));

            // Deletion starts only after the archive is closed; a file that cannot be deleted is
            // skipped silently, so the rest are still removed and ret is still returned.
            if (deleteFile)
            {
                foreach (CFileUrl file in generati)
                {
                    try
                    {
                        File.Delete(file.FullFilename);
                    }
                    catch
                    { }
                }
            }

            return ret;
        }

        public void Unzip(string zipFileName, string targetDirectory, string fileFilter)
        {
            // fileFilter is handed to FastZip as its file name filter, so only entries matching it
            // are extracted.
            FastZip fastZip = new FastZip();
            fastZip.ExtractZip(zipFileName, targetDirectory, fileFilter);
        }

        public void Unzip(string zipFileName, string targetDirectory, bool overwriteAlways)
        {
            // Never leaves any file already in targetDirectory untouched instead of replacing it.
            FastZip.Overwrite over = overwriteAlways ? FastZip.Overwrite.Always : FastZip.Overwrite.Never;
            FastZip fastZip = new FastZip();
            // The null arguments pass no confirm callback and no file or directory filter; file
            // dates are restored as FastZip's RestoreDateTimeOnExtract says (off by default).
            fastZip.ExtractZip(zipFileName, targetDirectory, over, null, null, null, fastZip.RestoreDateTimeOnExtract);
        }

        /// <summary>
        /// Only the first entry is extracted, whatever its name, into a file created at
        /// fullFileName.
        /// </summary>
        public void UnzipToFile(byte[] data, string fullFileName)
        {
            MemoryStream memoryS = new MemoryStream(data);
            FileStream streamWriter = File.Create(fullFileName);
            using (ZipInputStream s = new ZipInputStream(memoryS))
            {
                // The returned entry is not used; the call positions the stream at the start of
                // the first entry's data.
                s.GetNextEntry();
                int size = 2048;
                byte[] doneData = new byte[size];
                while (true)
                {
                    // Read returns decompressed bytes and 0 once the entry's data is used up,
                    // which ends the loop.
                    size = s.Read(doneData, 0, doneData.Length);
                    if (size > 0)
                    {
                        streamWriter.Write(doneData, 0, size);
                    }
                    else
                    {
                        break;
                    }
                }
                streamWriter.Close();
            }
        }
    }
}
