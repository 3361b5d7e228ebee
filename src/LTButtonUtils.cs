/// <summary>
/// LT Button utils.
/// 中国联通看到按钮上的文字。
///  中国移动看到按钮上的文字。
/// </summary>
using UnityEngine;
using System.Collections.Generic;
public static class LTButtonUtils
{
    /// <summary>
    /// Example call: only normalTxt and mCTCard are set, so CT card users who are not CM users see
    /// the second text.
    /// </summary>
    public static void Test()
    {
        UILabel label = new GameObject("label").AddComponent<UILabel>();
        LTButtonTxtConfig config = new LTButtonTxtConfig();
        config.normalTxt = "解锁";
        config.mCTCard = "购买";
        label.SetButtonTxt(config);

    }
    /// <summary>
    /// Extension method. Priority is mCMUser for CM users, then mCTCard for CT card users, then the
    /// entry for the current channel ID, else normalTxt; a null or empty override falls through to
    /// the next check.
    /// </summary>
    public static void SetButtonTxt(this UILabel label, LTButtonTxtConfig txts)
    {
        string txt = txts.normalTxt;

        if (PaymentManager.instance.paymentSdk.IsCMUser() && !string.IsNullOrEmpty(txts.mCMUser))
        {
            txt = txts.mCMUser;
        }
        else if (PaymentManager.instance.paymentSdk.isCTCard() && !string.IsNullOrEmpty(txts.mCTCard))
        {
            txt = txts.mCTCard;
        }
        /////是否是某些渠道的玩家////
        else
        {
            string channelID = AldeniaManager.instance.aldeniaSDK.getChannelID();
            // channels may be null, and a missing or empty entry keeps normalTxt.
            if (txts.channels != null && txts.channels.ContainsKey(channelID) && (!string.IsNullOrEmpty(txts.channels[channelID])))
            {
                txt = txts.channels[channelID];
            }

        }

  
  
        label.text = txt;
    }
}
public class LTButtonTxtConfig
{
  
    public string normalTxt;
    public string mCTCard;
    public string mCMUser;
    /// <summary>
    /// 特定包对应的文本
    /// </summary>
    /// <value>The channels.</value>
    public Dictionary<string,string> channels;

  
}
