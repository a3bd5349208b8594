// Stand-in web server for trying the module: replaces xsp4 (Debian's mono-xsp4 dies at start under Mono 6.8).
// Usage: mono WebHost.exe <site folder> <port>   then browse http://127.0.0.1:<port>/
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace WebHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: mono WebHost.exe <site folder> <port>");
                return 2;
            }
            string site = Path.GetFullPath(args[0]);
            int port = int.Parse(args[1]);

            // CreateApplicationHost loads the host type inside the new app domain, which only probes
            // the site folder and its bin/, so this assembly has to be there too.
            string self = typeof(Program).Assembly.Location;
            string copy = Path.Combine(site, "bin", Path.GetFileName(self));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            if (!File.Exists(copy) || !File.ReadAllBytes(copy).SequenceEqual(File.ReadAllBytes(self)))
                File.Copy(self, copy, true);

            // ASP.NET unloads its app domain when web.config or bin/ changes (e.g. on a rebuild), and the
            // listener goes with it; then start a fresh one, as xsp does.
            for (bool first = true; ; first = false)
            {
                var host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", site);
                host.Start(port);
                Console.WriteLine(first ? "Listening on http://127.0.0.1:" + port + "/" : "Restarted after the application changed");
                try { while (true) { Thread.Sleep(500); host.Ping(); } }
                catch (Exception) { } // AppDomainUnloadedException
            }
        }
    }

    // Lives in the ASP.NET app domain; runs the listener there.
    public class Host : MarshalByRefObject
    {
        HttpListener listener;

        public override object InitializeLifetimeService() { return null; } // never expire

        public void Ping() { }

        public void Start(int port)
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        void Loop()
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    HttpRuntime.ProcessRequest(new WorkerRequest(context)); // EndOfRequest sends the response
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    try { context.Response.StatusCode = 500; context.Response.Close(); } catch { }
                }
            }
        }
    }

    public class WorkerRequest : SimpleWorkerRequest
    {
        readonly HttpListenerContext context;
        readonly string page;
        readonly byte[] body;
        readonly MemoryStream output = new MemoryStream();

        public WorkerRequest(HttpListenerContext context)
            : base(PageOf(context.Request.Url), context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
        {
            this.context = context;
            page = PageOf(context.Request.Url);
            var buffer = new MemoryStream();
            if (context.Request.HasEntityBody)
                context.Request.InputStream.CopyTo(buffer);
            body = buffer.ToArray();
        }

        // The path relative to the site; a folder maps to its start page, as in xsp.
        static string PageOf(Uri url)
        {
            string page = Uri.UnescapeDataString(url.AbsolutePath).TrimStart('/');
            string folder = Path.Combine(HttpRuntime.AppDomainAppPath, page);
            if ((page != "" && !page.EndsWith("/")) || !Directory.Exists(folder)) return page;
            string start = new[] { "Default.aspx", "default.aspx", "index.aspx", "index.html" }
                .FirstOrDefault(name => File.Exists(Path.Combine(folder, name)));
            return start == null ? page : page + start;
        }

        HttpListenerRequest Request { get { return context.Request; } }
        HttpListenerResponse Response { get { return context.Response; } }

        // Request
        public override string GetHttpVerbName() { return Request.HttpMethod; }
        public override string GetHttpVersion() { return "HTTP/" + Request.ProtocolVersion; }
        public override string GetRawUrl() { return Request.RawUrl; }
        // Mono's SimpleWorkerRequest takes everything after the page's first '/' as path info,
        // which breaks pages in subfolders; path info is not supported here.
        public override string GetPathInfo() { return ""; }
        /// <summary>
        /// SimpleWorkerRequest derives the file path from the page it was built with; here it is
        /// the page that PageOf resolved, so a folder request such as "/" gives a start page like
        /// "/Default.aspx" when that file exists.
        /// </summary>
        public override string GetFilePath() { return "/" + page; }
        public override string GetUriPath() { return "/" + page; }
        public override string GetFilePathTranslated() { return Path.Combine(HttpRuntime.AppDomainAppPath, page); }
        public override string GetLocalAddress() { return Request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return Request.LocalEndPoint.Port; }
        public override string GetRemoteAddress() { return Request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return Request.RemoteEndPoint.Port; }
        public override string GetServerName() { return Request.Url.Host; }

        public override string GetKnownRequestHeader(int index)
        {
            return Request.Headers[GetKnownRequestHeaderName(index)];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            return Request.Headers.AllKeys
                .Where(name => GetKnownRequestHeaderIndex(name) < 0)
                .Select(name => new[] { name, Request.Headers[name] })
                .ToArray();
        }

        public override byte[] GetPreloadedEntityBody() { return body; }
        public override int GetPreloadedEntityBodyLength() { return body.Length; }
        public override int GetTotalEntityBodyLength() { return body.Length; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        // Response: headers are set on the listener response, the body is collected and sent at the end.
        public override void SendStatus(int statusCode, string statusDescription)
        {
            // SimpleWorkerRequest ignores status and response headers; this override copies the
            // status onto the listener response, and the header methods below do the same for
            // headers.
            Response.StatusCode = statusCode;
            Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            switch (name.ToLowerInvariant())
            {
                case "content-length": case "transfer-encoding": case "connection": case "keep-alive": case "server":
                    break; // the listener writes these itself
                case "content-type":
                    Response.ContentType = value;
                    break;
                default:
                    Response.Headers.Add(name, value);
                    break;
            }
        }

        /// <summary>
        /// Unlike SimpleWorkerRequest, which writes the response body to the TextWriter it was
        /// given, this override buffers the bytes in memory; the base gets TextWriter.Null, so
        /// nothing is written there, and EndOfRequest sends the buffered body.
        /// </summary>
        public override void SendResponseFromMemory(byte[] data, int length) { output.Write(data, 0, length); }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = File.OpenRead(filename)) SendFromStream(file, offset, length);
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            var safeHandle = new Microsoft.Win32.SafeHandles.SafeFileHandle(handle, false);
            using (var file = new FileStream(safeHandle, FileAccess.Read)) SendFromStream(file, offset, length);
        }

        void SendFromStream(Stream file, long offset, long length)
        {
            file.Seek(offset, SeekOrigin.Begin);
            var buffer = new byte[length < 0 ? file.Length - offset : length];
            int read = 0, n;
            while (read < buffer.Length && (n = file.Read(buffer, read, buffer.Length - read)) > 0) read += n;
            output.Write(buffer, 0, read);
        }

        public override void FlushResponse(bool finalFlush) { }

        public override void EndOfRequest()
        {
            try
            {
                Response.ContentLength64 = output.Length;
                if (output.Length > 0) Response.OutputStream.Write(output.GetBuffer(), 0, (int)output.Length);
                Response.Close();
            }
            catch (Exception e) { Console.Error.WriteLine(e); }
        }
    }
}
