/*
 * Builds virtual paths under "~/Admin/...", creates, reads, writes, copies, moves and deletes
 * files and folders, and sends files to the current HTTP response. The path builders format a
 * virtual path, map it to a physical one through MapServerPath, and create the containing folder
 * with EnsureDirectory before returning the virtual path. Most writers first call
 * GetParentDirectoryPath and then EnsureDirectory, so callers need not prepare folders. The static
 * syncRoot lock serialises only CreateFileIfMissing's create and AppendTextLocked's append within
 * one process. Several helpers take fixed strings from LookupString by numeric id. Most parameters
 * are typed object and cast, so a non-string argument throws InvalidCastException.
 */
using System;
using System.IO;
using System.Text;
using System.Web;


namespace FileIO
{
    /// <summary>
    /// File操作相關方法
    /// </summary>
    class FileHelper
    {
        /// <summary>
        /// Static, so one lock is shared by every caller in the process. It guards only the blocks
        /// that lock on it and does nothing against other processes or other methods that write the
        /// same file.
        /// </summary>
        private static readonly object syncRoot = new object();

        #region 靜態方法
        #region 路徑相關
        /// <summary>組合檔案虛擬路徑，目錄不存在就建立</summary>
        /// <param name="path">虛擬目錄</param>
        /// <param name="category">分類</param>
        /// <param name="fileName">檔名</param>
        /// <returns>虛擬路徑</returns>
        public string FormatPathWithDirectory<T>(string path, T category, string fileName)
        {
            // The result combines path, category and fileName. category is formatted with its
            // ToString, so an enum gives its name. For example, path "news/", category 3 and
            // fileName "a.jpg" give "~/Admin/news/files/3/a.jpg".
            if (path == null)
                throw new ArgumentNullException("path is empty.");
            // TrimEnd removes every trailing slash, so "news//" becomes "news" and the format
            // string does not produce a doubled separator.
            path = path.TrimEnd('/');
            var result = new StringBuilder().AppendFormat("~/Admin/{0}/files/{1}/{2}", path, category, fileName).ToString();
            // The virtual path is mapped under the site, and Path.GetDirectoryName drops the file
            // name, so only the containing folder is created and the file itself is not.
            path = Path.GetDirectoryName(MapServerPath(result));
            // EnsureDirectory checks again, and Directory.CreateDirectory also creates any missing
            // parent folders, so one call builds the whole chain.
            if (!DirectoryExists(path))
            {
                EnsureDirectory(path);
            }
            // The virtual path is returned, not the mapped physical one, so callers that need a
            // disk path must map it again.
            return result;
        }

        /// <summary>組合以日期分類的檔案虛擬路徑，目錄不存在就建立</summary>
        /// <param name="path">虛擬目錄</param>
        /// <param name="fileName">檔名</param>
        /// <returns>虛擬路徑</returns>
        public string DatedPathWithDirectory<T>(string path, string fileName)
        {
            if (path == null)
                throw new ArgumentNullException("path is empty.");
            path = path.TrimEnd('/');
            // The date is read from DateTime.Now once. Month and day are not zero-padded, so 5
            // March gives ".../3/5/" and not ".../03/05/".
            DateTime now = DateTime.Now;
            // The path contains a literal "files/files" segment followed by year, month and day
            // folders. For example, path "cms" and fileName "a.pdf" on 5 March give
            // "~/Admin/cms/files/files/{year}/3/5/a.pdf".
            var result = new StringBuilder().AppendFormat("~/Admin/{0}/files/files/{1}/{2}/{3}/{4}", path, now.Year, now.Month, now.Day, fileName).ToString();
            path = Path.GetDirectoryName(MapServerPath(result));
            if (!DirectoryExists(path))
            {
                EnsureDirectory(path);
            }
            return result;
        }


        /// <summary>虛擬路徑->實體路徑</summary>
        /// <param name="path">虛擬路徑(相對於網站目錄)</param>
        /// <returns>實體路徑</returns>
        public static string MapServerPath(object path)
        {
            // HttpContext.Current is null outside an ASP.NET request, so this, and every method
            // that calls it, throws NullReferenceException there. Server.MapPath resolves "~"
            // against the application root.
            return HttpContext.Current.Server.MapPath((string)path);
        }

        /// <summary>在檔名最後一個分隔字元前插入序號</summary>
        /// <param name="fileName">檔案名</param>
        /// <param name="index">序號(-1 表示不插入)</param>
        /// <returns>檔名</returns>
        public static string AppendIndexBeforeExtension(object fileName, int index)
        {
            // An empty result is returned both for a null or empty name and for a name without the
            // LookupString(2274) text. In those cases the caller gets "" and not the input.
            string result = "";
            if (string.IsNullOrEmpty((string)fileName))
            {
                return result;
            }
            string name = (string)fileName;
            // The name is split at the last occurrence of that text. The string overload of
            // LastIndexOf compares using the current culture.
            int position = name.LastIndexOf(LookupString(2274));
            if (position == -1)
            {
                return result;
            }
            // For a name "report" + S + "pdf", where S is the looked-up text at position 6, index
            // 2 gives "report" + LookupString(3048) + "2" + S + "pdf".
            if (index != -1)
            {
                return name.Substring(0, position) + LookupString(3048) + index.ToString() + name.Substring(position, name.Length - position);
            }
            // With index -1 the two substrings join back into the original name unchanged.
            return name.Substring(0, position) + name.Substring(position, name.Length - position);
        }

        /// <summary>組合含序號的檔名</summary>
        /// <param name="directory">目錄</param>
        /// <param name="fileName">檔名</param>
        /// <param name="index">序號</param>
        /// <returns>檔名</returns>
        public static string BuildUniqueFileName(object directory, object fileName, int index)
        {
            // A null or empty fileName gives "" whatever directory is passed.
            if (string.IsNullOrEmpty((string)fileName))
            {
                return "";
            }
            // Negative indexes are clamped, so -1 and -5 both produce the same name as 0.
            if (index < 0)
            {
                index = 0;
            }
            // The LookupString(14142) format receives the name without extension as {0}, the index
            // as {1} and the extension with its leading dot as {2}. For "docs/report.pdf" these
            // are "report", the index and ".pdf". Any folder part of fileName is dropped here.
            string result = string.Format(LookupString(14142), Path.GetFileNameWithoutExtension((string)fileName), index, Path.GetExtension((string)fileName));
            if (string.IsNullOrEmpty((string)directory))
            {
                return result;
            }
            // Path.Combine adds a separator between directory and name only when directory does
            // not already end with one.
            result = Path.Combine((string)directory, result);
            return result;
        }
        #endregion

        #region 目錄方法
        /// <summary>目錄是否存在</summary>
        /// <param name="path">目錄</param>
        /// <returns>存否</returns>
        public static bool DirectoryExists(object path)
        {
            // Directory.Exists returns false rather than throwing for null, malformed or
            // inaccessible paths. The cast still throws for a non-string.
            return Directory.Exists((string)path);
        }

        /// <summary>檔案是否存在</summary>
        /// <param name="path">檔名</param>
        /// <returns>存否</returns>
        public static bool FileExists(object path)
        {
            // File.Exists returns false for a path that names a directory, and also for null or
            // inaccessible paths.
            return File.Exists((string)path);
        }

        /// <summary>目錄是否為空(無檔案及子目錄)</summary>
        /// <param name="path">目錄</param>
        /// <returns>是否為空</returns>
        public static bool IsFolderEmpty(object path)
        {
            bool isEmpty = false;
            try
            {
                // A missing folder makes GetFilesInDirectory throw FileNotFoundException, so this
                // reports an error instead of returning true. The && means subfolders are listed
                // only when there are no files.
                if (GetFilesInDirectory(path).Length == 0 && GetSubdirectories(path).Length == 0)
                {
                    isEmpty = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return isEmpty;
        }

        /// <summary>目錄中是否有符合篩選條件的檔案(不含子目錄)</summary>
        /// <param name="path">目錄</param>
        /// <param name="filter">檔名之篩選條件</param>
        /// <returns>是否有檔案</returns>
        public static bool FilesMatchPattern(object path, object filter)
        {
            bool hasFiles = false;
            try
            {
                // Equivalent to FilesMatchPatternRecursive with containSubDir false. filter uses
                // the * and ? wildcards of Directory.GetFiles, and a missing folder throws
                // FileNotFoundException.
                if (GetFilesInDirectoryPattern(path, filter, false).Length != 0)
                {
                    hasFiles = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return hasFiles;
        }

        /// <summary>目錄中是否有符合篩選條件的檔案(包含子目錄)</summary>
        /// <param name="path">目錄</param>
        /// <param name="filter">檔名之篩選條件</param>
        /// <param name="containSubDir">是否包含子目錄</param>
        /// <returns>是否有檔案</returns>
        public static bool FilesMatchPatternRecursive(object path, object filter, bool containSubDir)
        {
            bool hasFiles = false;
            try
            {
                // Subdirectories are searched only when containSubDir is set.
                if (GetFilesInDirectoryPattern(path, filter, containSubDir).Length != 0)
                {
                    hasFiles = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return hasFiles;
        }

        /// <summary>目錄不存在就建立</summary>
        /// <param name="path">目錄</param>
        public static void EnsureDirectory(object path)
        {
            if (!DirectoryExists(path))
            {
                // CreateDirectory does nothing for a folder that exists, so the check above only
                // skips the call.
                Directory.CreateDirectory((string)path);
            }
        }
        #endregion

        #region 檔案方法
        /// <summary>檔案不存在則新建檔案</summary>
        /// <param name="path">檔名</param>
        public static void CreateFileIfMissing(object path)
        {
            try
            {
                if (!FileExists(path))
                {
                    // GetParentDirectoryPath goes through FileInfo, so a relative path is resolved
                    // against the process's current directory.
                    EnsureDirectory(GetParentDirectoryPath(path));

                    // The existence test sits outside the lock, so two threads can both pass it.
                    // OpenOrCreate then makes the second one open the existing file without
                    // truncating it, so no content is lost.
                    lock (syncRoot)
                    {
                        // 建立檔案
                        using (FileStream stream = new FileStream((string)path, FileMode.OpenOrCreate))
                        {
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>新增檔案</summary>
        /// <param name="path">檔名</param>
        /// <param name="buffer">檔案內容</param>
        public static void WriteBytesToFile(object path, object buffer)
        {
            try
            {
                // An existing file is left untouched and the buffer is not written. Any failure is
                // passed on to the caller.
                if (!FileExists(path))
                {
                    EnsureDirectory(GetParentDirectoryPath(path));
                    // FileInfo.Create creates or truncates the file. Here it runs only after the
                    // check above found no file. A null buffer fails at the Length access.
                    using (FileStream stream = new FileInfo((string)path).Create())
                    {
                        stream.Write((byte[])buffer, 0, ((byte[])buffer).Length);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>以UTF-8編碼新增檔案</summary>
        /// <param name="path">檔名</param>
        /// <param name="buffer">檔案內容</param>
        public static void SaveTextFile(object path, object buffer)
        {
            SaveTextFileWithEncoding(path, buffer, Encoding.UTF8);
        }

        /// <summary>以指定編碼新增檔案</summary>
        /// <param name="path">檔名</param>
        /// <param name="buffer">檔案內容</param>
        /// <param name="encoding">指定編碼</param>
        public static void SaveTextFileWithEncoding(object path, object buffer, object encoding)
        {
            try
            {
                // The old file is deleted first, so the write below always replaces the content
                // rather than being skipped as in WriteBytesToFile.
                if (FileExists(path))
                {
                    DeleteFileIfExists(path);
                }

                // After a successful delete this is true. It would only skip the write if the file
                // reappeared in between.
                if (!FileExists(path))
                {
                    EnsureDirectory(GetParentDirectoryPath(path));
                    using (FileStream stream = new FileInfo((string)path).Create())
                    {
                        // With Encoding.UTF8, as passed by SaveTextFile, StreamWriter writes a
                        // UTF-8 byte order mark at the start of the file. Disposing the writer
                        // also closes the FileStream.
                        using (StreamWriter writer = new StreamWriter(stream, (Encoding)encoding))
                        {
                            writer.Write((string)buffer);
                            writer.Flush();
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>目錄存在時轉換為實體路徑</summary>
        /// <param name="path">目錄</param>
        public static void MapExistingDirectory(object path)
        {
            if (!DirectoryExists(path))
            {
                return;
            }
            MapServerPath(path);
        }

        /// <summary>檔案存在時轉換為實體路徑</summary>
        /// <param name="path">檔名</param>
        public static void MapExistingFile(object path)
        {
            if (!FileExists(path))
            {
                return;
            }
            MapServerPath(path);
        }

        /// <summary>取得檔案所在目錄</summary>
        /// <param name="path">檔名</param>
        /// <returns>目錄</returns>
        public static string GetParentDirectoryPath(object path)
        {
            // FileInfo.Directory is null for a root path such as "C:\", so that input throws
            // NullReferenceException here and in every writer that calls this.
            return new FileInfo((string)path).Directory.FullName;
        }

        /// <summary>計算檔案行數</summary>
        /// <param name="path">檔名</param>
        /// <returns>行數</returns>
        public static int CountLines(object path)
        {
            // StreamReader defaults to UTF-8 and treats \n, \r and \r\n as line ends. An empty
            // file gives 0. "a\nb\n" and "a\nb" both give 2, because a trailing line end does not
            // add an empty line.
            using (StreamReader reader = new StreamReader((string)path))
            {
                int count = 0;
                while (reader.ReadLine() != null)
                {
                    // 累加
                    count++;
                }
                return count;
            }
        }

        /// <summary>取得檔案大小</summary>
        /// <param name="path">檔名</param>
        /// <returns>檔案大小(長度)</returns>
        public static int GetFileLength(object path)
        {
            // FileInfo.Length is a long. The checked cast throws OverflowException for files of 2
            // GB or more.
            return checked((int)new FileInfo((string)path).Length);
        }

        /// <summary>取得檔案大小(KB)</summary>
        /// <param name="path">檔名</param>
        /// <returns>檔案大小(KB)</returns>
        public static double GetFileSizeKilobytes(object path)
        {
            // No rounding is applied. For example, 1536 bytes give 1.5.
            return Convert.ToDouble(new FileInfo((string)path).Length) / 1024d;
        }

        /// <summary>取得檔案大小(MB)</summary>
        /// <param name="path">檔名</param>
        /// <returns>檔案大小(MB)</returns>
        public static double GetFileSizeMegabytes(object path)
        {
            // For example, 1048576 bytes give 1.0 and 524288 bytes give 0.5.
            return Convert.ToDouble(new FileInfo((string)path).Length) / 1024d / 1024d;
        }

        /// <summary>取得檔案清單(包含路徑)</summary>
        /// <param name="path">目錄</param>
        /// <returns>陣列</returns>
        public static string[] GetFilesInDirectory(object path)
        {
            // 目錄不存在
            if (!DirectoryExists(path))
            {
                // A missing folder throws FileNotFoundException without a message, not
                // DirectoryNotFoundException. Only top-level files are returned, as full paths, in
                // no guaranteed order.
                throw new FileNotFoundException();
            }
            return Directory.GetFiles((string)path);
        }

        /// <summary>取得檔案清單(包含路徑)</summary>
        /// <param name="path">目錄</param>
        /// <param name="filter">檔名之篩選條件</param>
        /// <param name="containSubDir">是否包含子目錄</param>
        /// <returns>陣列</returns>
        public static string[] GetFilesInDirectoryPattern(object path, object filter, bool containSubDir)
        {
            // 目錄不存在
            if (!DirectoryExists(path))
            {
                // The same missing-folder rule as GetFilesInDirectory applies, so
                // FilesMatchPattern and FilesMatchPatternRecursive inherit it.
                throw new FileNotFoundException();
            }

            try
            {
                if (containSubDir)
                {
                    // With AllDirectories the whole tree is searched before the array is returned,
                    // so large trees take time and memory in one call.
                    return Directory.GetFiles((string)path, (string)filter, SearchOption.AllDirectories);
                }
                else
                {
                    return Directory.GetFiles((string)path, (string)filter, SearchOption.TopDirectoryOnly);
                }
            }
            catch (IOException ex)
            {
                // Only IOException passes through this catch. Other exceptions, such as
                // UnauthorizedAccessException, propagate directly.
                throw ex;
            }
        }

        /// <summary>取得子目錄清單(包含路徑)</summary>
        /// <param name="path">目錄</param>
        /// <returns>陣列</returns>
        public static string[] GetSubdirectories(object path)
        {
            try
            {
                // There is no existence check here, so a missing folder surfaces as
                // DirectoryNotFoundException from Directory.GetDirectories, unlike the
                // FileNotFoundException raised by the file listings.
                return Directory.GetDirectories((string)path);
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }

        /// <summary>取得子目錄清單(包含路徑)</summary>
        /// <param name="path">目錄</param>
        /// <param name="filter">目錄之篩選條件</param>
        /// <param name="containSubDir">是否包含子目錄</param>
        /// <returns>陣列</returns>
        public static string[] GetSubdirectoriesPattern(object path, object filter, bool containSubDir)
        {
            try
            {
                if (containSubDir)
                {
                    // Matching folders are returned at any depth below path, not just the direct
                    // children.
                    return Directory.GetDirectories((string)path, (string)filter, SearchOption.AllDirectories);
                }
                else
                {
                    return Directory.GetDirectories((string)path, (string)filter, SearchOption.TopDirectoryOnly);
                }
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }

        /// <summary>以UTF-8編碼寫入檔案</summary>
        /// <param name="path">檔名</param>
        /// <param name="buffer">檔案內容</param>
        public static void WriteAllText(object path, object buffer)
        {
            WriteAllTextWithEncoding(path, buffer, Encoding.UTF8);
        }

        /// <summary>以指定編碼寫入檔案</summary>
        /// <param name="path">檔名</param>
        /// <param name="buffer">檔案內容</param>
        /// <param name="encoding">指定編碼</param>
        public static void WriteAllTextWithEncoding(object path, object buffer, object encoding)
        {
            // File.WriteAllText creates or overwrites the file but does not create missing
            // folders, unlike SaveTextFileWithEncoding, which calls EnsureDirectory. With
            // Encoding.UTF8 a byte order mark is written.
            File.WriteAllText((string)path, (string)buffer, (Encoding)encoding);
        }

        /// <summary>寫入文字</summary>
        /// <param name="path">檔名</param>
        /// <param name="text">文字</param>
        public static void AppendTextLocked(object path, object text)
        {
            try
            {
                // The lock serialises appends only among callers in this process that use
                // syncRoot, so lines from concurrent calls are not interleaved.
                lock (syncRoot)
                {
                    // The true argument appends and creates the file if it is absent. This
                    // constructor uses UTF-8 without a byte order mark, and a missing folder
                    // throws DirectoryNotFoundException.
                    using (StreamWriter writer = new StreamWriter((string)path, true))
                    {
                        writer.WriteLine((string)text);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>复制文件</summary>
        /// <param name="srcPath">原始路径</param>
        /// <param name="destPath">目標路徑</param>
        public static void CopyFileSafely(object srcPath, object destPath)
        {
            // srcPath不存在
            if (!FileExists(srcPath))
            {
                // A missing source file is silently skipped. Copy errors are passed on, and the
                // existing destination is overwritten.
                return;
            }
            // The destination folder is created first, because CopyTo does not create missing
            // folders.
            try
            {
                // 設定目標路徑
                EnsureDirectory(GetParentDirectoryPath(destPath));
                // 複製
                new FileInfo((string)srcPath).CopyTo((string)destPath, true);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>移動檔案到目錄（如有同名檔案，先刪除）</summary>
        /// <param name="srcPath">原始路徑</param>
        /// <param name="destPath">目標目錄</param>
        public static void MoveFileWithSuffix(object srcPath, object destPath)
        {
            // srcPath不存在
            if (!FileExists(srcPath))
            {
                return;
            }
            try
            {
                // 檔名
                string fileName = GetFileName(srcPath);
                // Here destPath is a folder, not a file path. The source's own file name is kept,
                // and the separator text comes from LookupString(8962).
                string directory = (string)destPath;
                string separator = LookupString(8962);
                EnsureDirectory(directory);
                // A file of the same name in the target folder is deleted first, because File.Move
                // throws when the target exists.
                if (FileExists(directory + separator + fileName))
                {
                    DeleteFileIfExists(directory + separator + fileName);
                }
                string target;
                // The separator is added only when the folder does not already end with it, so
                // "out" and "out" + separator produce the same target.
                if (directory.EndsWith(separator))
                {
                    target = directory + fileName;
                }
                else
                {
                    target = directory + separator + fileName;
                }
                File.Move((string)srcPath, target);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>移動文件</summary>
        /// <param name="path">原始路徑</param>
        /// <param name="destPath">目標路徑</param>
        public static void MoveFile(object path, object destPath)
        {
            // srcPath不存在
            if (!FileExists(path))
            {
                return;
            }
            // File.Move fails if destPath already exists. That failure, like any other, is passed
            // on and the source stays in place.
            try
            {
                // 設定目標路徑
                EnsureDirectory(GetParentDirectoryPath(destPath));
                // 移動
                File.Move((string)path, (string)destPath);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>讀取串流內容(二進位值)</summary>
        /// <param name="stream">串流</param>
        /// <returns>串流內容</returns>
        public static byte[] ReadStreamToBytes(object stream)
        {
            Stream input = (Stream)stream;
            // The buffer is sized from Length, so the stream must be seekable. A single Read call
            // may return fewer bytes than requested, so reading goes on until the buffer is full or
            // the stream ends. The stream is closed on every path, including when an exception is
            // thrown.
            try
            {
                // 定義儲存空間
                byte[] buffer = new byte[input.Length];
                // 讀取資料
                int read = input.Read(buffer, 0, Convert.ToInt32(input.Length));
                // count holds the result of the last Read, so an empty stream, or one already at
                // its end, skips the loop. For example, with Length 10 and a first read of 4, the
                // loop asks for 6 more.
                int count = read;
                while (count > 0 && read < buffer.Length)
                {
                    count = input.Read(buffer, read, buffer.Length - read);
                    read += count;
                }
                // The buffer is always returned at its full Length. If the stream ends early, the
                // unread tail stays zero.
                return buffer;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // 關閉串流
                input.Close();
            }
        }

        /// <summary>讀取檔案(二進位值)</summary>
        /// <param name="filePath">檔名</param>
        /// <returns>檔案內容</returns>
        public static byte[] ReadAllBytes(object filePath)
        {
            // GetFileLength throws OverflowException for files of 2 GB or more before the file is
            // opened.
            int length = GetFileLength(filePath);
            byte[] buffer = new byte[length];
            // FileInfo.Open(FileMode) opens with read/write access and no sharing, so a read-only
            // file, or one held open by another process, makes this throw. ReadFileBytes opens
            // read-only instead.
            using (FileStream stream = new FileInfo((string)filePath).Open(FileMode.Open))
            {
                stream.Read(buffer, 0, length);
                return buffer;
            }
        }

        /// <summary>載入文字檔，並以UTF-8編碼格式解碼</summary>
        /// <param name="path">檔名</param>
        /// <returns>檔案內容</returns>
        public static string ReadAllText(object path)
        {
            return ReadAllTextWithEncoding(path, Encoding.UTF8);
        }

        /// <summary>載入文字檔</summary>
        /// <param name="path">檔名</param>
        /// <param name="encoding">編碼格式</param>
        /// <returns>檔案內容</returns>
        public static string ReadAllTextWithEncoding(object path, object encoding)
        {
            // StreamReader also detects byte order marks by default, so a file that starts with
            // one is decoded by that encoding rather than the one passed.
            StreamReader reader = new StreamReader((string)path, (Encoding)encoding);
            try
            {
                return reader.ReadToEnd();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>取得檔名(含副檔名，不含路徑)</summary>
        /// <param name="filePath">檔名</param>
        /// <returns>檔名</returns>
        public static string GetFileName(object filePath)
        {
            // FileInfo.Name needs no existing file. "C:\a\b.txt" gives "b.txt".
            return new FileInfo((string)filePath).Name;
        }

        /// <summary>取得檔名(第一個「.」之前的部分)</summary>
        /// <param name="path">檔名</param>
        /// <returns>檔名</returns>
        public static string GetNameBeforeFirstDot(object path)
        {
            // Everything from the first dot on is dropped. "archive.tar.gz" gives "archive", and
            // ".gitignore" gives "".
            return new FileInfo((string)path).Name.Split(new char[] { '.' })[0];
        }

        /// <summary>取得副檔名</summary>
        /// <param name="path">檔名</param>
        /// <returns>副檔名</returns>
        public static string GetFileExtension(object path)
        {
            // The extension keeps its dot and only the last one counts. "archive.tar.gz" gives
            // ".gz", and a name without a dot gives "".
            return new FileInfo((string)path).Extension;
        }
        #endregion

        #region 刪除文字檔,目錄及指定目錄下的所有檔案
        /// <summary>清空目錄下的所有檔案及子目錄</summary>
        /// <param name="path">目錄</param>
        public static void DeleteDirectoryContents(object path)
        {
            // A missing folder returns silently here, whereas GetFilesInDirectory would throw.
            // Files go first, then each subfolder recursively, and the folder itself is kept.
            if (!DirectoryExists(path))
            {
                return;
            }
            string[] files = GetFilesInDirectory(path);
            for (int i = 0; i < files.Length; i++)
            {
                DeleteFileIfExists(files[i]);
            }
            string[] directories = GetSubdirectories(path);
            for (int i = 0; i < directories.Length; i++)
            {
                DeleteDirectoryIfExists(directories[i]);
            }
        }

        /// <summary>刪除檔案後重新建立空檔案</summary>
        /// <param name="path">檔名</param>
        public static void RecreateEmptyFile(object path)
        {
            // File.Delete does nothing for a missing file, so a path that never existed also ends
            // up as a new empty file, as long as its folder exists.
            File.Delete((string)path);
            CreateFileIfMissing(path);
        }

        /// <summary>刪除檔案</summary>
        /// <param name="path">檔名</param>
        public static void DeleteFileIfExists(object path)
        {
            if (FileExists(path))
            {
                File.Delete((string)path);
            }
        }

        /// <summary>刪除目錄(包含其中所有檔案及子目錄)</summary>
        /// <param name="path">目錄</param>
        public static void DeleteDirectoryIfExists(object path)
        {
            if (DirectoryExists(path))
            {
                // The recursive flag deletes all contents. A read-only file inside makes the whole
                // call throw partway through.
                Directory.Delete((string)path, true);
            }
        }
        #endregion

        #region 輸出文字檔
        /// <summary>寫入檔案</summary>
        /// <param name="fileName">檔名</param>
        /// <param name="content">文字</param>
        public static void OverwriteTextFile(object fileName, object content)
        {
            // 建立 FileInfo Instance
            FileInfo fileInfo = new FileInfo((string)fileName);
            // Directory.Create builds any missing parent folders as well.
            if (!fileInfo.Directory.Exists)
            {
                // 若目錄不存在
                fileInfo.Directory.Create();
            }
            if (!fileInfo.Exists)
            {
                // 若檔案不存在
                fileInfo.Create().Close();
            }
            // append false truncates any existing content. Encoding.UTF8 writes a byte order mark
            // first.
            using (StreamWriter writer = new StreamWriter(
                (string)fileName, false, Encoding.UTF8))
            {
                writer.Write((string)content);
                writer.Flush();
                // 關閉檔案
                writer.Close();
            }
        }

        /// <summary>寫入檔案</summary>
        /// <param name="fileName">檔名</param>
        /// <param name="content">文字</param>
        /// <param name="encoding">編碼格式</param>
        public static void OverwriteTextFileWithEncoding(object fileName, object content, object encoding)
        {
            // 建立 FileInfo Instance
            FileInfo fileInfo = new FileInfo((string)fileName);
            if (!fileInfo.Directory.Exists)
            {
                // 若目錄不存在
                fileInfo.Directory.Create();
            }
            if (!fileInfo.Exists)
            {
                // 若檔案不存在
                fileInfo.Create().Close();
            }
            using (StreamWriter writer = new StreamWriter(
                (string)fileName, false, Encoding.GetEncoding((string)encoding)))
            {
                writer.Write((string)content);
                writer.Flush();
                // 關閉檔案
                writer.Close();
            }
        }
        #endregion

        #region 在網頁上直接輸出檔案(網頁回應串流寫檔)
        /// <summary>將檔案輸出至網頁回應</summary>
        /// <param name="path">檔名</param>
        public static void ServeFileAsDownload(object path)
        {
            // ServeFileAsDownload, ServeFileInline, ServeFileConditionally and
            // ServeFileAsAttachment differ only in the LookupString id used for ContentType, and
            // none of them sets any other header. Response.End stops the request by throwing
            // ThreadAbortException, so code after the call never runs and an enclosing catch sees
            // that exception.
            HttpResponse response = HttpContext.Current.Response;
            response.ContentType = LookupString(14166);
            response.WriteFile((string)path);
            response.End();
        }

        /// <summary>將檔案輸出至網頁回應</summary>
        /// <param name="path">檔名</param>
        public static void ServeFileInline(object path)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.ContentType = LookupString(14200);
            response.WriteFile((string)path);
            response.End();
        }

        /// <summary>將檔案輸出至網頁回應</summary>
        /// <param name="path">檔名</param>
        public static void ServeFileConditionally(object path)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.ContentType = LookupString(14240);
            response.WriteFile((string)path);
            response.End();
        }

        /// <summary>將檔案輸出至網頁回應</summary>
        /// <param name="path">檔名</param>
        public static void ServeFileAsAttachment(object path)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.ContentType = LookupString(14286);
            response.WriteFile((string)path);
            response.End();
        }

        /// <summary>將檔案輸出至網頁回應</summary>
        /// <param name="path">檔名</param>
        public static void ServeFileAndEnd(object path)
        {
            // No ContentType is set, so the response keeps whatever type it already had, which is
            // text/html by default.
            HttpContext.Current.Response.WriteFile((string)path);
            HttpContext.Current.Response.End();
        }

        /// <summary>取得檔案(二進位值)</summary>
        /// <param name="filePath">檔名</param>
        /// <returns>檔案內容</returns>
        public static byte[] ReadFileBytes(object filePath)
        {
            byte[] buffer = null; // 暫存用的陣列
            // OpenRead opens read-only with read sharing, so read-only files work here. A file of
            // 2 GB or more fails when the buffer is sized or converted to Int32.
            using (FileStream stream = new FileInfo((string)filePath).OpenRead())
            {
                buffer = new byte[stream.Length];
                // 讀取資料
                stream.Read(buffer, 0, Convert.ToInt32(stream.Length));
            }
            return buffer;
        }
        #endregion
        #endregion

        /// <summary>
        /// Every looked-up string in this class comes through here, and the id is passed on
        /// unchanged to b3c5uQbiQqmUmk1YWwP.ResourceLookup.Sla8iaY2ch.
        /// </summary>
        private static string LookupString(int id)
        {
            return b3c5uQbiQqmUmk1YWwP.ResourceLookup.Sla8iaY2ch(id);
        }
    }
}
