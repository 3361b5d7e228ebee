using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LogTests : Scene
{
    const string LogApi = "com.dorteza.gamecenter.sdk.offline.api.LogAPI.";

    static LogSender StartWithFlags(string flags)
    {
        Reply("initLogFlag", flags);
        Start("qq", true);
        GameDataManager.setVal(G_DataType.CurrentRoleId, 101);
        GameDataManager.setVal(G_DataType.CurrentPetId, 301);
        AndroidDevice.calls.Clear();
        return AldeniaManager.instance.logSender;
    }

    [Fact]
    public void RecordsAreBuiltAndSentThroughLogApi()
    {
        LogSender sender = StartWithFlags("{\"status\":1,\"data\":[1,1,1,1,1,1,1,1]}");
        GameDataManager.setVal(G_DataType.GameScore, 4200);
        GameDataManager.setVal(G_DataType.GameType, 1);
        GameDataManager.getCostItems()[7] = new Item { itemId = 7, Count = 2 };
        DynamicData.RunDistance = 812.5f;
        DynamicData.RunTime = 95;

        sender.sendPlayLog(true);
        LogSender.SaveIntentPayInfo(PayReason.Upgrade_Role, 101, 3, 0, PayPos.升级界面);
        GameEventDispatcher.dispatchEvent(this, new ItemCountChangeEvent(ItemID.Diamond, -30, true, true));
        GameEventDispatcher.dispatchEvent(this, new ItemCountChangeEvent(ItemID.Diamond, -5, true, false));
        PaymentManager.instance.onPayResult(0, 1, 1, false);
        sender.SendPageLog(true, "shop", "pay", "gift");

        foreach (string call in new[] {
            "initLogT(1)", "setDeathHeroId(\"101_3_301_2_0_-1_0_-1_1\")", "setDeathScore(4200)", "setDeathDistance(812)",
            "setDeathItemCosts(\"[\"7_2\"]\")", "setDeathDiamondNum(20)", "setDeathResult(1)", "setDeathGameTime(95)",
            "setDeathItems(\"1_500,2_20,3_4,101_1,301_1,\")", "sendLogT(1, \"OnSendLogResult\")",
            "setConsumeHeroId(\"4_101_3_0_0_1\")", "setConsumeItemId(101)", "setConsumeCardNum(2)", "setConsumeDiamondNum(30)",
            "setConsumePath(10)", "sendLogT(2, \"OnSendLogResult\")",
            "setChargeId(1)", "setChargeMoney(6f)", "sendLogT(3, \"OnSendLogResult\")",
            "setPageFrom(\"shop\")", "sendLogT(8, \"OnSendLogResult\")" })
            Assert.Contains(LogApi + call, AndroidDevice.calls);
        Assert.Single(AndroidDevice.calls, c => c.StartsWith(LogApi + "setConsumeDiamondNum"));
    }

    [Fact]
    public void CollectTmpAndDebugRecordsCarryTheirItems()
    {
        LogSender sender = StartWithFlags("{\"status\":1,\"data\":[1,1,1,1,1,1,1,1]}");
        var items = new List<Item> { new Item { itemId = 5, Count = 3 }, new Item { itemId = 9, Count = 1 } };

        sender.SendCollectInfo(items, 2);
        sender.SendTmpLog(4, 12, 301, items);
        sender.SendDebugLog(false, 77, "tap");

        foreach (string call in new[] { "setOutPutItems(\"5_3,9_1,\")", "sendLogT(5, \"OnSendLogResult\")",
            "setSnapItems(\"5_3,9_1,\")", "setSnapPetId(\"301\")", "sendLogT(6, \"OnSendLogResult\")",
            "setClickId(77)", "setClickPage(104)", "sendLogT(7, \"OnSendLogResult\")" })
            Assert.Contains(LogApi + call, AndroidDevice.calls);
    }

    [Fact]
    public void FlagsGateEachTypeAndTypesPastTheListAreNotSent()
    {
        LogSender sender = StartWithFlags("{\"status\":1,\"data\":[1,0]}");

        sender.SendStartGameLog();
        sender.sendConsumeLog(5, 2);
        sender.sendPaymentLog(1);

        Assert.Contains(LogApi + "setDeathResult(-100)", AndroidDevice.calls);
        Assert.Equal(new[] { LogApi + "sendLogT(1, \"OnSendLogResult\")" }, AndroidDevice.calls.FindAll(c => c.Contains("sendLogT")));
    }

    [Fact]
    public void EmptyFlagReplyFallsBackToAllTypesAndNoNetworkSendsNothing()
    {
        LogSender sender = StartWithFlags("");
        sender.SendCollectInfo(new Item { itemId = 1, Count = 10 }, 1);
        Assert.Contains(LogApi + "sendLogT(5, \"OnSendLogResult\")", AndroidDevice.calls);

        Application.internetReachability = NetworkReachability.NotReachable;
        AndroidDevice.calls.Clear();
        sender.sendPlayLog();
        Assert.Empty(AndroidDevice.calls);
    }

    [Fact]
    public void MaxLevelAndCurLevelFollowTheLevelModeAndTheRun()
    {
        LogSender sender = StartWithFlags("");
        GameDataManager.setVal(G_DataType.DynamicRoadName, 6);

        GameDataManager.HasEnterLevelMode = false;
        GameDataManager.CurrentGaming = false;
        sender.sendConsumeLog(1, 2, 5);
        GameDataManager.HasEnterLevelMode = true;
        GameDataManager.CurrentGaming = true;
        sender.sendConsumeLog(1, 2, 5);

        Assert.Equal(new[] { LogApi + "setConsumeMaxLevel(0)", LogApi + "setConsumeMaxLevel(5)" }, AndroidDevice.calls.FindAll(c => c.Contains("MaxLevel")));
        Assert.Equal(new[] { LogApi + "setConsumeDistance(-9999)", LogApi + "setConsumeDistance(6)" }, AndroidDevice.calls.FindAll(c => c.Contains("setConsumeDistance")));
    }

    static LogPage Page(int pageId)
    {
        GameObject go = new GameObject("page" + pageId);
        go.SetActive(false);
        LogPage page = go.AddComponent<LogPage>();
        page.pageId = pageId;
        go.SetActive(true);
        return page;
    }

    [Fact]
    public void OpenPagesAreStackedAndTheTopIsReported()
    {
        StartWithFlags("");
        var errors = new List<string>();
        Application.RegisterLogCallback((condition, stack, type) => { if (type == LogType.Error) errors.Add(condition); });

        LogPage shop = Page(12);
        LogPage gift = Page(15);
        Page(0);
        gift.gameObject.SetActive(false);
        shop.gameObject.SetActive(false);

        Assert.Equal(new[] { "com.dorteza.aldenia.api.AldeniaSDKAPI.writePageLog(12)", "com.dorteza.aldenia.api.AldeniaSDKAPI.writePageLog(15)" },
            AndroidDevice.calls.FindAll(c => c.Contains("writePageLog")));
        Assert.Equal(new[] { 12, 15, 12, 0 }, AndroidDevice.calls.FindAll(c => c.Contains("setMapid")).ConvertAll(c => int.Parse(c.Split('(', ')')[1])));
        Assert.Equal(new[] { "page0 的界面ID设置为非正数，请检查预制体脚本设置" }, errors);
    }
}
