/*
 * Keeps a list of the page ids that are currently enabled, treats the most recently added one as
 * the top page, and reports pages to Android SDK classes. Add appends an id, makes it the top
 * page, can show an alert tip, and writes a page log through the SDK Java class. Remove drops an
 * id and makes the last remaining id the top page, or 0 when the list is empty. Setting curTopPage
 * forwards the value to the payment SDK's "setMapid", but only on Android with gamecenter enabled.
 */
using UnityEngine;
using System.Collections.Generic;


public class LogPageManager : MonoBehaviour
{
    internal static bool isNewSDK = false;
    private static LogPageManager _instance;

    private AndroidJavaClass mPayCls;
    private AndroidJavaClass mLogCls;

    public bool isShowPageIdWhenOnEnable = false;

    /// <summary>
    /// Stays -1 until the first Add and becomes 0 once every page is removed.
    /// </summary>
    private int _curTopPage = -1;
    private int curTopPage
    {
        get
        {
            return _curTopPage;
        }
        set 
        {
            _curTopPage = value;

            // Off Android, or without gamecenter, the top page is only stored and never forwarded.
            if ( PaymentManager.instance.useGamecenter && Application.platform == RuntimePlatform.Android)
            {
                if (mPayCls == null)
                {
                    mPayCls = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");
                }
                SetMapId();
            }
        }
    }

    private void SetMapId()
    {
        if (mPayCls == null)
            return;
        
        mPayCls.CallStatic("setMapid", _curTopPage);
    }


    public static LogPageManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Found lazily if Awake has not run yet; when no instance exists, this logs an
                // error and returns null, and LogPage checks for that.
                _instance = GameObject.FindObjectOfType<LogPageManager>();
                if (_instance == null)
                {
                    Debug.LogError("你没有挂载LogPageManager对象");
                }
            }
            return _instance;
        }
    }


    void Awake()
    {
        // The manager survives scene loads, so the page list spans scenes.
        DontDestroyOnLoad(gameObject);
        _instance = this;
    }

     private List<int> pages = new List<int>();
    public void Add(int pageId)
    {
        lock (pages)
        {
            pages.Add(pageId);

            curTopPage = pageId;

            if (isShowPageIdWhenOnEnable)
            {
                AldeniaManager.instance.mUIInf.ShowAlertTip("面板ID：" + pageId + " 显示");
            }

            if (mLogCls == null)
            {
                // Fetched lazily and retried on each Add while it is still null.
                mLogCls =  AldeniaManager.instance.aldeniaSDK.GetSDKJavaClass();
            }

            if (mLogCls != null)
            {
                mLogCls.CallStatic("writePageLog",pageId);
            }
        }
           
    }

    public void Remove(int pageId)
    {
        lock (pages)
        {
            // List.Remove drops only the first matching id; with pages [3,5,3], Remove(3) leaves
            // [5,3] and the top page stays 3.
            pages.Remove(pageId);
            if (pages.Count > 0)
            {
                curTopPage = pages[pages.Count - 1];
            }
            else
            {
                curTopPage = 0;
            }
        }
    }

    public void Flush()
    {
    }
}
