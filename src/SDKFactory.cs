/*
 * Wraps each distribution channel's Android SDK behind one class hierarchy and adds dictionary
 * helpers for reading parsed JSON. SDKInstance gives every hook a default that does nothing,
 * returns false, or forwards to the shared Aldenia SDK. Each channel subclass overrides only what
 * its Java side supports, by calling static methods on an AndroidJavaClass it binds in Init.
 * SDKFactory maps an SDKType to one of these subclasses. Init has to run first, and the hooks that
 * call mJavaClass check it for null and otherwise do nothing.
 */
using UnityEngine;
using MiniJSON;
using System.Collections.Generic;

public static class SDKUtils
{

    /*返回int值，如果键key在data中有则返回对应的值，否则返回默认值*/
    public static int GetVal(this Dictionary<string, object> data, string key, int defaultVal)
    {
        // Returns defaultVal when the key is missing or when the value's text is not a valid int.
        // For example, "12" gives 12, but "1.5" or a null value is logged and gives the default.
        int ret = defaultVal;

        try
        {
            if (data.ContainsKey(key))
                ret = int.Parse(data[key].ToString());
            return ret;
        }
        catch
        {
            Log.d("从字典中获取" + key + "键值(int)失败");
        }

        return defaultVal;

    }

    /*返回float值，如果键key在data中有则返回对应的值，否则返回默认值*/
    public static float GetVal(this Dictionary<string, object> data, string key, float defaultVal)
    {
        // Same rules as the int version, using float.Parse, which follows the current culture, so
        // the accepted decimal separator depends on the device locale.
        float ret = defaultVal;

        try
        {
            if (data.ContainsKey(key))
                ret = float.Parse(data[key].ToString());
            return ret;
        }
        catch
        {
            Log.d("从字典中获取" + key + "键值(float)失败");
        }

        return defaultVal;

    }

    /*返回字符串值，如果键key在data中有则返回对应的值，否则返回默认值*/
    public static string GetVal(this Dictionary<string, object> data, string key, string defaultVal)
    {
        // A present key returns the value's ToString, so numbers come back as text; a null value
        // is logged and gives the default.
        string ret = defaultVal;
        try
        {
            if (data.ContainsKey(key))
                ret = data[key].ToString();
            return ret;
        }
        catch
        {
            Log.d("从字典中获取" + key + "键值(string)失败");
        }
        return defaultVal;
    }

    /*返回object值，如果键key在data中有则返回对应的值，否则返回默认值*/
    public static T GetVal<T>(this Dictionary<string, object> data, string key, T defaultVal)
    {
        // Casts without conversion, so the stored object must be castable or unboxable to T;
        // otherwise the cast throws and the default is returned. A boxed long, for instance,
        // cannot be read back as int.
        T ret = defaultVal;
        try
        {
            if (data.ContainsKey(key))
                ret = (T)data[key];
            return ret;
        }
        catch
        {
            Log.d("从字典中获取" + key + "键值(object)失败");
        }

        return defaultVal;
    }

    /*输出字典的所有键值对的值，用于调试*/
    public static void Print(this Dictionary<string, object> data)
    {
        foreach (string ret in data.Keys)
        {
            // Prints one log line per key, in the dictionary's enumeration order.
            Debug.Log(ret + " => " + data[ret].ToString());
        }
    }

}



/// <summary>
/// Default channel wrapper. Most hooks do nothing and return false; rank and score calls go to the
/// shared Aldenia SDK.
/// </summary>
public class SDKInstance
{
    /// <summary>
    /// Bound by Init; channel subclasses replace it with their own Java class.
    /// </summary>
    protected AndroidJavaClass _mJavaClass;

    public virtual void Init()
    {
        // The base channel reuses the Java class exposed by the shared Aldenia SDK, so
        // AldeniaManager.instance must exist before this runs.
        _mJavaClass = AldeniaManager.instance.aldeniaSDK.GetSDKJavaClass();
    }
    public AndroidJavaClass mJavaClass 
    {
        get{
            return _mJavaClass;
        }
        set{
            _mJavaClass = value;
        }
    }

    /*支付接口*/
    public virtual void pay(int cash, int number, string props, int source = 1)
    {


    }

    /*向平台服务器购买计费点*/
    public virtual void buy(string name, int number, string coinType, int coin)
    {

    }

    /*登陆*/
    public virtual void Login()
    {

    }

    /*切换账号*/
    public virtual void SwitchAccount()
    {
        
    }

    /*富豪榜*/
    public virtual void ShowChargePage()
    {
    }


    /*显示排行榜界面*/
    public virtual bool ShowRank(string defaultPanelName = "RankUI")
    {
        // The panel opens only if a UI interface is registered, yet false is returned either way.
        if (AldeniaManager.instance.mUIInf != null)
        {
            AldeniaManager.instance.mUIInf.ShowPanel(defaultPanelName);
        }
        return false;
    }


    /*提交角色数值*/
    public virtual void SubmitScore(int score)
    {
        // Score submission goes to the Aldenia rank service for every channel that does not
        // override this method.
        AldeniaManager.instance.aldeniaSDK.addRankData(score);
    }


    /*游戏退出界面*/ 
    public virtual void ExitGame()
    {
        // Pending log pages are flushed first, then the payment SDK handles the exit.
        if (LogPageManager.Instance != null)
        {
            LogPageManager.Instance.Flush();
        }

        PaymentManager.instance.paymentSdk.exitGame();
    }


    /*各渠道初始化横幅展示*/
    public virtual bool ShowInitBanner(bool show)
    {
        // The ad and banner hooks return false by default and show nothing.
        return false;
    }

    /*各渠道进入游戏展示广告方法*/
    public virtual bool ShowAD()
    {
        return false;
    }
    public virtual void OnGamePause()
    {
    }

    public virtual bool ShowBannerAd(bool isShow)
    {
        return false;
    }

    public virtual bool ShowInterstitialAd(bool isShow)
    {
        return false;
    }

}

/** 安智AnZhiSDKInstance **/
public class AnZhiSDKInstance : SDKInstance
{

    public override void Init()
    {
        // The channel class is bound and then given the current Unity activity, fetched from
        // UnityPlayer.currentActivity; the using blocks release both Java references after the
        // call.
        mJavaClass = new AndroidJavaClass("com.dorteza.anzhisdk.AnZhiSDK");
        using (AndroidJavaClass playerCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject instance = playerCls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("init", instance);
            }
        }
    }

    /*无需传参*/
    public override void Login()
    {
        // Does nothing unless Init has bound the class.
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("login");
        }
    }
}

/** 百度BaiduSDKInstance **/
public class BaiduSDKInstance : SDKInstance
{
    public override void Init()
    {
        mJavaClass = new AndroidJavaClass("com.dorteza.baidusdk.api.BaiDuSDKAPI");
        using (AndroidJavaClass playerCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject instance = playerCls.GetStatic<AndroidJavaObject>("currentActivity")) {
                // The Baidu side also receives the landscape flag from AldeniaManager at init.
                mJavaClass.CallStatic("init",instance,AldeniaManager.instance.isLandscape);
            }
        }
    }



    public override void OnGamePause()
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("gamePause");
        }
    }
}

/** 乐视LeTVSDKInstance **/
public class LeTVSDKInstance : SDKInstance
{
    public override void Init()
    {
        // Only binds the class; no init call is made on the Java side here.
        mJavaClass = new AndroidJavaClass("com.dorteza.leshisdk.api.LeShiSDKAPI");

    }

    /*无需传参*/
    public override void Login()
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("leShiLogin");
        }
    }

    /*无需传参*/
    public override void SwitchAccount()
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("leShiSwitchUser");
        }
    }


}

/** 小米MiSDKInstance **/
public class MISDKInstance : SDKInstance
{
    public override void Init()
    {
		// Uses the same activity hand-off as the other channels, with log lines around the Java
		// call that show whether it returned.
		mJavaClass = new AndroidJavaClass("com.dorteza.sdkmi.api.SDKMiAPI");

		using (AndroidJavaClass playerCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject instance = playerCls.GetStatic<AndroidJavaObject>("currentActivity")) {
                Debug.Log("Init MI SDK call method Start" );
				mJavaClass.CallStatic("initMiSDK",instance);
                Debug.Log("Init MI SDK call method End");
			}
		}

    }
}

/** 陌陌MomoSDKInstance **/
public class MomoSDKInstance : SDKInstance
{
    public override void Init()
    {
        // Binds the class without an init call; Login depends on this binding.
        mJavaClass = new AndroidJavaClass("com.dorteza.momosdk.api.MomoSdkApi");
    }

    public override void Login()
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("momoLogin");
        }
    }
}

/** PPSSDKInstance **/
public class PPSSDKInstance : SDKInstance
{
    /// <summary>
    /// There is no Init override, so the Java class comes from the base Init. The null check only
    /// gates the call: the page opened is the Aldenia rank page, and the logged string is always
    /// empty.
    /// </summary>
    public override void Login()
    {
        if (mJavaClass != null)
        {
            string statisticalStr = "";

            Debug.Log("statisticalStr: " + statisticalStr);

            AldeniaManager.instance.aldeniaSDK.openOldRank("", "role");
            
        }
    }
}

/** 360SDK QihooSDKInstance **/
public class QihooSDKInstance : SDKInstance
{
    public override void Init()
    {
        // Binding is skipped off Android, so Login and ShowChargePage then do nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("Init QihooSDK");
            mJavaClass = new AndroidJavaClass("com.dorteza.sdk360.api.SDK360API");
            Debug.Log("mJavaClass:" + mJavaClass);
            using (AndroidJavaClass playerCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject instance = playerCls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    Debug.Log("Init QihooSDK Start");
                    mJavaClass.CallStatic("init", instance);
                    Debug.Log("Init QihooSDK End");
                }

            }
        }
    }

    public override void Login()
    {
        if (mJavaClass != null)
        {
            // The Java login receives the landscape flag.
            mJavaClass.CallStatic("isLandScapeLogin",AldeniaManager.instance.isLandscape);
        }
    }


    public override void ShowChargePage()
    {
        // The base call does nothing; the Java side shows the charge page using the landscape
        // flag.
        base.ShowChargePage();
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("showChargePage", AldeniaManager.instance.isLandscape);
        }
    }
}

/** 腾讯QQSDKInstance **/
public class QQSDKInstance : SDKInstance
{
    public override void Init()
    {
        initQQSDK();
    }

    private void initQQSDK()
    {
		Debug.Log("Init QQ SDK Start");
		// Only binds the class; Login below does not use it.
		mJavaClass =  new AndroidJavaClass("com.dorteza.gdtsdk.GdtSdkApi");
		Debug.Log("Init QQ SDK mJavaClass == " + mJavaClass);
    }
    /// <summary>
    /// These overrides return false and do nothing, the same as the base class.
    /// </summary>
    public override bool ShowInitBanner(bool show)
    {
        return false;
    }

    public override bool ShowAD()
    {
        return false;
    }

    public override void OnGamePause()
    {
    }

    public override void Login()
    {
        AndroidJavaClass mJavaClassTencentApi;
        // This uses a separate Java class from mJavaClass and is created and disposed on every call.
        mJavaClassTencentApi = new AndroidJavaClass("com.dorteza.xiongdakuaipao.api.TencentApi");
        if (mJavaClassTencentApi != null)
        {
            using (AndroidJavaClass playerCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject instance = playerCls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    mJavaClassTencentApi.CallStatic("getAward", instance);
                }
            }
            // Disposed explicitly because it is not held in a using block.
            mJavaClassTencentApi.Dispose();
        }
    }

    public override bool ShowBannerAd(bool isShow)
    {
        return false;
    }

    public override bool ShowInterstitialAd(bool isShow)
    {
        return false;
    }


}

public class SDKFactory
{
    /// <summary>
    /// Each listed SDKType gets its channel subclass, and any other value gets the base
    /// SDKInstance. The returned object is not initialised, so the caller must call Init.
    /// </summary>
    public SDKInstance CreateSDKInstance(SDKType type)
    {
        SDKInstance instance;

        switch (type)
        {
            case SDKType.Qihoo:
                instance = new QihooSDKInstance();
                break;
            case  SDKType.Baidu:
                instance = new BaiduSDKInstance();
                break;
            case  SDKType.WanDouJia:
                instance = new WandoujiaSDKInstance();
                break;
            case  SDKType.QQ:
                instance = new QQSDKInstance();
                break;
            case SDKType.PPS:
                instance = new PPSSDKInstance();
                break;
            case SDKType.AnZhi:
                instance = new AnZhiSDKInstance();
                break;
            case SDKType.Momo:
                instance = new MomoSDKInstance();
                break;
            case SDKType.LeTV:
                instance = new LeTVSDKInstance();
                break;
            case SDKType.Mi:
                instance = new MISDKInstance();
                break;
            default:
                instance = new SDKInstance();
                break;
        }

        return instance;
    }


}
