/*
 * Sends requests to a running ASP.NET application hosted by Runner from the Example namespace. The
 * checks cover each reply's body and content type. The static Runner starts once for the class,
 * and every test uses Runner.Root as the site's folder on disk. The query string picks a helper by
 * name and an action: map a virtual path, build FileIO storage paths, or send a file with a chosen
 * content type.
 */
using System;
using System.IO;
using b3c5uQbiQqmUmk1YWwP;
using Example;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Path mapping, file sending and FileIO's storage paths, in a running ASP.NET application hosted
    /// by the example.
    /// </summary>
    public class WebTests
    {
        private static readonly Runner Runner = Runner.Start();

        [Theory, MemberData(nameof(FileApi.Names), MemberType = typeof(FileApi))]
        public void MapPathJoinsTheWebRootAndTheVirtualPath(string name)
        {
            // ~/x/y.txt maps to Root joined with x/y.txt; the forward slash is kept as given.
            Assert.Equal(Path.Combine(Runner.Root, "x/y.txt"), Runner.Get("helper=" + name + "&file=~/x/y.txt").Body);
        }

        [Fact]
        public void FileIOStoragePathsAreBuiltAndTheirFolderCreatedUnderTheSite()
        {
            DateTime today = DateTime.Now;
            string dated = today.Year + "/" + today.Month + "/" + today.Day;
            // The body holds both paths separated by a single space, so neither may contain a
            // space.
            string[] paths = Runner.Get("folder=up/&file=a.txt").Body.Split(' ');
            // The trailing slash of up/ gives single slashes. The dated path repeats the files
            // segment and uses unpadded Year, Month and Day.
            Assert.Equal(new[] { "~/Admin/up/files/cat/a.txt", "~/Admin/up/files/files/" + dated + "/a.txt" }, paths);
            Assert.True(Directory.Exists(Path.Combine(Runner.Root, "Admin/up/files/cat")));
            Assert.True(Directory.Exists(Path.Combine(Runner.Root, "Admin/up/files/files", dated)));
        }

        [Theory, MemberData(nameof(FileApi.Names), MemberType = typeof(FileApi))]
        public void SendWritesTheFileWithItsContentType(string name)
        {
            // Written into the site root so ~/name.txt maps to it; one file per helper keeps the
            // helpers apart.
            File.WriteAllText(Path.Combine(Runner.Root, name + ".txt"), "content of " + name);
            string[] contentTypes = { ResourceLookup.Sla8iaY2ch(14166), ResourceLookup.Sla8iaY2ch(14200), ResourceLookup.Sla8iaY2ch(14240), ResourceLookup.Sla8iaY2ch(14286), "text/html" };
            for (int send = 0; send < contentTypes.Length; send++)
            {
                Reply reply = Runner.Get("helper=" + name + "&send=" + send + "&file=~/" + name + ".txt");
                Assert.Equal("content of " + name, reply.Body);
                // Values 0 to 3 of send pick the lookup content types and 4 expects text/html.
                // StartsWith lets the reply append a charset.
                Assert.StartsWith(contentTypes[send], reply.ContentType);
            }
        }
    }
}
