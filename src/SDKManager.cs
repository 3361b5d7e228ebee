/*
 * Holds the single SDK manager that picks this build's channel SDK from the scriptDefineSymbol
 * string set in the inspector. Awake, or the Instance getter if it runs first, registers the
 * singleton, initializes GameDataManager and stores the symbol there. Initialize, which Awake does
 * not call, creates the channel's SDKInstance through SDKFactory, records the matching
 * GameChannel, and calls Init on it only on Android.
 */
using UnityEngine;

public class SDKManager : MonoBehaviour
{
	public static SDKManager instance;
	public static SDKManager Instance
	{
		get
		{
			if (null == instance) {
				// Looks up the scene object named "SDKManager", which must exist and carry this
				// component, and then repeats Awake's setup for it.
				instance = GameObject.Find("SDKManager").GetComponent<SDKManager>();
				GameDataManager.Initialize();
				GameDataManager.setVal(G_DataType.scriptDefineSymbol, instance.scriptDefineSymbol);
			}
			return instance;
		}
	}

	public bool lowDevice = false;
	public SDKInstance sdkInstance;
	/// <summary>
	/// Used for "uuc", "cmmm", "pure" and any unrecognised symbol, which take the SDK type set here
	/// instead of a fixed one.
	/// </summary>
	public SDKType type;
	public string scriptDefineSymbol;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		instance = this;
		GameDataManager.Initialize();
		GameDataManager.setVal(G_DataType.scriptDefineSymbol, instance.scriptDefineSymbol);
    }

	public void Initialize()
	{
		SDKFactory factory = new SDKFactory();
		Debug.LogError("scriptDefineSymbol===" + scriptDefineSymbol);
		// Matching ignores case. "tecent" and "tencent" both select the QQ SDK with the Tencent
		// channel, while "qq" selects it with the Qq channel.
		switch (scriptDefineSymbol.ToLower())
		{
			case "baidu":
				sdkInstance = factory.CreateSDKInstance(SDKType.Baidu);
				GameDataManager.setCurrentChannel(GameChannel.Channel_Baidu);
				break;
			case "baidu2":
				sdkInstance = factory.CreateSDKInstance(SDKType.Baidu);
				GameDataManager.setCurrentChannel(GameChannel.Channel_Baidu2);
				break;
			case "wandoujia":
				sdkInstance = factory.CreateSDKInstance(SDKType.WanDouJia);
				GameDataManager.setCurrentChannel(GameChannel.Channel_Wandoujia);
				break;
			case "qihoo":
				sdkInstance = factory.CreateSDKInstance(SDKType.Qihoo);
				GameDataManager.setCurrentChannel(GameChannel.Channel_360);
				break;
			case "tecent":
			case "tencent":
				sdkInstance = factory.CreateSDKInstance(SDKType.QQ);
				GameDataManager.setCurrentChannel(GameChannel.Channel_Tencent);
				break;
			case "qq":
				sdkInstance = factory.CreateSDKInstance(SDKType.QQ);
				GameDataManager.setCurrentChannel(GameChannel.Channel_Qq);
				break;
			case "letv":
				sdkInstance = factory.CreateSDKInstance(SDKType.LeTV);
				GameDataManager.setCurrentChannel(GameChannel.Channel_Letv);
				break;
			case "uuc":
				sdkInstance = factory.CreateSDKInstance(type);
				GameDataManager.setCurrentChannel(GameChannel.Channel_UUC);
				break;
			case "cmmm":
				sdkInstance = factory.CreateSDKInstance(type);
				GameDataManager.setCurrentChannel(GameChannel.Channel_CMMM);
				break;
			case "pps":
				sdkInstance = factory.CreateSDKInstance(SDKType.PPS);
				GameDataManager.setCurrentChannel(GameChannel.Channel_PPS);
				break;
			case "pure":
				sdkInstance = factory.CreateSDKInstance(type);
				GameDataManager.setCurrentChannel(GameChannel.Channel_Pure);
				break;
			case "anzhi":
				sdkInstance = factory.CreateSDKInstance(SDKType.AnZhi);
				GameDataManager.setCurrentChannel(GameChannel.Channel_AnZhi);
				break;
			case "momo":
				sdkInstance = factory.CreateSDKInstance(SDKType.Momo);
				GameDataManager.setCurrentChannel(GameChannel.Channel_Momo);
				break;
			default:
				sdkInstance = factory.CreateSDKInstance(type);
				GameDataManager.setCurrentChannel(GameChannel.Channel_Default);
				break;
		}

		// Off Android the instance exists but Init is never called, so its Java class stays null.
		if (Application.platform == RuntimePlatform.Android)
		{
			sdkInstance.Init();
		}
	}

}
