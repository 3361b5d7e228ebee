using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class CheckTests : Scene
{
    /// <summary>The parameter server, on this machine: answers one request with the given JSON. It never lists the test certificate.</summary>
    sealed class ParamServer : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly string url;
        public string request = "";

        public ParamServer(string answer)
        {
            listener.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/game/getLogParam";
            Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    int length = 0;
                    for (string line = reader.ReadLine(); line != ""; line = reader.ReadLine())
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15));
                    char[] body = new char[length];
                    reader.ReadBlock(body, 0, length);
                    request = new string(body);
                    byte[] bytes = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nConnection: close\r\nContent-Length: "
                        + Encoding.UTF8.GetByteCount(answer) + "\r\n\r\n" + answer);
                    stream.Write(bytes, 0, bytes.Length);
                }
            });
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }

    static void Run(string paramUrl)
    {
        AndroidDevice.signingCertificate = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/app.cer"));
        Program.BuildScene("qq");
        Find<CheckLUG>().paramUrl = paramUrl;
        EngineLoop.Run();
    }

    [Fact]
    public void UnlistedSignatureQuitsTenSecondsLater()
    {
        using (ParamServer server = new ParamServer("{\"LogParam\":[\"426314904\",\"97513475\"],\"LogParam_switch\":1}"))
        {
            Run(server.url);
            Assert.StartsWith("channelId=0002160&appId=10001&deviceId=", server.request);
        }
        Assert.True(Application.hasQuit);
        Assert.InRange(Time.realtimeSinceStartup, 10f, 10.5f);
        Assert.Contains("java.security.cert.X509Certificate.getSerialNumber()", AndroidDevice.calls);
    }

    [Fact]
    public void SwitchOffChecksNothing()
    {
        using (ParamServer server = new ParamServer("{\"LogParam\":[\"426314904\"],\"LogParam_switch\":0}"))
        {
            Run(server.url);
        }
        Assert.False(Application.hasQuit);
        Assert.DoesNotContain(AndroidDevice.calls, c => c.Contains("getPackageManager"));
    }

    [Fact]
    public void UnreachableServerUsesTheAnswerCachedByAnEarlierRun()
    {
        string url;
        using (ParamServer server = new ParamServer("{\"LogParam\":[\"426314904\"],\"LogParam_switch\":1}"))
        {
            url = server.url;
            Run(url);
        }
        EngineLoop.Reset();
        Run(url);
        Assert.True(Application.hasQuit);

        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        Run(url);
        Assert.False(Application.hasQuit);
    }
}
