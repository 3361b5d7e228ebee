using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene for each test, built as the example builds it, with its own config folder.
/// </summary>
public abstract class Scene : IDisposable
{
    protected Scene()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        SDKUIController.mLegalButtonChannels.Clear();
        ServerData.Dynamicparams.Clear();
        PaymentManager.isInited = false;
        PaymentManager.onResult = null;
        string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets");
        Application.dataPath = Path.Combine(Path.GetTempPath(), "quavovia-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.dataPath + "/Config");
        foreach (string file in Directory.GetFiles(shipped + "/Config"))
            File.Copy(file, Path.Combine(Application.dataPath + "/Config", Path.GetFileName(file)));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    /// <summary>Builds the example's scene and runs its first frame.</summary>
    protected static void Start(string symbol, bool useGamecenter = false)
    {
        Program.BuildScene(symbol);
        PaymentManager.instance.useGamecenter = useGamecenter;
        EngineLoop.Frame();
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static AldeniaSDK Sdk
    {
        get { return AldeniaManager.instance.aldeniaSDK; }
    }

    /// <summary>Java answers a call on the Aldenia SDK by sending text to the object and method named in its last two arguments.</summary>
    protected static void Reply(string method, string text)
    {
        AndroidDevice.Answer("com.dorteza.aldenia.api.AldeniaSDKAPI." + method, args =>
        {
            AndroidDevice.UnitySendMessage((string)args[args.Length - 2], (string)args[args.Length - 1], text);
            return null;
        });
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        Directory.Delete(Application.dataPath, true);
    }
}
