/*
 * Runs the same file-system scenarios against each file-helper class. Each test looks up a wrapper
 * by name in FileApi.All, so one test body checks every implementation. Most tests make a fresh
 * folder with FileApi.NewFolder and act on it only through the wrapper. They then check the result
 * with System.IO directly, so a helper is judged by what lands on disk. Each test removes its
 * folder at the end. ChunkedStream returns short reads to show that stream reading goes on until
 * the data runs out.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using b3c5uQbiQqmUmk1YWwP;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Paths, names, checks, reads, writes, lists, appends, copies, moves and deletes, each run on the
    /// four file-helper classes.
    /// </summary>
    public class FileHelperTests
    {
        /// <summary>
        /// FileIO builds site paths, so its storage paths are tested in a web request (WebTests).
        /// </summary>
        [Theory, InlineData("FileHelpers"), InlineData("FileStorageKit"), InlineData("FileUtilities")]
        public void StoragePathsAreBuiltAndTheirFolderCreated(string name)
        {
            FileApi api = FileApi.All[name];
            // A new GUID-named top folder keeps runs apart, so the Directory.Exists checks can't
            // pass on folders left behind by an earlier run.
            string top = "paths-" + Guid.NewGuid().ToString("N");
            // Read before DatedPath is called; the expected segments are the unpadded Year, Month
            // and Day, so month 3, day 5 gives .../3/5/a.txt.
            DateTime today = DateTime.Now;
            // Both results are relative and '/'-separated: the cleanup below takes each one's
            // first segment as the folder the call created.
            string formatted = api.FormattedPath(top);
            string dated = api.DatedPath(top);
            try
            {
                // The formatted path puts the file under a fixed cat subfolder of the given top.
                // The call itself must already have created that folder.
                Assert.EndsWith(top + "/cat/a.txt", formatted);
                Assert.True(Directory.Exists(Path.GetDirectoryName(formatted)));
                Assert.EndsWith(top + "/" + today.Year + "/" + today.Month + "/" + today.Day + "/a.txt", dated);
                Assert.True(Directory.Exists(Path.GetDirectoryName(dated)));
            }
            finally
            {
                // The paths are relative: remove what they made below the current folder.
                foreach (string made in new[] { formatted, dated }.Select(path => Path.GetFullPath(path.Split('/')[0])).Distinct())
                {
                    // Distinct drops the repeat when both paths share their first segment, so the
                    // second recursive Delete doesn't hit a folder that is already gone.
                    Directory.Delete(made, true);
                }
            }
        }

        [Theory, MemberData(nameof(FileApi.Names), MemberType = typeof(FileApi))]
        public void NumberedNamesPutTheIndexBeforeTheExtension(string name)
        {
            FileApi api = FileApi.All[name];
            // Marker and separator texts come from ResourceLookup; the checks depend only on where
            // InsertIndex places them, not on what they contain.
            string marker = ResourceLookup.Sla8iaY2ch(2274);
            string fileName = "report" + marker + "txt";

            // Index 7 goes between the stem and the marker, preceded by the lookup-3048 text:
            // report, that text, 7, marker, txt.
            Assert.Equal("report" + ResourceLookup.Sla8iaY2ch(3048) + "7" + marker + "txt", api.InsertIndex(fileName, 7));
            // A negative index leaves the name unchanged. A name without the marker, or an empty
            // name, yields an empty string rather than the input.
            Assert.Equal(fileName, api.InsertIndex(fileName, -1));
            Assert.Equal("", api.InsertIndex("report", 7));
            Assert.Equal("", api.InsertIndex("", 7));

            // Both calls below must give this same name, built with index 0, so IndexedName turns
            // the negative index -3 into 0.
            string indexed = string.Format(ResourceLookup.Sla8iaY2ch(14142), "report", 0, ".txt");
            // A folder is joined with Path.Combine and a null folder gives the bare name; an empty
            // file name yields an empty string whatever the folder.
            Assert.Equal(Path.Combine("up", indexed), api.IndexedName("up", "report.txt", -3));
            Assert.Equal(indexed, api.IndexedName(null, "report.txt", 0));
            Assert.Equal("", api.IndexedName("up", "", 1));
        }

        [Theory, MemberData(nameof(FileApi.Names), MemberType = typeof(FileApi))]
        public void ChecksTellWhatAFolderHolds(string name)
        {
            FileApi api = FileApi.All[name];
            string folder = FileApi.NewFolder();
            File.WriteAllText(Path.Combine(folder, "top.txt"), "x");
            // This folder holds nothing but the inner folder, so IsDirectoryEmpty counts
            // subfolders as content, not just files.
            string onlySubfolder = Directory.CreateDirectory(Path.Combine(folder, "only-sub", "inner")).Parent.FullName;
            string empty = Directory.CreateDirectory(Path.Combine(folder, "empty")).FullName;

            Assert.True(api.DirectoryExists(folder));
            Assert.False(api.DirectoryExists(Path.Combine(folder, "none")));
            Assert.True(api.FileExists(Path.Combine(folder, "top.txt")));
            // FileExists is false for an existing folder path, so it only reports files.
            Assert.False(api.FileExists(folder));
            Assert.True(api.IsDirectoryEmpty(empty));
            Assert.False(api.IsDirectoryEmpty(onlySubfolder));
            Assert.False(api.IsDirectoryEmpty(folder));
            // Assert.Throws matches the exact type, so a missing folder must raise
            // FileNotFoundException itself, not a subclass or another IOException.
            Assert.Throws<FileNotFoundException>(() => api.IsDirectoryEmpty(Path.Combine(folder, "none")));
            // top.txt matches *.txt at the top level; no .log file exists anywhere in the folder.
            Assert.True(api.HasFiles(folder, "*.txt"));
            Assert.False(api.HasFiles(folder, "*.log"));
            Directory.Delete(folder, true);
        }

        [Theory, MemberData(nameof(FileApi.Names), MemberType = typeof(FileApi))]
        public void RecursiveFlagDecidesWhetherSubfoldersAreSearched(string name)
        {
            FileApi api = FileApi.All[name];
            string folder = FileApi.NewFolder();
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "deep.log"), "x");

            // deep.log sits only in sub: the false flag must keep the search to the top folder,
            // and true must reach sub.
            Assert.False(api.HasFilesInTree(folder, "*.log", false));
            Assert.True(api.HasFilesInTree(folder, "*.log", true));
            Directory.Delete(folder, true);
        }

        [Theory, MemberData(nameof(FileApi.Names), MemberType = typeof(FileApi))]
        public void WritesCreateFilesAndFolders(string name)
        {
            FileApi api = FileApi.All[name];
            string folder = FileApi.NewFolder();
            string file = Path.Combine(folder, "new", "a.txt");

            // Touch creates the missing new folder and an empty file; the later writes reuse this
            // same file.
            api.Touch(file);
            Assert.Equal(0, new FileInfo(file).Length);

            string bytes = Path.Combine(folder, "bytes", "b.bin");
            api.WriteBytes(bytes, new byte[] { 1, 2, 3 });
            // A second WriteBytes to an existing file leaves it as it was: the content stays 1, 2,
            // 3, neither 9 nor 9, 2, 3.
            api.WriteBytes(bytes, new byte[] { 9 });
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(bytes));

            api.WriteText(file, "first text");
            // The path's text folder doesn't exist yet and the é is not ASCII, so reading back as
            // UTF-8 checks both folder creation and the encoding.
            api.WriteText(Path.Combine(folder, "text", "t.txt"), "héllo");
            Assert.Equal("héllo", File.ReadAllText(Path.Combine(folder, "text", "t.txt"), Encoding.UTF8));
            api.WriteTextEncoded(file, "ab", Encoding.Unicode);
            // The file holds exactly the UTF-16 little-endian preamble and ab. So WriteTextEncoded
            // replaces the earlier first text rather than appending, and writes the preamble.
            Assert.Equal(Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes("ab")), File.ReadAllBytes(file));

            api.WriteAllText(file, "all");
            Assert.Equal("all", File.ReadAllText(file));
            api.WriteAllTextEncoded(file, "ab", Encoding.BigEndianUnicode);
            // The big-endian write must again give preamble plus bytes and nothing else, replacing
            // the earlier all.
            Assert.Equal(Encoding.BigEndianUnicode.GetPreamble().Concat(Encoding.BigEndianUnicode.GetBytes("ab")), File.ReadAllBytes(file));

            api.OverwriteText(file, "a longer text");
            // The short text must truncate the file: without that, the file would read shortger
            // text, the tail of the longer text left in place.
            api.OverwriteText(file, "short");
            Assert.Equal("short", File.ReadAllText(file));
            string named = Path.Combine(folder, "named", "n.txt");
            // The encoding is named by a string: utf-16 must give the same preamble and bytes as
            // Encoding.Unicode, and the missing named folder is created.
            api.OverwriteTextByName(named, "z", "utf-16");
            Assert.Equal(Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes("z")), File.ReadAllBytes(named));
            // An unknown encoding name throws ArgumentException.
            Assert.Throws<ArgumentException>(() => api.OverwriteTextByName(named, "z", "no-such-encoding"));

            // Recreate empties the existing file to zero length.
            api.Recreate(file);
            Assert.Equal(0, new FileInfo(file).Length);

            // A failed write is reported: here the folder part names a file.
            Assert.Throws<IOException>(() => api.WriteText(Path.Combine(file, "t.txt"), "lost"));
            Directory.Delete(folder, true);
        }

        [Theory, MemberData(nameof(FileApi.Names), MemberType = typeof(FileApi))]
        public void ReadsGiveContentSizeAndNameParts(string name)
        {
            FileApi api = FileApi.All[name];
            string folder = FileApi.NewFolder();
            // The name has two dots. Stem stops at the first one and Extension starts at the last
            // one, so for notes.v1.txt the .v1 part lands in neither.
            string file = Path.Combine(folder, "notes.v1.txt");
            string text = "one\ntwo\nthree";
            // File.WriteAllText writes UTF-8 without a preamble, so these 13 ASCII characters are
            // 13 bytes, the count used by the size checks.
            File.WriteAllText(file, text);
            byte[] bytes = File.ReadAllBytes(file);

            Assert.Equal(text, api.ReadText(file));
            // ASCII decoding gives the same text because every character is ASCII.
            Assert.Equal(text, api.ReadTextEncoded(file, Encoding.ASCII));
            Assert.Equal(bytes, api.ReadBytes(file));
            Assert.Equal(bytes, api.ReadBytesOpenRead(file));
            MemoryStream stream = new MemoryStream(bytes);
            Assert.Equal(bytes, api.ReadStream(stream));
            // ReadStream must close the stream it was given; a closed MemoryStream reports CanRead
            // as false.
            Assert.False(stream.CanRead);
            // With at most four bytes a read, the 13 bytes arrive as 4, 4, 4 and 1. ReadStream
            // must keep reading until Read returns 0 rather than trust one call.
            Assert.Equal(bytes, api.ReadStream(new ChunkedStream(bytes)));

            // Two newlines with no trailing one make three lines.
            Assert.Equal(3, api.CountLines(file));
            Assert.Equal(13, api.Size(file));
            // Exact double equality: Kilobytes must divide the byte count by 1024, and Megabytes
            // by 1024 twice. 13 bytes is about 0.0127 KB.
            Assert.Equal(13 / 1024d, api.Kilobytes(file));
            Assert.Equal(13 / 1024d / 1024d, api.Megabytes(file));
            Assert.Equal("notes.v1.txt", api.FileName(file));
            Assert.Equal("notes", api.Stem(file));
            Assert.Equal(".txt", api.Extension(file));
            // Compared with the folder exactly as NewFolder returned it, so Parent must give the
            // same form, with no trailing separator.
            Assert.Equal(folder, api.Parent(file));
            Directory.Delete(folder, true);
        }

        [Theory, MemberData(nameof(FileApi.Names), MemberType = typeof(FileApi))]
        public void ListsGiveFilesAndFoldersByPatternAndDepth(string name)
        {
            FileApi api = FileApi.All[name];
            string folder = FileApi.NewFolder();
            string sub = Path.Combine(folder, "sub");
            // Layout: a.txt and b.log at the top, c.txt in sub, and an empty inner folder inside
            // sub.
            string inner = Directory.CreateDirectory(Path.Combine(sub, "inner")).FullName;
            foreach (string file in new[] { "a.txt", "b.log", "sub/c.txt" })
            {
                File.WriteAllText(Path.Combine(folder, file), "x");
            }

            // Files lists only the top level, and its order isn't pinned, so names are sorted
            // before comparing.
            Assert.Equal(new[] { "a.txt", "b.log" }, api.Files(folder).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(new[] { Path.Combine(folder, "a.txt") }, api.FilesMatching(folder, "*.txt", false));
            Assert.Equal(new[] { Path.Combine(folder, "a.txt"), Path.Combine(sub, "c.txt") }, api.FilesMatching(folder, "*.txt", true).OrderBy(n => n));
            // Directories gives the full path of each direct subfolder only; inner lies one level
            // deeper.
            Assert.Equal(new[] { sub }, api.Directories(folder));
            // in* matches only inner, which is one level down, so the search finds it only when
            // recursive.
            Assert.Empty(api.DirectoriesMatching(folder, "in*", false));
            Assert.Equal(new[] { inner }, api.DirectoriesMatching(folder, "in*", true));
            // A missing folder raises FileNotFoundException, as IsDirectoryEmpty does.
            Assert.Throws<FileNotFoundException>(() => api.Files(Path.Combine(folder, "none")));
            Directory.Delete(folder, true);
        }

        [Theory, MemberData(nameof(FileApi.Names), MemberType = typeof(FileApi))]
        public void AppendsFromManyThreadsKeepEveryLine(string name)
        {
            FileApi api = FileApi.All[name];
            string folder = FileApi.NewFolder();
            string file = Path.Combine(folder, "log.txt");

            // Forty parallel appends to one file that doesn't exist yet. Every line must come out
            // whole, with none lost or run together. Both sides are sorted because line order
            // depends on thread scheduling.
            Parallel.For(0, 40, i => api.Append(file, "line " + i));

            Assert.Equal(Enumerable.Range(0, 40).Select(i => "line " + i).OrderBy(l => l), File.ReadAllLines(file).OrderBy(l => l));
            Directory.Delete(folder, true);
        }

        [Theory, MemberData(nameof(FileApi.Names), MemberType = typeof(FileApi))]
        public void CopyMoveAndDeleteFilesAndFolders(string name)
        {
            FileApi api = FileApi.All[name];
            string folder = FileApi.NewFolder();
            string source = Path.Combine(folder, "source.txt");
            File.WriteAllText(source, "data");

            string copy = Path.Combine(folder, "copies", "c.txt");
            // Copy creates the missing copies folder and leaves the source where it was.
            api.Copy(source, copy);
            Assert.Equal("data", File.ReadAllText(copy));
            Assert.True(File.Exists(source));

            // Moving onto an existing file throws IOException and keeps the source. The next move
            // to a new path creates its missing moved folder.
            Assert.Throws<IOException>(() => api.Move(source, copy));
            Assert.True(File.Exists(source));
            string moved = Path.Combine(folder, "moved", "m.txt");
            api.Move(source, moved);
            Assert.False(File.Exists(source));
            Assert.Equal("data", File.ReadAllText(moved));

            string into = Path.Combine(folder, "into");
            // MoveInto takes a destination folder, creates it and keeps the file name; the
            // expected path joins into, the lookup-8962 text and m.txt.
            api.MoveInto(moved, into);
            Assert.False(File.Exists(moved));
            Assert.True(File.Exists(into + ResourceLookup.Sla8iaY2ch(8962) + "m.txt"));
            File.WriteAllText(moved, "again");
            // The file is written again so it exists. A target folder path that is really an
            // existing file makes MoveInto throw IOException and keep the source.
            Assert.Throws<IOException>(() => api.MoveInto(moved, copy));
            Assert.True(File.Exists(moved));

            api.DeleteFile(copy);
            // The second delete of an already deleted file must not throw.
            api.DeleteFile(copy);
            Assert.False(File.Exists(copy));
            // DeleteContents removes every file and subfolder but keeps the folder itself;
            // DeleteDirectory then removes the folder.
            api.DeleteContents(folder);
            Assert.True(Directory.Exists(folder));
            Assert.Empty(Directory.GetFileSystemEntries(folder));
            api.DeleteDirectory(folder);
            Assert.False(Directory.Exists(folder));
        }

        /// <summary>
        /// A stream that hands out at most four bytes a read, as network streams may.
        /// </summary>
        private class ChunkedStream : MemoryStream
        {
            public ChunkedStream(byte[] bytes) : base(bytes)
            {
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                // base.Read still returns fewer bytes at the end and 0 once the data is spent, so
                // a reader looping until 0 stops normally.
                return base.Read(buffer, offset, Math.Min(count, 4));
            }
        }
    }
}
