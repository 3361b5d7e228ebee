/*
 * Brings up the SDK layer once payment setup is ready. Awake publishes the static instance, then
 * either initializes at once or registers a callback with PaymentManager. Initialization marks the
 * object persistent and starts the SDK, the SDK manager, the SDK UI and the log sender, in that
 * order.
 */
using UnityEngine;
using LitJson;

[RequireComponent(typeof(AldeniaSDK), typeof(LogSender))]
public class AldeniaManager : MonoBehaviour
{
    public AldeniaSDK aldeniaSDK;

    public static AldeniaManager instance;

    public LogSender logSender;

    public UIInf mUIInf;

    internal bool isLandscape
    {
        get { return Screen.width > Screen.height; }
    }

    void Awake()
    {
        instance = this;
		
        // Payment setup may finish before this object wakes; in that case the callback would never
        // fire, so initialization runs directly.
        if (PaymentManager.isInited)
        {
            loadPayLoadResult();
        }
        else
        {
            PaymentManager.onResult = new OnLoadResult(loadPayLoadResult);
        }
    }

    void loadPayLoadResult()
    {
        InitAldeniaManager(new EmptyGameDataInf());
    }

    public void InitAldeniaManager(UIInf inf)
    {
        // Keeps an interface that was registered earlier, so the empty fallback passed by
        // loadPayLoadResult never replaces a real one.
        if (mUIInf == null)
        {
            mUIInf = inf;
        }
        DontDestroyOnLoad(gameObject);
        logSender = GetComponent<LogSender>();
        aldeniaSDK = GetComponent<AldeniaSDK>();
        aldeniaSDK.initSDK();
        SDKManager.Instance.Initialize();
        SDKUIController.Initialize();

        logSender.Initialize();
    }

    public void RegisterUIInf(UIInf inf)
    {
        mUIInf = inf;
    }
}
