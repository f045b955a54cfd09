// Stand-in for the game's server (criatura.example), which can't be had here. A small HTTP server
// on a local port, reached through the standard proxy setting (http_proxy=http://localhost:PORT):
// it takes each request as a proxy does, the request line holding the whole address. For
// accion=grabajugador it stores the player's fields under its cliente in a file in its data folder,
// prints what it stored and answers 200; anything else gets 404.
// Settings: GAME_SERVER_PORT (default 8090) and GAME_SERVER_DATA (default server-data).
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

namespace GameServer
{
    public static class Program
    {
        public static void Main()
        {
            int port = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8090");
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Serve(listener, Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? "server-data");
        }

        /// <summary>Answers the requests that reach the listener, one a connection, for ever.</summary>
        public static void Serve(TcpListener listener, string data)
        {
            Directory.CreateDirectory(data);
            Console.WriteLine("server: listening on localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port + ", data in " + Path.GetFullPath(data));
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string request = reader.ReadLine() ?? "";
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    string answer = Answer(request, data);
                    byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
                    string head = "HTTP/1.1 " + (answer != null ? "200 OK" : "404 Not Found") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                        + body.Length + "\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(head));
                    stream.Write(body);
                }
            }
        }

        /// <summary>The answer's text to a request line such as "GET http://host/path?query HTTP/1.1"; null for 404.</summary>
        static string Answer(string request, string data)
        {
            string[] parts = request.Split(' ');
            if (parts.Length < 2 || !Uri.TryCreate(parts[1], UriKind.Absolute, out Uri address)) return null;
            NameValueCollection query = HttpUtility.ParseQueryString(address.Query);
            string client = query["cliente"];
            if (query["accion"] != "grabajugador" || string.IsNullOrEmpty(client)) return null;
            string[] fields = query.AllKeys.Where(k => k != "accion" && k != "cliente").Select(k => k + "=" + query[k]).ToArray();
            File.WriteAllLines(Path.Combine(data, Path.GetFileName(client) + ".txt"), fields);
            Console.WriteLine("server: stored " + client + ": " + string.Join(", ", fields));
            return "grabado";
        }
    }
}
