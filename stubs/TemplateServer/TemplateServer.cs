// Stand-in for the battle template server the template debug view asks (BattleTemplateCtrl: GET <address>/templates/api
// for the list of templates, GET <address>/templates/api/<id> for one): that server is not here. This one listens on
// this machine only (loopback), at the port given (the one the code's address names), and serves the templates of its
// data file, a JSON array of templates in the form the battle reads: the list as {count, success, templates} of each
// template's id, name and description, one template as {success, template}; an unknown id or path is not found (404).
// It speaks plain HTTP/1.1, one request a connection. The port is shared (SO_REUSEADDR, with which .NET also sets
// SO_REUSEPORT on Linux), so that starts run side by side on one machine each serve it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace TemplateServer
{
    public sealed class TemplateServer : IDisposable
    {
        const string ApiPath = "/templates/api";

        readonly TcpListener listener;
        readonly JsonArray templates;

        public TemplateServer(int port, string dataFile)
        {
            templates = JsonNode.Parse(File.ReadAllText(dataFile)).AsArray();
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            _ = Serve();
        }

        async Task Serve()
        {
            while (true)
            {
                using TcpClient client = await listener.AcceptTcpClientAsync();
                NetworkStream stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                // The request line (GET <path> HTTP/1.1), then the headers up to the empty line.
                string[] request = (reader.ReadLine() ?? "").Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                string answer = request.Length > 1 ? Answer(request[1].TrimEnd('/')) : null;
                byte[] body = Encoding.UTF8.GetBytes(answer ?? "");
                byte[] head = Encoding.ASCII.GetBytes((answer == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK")
                    + "\r\nContent-Type: application/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                await stream.WriteAsync(head.Concat(body).ToArray());
            }
        }

        string Answer(string path)
        {
            if (path == ApiPath)
            {
                var list = new JsonArray(templates.Select(t => (JsonNode)new JsonObject
                {
                    ["id"] = t["id"]?.DeepClone(),
                    ["name"] = t["name"]?.DeepClone(),
                    ["description"] = t["description"]?.DeepClone(),
                }).ToArray());
                return new JsonObject { ["count"] = list.Count, ["success"] = true, ["templates"] = list }.ToJsonString();
            }
            if (!path.StartsWith(ApiPath + "/")) return null;
            string id = Uri.UnescapeDataString(path.Substring(ApiPath.Length + 1));
            JsonNode template = templates.FirstOrDefault(t => (string)t["id"] == id);
            return template == null ? null : new JsonObject { ["success"] = true, ["template"] = template.DeepClone() }.ToJsonString();
        }

        /// <summary>Stops listening.</summary>
        public void Dispose()
        {
            listener.Stop();
        }
    }
}
