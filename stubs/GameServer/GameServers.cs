// Stand-in for the game's servers (not their code), on loopback, one port:
// - the CDN under /cdn/: files.txt ("name|md5|size" for every file of the served folder) and
//   those files;
// - the centre server: GET /clientRunningRecord and POST /act/AddClientRunningRecord, which it
//   records and prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class GameServers : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string cdnFolder;

        /// <summary>What the centre server got: "GET recordPoint=..." or "POST recordPoint=...".</summary>
        public readonly List<string> Records = new List<string>();
        public int Port { get; private set; }
        public string CdnUrl { get { return "http://127.0.0.1:" + Port + "/cdn/"; } }
        public TextWriter Log = Console.Out;

        public GameServers(string cdnFolder)
        {
            this.cdnFolder = cdnFolder;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(ctx); }
                catch (Exception e) { Print("error: " + e.Message); }
                finally { ctx.Response.Close(); }
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            if (path.StartsWith("/cdn/"))
            {
                ServeCdn(ctx, Uri.UnescapeDataString(path.Substring("/cdn/".Length)));
                return;
            }
            if (path == "/clientRunningRecord" && ctx.Request.HttpMethod == "GET")
            {
                Record("GET " + ctx.Request.Url.Query.TrimStart('?'));
                Reply(ctx, 200, Encoding.UTF8.GetBytes("ok"));
                return;
            }
            if (path == "/act/AddClientRunningRecord" && ctx.Request.HttpMethod == "POST")
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                Record("POST " + body);
                Reply(ctx, 200, Encoding.UTF8.GetBytes("ok"));
                return;
            }
            Reply(ctx, 404, new byte[0]);
        }

        void Record(string what)
        {
            lock (Records) Records.Add(what);
            Print("centre got " + what);
        }

        void Print(string line)
        {
            TextWriter w = Log;
            if (w != null) lock (w) w.WriteLine("[server] " + line);
        }

        void ServeCdn(HttpListenerContext ctx, string name)
        {
            if (name == "files.txt")
            {
                Reply(ctx, 200, Encoding.UTF8.GetBytes(FilesText()));
                return;
            }
            string full = Path.GetFullPath(Path.Combine(cdnFolder, name));
            if (!full.StartsWith(Path.GetFullPath(cdnFolder)) || !File.Exists(full))
            {
                Reply(ctx, 404, new byte[0]);
                return;
            }
            Print("cdn sends " + name);
            Reply(ctx, 200, File.ReadAllBytes(full));
        }

        /// <summary>The served folder's list: one "name|md5|size" line a file.</summary>
        public string FilesText()
        {
            var sb = new StringBuilder();
            foreach (string file in Directory.GetFiles(cdnFolder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                string name = Path.GetRelativePath(cdnFolder, file).Replace('\\', '/');
                if (name == "files.txt") continue;
                byte[] data = File.ReadAllBytes(file);
                string md5 = string.Concat(MD5.HashData(data).Select(b => b.ToString("x2")));
                sb.Append(name).Append('|').Append(md5).Append('|').Append(data.Length).Append('\n');
            }
            return sb.ToString();
        }

        static void Reply(HttpListenerContext ctx, int status, byte[] body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentLength64 = body.Length;
            if (ctx.Request.HttpMethod != "HEAD") ctx.Response.OutputStream.Write(body, 0, body.Length);
        }

        public void Dispose()
        {
            if (listener.IsListening) listener.Stop();
            listener.Close();
        }
    }
}
