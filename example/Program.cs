using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Example
{
    /// <summary>
    /// Writes a file into a new web root, asks ASP.NET for it through FileHandler, and prints what
    /// came back, then the server path that ~/x/y.txt maps to.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Runner runner = Runner.Start();
            File.WriteAllText(Path.Combine(runner.Root, "hello.txt"), "Hello from the web root");
            Console.WriteLine(runner.Get("helper=FileUtilities&send=0&file=~/hello.txt"));
            Console.WriteLine("~/x/y.txt maps to " + runner.Get("helper=FileUtilities&file=~/x/y.txt").Body);
        }
    }

    /// <summary>
    /// The web server's part: lays out a web root (the assemblies in bin/, a web.config that
    /// registers FileHandler), hosts ASP.NET on it, and runs requests to file.axd in it.
    /// </summary>
    public class Runner : MarshalByRefObject
    {
        public string Root => HttpRuntime.AppDomainAppPath;

        public static Runner Start()
        {
            string root = Path.Combine(Path.GetTempPath(), "backend-web-" + Guid.NewGuid().ToString("N"));
            string bin = Directory.CreateDirectory(Path.Combine(root, "bin")).FullName;
            foreach (Type type in new[] { typeof(Runner), typeof(FileIO.FileHelper), typeof(b3c5uQbiQqmUmk1YWwP.ResourceLookup) })
            {
                File.Copy(type.Assembly.Location, Path.Combine(bin, Path.GetFileName(type.Assembly.Location)));
            }
            File.WriteAllText(Path.Combine(root, "web.config"),
                "<configuration><system.web><httpHandlers>" +
                "<add verb=\"*\" path=\"file.axd\" type=\"Example.FileHandler, Example\" />" +
                "</httpHandlers></system.web></configuration>");
            return (Runner)ApplicationHost.CreateApplicationHost(typeof(Runner), "/", root);
        }

        public Reply Get(string query)
        {
            StringWriter body = new StringWriter();
            CapturingRequest request = new CapturingRequest(query, body);
            HttpRuntime.ProcessRequest(request);
            request.Done.WaitOne();
            return new Reply { ContentType = request.ContentType, Body = body.ToString() };
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    [Serializable]
    public class Reply
    {
        public string ContentType;
        public string Body;

        public override string ToString()
        {
            return "Content-Type: " + ContentType + Environment.NewLine + Body;
        }
    }

    /// <summary>
    /// A request to file.axd that keeps the Content-Type and writes the body, file bodies included,
    /// to a writer.
    /// </summary>
    internal class CapturingRequest : SimpleWorkerRequest
    {
        public readonly ManualResetEvent Done = new ManualResetEvent(false);
        public string ContentType;

        public CapturingRequest(string query, TextWriter output)
            : base("file.axd", query, output)
        {
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            if (index == HeaderContentType)
            {
                ContentType = value;
            }
            base.SendKnownResponseHeader(index, value);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            byte[] bytes = new byte[length];
            using (FileStream file = File.OpenRead(filename))
            {
                file.Seek(offset, SeekOrigin.Begin);
                file.Read(bytes, 0, bytes.Length);
            }
            SendResponseFromMemory(bytes, bytes.Length);
        }

        public override void EndOfRequest()
        {
            base.EndOfRequest();
            Done.Set();
        }
    }

    /// <summary>
    /// Maps the request's file with the MapPath of the file-helper class that the request names;
    /// with send=N, sends it with that class's Nth send method, else writes the mapped path. With
    /// folder=F instead, writes FileIO's storage paths of the file in F, category "cat".
    /// </summary>
    public class FileHandler : IHttpHandler
    {
        public static readonly Dictionary<string, Func<object, string>> MapPaths = new Dictionary<string, Func<object, string>>
        {
            ["FileHelpers"] = FileHelpers.FileHelper.MapServerPath,
            ["FileIO"] = FileIO.FileHelper.MapServerPath,
            ["FileStorageKit"] = FileStorageKit.FileStorage.MapServerPath,
            ["FileUtilities"] = FileUtilities.FileHelper.MapServerPath,
        };

        public static readonly Dictionary<string, Action<object>[]> Sends = new Dictionary<string, Action<object>[]>
        {
            ["FileHelpers"] = new Action<object>[] { FileHelpers.FileHelper.SendFileResponse, FileHelpers.FileHelper.SendFile, FileHelpers.FileHelper.SendFileAsDownload, FileHelpers.FileHelper.SendFileInline, FileHelpers.FileHelper.SendFileAndEnd },
            ["FileIO"] = new Action<object>[] { FileIO.FileHelper.ServeFileAsDownload, FileIO.FileHelper.ServeFileInline, FileIO.FileHelper.ServeFileConditionally, FileIO.FileHelper.ServeFileAsAttachment, FileIO.FileHelper.ServeFileAndEnd },
            ["FileStorageKit"] = new Action<object>[] { FileStorageKit.FileStorage.SendFileResponse, FileStorageKit.FileStorage.SendFileAsDownload, FileStorageKit.FileStorage.SendFileWithType, FileStorageKit.FileStorage.SendFileInline, FileStorageKit.FileStorage.SendFileAndEnd },
            ["FileUtilities"] = new Action<object>[] { FileUtilities.FileHelper.ServeFileByType, FileUtilities.FileHelper.ServeFileByMime, FileUtilities.FileHelper.ServeFileByExtension, FileUtilities.FileHelper.ServeFileAndStop, FileUtilities.FileHelper.ServeFileThenEnd },
        };

        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            if (context.Request["folder"] != null)
            {
                FileIO.FileHelper fileIO = new FileIO.FileHelper();
                context.Response.Write(fileIO.FormatPathWithDirectory(context.Request["folder"], "cat", context.Request["file"]) + " " + fileIO.DatedPathWithDirectory<object>(context.Request["folder"], context.Request["file"]));
                return;
            }
            string helper = context.Request["helper"];
            string path = MapPaths[helper](context.Request["file"]);
            if (context.Request["send"] == null)
            {
                context.Response.Write(path);
                return;
            }
            Sends[helper][int.Parse(context.Request["send"])](path);
        }
    }
}
