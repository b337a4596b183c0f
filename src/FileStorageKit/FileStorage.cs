/*
 * Provides static file and folder helpers for an ASP.NET application. They build and prepare
 * paths, test for files and folders, list, read, write, copy, move and delete files, and send a
 * file as the current HTTP response. Most public methods take Object arguments, cast them to
 * String, and work through small internal static wrappers that forward to System.IO, System.Web,
 * the text lookup or another method here. Most write, copy and move methods first create the
 * target's folder through EnsureParentDirectory. The static SyncRoot is the one piece of shared
 * state and is locked by TouchFile and AppendTextLocked. Errors are passed on to the caller, and
 * MapServerPath and the send methods read HttpContext.Current, so they need a live request.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;

namespace FileStorageKit {

    internal partial class FileStorage {
        /// <summary>
        /// Lock object shared by TouchFile and AppendTextLocked; no other write method locks it. It
        /// is assigned in the static constructor.
        /// </summary>
        private static object SyncRoot;

        /// <summary>
        /// Builds a path from a fixed prefix text plus pathPattern, with value filling {0} and
        /// fileName filling {1}. It creates the result's folder when that folder is missing, so the
        /// caller can write to the path at once. A null pattern throws ArgumentNullException, and a
        /// format item {2} or higher makes AppendFormat throw FormatException because only two
        /// arguments are given.
        /// </summary>
        public String FormatPath<T>(String pathPattern, T value, String fileName) {
            if (pathPattern == null) {
                throw new ArgumentNullException(b3c5uQbiQqmUmk1YWwP.ResourceLookup.Sla8iaY2ch(13992));
            }
            // Trailing slashes are cut so the last segment of the result is the file part. For
            // "up/{0}/{1}/" with value 7 and fileName "a.txt", the text after the prefix becomes
            // "up/7/a.txt", and "up/7" is the folder that gets created.
            pathPattern = pathPattern.TrimEnd(new Char[] { '/' });
            String result = new StringBuilder(b3c5uQbiQqmUmk1YWwP.ResourceLookup.Sla8iaY2ch(14062)).AppendFormat(pathPattern, value, fileName).ToString();
            pathPattern = System.IO.Path.GetDirectoryName(result);
            if (!DirectoryExists(pathPattern)) {
                EnsureDirectory(pathPattern);
            }
            return result;
        }

        /// <summary>
        /// Works like FormatPath, but {0} is the year, {1} the month, {2} the day and {3} the file
        /// name. A null pattern throws ArgumentNullException.
        /// </summary>
        public String GetDatedPath<T>(String pathPattern, String fileName) {
            if (pathPattern == null) {
                throw new ArgumentNullException(b3c5uQbiQqmUmk1YWwP.ResourceLookup.Sla8iaY2ch(13992));
            }
            pathPattern = pathPattern.TrimEnd(new Char[] { '/' });
            // DateTime.Now is read once for all parts, using the server's local time.
            DateTime now = DateTime.Now;
            // Month and day are plain integers, so month 3 is written as "3" under {1} and as "03"
            // only when the pattern says {1:00}. A folder is therefore made for each distinct day
            // the method is called on.
            String result = new StringBuilder(b3c5uQbiQqmUmk1YWwP.ResourceLookup.Sla8iaY2ch(14092)).AppendFormat(pathPattern, now.Year, now.Month, now.Day, fileName).ToString();
            pathPattern = System.IO.Path.GetDirectoryName(result);
            if (!DirectoryExists(pathPattern)) {
                EnsureDirectory(pathPattern);
            }
            return result;
        }

        /// <summary>
        /// Turns a virtual or relative path into a physical one with HttpServerUtility.MapPath of
        /// the current request.
        /// </summary>
        public static String MapServerPath(Object path) {
            return (String)MapPathOf(GetServerUtility(GetCurrentContext()), path);
        }

        /// <summary>
        /// Inserts a text from the lookup followed by number just before the last match of another
        /// lookup text in fileName. A null or empty name, or a name without that text, yields an
        /// empty string rather than the input.
        /// </summary>
        public static String InsertIndexBeforeExtension(Object fileName, Int32 number) {
            String result = "";
            if (IsNullOrEmpty(fileName)) {
                return result;
            }
            // String.LastIndexOf(string) compares using the current culture. A value of -1 ends
            // the method with the empty result.
            Int32 index = LastIndexOfText(fileName, LookupText(2274));
            if (index == -1) {
                return result;
            }
            // The name is cut at index. The tail keeps the matched text, so the number lands in
            // front of it. For index 4 in a 9-character name, the parts are 4 and 5 characters
            // long.
            result = (String)ConcatFour(SubstringOf(fileName, 0, index), LookupText(3048), number.ToString(), SubstringOf(fileName, index, GetTextLength(fileName) - index));
            // With number -1 the two halves are simply joined again, so the result equals fileName
            // and carries no number.
            if (number == -1) {
                result = (String)ConcatTwo(SubstringOf(fileName, 0, index), SubstringOf(fileName, index, GetTextLength(fileName) - index));
            }
            return result;
        }

        /// <summary>
        /// Formats the stem, index and extension through a format text from the lookup.
        /// Path.GetExtension keeps the dot, for example ".csv". The directory is put in front when
        /// one is given. A null or empty fileName returns an empty string.
        /// </summary>
        public static String BuildNumberedFileName(Object directory, Object fileName, Int32 index) {
            if (IsNullOrEmpty(fileName)) {
                return "";
            }
            // A negative index is clamped, so -5 and 0 give the same name.
            if (index < 0) {
                index = 0;
            }
            String result = (String)FormatText(LookupText(14142), GetFileNameWithoutExtension(fileName), index, GetExtensionOf(fileName));
            if (!IsNullOrEmpty(directory)) {
                // Path.Combine adds a separator only when directory does not already end in one.
                result = (String)CombinePaths(directory, result);
            }
            return result;
        }

        /// <summary>
        /// Directory.Exists returns false, without throwing, for null, invalid or inaccessible
        /// paths and for a path that names a file.
        /// </summary>
        public static Boolean DirectoryExists(Object path) {
            return System.IO.Directory.Exists((String)path);
        }

        /// <summary>
        /// File.Exists likewise returns false for null, invalid or inaccessible paths and for a
        /// path that names a folder.
        /// </summary>
        public static Boolean FileExists(Object path) {
            return System.IO.File.Exists((String)path);
        }

        /// <summary>
        /// Returns true only when the folder has no files and no subfolders at its top level. The
        /// listing goes through GetDirectoryFiles, so a missing folder throws FileNotFoundException
        /// instead of returning false.
        /// </summary>
        public static Boolean IsDirectoryEmpty(Object path) {
            Boolean result = false;
            try {
                if (((Array)ListFiles(path)).Length == 0) {
                    // Subfolders are counted but not searched, so a folder holding one empty
                    // subfolder counts as not empty.
                    if (((Array)ListSubdirectories(path)).Length == 0) {
                        result = true;
                    }
                    else {
                        result = false;
                    }
                }
                else {
                    result = false;
                }
            }
            catch (System.Exception exc) {
                throw exc;
            }
            return result;
        }

        /// <summary>
        /// Checks only the top level for file names that match a wildcard pattern such as "*.txt".
        /// A missing folder throws FileNotFoundException from GetFilesWithPattern.
        /// </summary>
        public static Boolean HasMatchingFiles(Object path, Object pattern) {
            Boolean result = false;
            try {
                if (((Array)ListFilesMatching(path, pattern, false)).Length == 0) {
                    result = false;
                }
                else {
                    result = true;
                }
            }
            catch (System.Exception exc) {
                throw exc;
            }
            return result;
        }

        /// <summary>
        /// Searches the subfolders too when recursive is set. It returns true when any matching
        /// file is found.
        /// </summary>
        public static Boolean HasMatchingFilesRecursive(Object path, Object pattern, Boolean recursive) {
            Boolean result = false;
            try {
                // A missing top folder throws FileNotFoundException before any search starts.
                if (((Array)ListFilesMatching(path, pattern, recursive)).Length == 0) {
                    result = false;
                }
                else {
                    result = true;
                }
            }
            catch (System.Exception exc) {
                throw exc;
            }
            return result;
        }

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders, so one call builds a
        /// whole chain like a/b/c. If path names an existing file, the check fails and the create
        /// throws IOException.
        /// </summary>
        public static void EnsureDirectory(Object path) {
            if (!IsDirectory(path)) {
                CreateDirectoryAt(path);
            }
        }

        /// <summary>
        /// Creates an empty file, and its parent folder, only when the file is missing. An existing
        /// file is left untouched. Any exception is passed on to the caller.
        /// </summary>
        public static void TouchFile(Object path) {
            try {
                if (!IsFile(path)) {
                    // The parent comes from FileInfo as a full path, so a relative path resolves
                    // against the process's current directory.
                    EnsureParentDirectory(GetParentOf(path));
                    // The existence check runs outside the lock, so two threads can both reach
                    // this point. OpenOrCreate lets the second one open the file the first made
                    // instead of failing.
                    lock (SyncRoot) {
                        // The empty using block opens and closes the stream at once, leaving a
                        // zero-byte file.
                        using (System.IO.FileStream stream = new System.IO.FileStream((String)path, System.IO.FileMode.OpenOrCreate)) {
                        }
                    }
                }
            }
            catch {
                throw;
            }
        }

        /// <summary>
        /// Writes the bytes only when no file exists yet. An existing file is kept as it is, and
        /// failures are passed on.
        /// </summary>
        public static void WriteBytesToFile(Object path, Object data) {
            try {
                if (!IsFile(path)) {
                    EnsureParentDirectory(GetParentOf(path));
                    // FileInfo.Create opens the new file for reading and writing. The using closes
                    // it after the single write.
                    using (System.IO.FileStream stream = (System.IO.FileStream)CreateFileInfo(new System.IO.FileInfo((String)path))) {
                        // data must be a byte array. Any other type throws on the cast, and that
                        // is passed on too.
                        WriteStreamBytes(stream, data, 0, ((byte[])data).Length);
                    }
                }
            }
            catch {
                throw;
            }
        }

        /// <summary>
        /// Replaces the file's text as UTF-8 by way of WriteTextFileWithEncoding. Encoding.UTF8
        /// puts a byte-order mark at the start of the new file.
        /// </summary>
        public static void WriteTextFileUtf8(Object path, Object text) {
            WriteTextFileDelegate(path, text, GetUtf8Encoding());
        }

        /// <summary>
        /// Deletes any existing file, then creates it again with its parent folder and writes text
        /// in the given encoding. A null text writes nothing and leaves an empty file. A null
        /// encoding makes the StreamWriter throw after the file was created, which also leaves it
        /// empty.
        /// </summary>
        public static void WriteTextFileWithEncoding(Object path, Object text, Object encoding) {
            try {
                if (IsFile(path)) {
                    // The old file is removed before the new one is made, so its content is gone
                    // even if a later step fails.
                    RemoveExistingFile(path);
                }
                // After a successful delete this check is false, so the create branch runs for
                // both new and existing paths.
                if (!IsFile(path)) {
                    EnsureParentDirectory(GetParentOf(path));
                    using (System.IO.FileStream stream = (System.IO.FileStream)CreateFileInfo(new System.IO.FileInfo((String)path))) {
                        // The writer is flushed before both usings close. If the write throws, the
                        // error is passed on and a partial file may remain.
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(stream, (System.Text.Encoding)encoding)) {
                            WriteText(writer, text);
                            FlushWriter(writer);
                        }
                    }
                }
            }
            catch {
                throw;
            }
        }

        public static void MapExistingDirectory(Object path) {
            if (!IsDirectory(path)) {
                return;
            }
            ResolveServerPath(path);
        }

        public static void MapExistingFile(Object path) {
            if (!IsFile(path)) {
                return;
            }
            ResolveServerPath(path);
        }

        /// <summary>
        /// Returns the full path of the folder that holds path, resolving a relative path against
        /// the current directory. For example, "data/x.txt" gives the absolute path of "data".
        /// Neither the file nor the folder has to exist.
        /// </summary>
        public static String GetParentDirectoryPath(Object path) {
            return (String)GetFullName(GetDirectoryInfo(new System.IO.FileInfo((String)path)));
        }

        /// <summary>
        /// Counts lines as StreamReader.ReadLine splits them. CR, LF and CRLF each end a line, and
        /// a trailing line break adds no extra line. So "a\nb\n" and "a\nb" both count 2, and an
        /// empty file counts 0. The reader uses UTF-8 unless a byte-order mark says otherwise.
        /// </summary>
        public static Int32 CountLines(Object path) {
            Int32 result = 0;
            using (System.IO.StreamReader reader = new System.IO.StreamReader((String)path)) {
                while (ReadLineFrom(reader) != null) {
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// The long length is cast to Int32 with a check that throws OverflowException from 2 GB
        /// on. FileInfo throws when the file is missing.
        /// </summary>
        public static Int32 GetFileLength(Object path) {
            return checked((Int32)GetFileLengthValue(new System.IO.FileInfo((String)path)));
        }

        public static Double GetFileSizeKb(Object path) {
            Double result = ToDouble(GetFileLengthValue(new System.IO.FileInfo((String)path))) / 1024d;
            return ToDoubleValue(result);
        }

        /// <summary>
        /// Divides by 1024 twice: 3145728 bytes gives 3.0 and 524288 bytes gives 0.5. A missing
        /// file throws FileNotFoundException from FileInfo.Length.
        /// </summary>
        public static Double GetFileSizeMb(Object path) {
            return ToDoubleValue(ToDouble(GetFileLengthValue(new System.IO.FileInfo((String)path))) / 1024d / 1024d);
        }

        /// <summary>
        /// Returns the files directly inside path, not those in subfolders. Each entry is built by
        /// Directory.GetFiles from path as given, so a relative path gives relative entries. A
        /// missing folder throws FileNotFoundException with no message rather than
        /// DirectoryNotFoundException.
        /// </summary>
        public static String[] GetDirectoryFiles(Object path) {
            if (!IsDirectory(path)) {
                throw new System.IO.FileNotFoundException();
            }
            return (String[])GetFilePaths(path);
        }

        /// <summary>
        /// The pattern takes the * and ? wildcards of Directory.GetFiles, and recursive chooses
        /// AllDirectories over TopDirectoryOnly. A missing folder throws FileNotFoundException.
        /// Only IOException is caught and thrown again; UnauthorizedAccessException from a
        /// protected subfolder passes through as it is.
        /// </summary>
        public static String[] GetFilesWithPattern(Object path, Object pattern, Boolean recursive) {
            if (!IsDirectory(path)) {
                throw new System.IO.FileNotFoundException();
            }
            try {
                if (recursive) {
                    return (String[])GetFilePathsWithPattern(path, pattern, System.IO.SearchOption.AllDirectories);
                }
                return (String[])GetFilePathsWithPattern(path, pattern, System.IO.SearchOption.TopDirectoryOnly);
            }
            catch (System.IO.IOException exc) {
                throw exc;
            }
        }

        /// <summary>
        /// Lists top-level folders only. There is no existence check here, so a missing path
        /// reaches Directory.GetDirectories and throws DirectoryNotFoundException, which is an
        /// IOException.
        /// </summary>
        public static String[] GetSubdirectories(Object path) {
            try {
                return (String[])GetDirectoryPaths(path);
            }
            catch (System.IO.IOException exc) {
                throw exc;
            }
        }

        /// <summary>
        /// Matches folder names against a wildcard pattern. With recursive set, matching folders at
        /// any depth below path are returned. As in GetSubdirectories, a missing path throws
        /// DirectoryNotFoundException.
        /// </summary>
        public static String[] GetSubdirectoriesWithPattern(Object path, Object pattern, Boolean recursive) {
            try {
                if (recursive) {
                    return (String[])GetDirectoryPathsWithPattern(path, pattern, System.IO.SearchOption.AllDirectories);
                }
                return (String[])GetDirectoryPathsWithPattern(path, pattern, System.IO.SearchOption.TopDirectoryOnly);
            }
            catch (System.IO.IOException exc) {
                throw exc;
            }
        }

        /// <summary>
        /// Goes through File.WriteAllText, which creates or truncates the file, unlike
        /// WriteTextFileUtf8, which deletes it first. File.WriteAllText does not create a missing
        /// parent folder, so that case throws DirectoryNotFoundException.
        /// </summary>
        public static void WriteTextFile(Object path, Object text) {
            WriteAllTextDelegate(path, text, GetUtf8Encoding());
        }

        /// <summary>
        /// Truncates and rewrites the file in one call. The stream is closed whether the call
        /// returns or throws.
        /// </summary>
        public static void WriteAllTextWithEncoding(Object path, Object text, Object encoding) {
            System.IO.File.WriteAllText((String)path, (String)text, (System.Text.Encoding)encoding);
        }

        /// <summary>
        /// Appends text and a line ending, creating the file when it is missing. The StreamWriter's
        /// default UTF-8 is used. The lock keeps lines from different threads from interleaving,
        /// and errors are passed on.
        /// </summary>
        public static void AppendTextLocked(Object path, Object text) {
            try {
                // SyncRoot is static, so one append blocks appends to every path, not just the
                // same one. It does not coordinate with other processes.
                lock (SyncRoot) {
                    using (System.IO.StreamWriter writer = new System.IO.StreamWriter((String)path, true)) {
                        WriteLineText(writer, text);
                    }
                }
            }
            catch {
                throw;
            }
        }

        /// <summary>
        /// A missing source makes this do nothing. The destination's folder is created and an
        /// existing destination is overwritten, with errors passed on.
        /// </summary>
        public static void CopyFileTo(Object source, Object destination) {
            if (!IsFile(source)) {
                return;
            }
            try {
                // The destination's parent folder is resolved to a full path and created before
                // the copy, so CopyTo does not fail on a missing folder.
                EnsureParentDirectory(GetParentOf(destination));
                // With overwrite set to true, CopyTo replaces an existing destination file.
                CopyFileInfoTo(new System.IO.FileInfo((String)source), destination, true);
            }
            catch {
                throw;
            }
        }

        /// <summary>
        /// Moves source into directory under its own file name and replaces a file of that name
        /// already there. A missing source does nothing, and the directory is created before
        /// anything else happens.
        /// </summary>
        public static void MoveFileToDirectory(Object source, Object directory) {
            String target = null;
            if (!IsFile(source)) {
                return;
            }
            try {
                String fileName = (String)GetFileNameOf(source);
                EnsureParentDirectory(directory);
                // The check and the delete join directory, the separator text and the name as they
                // stand.
                if (IsFile(ConcatThree(directory, LookupText(8962), fileName))) {
                    RemoveExistingFile(ConcatThree(directory, LookupText(8962), fileName));
                }
                // When directory already ends with the separator text, the target is directory
                // plus name. Otherwise the separator goes between them, so File.Move gets a single
                // separator in both cases.
                if (EndsWithText(directory, LookupText(8962))) {
                    target = (String)ConcatTwo(directory, fileName);
                }
                else {
                    target = (String)ConcatThree(directory, LookupText(8962), fileName);
                }
                System.IO.File.Move((String)source, target);
            }
            catch {
                throw;
            }
        }

        /// <summary>
        /// File.Move throws when the destination exists. That error, like any other, is passed on,
        /// and the source stays in place.
        /// </summary>
        public static void MoveFile(Object source, Object destination) {
            if (!IsFile(source)) {
                return;
            }
            try {
                // Only the destination's folder is created. The last segment of destination
                // becomes the moved file's new name.
                EnsureParentDirectory(GetParentOf(destination));
                System.IO.File.Move((String)source, (String)destination);
            }
            catch {
                throw;
            }
        }

        /// <summary>
        /// Reads a seekable stream from its current position into a buffer sized by the stream's
        /// full Length. The stream is closed in finally on success and on error, so the caller
        /// cannot use it afterwards. A stream without Length support throws NotSupportedException,
        /// and the close still runs.
        /// </summary>
        public static Byte[] ReadStreamBytes(Object stream) {
            try {
                Byte[] buffer = new Byte[GetStreamLength(stream)];
                // A single Read call may return fewer bytes than asked for, so reading goes on
                // until the buffer is full or the stream ends.
                Int32 read = ReadStreamBytesInto(stream, buffer, 0, ToInt32(GetStreamLength(stream)));
                Int32 count = read;
                // Example: with Length 10 and a first Read of 4, read is 4 and the loop asks for 6
                // more at offset 4. If a Read returns 0 before the buffer is full, the loop ends
                // and the unread tail stays zero.
                while (count > 0 && read < buffer.Length) {
                    count = ReadStreamBytesInto(stream, buffer, read, buffer.Length - read);
                    read += count;
                }
                return buffer;
            }
            catch (System.Exception exc) {
                throw exc;
            }
            finally {
                CloseStream(stream);
            }
        }

        /// <summary>
        /// Sizes the buffer with GetFileLength before opening anything. A missing file therefore
        /// throws FileNotFoundException, and a file of 2 GB or more throws OverflowException.
        /// </summary>
        public static Byte[] ReadFileBytes(Object path) {
            Int32 length = GetFileLengthInt(path);
            Byte[] buffer = new Byte[length];
            // FileInfo.Open with only a mode asks for read and write access with no sharing. A
            // read-only file, or one held open by another handle, fails here.
            using (System.IO.FileStream stream = (System.IO.FileStream)OpenFileInfo(new System.IO.FileInfo((String)path), System.IO.FileMode.Open)) {
                ReadStreamBytesInto(stream, buffer, 0, length);
                return buffer;
            }
        }

        /// <summary>
        /// Reads the whole file as UTF-8. A byte-order mark in the file takes precedence, because
        /// the StreamReader constructor used here detects it.
        /// </summary>
        public static String ReadText(Object path) {
            return (String)ReadTextWithEncodingDelegate(path, GetUtf8Encoding());
        }

        public static String ReadTextWithEncoding(Object path, Object encoding) {
            // The finally closes the reader and the using then disposes it again, which has no
            // further effect.
            using (System.IO.StreamReader reader = new System.IO.StreamReader((String)path, (System.Text.Encoding)encoding)) {
                try {
                    return (String)ReadToEndText(reader);
                }
                catch (System.Exception exc) {
                    throw exc;
                }
                finally {
                    CloseReader(reader);
                }
            }
        }

        /// <summary>
        /// FileInfo.Name is the last path segment, so "dir/report.csv" gives "report.csv".
        /// </summary>
        public static String GetFileName(Object path) {
            return (String)GetNameOf(new System.IO.FileInfo((String)path));
        }

        public static String GetFileStem(Object path) {
            // Splits the name at every dot and keeps the first piece. So "report.final.csv" gives
            // "report", a name without a dot comes back whole, and ".config" gives an empty
            // string. BuildNumberedFileName instead uses Path.GetFileNameWithoutExtension, which
            // gives "report.final" for the same name.
            return (String)((Object[])SplitText(GetNameOf(new System.IO.FileInfo((String)path)), new Char[] { '.' }))[0];
        }

        public static String GetFileExtension(Object path) {
            // The extension starts at the last dot and keeps it: "report.final.csv" gives ".csv",
            // and a name without a dot gives an empty string.
            return (String)GetExtensionOfInfo(new System.IO.FileInfo((String)path));
        }

        /// <summary>
        /// Empties a folder but keeps the folder itself. Top-level files are deleted one by one,
        /// then each subfolder is removed with everything in it. A missing folder does nothing, and
        /// the first delete that fails throws and stops the rest.
        /// </summary>
        public static void DeleteDirectoryContents(Object path) {
            if (!IsDirectory(path)) {
                return;
            }
            String[] files = (String[])ListFiles(path);
            for (Int32 fileIndex = 0; fileIndex < files.Length; fileIndex++) {
                RemoveExistingFile(files[fileIndex]);
            }
            String[] directories = (String[])ListSubdirectories(path);
            for (Int32 directoryIndex = 0; directoryIndex < directories.Length; directoryIndex++) {
                DeleteDirectoryIfExistsDelegate(directories[directoryIndex]);
            }
        }

        public static void RecreateFile(Object path)
        {
            // File.Delete does not throw when the file is missing, so this also serves for a new
            // path. TouchFile then leaves an empty file at path and creates its folder if needed.
            DeleteFileRaw(path);
            TouchFileDelegate(path);
        }

        /// <summary>
        /// Reached through RemoveExistingFile by WriteTextFileWithEncoding, MoveFileToDirectory and
        /// DeleteDirectoryContents.
        /// </summary>
        public static void DeleteFileIfExists(Object path)
        {
            if (IsFile(path))
            {
                DeleteFileRaw(path);
            }
        }

        public static void DeleteDirectoryIfExists(Object path) {
            if (IsDirectory(path)) {
                // With recursive set to true, the folder is removed together with all files and
                // subfolders beneath it.
                DeleteDirectoryRaw(path, true);
            }
        }

        /// <summary>
        /// Replaces the file's content with text as UTF-8. The folder and an empty file are created
        /// first when they are missing. The StreamWriter opens with append false, which truncates
        /// an existing file before the new text is written.
        /// </summary>
        public static void OverwriteTextFileUtf8(Object path, Object text) {
            System.IO.FileInfo info = new System.IO.FileInfo((String)path);
            if (!ExistsOf(GetDirectoryInfo(info))) {
                CreateDirectoryInfo(GetDirectoryInfo(info));
            }
            if (!ExistsOf(info)) {
                // The new file's handle is closed at once so the StreamWriter below can open the
                // same file.
                CloseStream(CreateFileInfo(info));
            }
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter((String)path, false, ((System.Text.Encoding)GetUtf8Encoding()))) {
                WriteText(writer, text);
                FlushWriter(writer);
                // Close after Flush releases the file, so the Dispose at the end of the using has
                // nothing left to do.
                CloseWriter(writer);
            }
        }

        /// <summary>
        /// Takes the same steps as OverwriteTextFileUtf8, with the encoding found by name through
        /// Encoding.GetEncoding, for example "utf-8" or "us-ascii".
        /// </summary>
        public static void OverwriteTextFileWithEncoding(Object path, Object text, Object encodingName) {
            System.IO.FileInfo info = new System.IO.FileInfo((String)path);

            if (!ExistsOf(GetDirectoryInfo(info))) {
                CreateDirectoryInfo(GetDirectoryInfo(info));
            }
            if (!ExistsOf(info)) {
                CloseStream(CreateFileInfo(info));
            }

            // The name is looked up only here, after the folder and file exist. An unknown name
            // therefore throws ArgumentException and leaves an empty file where none existed
            // before.
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter((String)path, false, ((System.Text.Encoding)GetEncodingByName(encodingName)))) {
                WriteText(writer, text);
                FlushWriter(writer);
                CloseWriter(writer);
            }
        }

        /// <summary>
        /// Sets a content type text from the lookup, writes the file into the current response and
        /// ends it. HttpResponse.End stops the request by throwing ThreadAbortException, so code
        /// after a call to this or the other send methods does not run.
        /// </summary>
        public static void SendFileResponse(Object path) {
            SetContentType(GetResponse(GetCurrentContext()), LookupText(14166));
            WriteFileToResponse(GetResponse(GetCurrentContext()), path);
            EndResponse(GetResponse(GetCurrentContext()));
        }

        /// <summary>
        /// Differs from SendFileResponse only in the lookup key used for the content type.
        /// SendFileWithType and SendFileInline follow the same three steps with their own keys.
        /// </summary>
        public static void SendFileAsDownload(Object path) {
            SetContentType(GetResponse(GetCurrentContext()), LookupText(14200));
            WriteFileToResponse(GetResponse(GetCurrentContext()), path);
            EndResponse(GetResponse(GetCurrentContext()));
        }

        public static void SendFileWithType(Object path) {
            SetContentType(GetResponse(GetCurrentContext()), LookupText(14240));
            WriteFileToResponse(GetResponse(GetCurrentContext()), path);
            EndResponse(GetResponse(GetCurrentContext()));
        }

        public static void SendFileInline(Object path) {
            SetContentType(GetResponse(GetCurrentContext()), LookupText(14286));
            WriteFileToResponse(GetResponse(GetCurrentContext()), path);
            EndResponse(GetResponse(GetCurrentContext()));
        }

        /// <summary>
        /// Leaves the response's content type as it was set before the call.
        /// </summary>
        public static void SendFileAndEnd(Object path) {
            WriteFileToResponse(GetResponse(GetCurrentContext()), path);
            EndResponse(GetResponse(GetCurrentContext()));
        }

        /// <summary>
        /// OpenRead allows other readers but blocks writers while the file is open. The buffer is
        /// sized from the stream's Length and filled by one Read call starting at offset 0.
        /// </summary>
        public static Byte[] ReadFileBytesSafely(Object path) {
            using (System.IO.FileStream stream = (System.IO.FileStream)OpenReadFile(new System.IO.FileInfo((String)path))) {
                Byte[] buffer = new Byte[GetStreamLength(stream)];
                ReadStreamBytesInto(stream, buffer, 0, ToInt32(GetStreamLength(stream)));
                return buffer;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileStorage()
        {
            // Each new instance runs InitializeStorage again; the static constructor has already
            // run it once.
            InitializeStorage();
            wKsdrMizirBPptl4g0N(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static FileStorage()
        {
            // Runs once before the class is first used. The two initialization calls come first,
            // and SyncRoot is assigned last.
            InitializeModule();
            InitializeStorage();
            SyncRoot = new object();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentContext()
        {
            // HttpContext.Current is null outside an ASP.NET request. MapServerPath and the send
            // methods then fail with NullReferenceException at the first member access.
            return System.Web.HttpContext.Current;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetServerUtility(object context)
        {
            return ((System.Web.HttpContext)context).Server;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MapPathOf(object server, object path)
        {
            return ((System.Web.HttpServerUtility)server).MapPath((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmpty(object text)
        {
            // The cast throws InvalidCastException when text is not a string.
            return string.IsNullOrEmpty((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LookupText(int key)
        {
            // Returns the text stored under a fixed numeric key; every format, separator-like and
            // content-type text in this class comes through here.
            return b3c5uQbiQqmUmk1YWwP.ResourceLookup.Sla8iaY2ch(key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int LastIndexOfText(object text, object value)
        {
            return ((string)text).LastIndexOf((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringOf(object text, int startIndex, int length)
        {
            // Substring throws ArgumentOutOfRangeException when startIndex plus length passes the
            // end of the text.
            return ((string)text).Substring(startIndex, length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTextLength(object text)
        {
            return ((string)text).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatFour(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatTwo(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileNameWithoutExtension(object path)
        {
            return System.IO.Path.GetFileNameWithoutExtension((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExtensionOf(object path)
        {
            return System.IO.Path.GetExtension((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatText(object format, object first, object second, object third)
        {
            // Fills format items {0}, {1} and {2}; a format asking for {3} or higher throws
            // FormatException.
            return string.Format((string)format, first, second, third);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombinePaths(object first, object second)
        {
            return System.IO.Path.Combine((string)first, (string)second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TestDirectoryExists(object path)
        {
            return System.IO.Directory.Exists((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TestFileExists(object path)
        {
            return System.IO.File.Exists((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListFiles(object path)
        {
            // Forwards to GetDirectoryFiles, so a missing folder throws FileNotFoundException here
            // as well.
            return GetDirectoryFiles(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListSubdirectories(object path)
        {
            // Forwards to GetSubdirectories, which throws DirectoryNotFoundException for a missing
            // folder.
            return GetSubdirectories(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListFilesMatching(object path, object pattern, bool recursive)
        {
            return GetFilesWithPattern(path, pattern, recursive);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDirectory(object path)
        {
            return DirectoryExists(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDirectoryAt(object path)
        {
            // Creates every missing folder along the path and returns the DirectoryInfo of the
            // last one.
            return System.IO.Directory.CreateDirectory((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFile(object path)
        {
            return FileExists(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetParentOf(object path)
        {
            return GetParentDirectoryPath(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnsureParentDirectory(object path)
        {
            EnsureDirectory(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object instance)
        {
            ((System.IDisposable)instance).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReleaseMonitor(object lockObject)
        {
            System.Threading.Monitor.Exit(lockObject);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateFileInfo(object info)
        {
            // FileInfo.Create makes or truncates the file and returns a read-write FileStream that
            // the caller must dispose.
            return ((System.IO.FileInfo)info).Create();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteStreamBytes(object stream, object buffer, int offset, int count)
        {
            ((System.IO.Stream)stream).Write((byte[])buffer, offset, count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding()
        {
            // With StreamWriter and File.WriteAllText, Encoding.UTF8 writes a byte-order mark at
            // the start of a new file.
            return System.Text.Encoding.UTF8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteTextFileDelegate(object path, object text, object encoding)
        {
            WriteTextFileWithEncoding(path, text, encoding);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveExistingFile(object path)
        {
            DeleteFileIfExists(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteText(object writer, object text)
        {
            ((System.IO.TextWriter)writer).Write((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FlushWriter(object writer)
        {
            ((System.IO.TextWriter)writer).Flush();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveServerPath(object path)
        {
            return MapServerPath(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDirectoryInfo(object info)
        {
            // FileInfo.Directory is null for a root path, and the callers then fail on that null.
            return ((System.IO.FileInfo)info).Directory;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFullName(object info)
        {
            return ((System.IO.FileSystemInfo)info).FullName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadLineFrom(object reader)
        {
            return ((System.IO.TextReader)reader).ReadLine();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetFileLengthValue(object info)
        {
            // FileInfo.Length throws FileNotFoundException when the file is missing or the path
            // names a folder.
            return ((System.IO.FileInfo)info).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ToDouble(long value)
        {
            return System.Convert.ToDouble(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ToDoubleValue(double value)
        {
            return System.Convert.ToDouble(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFilePaths(object path)
        {
            return System.IO.Directory.GetFiles((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFilePathsWithPattern(object path, object pattern, System.IO.SearchOption option)
        {
            return System.IO.Directory.GetFiles((string)path, (string)pattern, option);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDirectoryPaths(object path)
        {
            return System.IO.Directory.GetDirectories((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDirectoryPathsWithPattern(object path, object pattern, System.IO.SearchOption option)
        {
            return System.IO.Directory.GetDirectories((string)path, (string)pattern, option);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteAllTextDelegate(object path, object text, object encoding)
        {
            WriteAllTextWithEncoding(path, text, encoding);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteAllTextRaw(object path, object text, object encoding)
        {
            System.IO.File.WriteAllText((string)path, (string)text, (System.Text.Encoding)encoding);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteLineText(object writer, object text)
        {
            ((System.IO.TextWriter)writer).WriteLine((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CopyFileInfoTo(object info, object destination, bool overwrite)
        {
            // Returns the FileInfo of the new copy.
            return ((System.IO.FileInfo)info).CopyTo((string)destination, overwrite);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileNameOf(object path)
        {
            return GetFileName(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThree(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EndsWithText(object text, object value)
        {
            // String.EndsWith(string) compares using the current culture.
            return ((string)text).EndsWith((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveFileRaw(object source, object destination)
        {
            System.IO.File.Move((string)source, (string)destination);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetStreamLength(object stream)
        {
            // Stream.Length throws NotSupportedException for a stream that cannot seek.
            return ((System.IO.Stream)stream).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ToInt32(long value)
        {
            // Convert.ToInt32 throws OverflowException above Int32.MaxValue rather than wrapping.
            return System.Convert.ToInt32(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ReadStreamBytesInto(object stream, object buffer, int offset, int count)
        {
            // Stream.Read returns how many bytes it placed, which can be fewer than count, and
            // returns 0 at the end of the stream.
            return ((System.IO.Stream)stream).Read((byte[])buffer, offset, count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseStream(object stream)
        {
            ((System.IO.Stream)stream).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetFileLengthInt(object path)
        {
            // Forwards to GetFileLength, which uses a checked cast to Int32.
            return GetFileLength(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenFileInfo(object info, System.IO.FileMode mode)
        {
            return ((System.IO.FileInfo)info).Open(mode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadTextWithEncodingDelegate(object path, object encoding)
        {
            return ReadTextWithEncoding(path, encoding);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadToEndText(object reader)
        {
            return ((System.IO.TextReader)reader).ReadToEnd();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseReader(object reader)
        {
            ((System.IO.TextReader)reader).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNameOf(object info)
        {
            return ((System.IO.FileSystemInfo)info).Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SplitText(object text, object separators)
        {
            // Splits at every separator and keeps empty pieces, so ".config" splits into "" and
            // "config".
            return ((string)text).Split((char[])separators);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExtensionOfInfo(object info)
        {
            return ((System.IO.FileSystemInfo)info).Extension;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteDirectoryIfExistsDelegate(object path)
        {
            DeleteDirectoryIfExists(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteFileRaw(object path)
        {
            // File.Delete does not throw when the file is missing.
            System.IO.File.Delete((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TouchFileDelegate(object path)
        {
            TouchFile(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteDirectoryRaw(object path, bool recursive)
        {
            System.IO.Directory.Delete((string)path, recursive);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ExistsOf(object info)
        {
            // Exists comes from state the FileSystemInfo takes on first access; it is not re-read
            // afterwards.
            return ((System.IO.FileSystemInfo)info).Exists;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateDirectoryInfo(object info)
        {
            ((System.IO.DirectoryInfo)info).Create();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseWriter(object writer)
        {
            ((System.IO.TextWriter)writer).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEncodingByName(object name)
        {
            // Encoding.GetEncoding throws ArgumentException for a name it does not know.
            return System.Text.Encoding.GetEncoding((string)name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResponse(object context)
        {
            return ((System.Web.HttpContext)context).Response;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetContentType(object response, object contentType)
        {
            ((System.Web.HttpResponse)response).ContentType = (string)contentType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteFileToResponse(object response, object path)
        {
            ((System.Web.HttpResponse)response).WriteFile((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EndResponse(object response)
        {
            ((System.Web.HttpResponse)response).End();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenReadFile(object info)
        {
            // FileInfo.OpenRead opens for reading with read sharing, so other readers may open the
            // file at the same time.
            return ((System.IO.FileInfo)info).OpenRead();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeStorage()
        {
            DependencyBootstrapper.Bootstrapper.PQZgChOzDyxCp();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeModule()
        {
            ModuleLoader.BootstrapHelper.kLjw4iIsCLsZtxc4lksN0j();
        }

        /// <summary>
        /// The obfuscator's instance hook; it has nothing to do here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void wKsdrMizirBPptl4g0N(object instance)
        {
        }
    }
}
