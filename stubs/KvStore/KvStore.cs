// Stands in for the key-value service that KeyValueHelper calls: an in-memory store on HttpListener, localhost only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace KvStore
{
    public class KvStore
    {
        private readonly Dictionary<string, string> store = new Dictionary<string, string>();
        private readonly HttpListener listener = new HttpListener();

        /// <summary>
        /// prefix is the listener's address, such as http://localhost:5080/
        /// </summary>
        public KvStore(string prefix)
        {
            listener.Prefixes.Add(prefix);
        }

        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://localhost:5080/";
            new KvStore(prefix).Start();
            Console.WriteLine("Key-value stub listening on " + prefix + "keyvalue; Ctrl+C stops it");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                var request = context.Request;
                var body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                var form = HttpUtility.ParseQueryString(request.HttpMethod == "POST" ? body : request.Url.Query);
                var reply = Handle(request.Url.AbsolutePath.TrimEnd('/'), form["key"] ?? "", form["value"]);
                var response = context.Response;
                if (reply == null)
                {
                    response.StatusCode = 404;
                    reply = "";
                }
                var bytes = Encoding.UTF8.GetBytes(reply);
                response.ContentType = "application/json; charset=utf-8";
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
        }

        /// <summary>
        /// The reply body for one call, or null for an unknown path.
        /// </summary>
        private string Handle(string path, string key, string value)
        {
            switch (path)
            {
                case "/keyvalue":
                    return JsonConvert.SerializeObject(store.Select(p => new { Key = p.Key, Value = p.Value }));
                case "/keyvalue/get":
                    return store.ContainsKey(key) ? JsonConvert.SerializeObject(new { Key = key, Value = store[key] }) : "null";
                case "/keyvalue/exist":
                    return Bool(store.ContainsKey(key));
                case "/keyvalue/add":
                    if (store.ContainsKey(key))
                    {
                        return Bool(false);
                    }
                    store[key] = value;
                    return Bool(true);
                case "/keyvalue/update":
                    if (!store.ContainsKey(key))
                    {
                        return Bool(false);
                    }
                    store[key] = value;
                    return Bool(true);
                case "/keyvalue/addorupdate":
                    store[key] = value;
                    return Bool(true);
                case "/keyvalue/delete":
                    return Bool(store.Remove(key));
            }
            return null;
        }

        private static string Bool(bool value)
        {
            return value ? "true" : "false";
        }
    }
}
