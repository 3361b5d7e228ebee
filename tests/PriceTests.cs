/*
 * Checks how the pay and button label widgets choose their text, colour and visibility for a
 * channel. Each widget is driven through BindData or Validate, and the test reads the UILabel on
 * the same object. Each test starts a scene for one channel symbol and builds its widget through
 * Widget. It collects every text shown, so one assertion checks the whole sequence in order.
 * Server parameters, written config and device answers are changed between calls to show which
 * source wins.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PriceTests : Scene
{
    /// <summary>
    /// Set as the obvious colour so the test can tell it apart from the white shown when that
    /// colour is turned off.
    /// </summary>
    static readonly Color32 Red = new Color32(255, 0, 0, 255);

    /// <summary>
    /// Builds a widget of type T on a new object and adds a UILabel first, so the widget can find
    /// its label when it starts.
    /// </summary>
    static T Widget<T>(System.Action<T> inspector = null) where T : MonoBehaviour
    {
        GameObject go = new GameObject(typeof(T).Name);
        // The object stays inactive while components are added, so the inspector's field settings
        // are in place before it is enabled; activating it last starts the widget with them.
        go.SetActive(false);
        go.AddComponent<UILabel>();
        T widget = go.AddComponent<T>();
        if (inspector != null) inspector(widget);
        go.SetActive(true);
        return widget;
    }

    [Fact]
    public void PriceLabelsShowTheChargePointsOfThePureChannel()
    {
        Start("pure");
        UIPayLabel pay = Widget<UIPayLabel>(p => p.obviousCls = Red);
        UILabel label = pay.GetComponent<UILabel>();
        var shown = new List<string>();

        // On this channel each binding shows a money price chosen by its id and type or by its
        // key, not the numbers passed. Id 2 with 100 gives 6, id 101 gives 2 or 10 depending on
        // type, the key gift gives 29.9, and a bare 6.9 is shown as given.
        pay.BindData(2, 100, PayLabelType.购买物品); shown.Add(label.text);
        pay.BindData(101, 1, PayLabelType.升级物品); shown.Add(label.text);
        pay.BindData(101, 0, PayLabelType.一键升级物品); shown.Add(label.text);
        pay.BindData("gift"); shown.Add(label.text);
        pay.BindData(0, 0, 6.9f); shown.Add(label.text);

        Assert.Equal(new[] { "花费6元", "花费2元", "花费10元", "花费29.9元", "花费6.9元" }, shown);
        // The label stays visible and takes the obvious colour set by the inspector.
        Assert.True(label.gameObject.activeSelf);
        Assert.Equal((Color)Red, label.color);
    }

    [Fact]
    public void CoinComesBeforeDiamondAndMoneyStandsInWhenThePlayerCannotPay()
    {
        Start("pure");
        UIPayLabel pay = Widget<UIPayLabel>(p => p.needShowCurrency = true);
        UILabel label = pay.GetComponent<UILabel>();
        var shown = new List<string>();

        // With 10 and 50, the 50 coins are shown ahead of the 10 diamonds. With no coins the
        // diamonds are shown. With 501 coins the money price of 3 is shown instead, and the config
        // item's 21 diamonds also give way to its money price.
        pay.BindData(10, 50, 0f); shown.Add(label.text);
        pay.BindData(10, 0, 3f); shown.Add(label.text);
        pay.BindData(0, 501, 3f); shown.Add(label.text);
        pay.BindData(new PayConfigItem { priceInDiamond = 21, priceInMoney = 3 }); shown.Add(label.text);

        Assert.Equal(new[] { "花费50金币", "花费10钻石", "花费3元", "花费3元" }, shown);
    }

    [Fact]
    public void EmptyOrUnallowedPriceIsHidden()
    {
        Start("pure");
        UIPayLabel pay = Widget<UIPayLabel>();
        // An id and type this channel does not allow hide the whole widget.
        pay.BindData(999, 1, PayLabelType.大礼包);
        Assert.False(pay.gameObject.activeSelf);

        EngineLoop.Reset();
        Start("qq");
        pay = Widget<UIPayLabel>();
        // On this channel the text is still written, but the widget stays hidden until
        // showPayAnnotate is 1. With useObvious at 0 the label keeps white.
        pay.BindData(2f);
        Assert.Equal("花费2元", pay.GetComponent<UILabel>().text);
        Assert.False(pay.gameObject.activeSelf);

        ServerData.Dynamicparams["showPayAnnotate"] = "1";
        ServerData.Dynamicparams["useObvious"] = "0";
        pay.BindData(2f);
        Assert.True(pay.gameObject.activeSelf);
        Assert.Equal(Color.white, pay.GetComponent<UILabel>().color);
    }

    [Fact]
    public void ButtonLabelShowsTheLegalTextOnLegalChannelsAndTheConfigOverridesThem()
    {
        Start("cmmm");
        UIButtonLabel button = Widget<UIButtonLabel>();
        UILabel label = button.GetComponent<UILabel>();
        var shown = new List<string>();

        // The first text is shown on channels listed as legal and the second everywhere else;
        // Validate reapplies the choice after the list changes.
        button.BindData("购买", "免费领取"); shown.Add(label.text);
        SDKUIController.AddLegalButtonChannels(GameChannel.Channel_CMMM);
        button.Validate(); shown.Add(label.text);
        // A written config that lists only another channel overrides the channel added in code, so
        // the text falls back until the config lists this channel too.
        FileUtil.writeConfigToFile("uicontrollerCfg", new UIControllerConfig { legalButtonChannls = { "Channel_Baidu" } });
        button.Validate(); shown.Add(label.text);
        FileUtil.writeConfigToFile("uicontrollerCfg", new UIControllerConfig { legalButtonChannls = { "Channel_CMMM" } });
        button.Validate(); shown.Add(label.text);

        Assert.Equal(new[] { "免费领取", "购买", "免费领取", "购买" }, shown);
    }

    [Fact]
    public void ChannelTextShowsTheSpecialTextForListedChannels()
    {
        Start("qq");
        var texts = new List<string>();
        // Only the first id matches the running channel, so only that button shows the special
        // text.
        foreach (string listed in new[] { "0002160", "0001000" })
        {
            UIChanelButtonText button = Widget<UIChanelButtonText>(b => b.mChannelText = new ChannelText
                { chanelIds = new List<string> { listed }, specialText = "领取", normalText = "购买" });
            texts.Add(button.GetComponent<UILabel>().text);
        }
        Assert.Equal(new[] { "领取", "购买" }, texts);
    }

    [Fact]
    public void CarrierTextWinsOverTheChannelTextWhichWinsOverTheNormalText()
    {
        Start("qq");
        UILabel label = new GameObject("button").AddComponent<UILabel>();
        var config = new LTButtonTxtConfig { normalTxt = "解锁", mCTCard = "购买", mCMUser = "点播",
            channels = new Dictionary<string, string> { { "0002160", "领取" } } };
        var shown = new List<string>();

        // A non-empty channel entry is shown first; once the entry is emptied, the normal text is
        // used.
        label.SetButtonTxt(config); shown.Add(label.text);
        config.channels["0002160"] = "";
        label.SetButtonTxt(config); shown.Add(label.text);
        // Once the device reports the card check as true, the mCTCard text is shown; when the user
        // check is also true, the mCMUser text takes precedence.
        AndroidDevice.Answer("com.dorteza.PaymentSdkV2.PaymentJoy.isCTCard", args => true);
        label.SetButtonTxt(config); shown.Add(label.text);
        AndroidDevice.Answer("com.dorteza.PaymentSdkV2.PaymentJoy.IsCMUser", args => true);
        label.SetButtonTxt(config); shown.Add(label.text);

        Assert.Equal(new[] { "领取", "解锁", "购买", "点播" }, shown);
    }
}
