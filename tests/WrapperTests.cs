/*
 * Checks how SDKManager and SDKFactory pick a platform wrapper and which Java calls each wrapper
 * makes. The scene or the factory builds an SDKInstance for a type, and the test calls its
 * lifecycle methods. The recorded device calls are then compared in order against an expected
 * list. Panels stands in for the game's UI so that a wrapper opening a panel can be seen.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WrapperTests : Scene
{
    /// <summary>The game's panels, as the game would register them.</summary>
    class Panels : EmptyGameDataInf, UIInf
    {
        /// <summary>
        /// Panel names in the order ShowPanel received them.
        /// </summary>
        public readonly List<string> shown = new List<string>();

        /// <summary>
        /// Implemented explicitly, so only calls made through UIInf are recorded; the depth is
        /// ignored.
        /// </summary>
        void UIInf.ShowPanel(string panelName, int depth)
        {
            shown.Add(panelName);
        }
    }

    [Fact]
    public void SymbolInAnyCaseChoosesItsWrapperAndChannelAndInitsIt()
    {
        // The symbol selects the wrapper and channel of the same name, and the wrapper holds the
        // Java class named below.
        Start("LeTV");
        Assert.IsType<LeTVSDKInstance>(SDKManager.instance.sdkInstance);
        Assert.Equal(GameChannel.Channel_Letv, GameDataManager.getCurrentChannel());
        Assert.Equal("com.dorteza.leshisdk.api.LeShiSDKAPI", SDKManager.instance.sdkInstance.mJavaClass.ToString());

        EngineLoop.Reset();
        // An unknown symbol leaves the channel at its default, while a type set before the first
        // frame chooses the wrapper, which is initialised on that frame.
        Program.BuildScene("unknown");
        SDKManager.instance.type = SDKType.Mi;
        EngineLoop.Frame();
        Assert.IsType<MISDKInstance>(SDKManager.instance.sdkInstance);
        Assert.Equal(GameChannel.Channel_Default, GameDataManager.getCurrentChannel());
        Assert.Contains("com.dorteza.sdkmi.api.SDKMiAPI.initMiSDK(android.app.Activity)", AndroidDevice.calls);
    }

    [Fact]
    public void EachWrapperReachesItsJavaClass()
    {
        Start("");
        Panels panels = new Panels();
        AldeniaManager.instance.RegisterUIInf(panels);
        var factory = new SDKFactory();
        // Calls made while starting are cleared so only the wrappers' own calls are compared.
        AndroidDevice.calls.Clear();
        SDKInstance sdk;

        sdk = factory.CreateSDKInstance(SDKType.AnZhi); sdk.Init(); sdk.Login();
        sdk = factory.CreateSDKInstance(SDKType.Baidu); sdk.Init(); sdk.OnGamePause();
        sdk = factory.CreateSDKInstance(SDKType.LeTV); sdk.Init(); sdk.Login(); sdk.SwitchAccount();
        sdk = factory.CreateSDKInstance(SDKType.Momo); sdk.Init(); sdk.Login();
        sdk = factory.CreateSDKInstance(SDKType.PPS); sdk.Init(); sdk.Login();
        sdk = factory.CreateSDKInstance(SDKType.Qihoo); sdk.Init(); sdk.Login(); sdk.ShowChargePage();
        sdk = factory.CreateSDKInstance(SDKType.QQ); sdk.Init(); sdk.Login();
        // The None wrapper sends the score as rank data, exits the game and reports that it has no
        // rank to show.
        sdk = factory.CreateSDKInstance(SDKType.None); sdk.Init(); sdk.SubmitScore(1500); sdk.ExitGame();
        Assert.False(sdk.ShowRank());
        // This wrapper records its init call without an explicit Init, and its ShowRank reports
        // true.
        sdk = factory.CreateSDKInstance(SDKType.WanDouJia);
        Assert.True(sdk.ShowRank()); sdk.SubmitScore(1500);

        // Across all wrappers, the game's panel list receives RankUI exactly once.
        Assert.Equal(new[] { "RankUI" }, panels.shown);
        var expected = new[] {
            "com.dorteza.anzhisdk.AnZhiSDK.init(android.app.Activity)", "com.dorteza.anzhisdk.AnZhiSDK.login()",
            "com.dorteza.baidusdk.api.BaiDuSDKAPI.init(android.app.Activity, True)", "com.dorteza.baidusdk.api.BaiDuSDKAPI.gamePause()",
            "com.dorteza.leshisdk.api.LeShiSDKAPI.leShiLogin()", "com.dorteza.leshisdk.api.LeShiSDKAPI.leShiSwitchUser()",
            "com.dorteza.momosdk.api.MomoSdkApi.momoLogin()",
            "com.dorteza.aldenia.api.AldeniaSDKAPI.openOldRank(\"\", \"role\")",
            "com.dorteza.sdk360.api.SDK360API.init(android.app.Activity)", "com.dorteza.sdk360.api.SDK360API.isLandScapeLogin(True)",
            "com.dorteza.sdk360.api.SDK360API.showChargePage(True)",
            "com.dorteza.xiongdakuaipao.api.TencentApi.getAward(android.app.Activity)",
            "com.dorteza.aldenia.api.AldeniaSDKAPI.addRankData(1500)", "com.dorteza.PaymentSdkV2.PaymentJoy.exitGame()",
            "com.wdj.sdk.API.init(android.app.Activity)", "com.wdj.sdk.API.ShowRank()", "com.wdj.sdk.API.Submit(1500f)" };
        // Calls containing UnityPlayer are dropped, leaving the wrappers' own calls in the order
        // they were made; several Init calls record nothing here.
        Assert.Equal(expected, AndroidDevice.calls.FindAll(c => !c.Contains("UnityPlayer")));
    }

    [Fact]
    public void WandoujiaOffAndroidShowsNothing()
    {
        Start("wandoujia");
        // Off Android this wrapper has no Java class, so submitting does not throw and ShowRank
        // returns false.
        Application.platform = RuntimePlatform.WindowsEditor;
        SDKInstance sdk = SDKManager.instance.sdkInstance;
        sdk.SubmitScore(10);
        Assert.False(sdk.ShowRank());
        Assert.Null(sdk.mJavaClass);
    }
}
