// Stand-in for the program's update server. It serves a folder of <version>.zip packages on
// 127.0.0.1: GET /latest.json gives {"LatestVersion","DownloadUrl"} of the newest package, and
// GET or HEAD of /<version>.zip gives the package with its Content-Length.
// Start: dotnet run --project stubs/UpdateServer -- <folder> <port>
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UpdateServerStub
{
    public sealed class UpdateServer : IDisposable
    {
        private readonly string folder;
        private readonly HttpListener listener = new HttpListener();

        public UpdateServer(string folder, int port)
        {
            this.folder = folder;
            BaseUrl = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(BaseUrl);
        }

        public string BaseUrl { get; }

        public static void Main(string[] args)
        {
            using var server = new UpdateServer(args[0], int.Parse(args[1]));
            server.Start();
            Console.WriteLine($"Serving {args[0]} at {server.BaseUrl}latest.json; press Enter to stop.");
            Console.ReadLine();
        }

        public void Start()
        {
            listener.Start();
            _ = Task.Run(ServeAsync);
        }

        private async Task ServeAsync()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (HttpListenerException)
                {
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string name = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/'));
            var response = context.Response;

            if (name == "latest.json")
            {
                var newest = Directory.GetFiles(folder, "*.zip")
                    .Select(path => (path, version: Version.TryParse(Path.GetFileNameWithoutExtension(path), out var v) ? v : null))
                    .Where(x => x.version != null)
                    .OrderByDescending(x => x.version)
                    .FirstOrDefault();
                if (newest.path == null)
                {
                    response.StatusCode = 404;
                    return;
                }
                var body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new
                {
                    LatestVersion = newest.version.ToString(),
                    DownloadUrl = BaseUrl + Path.GetFileName(newest.path)
                }));
                response.ContentType = "application/json";
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body);
                return;
            }

            string file = Path.Combine(folder, Path.GetFileName(name));
            if (!name.EndsWith(".zip", StringComparison.OrdinalIgnoreCase) || !File.Exists(file))
            {
                response.StatusCode = 404;
                return;
            }
            response.ContentType = "application/zip";
            response.ContentLength64 = new FileInfo(file).Length;
            if (context.Request.HttpMethod != "HEAD")
            {
                using var stream = File.OpenRead(file);
                stream.CopyTo(response.OutputStream);
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
