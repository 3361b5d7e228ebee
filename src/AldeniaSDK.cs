using UnityEngine;

/// <summary>
/// The shared Aldenia SDK of every channel: ranks, beat rate, log flags and the operator check go
/// to its Java class, which replies to this object's methods by name.
/// </summary>
public class AldeniaSDK : MonoBehaviour
{
    public delegate void OnGetServiceData(string data);

    public string appId = "";
    /// <summary>
    /// The channel id of this build.
    /// </summary>
    public string channelId = "";

    private AndroidJavaClass mJavaClass;
    private OnGetServiceData onLogFlagCallback;
    private OnGetServiceData onGameRankCallback;

    public void initSDK()
    {
        GameDataManager.setVal(G_DataType.UserChannel, channelId);
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass = new AndroidJavaClass("com.dorteza.aldenia.api.AldeniaSDKAPI");
            using (AndroidJavaClass playerCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject instance = playerCls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    mJavaClass.CallStatic("init", instance, appId, channelId);
                }
            }
        }
    }

    /// <summary>
    /// Null off Android.
    /// </summary>
    public AndroidJavaClass GetSDKJavaClass()
    {
        return mJavaClass;
    }

    public string getChannelID()
    {
        return channelId;
    }

    public bool IsHaveInternet
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    /// <summary>
    /// Whether the player pays through a carrier; false off Android.
    /// </summary>
    public bool isOperators()
    {
        return mJavaClass != null && mJavaClass.CallStatic<bool>("isOperators");
    }

    /// <summary>
    /// Off Android the reply is empty at once.
    /// </summary>
    public void initLogFlag(OnGetServiceData callback)
    {
        onLogFlagCallback = callback;
        if (mJavaClass == null)
        {
            onGotLogFlag("");
            return;
        }
        mJavaClass.CallStatic("initLogFlag", name, "onGotLogFlag");
    }

    void onGotLogFlag(string data)
    {
        if (onLogFlagCallback != null)
        {
            onLogFlagCallback(data);
        }
    }

    public void getGameRank(OnGetServiceData callback)
    {
        onGameRankCallback = callback;
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("getGameRank", name, "onGotGameRank");
        }
    }

    void onGotGameRank(string data)
    {
        if (onGameRankCallback != null)
        {
            onGameRankCallback(data);
        }
    }

    public void getBeatRat(int score)
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("getBeatRat", score, name, "onGotBeatRat");
        }
    }

    void onGotBeatRat(string data)
    {
        RankManager.instance.onGotBeatOver(data);
    }

    public void addRankData(int score)
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("addRankData", score);
        }
    }

    public void openOldRank(string rankId, string rankType)
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("openOldRank", rankId, rankType);
        }
    }
}
