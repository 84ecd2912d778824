// Stand-in for the SOAP service host that the proxies call (the real host can't be had here):
// a small HTTP server on the loopback address that answers SOAP 1.1 POSTs to /wsa/wsa1.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace ServiceHostStub
{
    public class SoapHost
    {
        public const string Path = "/wsa/wsa1";

        readonly TcpListener listener;
        readonly Services services;

        public SoapHost(DataSet data, int port)
        {
            services = new Services(data);
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>The data file that ships beside the stand-in.</summary>
        public static DataSet LoadData()
        {
            var data = new DataSet();
            data.ReadXml(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml"));
            return data;
        }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Stop();

        void Accept()
        {
            while (true) {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            try {
                Answer(client);
            } catch (Exception e) {
                Console.Error.WriteLine("Request failed: " + e.Message);
            }
        }

        void Answer(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream()) {
                var lines = ReadHead(stream);
                if (lines.Count == 0) return;
                var request = lines[0].Split(' ');
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (var line in lines.Skip(1)) {
                    int colon = line.IndexOf(':');
                    if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
                // A request sent through a proxy names the whole URL; any host reaches this stand-in.
                var target = request[1].StartsWith("http", StringComparison.OrdinalIgnoreCase) ? new Uri(request[1]).AbsolutePath : request[1];
                if (request[0] != "POST" || target != Path) {
                    Send(stream, "404 Not Found", "text/plain", "Only POST " + Path + " is served.");
                    return;
                }
                if (headers.TryGetValue("Expect", out var expect) && expect.StartsWith("100", StringComparison.Ordinal)) {
                    var go = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                    stream.Write(go, 0, go.Length);
                }
                // Only a Content-Length body is read here, unlike an HTTP/1.1 server, which must
                // also accept a body sent with chunked transfer coding: such a request gives an
                // empty body, so loading the envelope throws and the connection closes with no
                // response.
                var body = new byte[headers.TryGetValue("Content-Length", out var length) ? int.Parse(length) : 0];
                for (int read = 0; read < body.Length; ) {
                    int n = stream.Read(body, read, body.Length - read);
                    if (n == 0) return;
                    read += n;
                }
                var envelope = new XmlDocument();
                envelope.Load(new MemoryStream(body));
                bool fault;
                var answer = services.Answer(envelope, out fault);
                Send(stream, fault ? "500 Internal Server Error" : "200 OK", "text/xml; charset=utf-8", answer);
            }
        }

        static List<string> ReadHead(NetworkStream stream)
        {
            var lines = new List<string>();
            var line = new StringBuilder();
            for (int b; (b = stream.ReadByte()) >= 0; ) {
                if (b == '\r') continue;
                if (b != '\n') { line.Append((char)b); continue; }
                if (line.Length == 0) break;
                lines.Add(line.ToString());
                line.Clear();
            }
            return lines;
        }

        static void Send(NetworkStream stream, string status, string type, string text)
        {
            var body = Encoding.UTF8.GetBytes(text);
            var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
