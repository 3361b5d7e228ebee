/*
 * Covers the dynamic sprite atlas, the crash and error log collector, lookup of server parameters
 * and JSON values, the step logger singleton, and script domain creation with the mail count
 * event. Atlas tests write a sprite list into the data folder and queue sprites before loading
 * finishes. They then step one engine frame to let loading complete. The log test seeds old log
 * files for user 42 and checks where each kind of Debug message ends up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RemainingTests : Scene
{
    /// <summary>
    /// Writes the text under Application.dataPath, replacing any file of that name, and returns the
    /// full path for DynamicAtlas.Create.
    /// </summary>
    static string AtlasFile(string name, string text)
    {
        string path = Path.Combine(Application.dataPath, name);
        File.WriteAllText(path, text);
        return path;
    }

    static UISprite Sprite()
    {
        return new GameObject("logo").AddComponent<UISprite>();
    }

    [Fact]
    public void AtlasAppliesQueuedSpritesOnceDownloaded()
    {
        Start("qq");
        DynamicAtlas atlas = DynamicAtlas.Create(AtlasFile("icons.txt", "logo\nstar\n"), "icons");
        UISprite first = Sprite(), second = Sprite();

        // Sprites set before the atlas is ready are held and applied after the frame; of the two
        // requests for second, the later one wins, giving star.
        atlas.SetSprite(first, "logo", true);
        atlas.SetSprite(second, "logo", false);
        atlas.SetSprite(second, "star", false);
        Assert.False(atlas.IsReady);
        EngineLoop.Frame();

        Assert.Same(atlas, DynamicAtlas.Get("icons"));
        Assert.Equal(new[] { "logo", "star" }, new[] { first.spriteName, second.spriteName });
        Assert.NotNull(first.atlas);
        // A name the atlas does not hold leaves the sprite unchanged.
        atlas.SetSprite(first, "missing", true);
        Assert.Equal("logo", first.spriteName);

        UIAtlas loaded = first.atlas;
        // Wrapping an already loaded UIAtlas makes the atlas ready at once, so SetSprite applies
        // without waiting for a frame.
        DynamicAtlas added = DynamicAtlas.Add("loaded", loaded);
        added.SetSprite(second, "logo", false);
        Assert.True(added.IsReady);
        Assert.Same(loaded, second.atlas);
        Assert.Equal("logo", second.spriteName);
    }

    [Fact]
    public void FailedLoadRaisesTheCachedVersionOnlyWhileOnline()
    {
        Start("qq");
        // An empty list file makes the load fail.
        string empty = AtlasFile("broken.txt", "");
        DynamicAtlas atlas = DynamicAtlas.Create(empty, "broken");
        EngineLoop.Frame();
        // While online, the failed load leaves the cached version for this name at 2.
        Assert.Equal(2, atlas.GetCachingVer("broken"));

        // While offline, another failed frame leaves the version at 2 and the atlas still not
        // ready.
        Application.internetReachability = NetworkReachability.NotReachable;
        atlas.SetSprite(Sprite(), "logo", false);
        EngineLoop.Frame();
        Assert.Equal(2, atlas.GetCachingVer("broken"));
        Assert.False(atlas.IsReady);
    }

    [Fact]
    public void CrashLinesGoToTheSenderAndErrorsToTheLogAfterItsBackup()
    {
        Program.BuildScene("qq");
        Application.platform = RuntimePlatform.WindowsEditor;
        GameDataManager.setVal(G_DataType.UserId, 42);
        // Logs are kept per user id, in the URL folder plus 42/.
        string dir = PathConfig.getDirPath(ConfigType.urlDir) + "42/";
        Directory.CreateDirectory(dir);
        // Because log_back_0 is already taken, the old log is expected to move to log_back_1 once
        // the frame starts the collector.
        File.WriteAllText(dir + "log.txt", "old");
        File.WriteAllText(dir + "log_back_0.txt", "older");
        EngineLoop.Frame();
        var sent = new List<string>();
        UILogCollect.Instance.SetSender(sent.Add);

        // Only the line with the memory exception reaches the sender, followed by => and more
        // text. The plain line is written nowhere, and the error starts the fresh log file,
        // followed by a dash separator.
        Debug.Log("java.lang.OutOfMemoryException: bitmap");
        Debug.Log("all fine");
        Debug.LogError("rank parse failed");

        Assert.Single(sent);
        Assert.StartsWith("java.lang.OutOfMemoryException: bitmap=>", sent[0]);
        Assert.Equal("old", File.ReadAllText(dir + "log_back_1.txt"));
        string log = File.ReadAllText(dir + "log.txt");
        Assert.StartsWith("rank parse failed--------------", log);
        Assert.DoesNotContain("all fine", log);
    }

    [Fact]
    public void ParametersParseAsTheirRulesSay()
    {
        ServerData.Dynamicparams["on"] = "1";
        ServerData.Dynamicparams["off"] = "0";
        ServerData.Dynamicparams["word"] = "yes";
        ServerData.Dynamicparams["real"] = "4.2";
        ServerData.Dynamicparams["empty"] = "";
        // Boolean parameters read 1 as true and 0 as false, and an absent key gives the default.
        // Integers that do not parse, such as 4.2, also give the default, as do absent keys. A
        // present empty string is returned unchanged.
        Assert.Equal(new[] { true, false, true, false }, new[] { ServerData.GetBoolParam("on", false), ServerData.GetBoolParam("off", true),
            ServerData.GetBoolParam("word", true), ServerData.GetBoolParam("absent", false) });
        Assert.Equal(new[] { 1, 7, 7 }, new[] { ServerData.GetIntParam("on", 7), ServerData.GetIntParam("real", 7), ServerData.GetIntParam("absent", 7) });
        Assert.Equal(new[] { "", "d" }, new[] { ServerData.GetStringParam("empty", "d"), ServerData.GetStringParam("absent", "d") });

        var data = (Dictionary<string, object>)MiniJSON.Json.Deserialize("{\"n\":5,\"f\":2.5,\"s\":\"x\",\"list\":[1]}");
        // GetVal returns the default when the key is absent or the stored value is not of the
        // requested type, so the string x read as an int gives -1 and read as a list gives null.
        Assert.Equal(new[] { 5, -1, -1 }, new[] { data.GetVal("n", -1), data.GetVal("s", -1), data.GetVal("absent", -1) });
        Assert.Equal(2.5f, data.GetVal("f", 0f));
        Assert.Equal("x", data.GetVal("s", ""));
        Assert.Single(data.GetVal<List<object>>("list", null));
        Assert.Null(data.GetVal<List<object>>("s", null));
        // Print is only required to run without throwing.
        data.Print();
    }

    [Fact]
    public void StepLoggerIsFoundOrCreatedAndOnlyLogs()
    {
        // The first Instance access creates an object, named after the type, that Find then
        // returns.
        StepLoggerManager created = StepLoggerManager.Instance;
        Assert.Same(created, Find<StepLoggerManager>());
        Assert.Equal("StepLoggerManager", created.name);
        created.SendStep(3);
        // SendStep leaves no Step_Logger_30 key behind.
        Assert.False(PlayerPrefs.HasKey("Step_Logger_30"));
    }

    [Fact]
    public void NewScriptsCreatesItsDomainAndMailCountReachesItsListener()
    {
        NewScripts scripts = new GameObject("domains").AddComponent<NewScripts>();
        // The domain sits in a private field, read here by reflection, and already exists once the
        // component has been added.
        var domain = (AppDomain)typeof(NewScripts).GetField("defaultDomain", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scripts);
        Assert.Equal("TestCreate", domain.FriendlyName);
        Assert.EndsWith("Base-TestCreate", domain.SetupInformation.ApplicationBase);
        Assert.Equal(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, domain.SetupInformation.ConfigurationFile);

        int count = -1;
        // Dispatch reaches the listener before it returns, handing over the event's count of 3.
        GameEventDispatcher.addListener(OnMailCountChangeEvent.EVT_TAG, (sender, evt) => count = ((OnMailCountChangeEvent)evt).curCount);
        GameEventDispatcher.dispatchEvent(this, new OnMailCountChangeEvent(3));
        Assert.Equal(3, count);
    }
}
