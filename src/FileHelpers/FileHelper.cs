/*
 * Builds storage paths and handles files and folders: it tests and lists them, reads and writes
 * bytes and text, copies, moves and deletes them, and sends files through the current ASP.NET
 * response. Public methods mostly take paths and data as object and pass them to small internal
 * forwarders at the end of the class, which cast them to string, Stream, FileInfo, TextWriter or
 * Encoding, so a wrong argument type fails with InvalidCastException at that cast. Most write,
 * copy and move methods create the target's folder first through
 * EnsureDirectoryOf(GetDirectoryPathOf(path)), because FileStream and File.Move cannot make
 * folders. The only shared state is the static fileLock, which TouchFile and AppendLockedText take
 * around creating and appending. Methods that map paths or write responses read
 * HttpContext.Current, so they work only while a request is in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Web;
using b3c5uQbiQqmUmk1YWwP;


namespace FileHelpers
{
    /// <summary>
    /// Holds no instance fields. The two path builders are instance methods, and every other member
    /// is static, so the class shares nothing between calls except fileLock.
    /// </summary>
    class FileHelper
    {
        /// <summary>
        /// Monitor object that TouchFile and AppendLockedText lock on, so that creating and
        /// appending from several threads of this process run one at a time; the static constructor
        /// assigns it before any member can run.
        /// </summary>
        private static object fileLock;

        //<summary>
        // 获取文件路径
        //</summary>
        //<param>文件储存路径,文件名称,文件扩展名</param>
        //<returns>文件路径</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string BuildFormattedPath<TName>(string srcPath, TName fileName, string extension)
        {
            // Only null is rejected. An empty srcPath stays empty after trimming, so the result
            // starts with '/', as in "/name.ext".
            if (srcPath == null)
            {
                throw new ArgumentNullException("srcPath");
            }
            // Trailing forward slashes are removed so that the format below puts exactly one '/'
            // between folder and name: "up//" becomes "up". Trailing backslashes are kept.
            srcPath = srcPath.TrimEnd('/');

            // AppendFormat formats fileName through its ToString, so any TName works, and a null
            // TName gives an empty name. For "up", 5 and "png" the path is "up/5.png".
            string filePath = new StringBuilder().AppendFormat("{0}/{1}.{2}", srcPath, fileName, extension).ToString();
            // The folder is taken again from the full built path rather than from srcPath. A
            // fileName that holds its own '/' parts, such as "a/b", therefore makes the nested
            // folder up/a the one to create.
            srcPath = Path.GetDirectoryName(filePath);
            // Directory.CreateDirectory, reached through EnsureDirectory, also creates every
            // missing parent folder, so a deep srcPath that does not exist yet is built in one
            // call.
            if (!DirectoryExists(srcPath))
            {
                EnsureDirectory(srcPath);
            }

            // Returns the path with the '/' separators as built, not the form GetDirectoryName
            // produced. Only the folder is created, never the file.
            return filePath;
        }


        //<summary>
        // 获取文件路径
        //</summary>
        //<param>文件储存路径,文件名称</param>
        //<returns>文件路径</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string BuildDatedPath<T>(string srcPath, string fileName)
        {
            if (srcPath == null)
            {
                throw new ArgumentNullException("srcPath");
            }
            // Trailing '/' is trimmed as in BuildFormattedPath, so the year folder joins srcPath
            // with a single slash.
            srcPath = srcPath.TrimEnd('/');

            // Year, month and day are written without zero padding, so month 3 becomes "3", not
            // "03". The clock is read once for all parts. For "up" and "a.jpg" the result is
            // up/<year>/<month>/<day>/a.jpg.
            DateTime now = DateTime.Now;
            // fileName is formatted as the last part. A null or empty name leaves the path ending
            // in the day folder followed by '/'.
            string filePath = new StringBuilder(srcPath).Append('/').AppendFormat("{0}/{1}/{2}/{3}", now.Year, now.Month, now.Day, fileName).ToString();
            // Only the dated folder chain is created, with all missing parents, so each new day
            // gets its own folder the first time a path for it is built.
            srcPath = Path.GetDirectoryName(filePath);
            if (!DirectoryExists(srcPath))
            {
                EnsureDirectory(srcPath);
            }

            return filePath;
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string MapServerPath(object path)
        {
            // Needs a live request. Outside one, HttpContext.Current is null and this throws
            // NullReferenceException.
            return HttpContext.Current.Server.MapPath((string)path);
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string AppendIndexToFileName(object fileName, int index)
        {
            // A null or empty name returns "" instead of throwing. A non-string argument still
            // throws at the cast.
            if (IsNullOrEmpty(fileName))
            {
                return "";
            }

            // Finds the last occurrence of the separator text returned for id 2274. Using the last
            // match keeps only the final part after it as the tail that follows the inserted
            // index.
            int dotIndex = LastIndexOfText(fileName, GetResourceString(2274));
            // A name without that separator cannot be split, so the result is "", not the
            // unchanged name.
            if (dotIndex == -1)
            {
                return "";
            }

            // With the name written as N + S + E, where S is the last separator match, the result
            // is N, then the text for id 3048, then the index digits, then S + E.
            string result = (string)ConcatFour(SubstringOf(fileName, 0, dotIndex), GetResourceString(3048), index.ToString(), SubstringOf(fileName, dotIndex, GetStringLength(fileName) - dotIndex));
            // Index -1 means no number: the two halves are joined again, which returns the
            // original name, and the numbered string built above is replaced.
            if (index == -1)
            {
                result = (string)ConcatTwo(SubstringOf(fileName, 0, dotIndex), SubstringOf(fileName, dotIndex, GetStringLength(fileName) - dotIndex));
            }

            return result;
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string BuildNumberedFileName(object directory, object fileName, int index)
        {
            string result;
            // A null or empty name gives "".
            if (IsNullOrEmpty(fileName))
            {
                return "";
            }
            // Negative indexes are clamped to 0, so -1 yields the same name as 0.
            // AppendIndexToFileName treats -1 differently.
            if (index < 0)
            {
                index = 0;
            }
            // The format text for id 14142 receives three arguments: the name without its
            // extension, the index, and the extension as Path.GetExtension returns it, with its
            // leading dot, or "" when the name has none.
            result = (string)FormatString(GetResourceString(14142), GetNameWithoutExtension(fileName), index, GetExtensionOf(fileName));
            // With no directory the bare name is returned. Otherwise Path.Combine joins the two,
            // adding a separator only when the directory lacks one.
            if (!IsNullOrEmpty(directory))
            {
                result = (string)CombinePath(directory, result);
            }
            return result;
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool DirectoryExists(object path)
        {
            // Directory.Exists returns false for null, an empty string or an invalid path rather
            // than throwing.
            return Directory.Exists((string)path);
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool FileExists(object path)
        {
            return File.Exists((string)path);
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsDirectoryEmpty(object path)
        {
            bool result;
            try
            {
                // GetFilesOf goes through GetFiles, which throws FileNotFoundException for a
                // missing folder, so a missing folder is an error here rather than an empty one.
                // True needs both no files and no subfolders.
                if (((Array)GetFilesOf(path)).Length == 0 && ((Array)GetDirectoriesOf(path)).Length == 0)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool HasFiles(object path, object pattern)
        {
            bool result;
            try
            {
                // Searches the top level only. A missing folder throws FileNotFoundException from
                // GetFilesMatching.
                if (((Array)GetFilesMatchingOf(path, pattern, false)).Length == 0)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool HasFilesInTree(object path, object pattern, bool recursive)
        {
            bool result;
            try
            {
                // Searches every subdirectory only when recursive is set. Returns true when any
                // file matches.
                if (((Array)GetFilesMatchingOf(path, pattern, recursive)).Length == 0)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void EnsureDirectory(object path)
        {
            // The check only skips the call for an existing folder. CreateDirectoryAt also builds
            // every missing parent.
            if (!IsDirectory(path))
            {

                CreateDirectoryAt(path);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void TouchFile(object path)
        {
            try
            {
                // An existing file is left untouched, neither truncated nor rewritten.
                if (!IsFile(path))
                {
                    // The parent folder is made first because FileStream cannot create folders.
                    // GetDirectoryPathOf gives the folder's full path.
                    EnsureDirectoryOf(GetDirectoryPathOf(path));
                    // The lock serialises this creation with AppendLockedText appends.
                    // OpenOrCreate opens a file that another caller created in the meantime
                    // instead of failing.
                    lock (fileLock)
                    {
                        // The empty using block opens the stream and closes it at once, which
                        // leaves a zero-length file.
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

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WriteAllBytes(object path, object bytes)
        {
            try
            {
                // Writes only when no file exists yet. For an existing file nothing is written and
                // no error is raised.
                if (!IsFile(path))
                {
                    EnsureDirectoryOf(GetDirectoryPathOf(path));
                    // FileInfo.Create opens a new read/write FileStream, and the using block
                    // closes it after the write.
                    using (FileStream stream = (FileStream)CreateFile(new System.IO.FileInfo((string)path)))
                    {
                        // The whole array is written. A null bytes argument throws, and the error
                        // is passed on to the caller.
                        WriteBytes(stream, bytes, 0, ((Array)bytes).Length);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WriteFileText(object path, object text)
        {
            // UTF-8 is passed through WriteFileTextEncodedCore back into WriteFileTextEncoded, so
            // the file is deleted and rewritten. Encoding.UTF8 makes the writer start the file
            // with a byte order mark.
            WriteFileTextEncodedCore(path, text, GetUtf8Encoding());

        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WriteFileTextEncoded(object path, object text, object encoding)
        {
            try
            {
                // The old file is removed first through DeleteFileOf, which checks existence once
                // more before File.Delete.
                if (IsFile(path))
                {
                    DeleteFileOf(path);
                }
                // After the delete this check normally holds, so the text goes into a fresh file.
                // If the file has reappeared in between, nothing is written.
                if (!IsFile(path))
                {
                    EnsureDirectoryOf(GetDirectoryPathOf(path));
                    using (FileStream stream = (FileStream)CreateFile(new System.IO.FileInfo((string)path)))
                    {
                        // Disposing the writer also closes the FileStream, and the outer using
                        // then closes it again, which Stream permits.
                        using (StreamWriter writer = new StreamWriter(stream, (Encoding)encoding))
                        {
                            WriteText(writer, text);
                            FlushWriter(writer);
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void MapExistingDirectory(object path)
        {
            // Missing folders are skipped without error.
            if (!IsDirectory(path))
            {
                return;
            }
            // MapPathOf resolves the path through HttpContext.Current, so even an existing path
            // needs a live request here.
            MapPathOf(path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void MapExistingFile(object path)
        {
            if (!IsFile(path))
            {
                return;
            }
            MapPathOf(path);
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetDirectoryPath(object path)
        {
            // FileInfo.Directory gives the parent folder as an absolute path, resolved against the
            // current directory for a relative input. The file itself need not exist.
            return (string)GetFullName(GetDirectoryOf(new System.IO.FileInfo((string)path)));
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int CountLines(object path)
        {
            // StreamReader uses a byte order mark when it finds one and otherwise reads the file
            // as UTF-8.
            using (StreamReader reader = new StreamReader((string)path))
            {
                int count = 0;
                // ReadLine returns null only at the end of the stream. An empty file counts 0, and
                // "a\nb\n" and "a\nb" both count 2.
                while (ReadLineFrom(reader) != null)
                {
                    count++;

                }
                return count;
            }
        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetFileSize(object path)
        {
            // FileInfo.Length is a long, and the checked cast to int throws OverflowException for
            // files above int.MaxValue bytes, about 2 GB. A missing file throws
            // FileNotFoundException.
            return checked((int)GetFileLength(new System.IO.FileInfo((string)path)));
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double GetFileSizeKilobytes(object path)
        {
            // Gives fractional kilobytes, so 1536 bytes gives 1.5. The long is converted to
            // double, so large files do not overflow here.
            return Convert.ToDouble(GetFileLength(new System.IO.FileInfo((string)path))) / 1024d;
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double GetFileSizeMegabytes(object path)
        {
            // Divides by 1024 twice: 3,145,728 bytes gives 3.0.
            return Convert.ToDouble(GetFileLength(new System.IO.FileInfo((string)path))) / 1024d / 1024d;
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string[] GetFiles(object path)
        {
            // A missing folder throws FileNotFoundException, not DirectoryNotFoundException. Only
            // top-level files are returned, each prefixed with the given path.
            if (!IsDirectory(path))
            {
                throw new FileNotFoundException();
            }
            return (string[])GetFilesFromDirectory(path);
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string[] GetFilesMatching(object path, object pattern, bool recursive)
        {
            if (!IsDirectory(path))
            {
                throw new FileNotFoundException();
            }

            try
            {
                if (recursive)
                {
                    // AllDirectories searches every subfolder. The pattern uses the '*' and '?'
                    // wildcards of Directory.GetFiles.
                    return (string[])GetFilesWithPattern(path, pattern, SearchOption.AllDirectories);
                }
                return (string[])GetFilesWithPattern(path, pattern, SearchOption.TopDirectoryOnly);
            }
            catch (IOException ex)
            {
                // Only IOException is caught and thrown again. Other errors, such as
                // UnauthorizedAccessException, pass straight to the caller.
                throw ex;
            }
        }

        //<summary>
        //获取指定目录中的子目录列表
        //</summary>
        //<param>文件目录</param>
        //<returns>子目录列表数组</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string[] GetDirectories(object path)
        {
            try
            {
                // No existence check is made first, so a missing folder raises
                // DirectoryNotFoundException, which is an IOException, and it is thrown again.
                return (string[])GetDirectoriesFromDirectory(path);
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string[] GetDirectoriesMatching(object path, object pattern, bool recursive)
        {
            try
            {
                // Unlike GetFilesMatching, this method does not check for a missing folder
                // beforehand, so the error comes from Directory.GetDirectories itself.
                if (recursive)
                {
                    return (string[])GetDirectoriesWithPattern(path, pattern, SearchOption.AllDirectories);
                }
                return (string[])GetDirectoriesWithPattern(path, pattern, SearchOption.TopDirectoryOnly);
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveText(object path, object text)
        {
            // Passes UTF-8 through SaveTextEncodedCore into SaveTextEncoded and then
            // File.WriteAllText.
            SaveTextEncodedCore(path, text, GetUtf8Encoding());

        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveTextEncoded(object path, object text, object encoding)
        {
            // File.WriteAllText creates or overwrites the file in one call but makes no folders,
            // so a missing folder throws DirectoryNotFoundException.
            WriteAllTextWithEncoding(path, text, encoding);
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AppendLockedText(object path, object text)
        {
            try
            {
                // Sharing fileLock with TouchFile means that appends from threads of this process
                // each land as a whole line and do not interleave.
                lock (fileLock)
                {
                    // Append mode creates the file when it is missing, but not its folder. A
                    // missing folder throws, and the error is passed on.
                    using (StreamWriter writer = new StreamWriter((string)path, true))
                    {
                        // WriteLine adds Environment.NewLine after the text. A StreamWriter opened
                        // on a path with no encoding given writes UTF-8 without a byte order mark.
                        WriteLineText(writer, text);
                    }
                }
            }
            catch
            {
                throw;
            }
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CopyFileIfExists(object sourcePath, object destPath)
        {
            // A missing source is ignored without error.
            if (!IsFile(sourcePath))
            {
                return;
            }
            try
            {
                EnsureDirectoryOf(GetDirectoryPathOf(destPath));
                // Overwrite is set, so an existing destination file is replaced. The destination's
                // folder was created just above.
                CopyFile(new System.IO.FileInfo((string)sourcePath), destPath, true);

            }
            catch
            {
                throw;
            }
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RenameFileWithSuffix(object sourcePath, object destDirectory)
        {
            if (!IsFile(sourcePath))
            {
                return;
            }
            try
            {
                // Only the name part is kept, and the file keeps that name in its new folder.
                string fileName = (string)GetFileNameOf(sourcePath);

                string targetPath;

                // Here destDirectory is the folder itself, not a file path, so it is passed
                // straight to EnsureDirectoryOf.
                EnsureDirectoryOf(destDirectory);
                // A file with the same name in the target folder is deleted first because
                // File.Move throws when the destination exists.
                if (IsFile(ConcatThree(destDirectory, GetResourceString(8962), fileName)))
                {
                    DeleteFileOf(ConcatThree(destDirectory, GetResourceString(8962), fileName));
                }
                // The separator for id 8962 is added only when destDirectory does not already end
                // with it. Both "d" and "d" + separator lead to "d" + separator + name.
                if (EndsWithText(destDirectory, GetResourceString(8962)))
                {
                    targetPath = (string)ConcatTwo(destDirectory, fileName);
                }
                else
                {
                    targetPath = (string)ConcatThree(destDirectory, GetResourceString(8962), fileName);
                }

                // File.Move keeps the content and removes the file from its old place.
                MoveFile(sourcePath, targetPath);
            }
            catch
            {
                throw;
            }
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void MoveFileIfExists(object sourcePath, object destPath)
        {
            // A missing source is ignored without error.
            if (!IsFile(sourcePath))
            {
                return;
            }
            try
            {
                // File.Move needs the destination folder to exist and the destination file to be
                // absent. Otherwise it throws, and the error is passed on.
                EnsureDirectoryOf(GetDirectoryPathOf(destPath));
                MoveFile(sourcePath, destPath);

            }
            catch
            {
                throw;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] ReadAllBytes(object stream)
        {
            try
            {
                // The buffer is sized from the stream length, which must fit in an int. One Read
                // call may return fewer bytes than asked, so reading goes on until the buffer is
                // full or the stream ends.
                byte[] buffer = new byte[GetStreamLength(stream)];
                int read = ReadBytes(stream, buffer, 0, ToInt32(GetStreamLength(stream)));
                int count = read;
                // Stops when a Read returns 0, meaning end of stream, or the buffer is full. For a
                // length of 10, a first read of 6 leaves 4 to ask for, and the next read of 4 ends
                // the loop. Reading starts at the stream's current position, so it fills the whole
                // buffer only for a stream at position 0.
                while (count > 0 && read < buffer.Length)
                {
                    count = ReadBytes(stream, buffer, read, buffer.Length - read);
                    read += count;
                }
                return buffer;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The stream is closed in every case, so passing a stream to this method hands its
                // ownership over.
                CloseStream(stream);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] ReadFileBytes(object path)
        {
            // GetFileSizeInt uses the checked cast in GetFileSize, so a file over int.MaxValue
            // bytes throws OverflowException before anything is opened.
            int length = GetFileSizeInt(path);

            byte[] buffer = new byte[length];
            using (FileStream stream = (FileStream)OpenFile(new System.IO.FileInfo((string)path), FileMode.Open))
            {
                // FileMode.Open throws FileNotFoundException if the file was removed between the
                // size check and the open.
                ReadBytes(stream, buffer, 0, length);
                return buffer;
            }

        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ReadAllText(object path)
        {
            // StreamReader still honours a byte order mark for another Unicode encoding when one
            // is present, even though UTF-8 is passed.
            return (string)ReadTextEncoded(path, GetUtf8Encoding());
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ReadAllTextEncoded(object path, object encoding)
        {
            // The reader is created outside the try, so a missing file throws before finally runs
            // and there is nothing to close.
            StreamReader reader = new StreamReader((string)path, (Encoding)encoding);
            try
            {
                return (string)ReadToEndText(reader);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Closing the reader also closes its underlying FileStream.
                CloseReader(reader);
            }
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetFileName(object path)
        {
            // Name is the last path part with its extension. The file need not exist.
            return (string)GetName(new System.IO.FileInfo((string)path));
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetNameBeforeFirstDot(object path)
        {
            // Splits on every '.' and keeps the first part: "a.b.c" gives "a", ".bashrc" gives "",
            // and a name without a dot is returned whole.
            return (string)((object[])SplitText(GetName(new System.IO.FileInfo((string)path)), new char[1] { '.' }))[0];
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetFileExtension(object path)
        {
            // FileInfo.Extension keeps the leading dot and only the final part, so "a.tar.gz"
            // gives ".gz". A name without a dot gives "".
            return (string)GetExtension(new System.IO.FileInfo((string)path));
        }

        /// <summary>
        /// 递归删除文件及或
        /// </summary>
        /// <param name="srcPath">待删除的目录路径</param>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void DeleteDirectoryContents(object srcPath)
        {
            //删除目录中所有的文件  
            string[] files;
            //删除文件  
            if (IsDirectory(srcPath))
            {
                string[] directories;
                // Only top-level files are listed here. Subfolders are removed as whole trees
                // below, and the folder itself stays in place.
                files = (string[])GetFilesOf(srcPath);

                for (int fileIndex = 0; fileIndex < files.Length; fileIndex++)
                {
                    // DeleteFileOf checks existence again, so a file that vanished after listing
                    // is skipped.
                    DeleteFileOf(files[fileIndex]);
                }
                //删除子目录  
                directories = (string[])GetDirectoriesOf(srcPath);
                int directoryIndex = 0;
                while (directoryIndex < directories.Length)
                {

                    // DeleteDirectoryOf calls Directory.Delete with recursive set, so each
                    // subfolder goes with all its content in one call.
                    DeleteDirectoryOf(directories[directoryIndex]);

                    directoryIndex++;


                }
            }
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ResetFile(object path)
        {
            //删除文件  
            DeleteFileAt(path);
            // TouchFile creates the file again, empty. File.Delete does not throw for a missing
            // file, so the path always ends up as a zero-length file unless its folder is missing,
            // in which case File.Delete throws DirectoryNotFoundException.
            TouchFileAt(path);

        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void DeleteFileIfExists(object path)
        {
            if (IsFile(path))
            {
                DeleteFileAt(path);
            }
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void DeleteDirectoryIfExists(object path)
        {
            if (IsDirectory(path))
            {
                // Recursive deletion removes the files and subfolders too. Without it, a folder
                // that is not empty would throw IOException.
                DeleteDirectoryAt(path, true);
            }

        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WriteTextToNewFile(object path, object text)
        {
            System.IO.FileInfo fileInfo;

            fileInfo = new System.IO.FileInfo((string)path);
            // DirectoryInfo.Create also creates missing parent folders.
            if (!Exists(GetDirectoryOf(fileInfo)))
            {
                CreateDirectoryInfo(GetDirectoryOf(fileInfo));
            }
            if (!Exists(fileInfo))
            {
                // The FileStream from Create is closed at once so the writer below can open the
                // same path.
                CloseStream(CreateFile(fileInfo));
            }
            // With append set to false any old content is replaced. Encoding.UTF8 makes the writer
            // begin the file with a byte order mark.
            StreamWriter writer = new StreamWriter((string)path, false, (Encoding)GetUtf8Encoding());
            try
            {
                WriteText(writer, text);
                FlushWriter(writer);
            }
            finally
            {
                // Close runs even if writing fails, so the file handle is not left open.
                CloseWriter(writer);
            }
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WriteTextWithEncodingName(object path, object text, object encodingName)
        {
            System.IO.FileInfo fileInfo;
            fileInfo = new System.IO.FileInfo((string)path);
            if (!Exists(GetDirectoryOf(fileInfo)))
            {
                CreateDirectoryInfo(GetDirectoryOf(fileInfo));
            }
            if (!Exists(fileInfo))
            {
                CloseStream(CreateFile(fileInfo));
            }
            // Encoding.GetEncoding takes a name such as "utf-16" and throws ArgumentException for
            // an unknown name. The lookup runs after the folder and the empty file already exist.
            StreamWriter writer = new StreamWriter((string)path, false, (Encoding)GetEncoding(encodingName));
            try
            {
                WriteText(writer, text);
                FlushWriter(writer);
            }
            finally
            {
                CloseWriter(writer);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SendFileResponse(object path)
        {
            // Sets the content type from the text for id 14166, sends the file and ends the
            // response. Each step reads HttpContext.Current again.
            SetContentType(GetResponse(GetHttpContext()), GetResourceString(14166));
            WriteFileResponse(GetResponse(GetHttpContext()), path);
            EndResponse(GetResponse(GetHttpContext()));
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SendFile(object path)
        {
            // Follows the same sequence as SendFileResponse, with the content type from the text
            // for id 14200.
            SetContentType(GetResponse(GetHttpContext()), GetResourceString(14200));
            WriteFileResponse(GetResponse(GetHttpContext()), path);
            EndResponse(GetResponse(GetHttpContext()));
        }

        //<summary>
        // 指定文件下载
        //</summary>
        //<param>下载文件路径</param>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SendFileAsDownload(object path)
        {
            // The content type comes from the text for id 14240.
            SetContentType(GetResponse(GetHttpContext()), GetResourceString(14240));
            WriteFileResponse(GetResponse(GetHttpContext()), path);
            //WriteFile是写文件到HTTP响应输出流,End是Response对象不继续执行页面了
            EndResponse(GetResponse(GetHttpContext()));
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SendFileInline(object path)
        {
            // The content type comes from the text for id 14286.
            SetContentType(GetResponse(GetHttpContext()), GetResourceString(14286));
            WriteFileResponse(GetResponse(GetHttpContext()), path);
            //WriteFile是写文件到HTTP响应输出流,End是Response对象不继续执行页面了
            EndResponse(GetResponse(GetHttpContext()));
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SendFileAndEnd(object path)
        {
            // No content type is set here, so the response keeps whatever type it already had.
            WriteFileResponse(GetResponse(GetHttpContext()), path);
            //WriteFile是写文件到HTTP响应输出流,End是Response对象不继续执行页面了
            EndResponse(GetResponse(GetHttpContext()));
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] ReadFileBytesStream(object path)
        {
            byte[] buffer = null;
            // Opens the file for reading. A missing file throws FileNotFoundException before the
            // try, so finally does not run.
            FileStream stream = (FileStream)OpenReadFile(new System.IO.FileInfo((string)path));
            try
            {
                // Length is read twice. ToInt32 throws OverflowException for files over
                // int.MaxValue bytes.
                buffer = new byte[GetStreamLength(stream)];

                ReadBytes(stream, buffer, 0, ToInt32(GetStreamLength(stream)));
            }
            finally
            {

                if (stream != null)

                    DisposeObject(stream);
            }
            return buffer;
        }


        static FileHelper()
        {
            // Runs once, before the class is first used, so both lock users share the same object.
            fileLock = new object();
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetHttpContext()
        {
            // Null outside an ASP.NET request, which makes the response helpers that use it throw
            // NullReferenceException.
            return HttpContext.Current;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetServer(object context)
        {
            return ((HttpContext)context).Server;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object MapPathOnServer(object server, object path)
        {
            return ((HttpServerUtility)server).MapPath((string)path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmpty(object value)
        {
            // null counts as empty, while a non-string argument throws InvalidCastException at the
            // cast.
            return string.IsNullOrEmpty((string)value);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetResourceString(int id)
        {
            // Looks up text by a numeric id in ResourceLookup. Callers in this class use the
            // result as separator, suffix, format and content type text.
            return ResourceLookup.Sla8iaY2ch(id);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LastIndexOfText(object value, object search)
        {
            // string.LastIndexOf(string) compares by the current culture, and it returns -1 when
            // the text is not found.
            return ((string)value).LastIndexOf((string)search);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SubstringOf(object value, int startIndex, int length)
        {
            // Throws ArgumentOutOfRangeException when the range runs past the end of the string.
            return ((string)value).Substring(startIndex, length);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object value)
        {
            return ((string)value).Length;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatFour(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatTwo(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetNameWithoutExtension(object path)
        {
            return Path.GetFileNameWithoutExtension((string)path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetExtensionOf(object path)
        {
            return Path.GetExtension((string)path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatString(object format, object arg0, object arg1, object arg2)
        {
            // Throws FormatException when the format refers to an argument index above 2.
            return string.Format((string)format, arg0, arg1, arg2);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CombinePath(object first, object second)
        {
            // When second is rooted, Path.Combine returns it alone and drops first.
            return Path.Combine((string)first, (string)second);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DirectoryExistsAt(object path)
        {
            return Directory.Exists((string)path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool FileExistsAt(object path)
        {
            return File.Exists((string)path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFilesOf(object path)
        {
            return GetFiles(path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDirectoriesOf(object path)
        {
            return GetDirectories(path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFilesMatchingOf(object path, object pattern, bool recursive)
        {
            return GetFilesMatching(path, pattern, recursive);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsDirectory(object path)
        {
            return DirectoryExists(path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateDirectoryAt(object path)
        {
            // Creates every missing parent and returns the DirectoryInfo. Callers in this class do
            // not use the return value.
            return Directory.CreateDirectory((string)path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsFile(object path)
        {
            return FileExists(path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDirectoryPathOf(object path)
        {
            return GetDirectoryPath(path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void EnsureDirectoryOf(object path)
        {
            EnsureDirectory(path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object value)
        {
            ((IDisposable)value).Dispose();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateFile(object fileInfo)
        {
            // Creates or truncates the file and returns an open read/write FileStream, which the
            // caller must close.
            return ((System.IO.FileInfo)fileInfo).Create();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteBytes(object stream, object buffer, int offset, int count)
        {
            ((Stream)stream).Write((byte[])buffer, offset, count);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding()
        {
            // Encoding.UTF8 makes a StreamWriter start a new file with a byte order mark.
            return Encoding.UTF8;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteFileTextEncodedCore(object path, object text, object encoding)
        {
            WriteFileTextEncoded(path, text, encoding);
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DeleteFileOf(object path)
        {
            // Forwards to DeleteFileIfExists, which tests existence before calling File.Delete.
            DeleteFileIfExists(path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteText(object writer, object text)
        {
            ((TextWriter)writer).Write((string)text);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FlushWriter(object writer)
        {
            ((TextWriter)writer).Flush();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object MapPathOf(object path)
        {
            return MapServerPath(path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDirectoryOf(object fileInfo)
        {
            return ((System.IO.FileInfo)fileInfo).Directory;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFullName(object info)
        {
            return ((System.IO.FileSystemInfo)info).FullName;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadLineFrom(object reader)
        {
            return ((System.IO.TextReader)reader).ReadLine();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static long GetFileLength(object fileInfo)
        {
            // Throws FileNotFoundException when the file does not exist, and also when the path is
            // a folder.
            return ((System.IO.FileInfo)fileInfo).Length;
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double LongToDouble(long value)
        {
            return Convert.ToDouble(value);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ConvertToDouble(double value)
        {
            return Convert.ToDouble(value);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFilesFromDirectory(object path)
        {
            // Returns paths prefixed with the given path, from the top level only, in no
            // guaranteed order.
            return Directory.GetFiles((string)path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFilesWithPattern(object path, object pattern, System.IO.SearchOption option)
        {
            // With a three-character extension pattern such as "*.txt", names with longer
            // extensions, such as ".txte", also match.
            return Directory.GetFiles((string)path, (string)pattern, option);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDirectoriesFromDirectory(object path)
        {
            return Directory.GetDirectories((string)path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDirectoriesWithPattern(object path, object pattern, System.IO.SearchOption option)
        {
            return Directory.GetDirectories((string)path, (string)pattern, option);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SaveTextEncodedCore(object path, object text, object encoding)
        {
            SaveTextEncoded(path, text, encoding);
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteAllTextWithEncoding(object path, object text, object encoding)
        {
            File.WriteAllText((string)path, (string)text, (Encoding)encoding);
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteLineText(object writer, object text)
        {
            ((TextWriter)writer).WriteLine((string)text);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CopyFile(object fileInfo, object destPath, bool overwrite)
        {
            // Returns a FileInfo for the copy. With overwrite false, an existing target would
            // throw IOException.
            return ((FileInfo)fileInfo).CopyTo((string)destPath, overwrite);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFileNameOf(object path)
        {
            return GetFileName(path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatThree(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool EndsWithText(object value, object suffix)
        {
            // string.EndsWith(string) compares by the current culture.
            return ((string)value).EndsWith((string)suffix);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MoveFile(object sourcePath, object destPath)
        {
            // Throws IOException when the destination exists and FileNotFoundException when the
            // source is gone.
            File.Move((string)sourcePath, (string)destPath);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static long GetStreamLength(object stream)
        {
            // Throws NotSupportedException for a stream that cannot seek, so ReadAllBytes needs a
            // seekable stream.
            return ((Stream)stream).Length;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ToInt32(long value)
        {
            // Convert.ToInt32 throws OverflowException above int.MaxValue.
            return Convert.ToInt32(value);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ReadBytes(object stream, object buffer, int offset, int count)
        {
            // Returns the number of bytes actually read, which can be fewer than requested, and 0
            // at the end of the stream.
            return ((Stream)stream).Read((byte[])buffer, offset, count);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloseStream(object stream)
        {
            ((Stream)stream).Close();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetFileSizeInt(object path)
        {
            return GetFileSize(path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object OpenFile(object fileInfo, System.IO.FileMode mode)
        {
            // FileInfo.Open(FileMode) opens with read/write access and no sharing, so other
            // handles to the file conflict while it is open.
            return ((System.IO.FileInfo)fileInfo).Open(mode);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadTextEncoded(object path, object encoding)
        {
            return ReadAllTextEncoded(path, encoding);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadToEndText(object reader)
        {
            return ((TextReader)reader).ReadToEnd();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloseReader(object reader)
        {
            ((System.IO.TextReader)reader).Close();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetName(object info)
        {
            return ((System.IO.FileSystemInfo)info).Name;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SplitText(object value, object separators)
        {
            // Split with no options never returns an empty array, so even an empty name yields one
            // element and index 0 exists.
            return ((string)value).Split((char[])separators);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetExtension(object info)
        {
            return ((System.IO.FileSystemInfo)info).Extension;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DeleteDirectoryOf(object path)
        {
            DeleteDirectoryIfExists(path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DeleteFileAt(object path)
        {
            File.Delete((string)path);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void TouchFileAt(object path)
        {
            TouchFile(path);
        }


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DeleteDirectoryAt(object path, bool recursive)
        {
            Directory.Delete((string)path, recursive);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool Exists(object info)
        {
            // FileSystemInfo.Exists is cached after its first query, so a FileInfo reused after a
            // file is created keeps reporting false until Refresh is called.
            return ((FileSystemInfo)info).Exists;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CreateDirectoryInfo(object directoryInfo)
        {
            ((System.IO.DirectoryInfo)directoryInfo).Create();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloseWriter(object writer)
        {
            ((TextWriter)writer).Close();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEncoding(object name)
        {
            return Encoding.GetEncoding((string)name);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetResponse(object context)
        {
            return ((HttpContext)context).Response;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetContentType(object response, object contentType)
        {
            ((HttpResponse)response).ContentType = (string)contentType;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteFileResponse(object response, object path)
        {
            ((HttpResponse)response).WriteFile((string)path);
        }

        /// <summary>
        /// HttpResponse.End stops the request by raising ThreadAbortException, so code that follows
        /// a Send call in the caller does not run.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void EndResponse(object response)
        {
            ((HttpResponse)response).End();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object OpenReadFile(object fileInfo)
        {
            // OpenRead opens read-only and lets other readers share the file.
            return ((FileInfo)fileInfo).OpenRead();
        }
    }
}
