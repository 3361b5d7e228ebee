/*
 * Keeps one StepLoggerManager that persists across scene loads and flags steps in player
 * preferences. Instance returns the cached component if there is one, else one found in the scene,
 * else a new GameObject kept across loads.
 */
using UnityEngine;

public class StepLoggerManager : MonoBehaviour {
	private int version = 0;
	public string appId = "-1";
	public bool printSendData = false;
	private string channelId = "0";
	private string imei = "";

	private static StepLoggerManager _instance;

	public static StepLoggerManager Instance
	{
		get 
		{
			if (_instance == null) 
			{
				_instance = FindObjectOfType<StepLoggerManager>();

				if (_instance == null) 
				{
					GameObject go = new GameObject("StepLoggerManager");

					DontDestroyOnLoad(go);

					_instance = go.AddComponent<StepLoggerManager>();
				}
			}

			return _instance;
		}
	}

	void Awake()
	{
		// Awake overwrites _instance, so the component awakened last becomes the instance.
		_instance = this;

		DontDestroyOnLoad(gameObject);
	}

	static object lockObj = new object();

    public void SendStep(int step)
    {
        // 本日志游戏可以不用调用了
        Debug.LogError("StepLoggerManager的日志游戏可以不用调用了，2017年7月18日10:41:39");
        return;
	}

	void SaveStepSaved(int step){
		// The key joins step and version with no separator, e.g. step 1 with version 0 gives
		// "Step_Logger_10".
		PlayerPrefs.SetInt("Step_Logger_" + step + version, 1);
		PlayerPrefs.Save();
	}

	bool IsStepSend(int step){
		return PlayerPrefs.GetInt("Step_Logger_" + step + version , 0) == 1;
	}
}
