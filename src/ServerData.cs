/*
 * Static holder for server-supplied settings: treasure box and lottery tables, resurrect, drop and
 * auto-pay options, and a string map of dynamic parameters. The getters read that map and return
 * the caller's default when the key is absent. The int and bool getters also return the default
 * when the value does not parse as an integer.
 */
using System;
using System.Collections.Generic;

//服务器数据地址
public class ServerData 
{
    #region 开箱配置开始
    public static Item[] TresureBoxItemTable;//道具ID列表
    public static int[][] TresureBoxDropTable1;//免费概率列表
    public static int[][] TresureBoxDropTable2;//付费概率1列表
    public static int[][] TresureBoxDropTable3;//付费概率2列表
    public static int[] TresureBoxNumTable;//开箱数量列表
    #endregion 开箱配置结束

    #region 幸运转盘配置开始
    public static float[] lotteryProperties;//转盘配置
    #endregion 幸运转盘配置结束

    #region 道具配置开始
	public static int xmlConfigVerCode = 0;

    #endregion 道具配置结束

    public static bool isPaymentConfirm;

    #region 复活复活礼包开始
    /// <summary>
    /// 打开复活复活礼包的随机序列号
    /// </summary>
    public static int showResurrectGiftType = 0;
    /// <summary>
    /// 打开复活复活礼包的概率"根据玩家游戏时间的概率"
    /// </summary>
    public static int showResurrectGiftRate = 0;
    #endregion 复活复活礼包结束

    #region 宠物掉率开始
    /// <summary>
    /// 打开宠物气泡可活动的距离
    /// </summary>
    public static int dropPetDistance;
    #endregion 宠物掉率结束

    #region 复活界面开始
    /// <summary>
    /// 是否显示复活界面的关闭按钮
    /// </summary>
    public static bool isShowResurrectCloseBtn = false;

    #endregion 复活界面结束

    /// <summary>
    /// 威胁卡牌系统的新手气泡的距离
    /// </summary>
    public static int dropCardDistanceMin;

    /// <summary>
    /// 威胁卡牌系统的新手气泡的距离
    /// </summary>
    public static int dropCardDistanceMax;
    /// <summary>
    /// 开箱子获得卡牌数量
    /// </summary>
    public static int randomCardNum;
    /// <summary>
    /// 死亡、胜利直接购买礼包右下按钮后跳转页面
    /// </summary>
    public static List<string> initAddPages;

    #region 自动支付相关配置
    /// <summary>
    /// 小于该id的道具可自动支付
    /// </summary>
    public static List<int> autoPayPropLevelIds;
    #endregion

    #region 动态服务器参数，可通过服务器随时开启或关闭某些功能，避免频繁提交版本以及更新客户端的问题
    /// <summary>
    /// Values are raw strings, and each getter interprets them on every call.
    /// </summary>
    public static Dictionary<string, string> Dynamicparams = new Dictionary<string, string>();

    public static bool GetBoolParam(string key, bool defaultVal)
    {
        // A missing key leaves an empty string, which TryParse rejects, so the default is
        // returned.
        string val = "";
        if (Dynamicparams.ContainsKey(key))
        {
            val = Dynamicparams[key];
        }
        int valInt = -1;
        if (Int32.TryParse(val, out valInt))
        {
            // Positive integers mean true and zero or below means false: "3" gives true, "0" gives
            // false, and "yes" gives the default.
            defaultVal = valInt > 0;
        }
        return defaultVal;
    }

    public static int GetIntParam(string key, int deaultVal)
    {
        string val = "";
        if (Dynamicparams.ContainsKey(key))
        {
            val = Dynamicparams[key];
        }
        int valInt = -1;
        if (Int32.TryParse(val, out valInt))
        {
            // Any parsed integer wins, negatives included: "-5" returns -5.
            deaultVal = valInt;
        }
        return deaultVal;
    }

    public static string GetStringParam(string key, string defaultVal)
    {
        string ret = defaultVal;
        if (Dynamicparams.ContainsKey(key))
        {
            // No parsing here: a present key returns its stored value, even an empty string.
            ret = Dynamicparams[key];
        }
        return ret;
    }
    #endregion
}
