// Stand-in for the game's parameter server, which CheckLUG asks for the switch of the signature
// check and the certificate serials that may sign the app. It serves on 127.0.0.1 and answers each
// POST to /game/getLogParam with one JSON text. As a licence server it always refuses: by default
// the check is on and no serial is listed. A test may give it another answer, and port 0 for a free one.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class ParamServer : IDisposable
{
    readonly TcpListener listener;
    public readonly string url;
    /// <summary>The form of the last request.</summary>
    public string request = "";

    public ParamServer(string answer = "{\"LogParam\":[],\"LogParam_switch\":1}", int port = 8100)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/game/getLogParam";
        Task.Run(() =>
        {
            try
            {
                while (true)
                    using (TcpClient client = listener.AcceptTcpClient())
                        Answer(client.GetStream(), answer);
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        });
    }

    void Answer(NetworkStream stream, string answer)
    {
        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
        bool found = reader.ReadLine().StartsWith("POST /game/getLogParam ");
        int length = 0;
        for (string line = reader.ReadLine(); line != ""; line = reader.ReadLine())
            if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15));
        char[] body = new char[length];
        reader.ReadBlock(body, 0, length);
        request = new string(body);
        if (!found) answer = "";
        byte[] bytes = Encoding.UTF8.GetBytes("HTTP/1.1 " + (found ? "200 OK" : "404 Not Found")
            + "\r\nContent-Type: application/json\r\nConnection: close\r\nContent-Length: "
            + Encoding.UTF8.GetByteCount(answer) + "\r\n\r\n" + answer);
        stream.Write(bytes, 0, bytes.Length);
    }

    public void Dispose()
    {
        listener.Stop();
    }
}
