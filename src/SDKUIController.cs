/*
 * Price lookups and pay-label decisions for the UI, callable statically from anywhere. Prices come
 * from PaymentManager's charge points, with -1 when none matches. Whether a price label shows
 * depends on the Aldenia carrier check, server parameters and the legal-button channels. Those
 * channels come from the encrypted "uicontrollerCfg" config once Initialize has run, or otherwise
 * from channels added at run time; a later write of that config reloads it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 加载主图标的脚本又继承了MonoBehaviour的脚本，因此为了调用方便，从原类中进行了分离出来
/// </summary>
public class SDKUIController {
    /// <summary>
    /// Stays empty when the config file is missing, which sends isLegalButton on to the run-time
    /// list.
    /// </summary>
    private static UIControllerConfig config = new UIControllerConfig();
    const string CFG_NAME = "uicontrollerCfg";
	/// <summary>
	/// Callers add to it at run time, duplicates included; it is read only when the config lists no
	/// channels.
	/// </summary>
	public static List<GameChannel> mLegalButtonChannels = new List<GameChannel>();
	public static void AddLegalButtonChannels(GameChannel channel){
		mLegalButtonChannels.Add(channel);
	}
    public static void Initialize()
    {
        LoadConfig();
    }
    static void LoadConfig()
    {
        // Registers OnUpdated each time, so a later write of this config through FileUtil reloads
        // it into the same static field.
        FileUtil.loadConfig<UIControllerConfig>(CFG_NAME,ref config, OnUpdated);
    }

    static void OnUpdated(string cfgName)
    {
        if(CFG_NAME == cfgName)
        {
            LoadConfig();
        }
    }
    /// <summary>
    /// 查找购买道具需要花费的元宝数量
    /// </summary>
    public static float FindItemBuyMoney(int itemId, int count)
    {
        // Needs PaymentManager.Awake to have set instance; until its Start loads "payment", the
        // charge list is empty and this returns -1.
        var chargeConf = PaymentManager.instance.getChargeConfig(ChargeType.purchaseItem, itemId, count);
        if (chargeConf != null)
        {
            return chargeConf.money;
        }
        return -1;
    }

    public static float FindItemUpgradeMoney(int itemId, int count)
    {
        var chargeConf = PaymentManager.instance.getChargeConfig(ChargeType.upgradeItem, itemId, count);
        if (chargeConf != null)
        {
            return chargeConf.money;
        }
        return -1;
    }

    public static float FindItemQuickUpgradeMoney(int itemId)
    {
        // The quick-upgrade charge point is looked up with count 1 only.
        var chargeConf = PaymentManager.instance.getChargeConfig(ChargeType.quickUpgradeItem, itemId, 1);
        if (chargeConf != null)
        {
            return chargeConf.money;
        }

        return -1;
    }

    public static float FindGiftMoney(string giftTag)
    {
        try
        {
            // This also makes the found item the one getNearChargeItemContent returns.
            var chargeitem = PaymentManager.instance.FindChargeItemByTag(giftTag);
            if (chargeitem != null && chargeitem.content != null && chargeitem.content.Count > 0)
            {
                var content = chargeitem.content[0];
                int id = content.chargeId;
                // A content id with no matching charge leaves conf null; the exception is caught
                // below and the result is -1.
                chargeConfig conf = PaymentManager.instance.getChargeItem(id);
                return conf.money;
            }
        }
        catch (Exception e){}
        return -1;
    }


    public static bool NeedShowPayAnnotate
    {
        get
        {
            // Off Android isOperators is false, so only the server parameter counts there.
            return AldeniaManager.instance.aldeniaSDK.isOperators() || ServerData.GetBoolParam("showPayAnnotate", false);
        }
    }


    public static void TryShowPayAnnotate(UILabel label, PayConfigItem payConfig, Color32 obviousCls, bool showCurrency)
    {
        if (label != null)
        {
            string sLabel = "";
            ItemID priceItem = ItemID.Invalid;
            int price = -1;

            // Coin wins over diamond when both prices are positive; price stays -1 if neither is.
            if (payConfig.priceInCoin > 0)
            {
                priceItem = ItemID.coin;
                price = payConfig.priceInCoin;
            }
            else if (payConfig.priceInDiamond > 0)
            {
                priceItem = ItemID.diamond;
                price = payConfig.priceInDiamond;
            }
            if (priceItem != ItemID.Invalid)
            {
                // With priceInCoin 50, priceInMoney 2 and 30 coins held, the coin price is dropped
                // and the label shows the money price 2; with 60 coins the coin price stays.
                if (payConfig.priceInMoney > 0)
                {

                    if (priceItem != ItemID.Invalid)
                    {
                        if (ItemManager.instance.GetItem(priceItem).Count < price)
                        {
                            priceItem = ItemID.Invalid;
                        }
                    }
                }


            }
            if (priceItem != ItemID.Invalid)
            {

                // With showCurrency false, an in-game price leaves the label empty, which hides it
                // below.
                if (showCurrency && price > 0)
                {
                    sLabel = "花费" + price + ItemManager.instance.GetItem(priceItem).name;
                }

            }
            else if (payConfig.priceInMoney > 0)
            {
                sLabel = "花费" + payConfig.priceInMoney + "元";
            }
            label.text = sLabel;

            //check now
            if (AldeniaManager.instance.aldeniaSDK.isOperators()
                || ServerData.GetBoolParam("showPayAnnotate", false)
                || SDKUIController.isLegalButton()||
			GameDataManager.getCurrentChannel() == GameChannel.Channel_Pure)
            {
                if (!string.IsNullOrEmpty(sLabel))
                {
				
                    label.gameObject.SetActive(true);
                    // The colour changes only off the carrier path and when the server allows it;
                    // otherwise the label keeps its current colour.
                    bool useObvious = !AldeniaManager.instance.aldeniaSDK.isOperators()
                        && ServerData.GetBoolParam("useObvious",true);

                    if (useObvious)
                    {
                        label.color = obviousCls;
                    }
                }
                else
                {
                    label.gameObject.SetActive(false);
                }
            }
            else
            {
                label.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 合法按钮(显示价格）渠道
    /// </summary>
    /// <returns></returns>
	public static bool isLegalButton(){
		// A non-empty config list decides alone, matched against the stored channel name such as
		// "Channel_Pure"; the run-time list and the carrier check are then skipped.
		if(config!=null&&config.legalButtonChannls!=null&&config.legalButtonChannls.Count>0)
			return config.legalButtonChannls.Contains(GameDataManager.getValstr(G_DataType.channelName));
		else if(mLegalButtonChannels.Contains(GameDataManager.getCurrentChannel()))
			return true;
		// Reached only with an empty config list and a run-time list that lacks the current
		// channel.
		return AldeniaManager.instance.aldeniaSDK.isOperators();
	}

    public static bool IsShowConfimDialog
    {
        get
        {
            // Carrier payers always get true; the others follow the server parameter
            // "isShowCostConfirm".
            if (AldeniaManager.instance.aldeniaSDK.isOperators())
            {
                return true;
            }
            else
            {
                return ServerData.GetBoolParam("isShowCostConfirm", false);
            }
        }
    }
}

[Serializable]
public class UIControllerConfig
{
    /// <summary>
    /// Read from XML by FileUtil; entries are compared with the stored channel name string.
    /// </summary>
    public List<string> legalButtonChannls = new List<string>();
}
