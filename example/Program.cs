// The host's part of the start: builds the scene that a Unity project would hold for these
// scripts, on the stand-in's Android platform, beside the parameter server's stand-in, and runs
// frames until the coroutines end.
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The scene, with its inspector values; symbol is SDKManager's scriptDefineSymbol.
    /// </summary>
    public static void BuildScene(string symbol)
    {
        Application.platform = RuntimePlatform.Android;
        new GameObject("SDKManager").AddComponent<SDKManager>().scriptDefineSymbol = symbol;
        new GameObject("PaymentManager").AddComponent<PaymentManager>();
        AldeniaSDK aldeniaSDK = new GameObject("Aldenia").AddComponent<AldeniaManager>().GetComponent<AldeniaSDK>();
        aldeniaSDK.appId = "10001";
        aldeniaSDK.channelId = "0002160";
        new GameObject("Zhengbasai").AddComponent<CompetitionManager>();
        new GameObject("LogPageManager").AddComponent<LogPageManager>();
        new GameObject("RankManager").AddComponent<RankManager>();
        // The parameter server of this machine.
        new GameObject("CheckLUG").AddComponent<CheckLUG>().paramUrl = "http://127.0.0.1:8100/game/getLogParam";
        new GameObject("UILogCollect").AddComponent<UILogCollect>();
    }

    static void Main(string[] args)
    {
        using (new ParamServer())
        {
            BuildScene(args.Length > 0 ? args[0] : "");
            EngineLoop.Run();
        }
    }
}
