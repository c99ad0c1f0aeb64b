// Stands in for the program's update server: serves the files of a folder over HTTP on
// 127.0.0.1 (GET only, no listings). Usable in-process by tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace UpdateServer
{
    public sealed class FolderServer : IDisposable
    {
        private readonly List<string> _requests = new List<string>();
        private HttpListener _listener;
        private Thread _thread;

        public FolderServer(string folder)
        {
            Folder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>The folder served.</summary>
        public string Folder { get; }

        public int Port { get; private set; }

        /// <summary>The address to give the program, e.g. http://127.0.0.1:8088/.</summary>
        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

        /// <summary>Gets one line per request; null = silent.</summary>
        public Action<string> Log { get; set; }

        /// <summary>The paths asked for so far, in order.</summary>
        public string[] Requests
        {
            get { lock (_requests) return _requests.ToArray(); }
        }

        /// <summary>Starts listening; HttpListener cannot pick a free port, so one must be given.</summary>
        public void Start(int port)
        {
            if (_listener != null)
                throw new InvalidOperationException("already started");
            Port = port;
            _listener = new HttpListener();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _thread = new Thread(Loop) { IsBackground = true, Name = "UpdateServer" };
            _thread.Start();
        }

        public void Stop()
        {
            if (_listener == null)
                return;
            _listener.Close();
            _thread.Join(2000);
            _listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Loop()
        {
            var listener = _listener;
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { break; }         // listener closed
                try { Serve(context); }
                catch (Exception) { }                // client went away
            }
        }

        private void Serve(HttpListenerContext context)
        {
            var path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
            lock (_requests)
                _requests.Add(path);
            var file = Path.GetFullPath(Path.Combine(Folder, path.TrimStart('/')));
            var response = context.Response;
            if (context.Request.HttpMethod != "GET" || !file.StartsWith(Folder + Path.DirectorySeparatorChar) || !File.Exists(file))
            {
                response.StatusCode = 404;
                Log?.Invoke("GET " + path + " 404");
                response.Close();
                return;
            }
            var bytes = File.ReadAllBytes(file);
            response.ContentType = file.EndsWith(".json", StringComparison.OrdinalIgnoreCase) ? "application/json"
                : file.EndsWith(".zip", StringComparison.OrdinalIgnoreCase) ? "application/zip" : "application/octet-stream";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            Log?.Invoke("GET " + path + " 200, " + bytes.Length + " bytes");
            response.Close();
        }
    }
}
