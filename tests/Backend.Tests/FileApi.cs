/*
 * Puts four file-helper classes behind one record of delegates so that a single test body can run
 * against each. All maps a class's name to a FileApi whose fields point at that class's static
 * methods or, for the two path builders, at lambdas on a fresh instance. Names turns All's keys
 * into one-argument test cases, and a test gets its entry back with All[name] and calls a field.
 * NewFolder gives each test its own empty directory to work in. A field that an entry leaves out
 * stays null, so calling it throws NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FH = FileHelpers.FileHelper;
using FIO = FileIO.FileHelper;
using FS = FileStorageKit.FileStorage;
using FU = FileUtilities.FileHelper;

namespace Backend.Tests
{
    /// <summary>
    /// The four file-helper classes under one set of names, so that each test runs on all
    /// four. FormattedPath and DatedPath take a top folder and build "top/cat/a.txt" and
    /// "top/year/month/day/a.txt" in each class's own way; FileIO's, which build site paths, are
    /// tested in WebTests.
    /// </summary>
    internal class FileApi
    {
        /// <summary>
        /// Both take only the top folder; each entry's lambda supplies "cat" and the file name
        /// itself. FileIO's entry sets neither, so these two are null there and calling them for
        /// FileIO throws.
        /// </summary>
        public Func<string, string> FormattedPath, DatedPath;
        /// <summary>
        /// Method groups bind to these fields only if each method accepts object wherever the field
        /// says object, and takes exactly int or bool where the field does, since value types allow
        /// no conversion. Results typed int, double or bool must likewise be exactly those types. A
        /// mismatch fails at compile time in All, not in a test.
        /// </summary>
        public Func<object, int, string> InsertIndex;
        public Func<object, object, int, string> IndexedName;
        public Func<object, bool> DirectoryExists, FileExists, IsDirectoryEmpty;
        public Func<object, object, bool> HasFiles;
        public Func<object, object, bool, bool> HasFilesInTree;
        /// <summary>
        /// Action fields bind only methods that return void, so a helper that returns a result
        /// needs a lambda that drops it before it can be placed here.
        /// </summary>
        public Action<object> Touch, Recreate, DeleteFile, DeleteDirectory, DeleteContents;
        /// <summary>
        /// The field types fix only how many arguments there are; each pair or triple reaches the
        /// bound method unchanged, in that method's own order.
        /// </summary>
        public Action<object, object> WriteBytes, WriteText, WriteAllText, OverwriteText, Append, Copy, Move, MoveInto;
        public Action<object, object, object> WriteTextEncoded, WriteAllTextEncoded, OverwriteTextByName;
        public Func<object, string> ReadText, FileName, Stem, Extension, Parent;
        public Func<object, object, string> ReadTextEncoded;
        public Func<object, byte[]> ReadBytes, ReadBytesOpenRead, ReadStream;
        public Func<object, int> CountLines, Size;
        public Func<object, double> Kilobytes, Megabytes;
        public Func<object, string[]> Files, Directories;
        public Func<object, object, bool, string[]> FilesMatching, DirectoriesMatching;

        /// <summary>
        /// Keyed by the same four names that FileHandler's MapPaths and Sends use. Entries reach
        /// the same layout in different ways. FileHelpers' BuildFormattedPath gets the top folder
        /// plus "/cat", with name and extension apart, and BuildDatedPath gets the top folder and
        /// "a.txt" alone. FileStorageKit and FileUtilities get a format string whose slots their
        /// methods fill: two for the category path and four for the dated one. For a top folder of
        /// "t", FileStorageKit's FormatPath is called with "t/{0}/{1}", "cat", "a.txt". Each lambda
        /// creates a new instance per call, so no instance state carries between calls.
        /// </summary>
        public static readonly Dictionary<string, FileApi> All = new Dictionary<string, FileApi>
        {
            ["FileHelpers"] = new FileApi
            {
                FormattedPath = top => new FH().BuildFormattedPath(top + "/cat", "a", "txt"),
                DatedPath = top => new FH().BuildDatedPath<object>(top, "a.txt"),
                InsertIndex = FH.AppendIndexToFileName, IndexedName = FH.BuildNumberedFileName,
                DirectoryExists = FH.DirectoryExists, FileExists = FH.FileExists, IsDirectoryEmpty = FH.IsDirectoryEmpty,
                HasFiles = FH.HasFiles, HasFilesInTree = FH.HasFilesInTree,
                Touch = FH.TouchFile, WriteBytes = FH.WriteAllBytes, WriteText = FH.WriteFileText, WriteTextEncoded = FH.WriteFileTextEncoded,
                WriteAllText = FH.SaveText, WriteAllTextEncoded = FH.SaveTextEncoded,
                OverwriteText = FH.WriteTextToNewFile, OverwriteTextByName = FH.WriteTextWithEncodingName, Recreate = FH.ResetFile,
                ReadText = FH.ReadAllText, ReadTextEncoded = FH.ReadAllTextEncoded,
                ReadBytes = FH.ReadFileBytes, ReadBytesOpenRead = FH.ReadFileBytesStream, ReadStream = FH.ReadAllBytes,
                CountLines = FH.CountLines, Size = FH.GetFileSize, Kilobytes = FH.GetFileSizeKilobytes, Megabytes = FH.GetFileSizeMegabytes,
                FileName = FH.GetFileName, Stem = FH.GetNameBeforeFirstDot, Extension = FH.GetFileExtension, Parent = FH.GetDirectoryPath,
                Files = FH.GetFiles, FilesMatching = FH.GetFilesMatching, Directories = FH.GetDirectories, DirectoriesMatching = FH.GetDirectoriesMatching,
                Append = FH.AppendLockedText,
                Copy = FH.CopyFileIfExists, Move = FH.MoveFileIfExists, MoveInto = FH.RenameFileWithSuffix,
                DeleteFile = FH.DeleteFileIfExists, DeleteDirectory = FH.DeleteDirectoryIfExists, DeleteContents = FH.DeleteDirectoryContents,
            },
            ["FileIO"] = new FileApi
            {
                InsertIndex = FIO.AppendIndexBeforeExtension, IndexedName = FIO.BuildUniqueFileName,
                DirectoryExists = FIO.DirectoryExists, FileExists = FIO.FileExists, IsDirectoryEmpty = FIO.IsFolderEmpty,
                HasFiles = FIO.FilesMatchPattern, HasFilesInTree = FIO.FilesMatchPatternRecursive,
                Touch = FIO.CreateFileIfMissing, WriteBytes = FIO.WriteBytesToFile, WriteText = FIO.SaveTextFile, WriteTextEncoded = FIO.SaveTextFileWithEncoding,
                WriteAllText = FIO.WriteAllText, WriteAllTextEncoded = FIO.WriteAllTextWithEncoding,
                OverwriteText = FIO.OverwriteTextFile, OverwriteTextByName = FIO.OverwriteTextFileWithEncoding, Recreate = FIO.RecreateEmptyFile,
                ReadText = FIO.ReadAllText, ReadTextEncoded = FIO.ReadAllTextWithEncoding,
                ReadBytes = FIO.ReadAllBytes, ReadBytesOpenRead = FIO.ReadFileBytes, ReadStream = FIO.ReadStreamToBytes,
                CountLines = FIO.CountLines, Size = FIO.GetFileLength, Kilobytes = FIO.GetFileSizeKilobytes, Megabytes = FIO.GetFileSizeMegabytes,
                FileName = FIO.GetFileName, Stem = FIO.GetNameBeforeFirstDot, Extension = FIO.GetFileExtension, Parent = FIO.GetParentDirectoryPath,
                Files = FIO.GetFilesInDirectory, FilesMatching = FIO.GetFilesInDirectoryPattern, Directories = FIO.GetSubdirectories, DirectoriesMatching = FIO.GetSubdirectoriesPattern,
                Append = FIO.AppendTextLocked,
                Copy = FIO.CopyFileSafely, Move = FIO.MoveFile, MoveInto = FIO.MoveFileWithSuffix,
                DeleteFile = FIO.DeleteFileIfExists, DeleteDirectory = FIO.DeleteDirectoryIfExists, DeleteContents = FIO.DeleteDirectoryContents,
            },
            ["FileStorageKit"] = new FileApi
            {
                FormattedPath = top => new FS().FormatPath(top + "/{0}/{1}", "cat", "a.txt"),
                DatedPath = top => new FS().GetDatedPath<object>(top + "/{0}/{1}/{2}/{3}", "a.txt"),
                InsertIndex = FS.InsertIndexBeforeExtension, IndexedName = FS.BuildNumberedFileName,
                DirectoryExists = FS.DirectoryExists, FileExists = FS.FileExists, IsDirectoryEmpty = FS.IsDirectoryEmpty,
                HasFiles = FS.HasMatchingFiles, HasFilesInTree = FS.HasMatchingFilesRecursive,
                Touch = FS.TouchFile, WriteBytes = FS.WriteBytesToFile, WriteText = FS.WriteTextFileUtf8, WriteTextEncoded = FS.WriteTextFileWithEncoding,
                WriteAllText = FS.WriteTextFile, WriteAllTextEncoded = FS.WriteAllTextWithEncoding,
                OverwriteText = FS.OverwriteTextFileUtf8, OverwriteTextByName = FS.OverwriteTextFileWithEncoding, Recreate = FS.RecreateFile,
                ReadText = FS.ReadText, ReadTextEncoded = FS.ReadTextWithEncoding,
                ReadBytes = FS.ReadFileBytes, ReadBytesOpenRead = FS.ReadFileBytesSafely, ReadStream = FS.ReadStreamBytes,
                CountLines = FS.CountLines, Size = FS.GetFileLength, Kilobytes = FS.GetFileSizeKb, Megabytes = FS.GetFileSizeMb,
                FileName = FS.GetFileName, Stem = FS.GetFileStem, Extension = FS.GetFileExtension, Parent = FS.GetParentDirectoryPath,
                Files = FS.GetDirectoryFiles, FilesMatching = FS.GetFilesWithPattern, Directories = FS.GetSubdirectories, DirectoriesMatching = FS.GetSubdirectoriesWithPattern,
                Append = FS.AppendTextLocked,
                Copy = FS.CopyFileTo, Move = FS.MoveFile, MoveInto = FS.MoveFileToDirectory,
                DeleteFile = FS.DeleteFileIfExists, DeleteDirectory = FS.DeleteDirectoryIfExists, DeleteContents = FS.DeleteDirectoryContents,
            },
            ["FileUtilities"] = new FileApi
            {
                FormattedPath = top => new FU().CreateFormattedPath(top + "/{0}/{1}", "cat", "a.txt"),
                DatedPath = top => new FU().CreateDatedPath<object>(top + "/{0}/{1}/{2}/{3}", "a.txt"),
                InsertIndex = FU.AppendIndexToFileName, IndexedName = FU.BuildIndexedFileName,
                DirectoryExists = FU.DirectoryExists, FileExists = FU.FileExists, IsDirectoryEmpty = FU.IsDirectoryEmpty,
                HasFiles = FU.HasFiles, HasFilesInTree = FU.HasFilesWithOption,
                Touch = FU.TouchFileLocked, WriteBytes = FU.WriteBytes, WriteText = FU.WriteText, WriteTextEncoded = FU.WriteTextWithEncoding,
                WriteAllText = FU.WriteAllText, WriteAllTextEncoded = FU.WriteAllTextWithEncoding,
                OverwriteText = FU.OverwriteFile, OverwriteTextByName = FU.OverwriteFileWithEncoding, Recreate = FU.RemoveAndRecreateFile,
                ReadText = FU.ReadText, ReadTextEncoded = FU.ReadTextWithEncoding,
                ReadBytes = FU.ReadFileBytes, ReadBytesOpenRead = FU.ReadFileAllBytes, ReadStream = FU.ReadAllBytesFromStream,
                CountLines = FU.CountLines, Size = FU.GetFileSize, Kilobytes = FU.GetFileSizeKilobytes, Megabytes = FU.GetFileSizeMegabytes,
                FileName = FU.GetFileName, Stem = FU.GetFileNameWithoutExtension, Extension = FU.GetFileExtension, Parent = FU.GetFileDirectoryFullName,
                Files = FU.GetFileNames, FilesMatching = FU.GetFileNamesFiltered, Directories = FU.GetDirectoryNames, DirectoriesMatching = FU.GetDirectoryNamesFiltered,
                Append = FU.AppendText,
                Copy = FU.CopyFile, Move = FU.MoveFile, MoveInto = FU.RenameToUniqueName,
                DeleteFile = FU.DeleteFileIfExists, DeleteDirectory = FU.DeleteDirectory, DeleteContents = FU.DeleteDirectoryContents,
            },
        };

        /// <summary>
        /// Yields one object[] per key of All, holding only that name, as the argument list of one
        /// data-driven test case. A class added to All becomes a new test case with no other
        /// change.
        /// </summary>
        public static IEnumerable<object[]> Names()
        {
            foreach (string name in All.Keys)
            {
                yield return new object[] { name };
            }
        }

        /// <summary>
        /// A new empty folder under the temp folder.
        /// </summary>
        public static string NewFolder()
        {
            // GUID format "N" is 32 hex digits without dashes, so each call gets a folder named
            // "backend-" plus 32 characters that earlier calls did not use. CreateDirectory
            // returns it as a DirectoryInfo, and FullName makes the returned path absolute.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid().ToString("N"))).FullName;
        }
    }
}
