using UnityEngine;
using Xunit;

public class CheckTests : Scene
{
    static void Run(string paramUrl)
    {
        Program.BuildScene("qq");
        Find<CheckLUG>().paramUrl = paramUrl;
        EngineLoop.Run();
    }

    [Fact]
    public void UnlistedSignatureQuitsTenSecondsLater()
    {
        using (ParamServer server = new ParamServer("{\"LogParam\":[\"426314904\",\"97513475\"],\"LogParam_switch\":1}", 0))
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
        using (ParamServer server = new ParamServer("{\"LogParam\":[\"426314904\"],\"LogParam_switch\":0}", 0))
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
        using (ParamServer server = new ParamServer("{\"LogParam\":[\"426314904\"],\"LogParam_switch\":1}", 0))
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
