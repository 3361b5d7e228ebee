/*
 * Tracks the player's daily best score and distance, an all-time best of each, and the server
 * ranking for display. Read runs from Start and resets the daily bests when the stored day
 * changes. SaveScore and SaveDistance update those bests when a game ends or the player dies.
 * HandlePlayerScoreOnDie keeps its callback in a field so that onGotBeatOver, which turns a
 * "percent_points" string into a message, can answer the same caller later and store those numbers
 * for getBeatInfo's offline estimate. GetGameRank likewise keeps a callback, which onGotRankInfo
 * calls after filling mUserInfo, rankUsersInfo and the event fields from the server JSON.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class RankManager : MonoBehaviour
{
    public static int MaxRank = 10;


    /// <summary>
    /// Set in Awake, which Unity runs before any Start, so other scripts can reach it from their
    /// Start onward.
    /// </summary>
    public static RankManager instance;
	/// <summary>
	/// Copied from AldeniaManager.instance in Start; the online calls below go through it and need
	/// Start to have run.
	/// </summary>
	public AldeniaManager aldeniaManger;

	/// <summary>
	/// 活动结束剩余秒数
	/// </summary>
	public string overTime;

	/// <summary>
	/// 活动总人数
	/// </summary>
	public string userCount;

	/// <summary>
	/// 活动图标
	/// </summary>
	public string imageUrl;

	/// <summary>
	/// Filled by onGotRankInfo from the "myrank" object; GetGameRank replaces it with a fresh empty
	/// one before each request.
	/// </summary>
	public AldeniaUserInfo mUserInfo;
	/// <summary>
	/// One entry per item of the server "rank" list, in server order; null until a reply with a
	/// non-empty list arrives.
	/// </summary>
	public AldeniaUserInfo[] rankUsersInfo;

	void Awake()
    {
		instance = this;

    }

    // Use this for initialization
    void Start()
    {
        // Keeps this object, and with it the singleton and any stored callbacks, alive across
        // scene loads.
        DontDestroyOnLoad(gameObject);
		aldeniaManger = AldeniaManager.instance;
        Read();
    }

    void Read()
    {
		// The daily record resets when the stored date differs from today.
		if (PlayerUtils.GetInt("highestScoreDay",-1) != Today)
		{
			PlayerUtils.Save("highestScoreDay", Today);
			// Values are written through MD5Code.Encode as strings and always read back through
			// Decode and int.Parse, so every write of these keys must use the same encoding.
			PlayerUtils.Save("highestScore", MD5Code.Encode("0"));
            PlayerUtils.Save("highestDistance", MD5Code.Encode("0"));
		}
        // The cached fields mirror the stored daily bests; HandlePlayerScoreOnGameOver compares
        // against highestScore without reading storage.
        highestScore = int.Parse(MD5Code.Decode(PlayerUtils.GetString("highestScore", MD5Code.Encode("0"))));
        highestDistance = int.Parse(MD5Code.Decode(PlayerUtils.GetString("highestDistance", MD5Code.Encode("0"))));
    }

    /// <summary>
    /// Today's date as yyyyMMdd.
    /// </summary>
    static int Today
    {
        get { return int.Parse(DateTime.Now.ToString("yyyyMMdd")); }
    }

    /*当玩家分数超过本地记录，保存新纪录*/
    public bool SaveScore(int score)
    {
        // The comparison uses the stored value rather than the highestScore field. Example: stored
        // 500 and score 800 saves 800 and returns true; score 500 returns false, because an equal
        // score is not a record.
        int HS = int.Parse(MD5Code.Decode(PlayerUtils.GetString("highestScore", MD5Code.Encode("0"))));
		Debug.Log("SaveScore: highestScore:" + HS + " new Score:" + score);
        if (score > HS)
        {
			Debug.Log("New Record: " + score);
			// Refreshing the stored day keeps Read from wiping a record that was set today.
			PlayerUtils.Save("highestScoreDay", Today);
			PlayerUtils.Save("highestScore", MD5Code.Encode(score + ""));
            highestScore = score;
			// The all-time best in "highestScore_keep" is never reset by Read, is stored as a
			// float, and is checked on both branches.
			if (score>MaxScore)
			{
				MaxScore = score;
			}
            return true;
        }
        else
        {
			if (score>MaxScore)
			{
				MaxScore = score;
			}
            return false;
        }

    }
	/// <summary>
	/// Reads and writes storage on every access; there is no cached copy.
	/// </summary>
	public float MaxScore
	{
		get{
			return PlayerUtils.GetFloat("highestScore_keep", 0);
		}
		set {
			PlayerUtils.Save("highestScore_keep",value);
		}
	}
	public float MaxDistance{
		get{
			return PlayerUtils.GetFloat("highestDistance_keep", 0);
		}
		set {
			PlayerUtils.Save("highestDistance_keep", value);
		}
	}
    public bool SaveDistance(int dis)
    {
        // Follows the same rules as SaveScore for the daily distance, but this method leaves
        // "highestScoreDay" as it is.
        int HD = int.Parse(MD5Code.Decode(PlayerUtils.GetString("highestDistance", MD5Code.Encode("0"))));
		Debug.Log("SaveDistance: highestDistance:" + HD + " new Distance:" + dis);
        if (dis > HD)
        {
			Debug.Log("New Record: " + dis);
			PlayerUtils.Save("highestDistance", MD5Code.Encode(dis+""));
            highestDistance = dis;
			if (dis>MaxDistance)
			{
				MaxDistance = dis;
			}
            return true;
        }
        else
        {
			if (dis>MaxDistance)
			{
				MaxDistance = dis;
			}
            return false;
        }

    }

    /// <summary>
    /// Daily bests loaded by Read and updated by the Save methods; they stay zero until Start runs.
    /// </summary>
    public int highestScore = 0;
    public int highestDistance = 0;

	/// <summary>
	/// Handles the player score on game over.
	/// </summary>
	public void HandlePlayerScoreOnGameOver(int score)
	{


		// Equal scores pass too: SaveScore then returns false and stores nothing, but the score is
		// still submitted to the channel SDK.
		if (highestScore<=score)
		{
			Debug.Log("uploadScore:highestScore:" + highestScore +" score:"+score);
			SaveScore(score);
			SDKManager.instance.sdkInstance.SubmitScore(score);
		}
	}

	/// <summary>
	/// Receives each status or result message. One HandlePlayerScoreOnDie call may invoke it twice,
	/// first with a progress text and then with the result.
	/// </summary>
	public delegate void OnHandlePlayerScoreOnDieCallback(string info);
	/// <summary>
	/// Kept after HandlePlayerScoreOnDie returns so that onGotBeatOver can report to the same
	/// caller.
	/// </summary>
	OnHandlePlayerScoreOnDieCallback handleScoreCallback;
	private string detail;

	public void HandlePlayerScoreOnDie(OnHandlePlayerScoreOnDieCallback callBack = null)
    
	{
		try 
		{
            handleScoreCallback = callBack;
			// With no network, only the offline message is sent and no records are saved.
			if(!aldeniaManger.aldeniaSDK.IsHaveInternet)
			{
				detail = "[000000]网络不通!\n无法获取您的排行信息！[-]";
				if (handleScoreCallback!=null)
				{
					handleScoreCallback(detail);
				}
				return;
			}
			detail = "[000000]网络连接中...[-]";
			if (handleScoreCallback!=null)
			
				handleScoreCallback(detail);
			
			int score = GameDataManager.getVali(G_DataType.score);
            int dis = 0;
            // The live run distance is preferred when it is positive; otherwise the value kept in
            // GameDataManager is used.
            if (DynamicData.RunDistance > 0)
            {
                dis = (int)DynamicData.RunDistance;
            }
            else
            {
                dis = (int)GameDataManager.getValf(G_DataType.distance);

            }
            SaveDistance(dis);  

            bool bIsNew = SaveScore(score);  

			// On a new record, the server is asked for the beat ratio and no result message is
			// sent here, because onGotBeatOver builds it. Otherwise getBeatInfo's local estimate
			// is shown with two decimals.
			if (bIsNew)
            {
				AldeniaManager.instance.aldeniaSDK.getBeatRat(score);
            }
            else
            {
                detail = "[000000]恭喜你成功打败全国[ff0000]" + string.Format("{0:f2}", getBeatInfo(score)) + "%的玩家。";
                if (handleScoreCallback != null)
                
                	handleScoreCallback(detail);
            }
        }
		catch (Exception e) 
		{
			
		}
    }

    //获取击败分数信息 几率 0-100%
    public float getBeatInfo(int score)
    {
        // Both figures come from the last reply stored by setBeatInfo. Before any reply, each call
        // draws fresh random defaults (30 to 94 percent, 20000 to 39999 points), so results vary
        // between calls.
        float[] beatInfo = new float[2];
        //数据0是击败百分比
        beatInfo[0] = PlayerPrefs.GetInt("beat_percent", UnityEngine.Random.Range(30, 95));
        //超越的分数
        beatInfo[1] = PlayerPrefs.GetInt("beat_leaveScore", UnityEngine.Random.Range(20000, 40000));

		float standLimit = beatInfo[1] / beatInfo[0];

        // Equals score × percent ÷ points, clamped to 1–100. Example: percent 50 and points 30000
        // give standLimit 600, so score 12000 yields 20 and score 90000 yields 100.
        return Mathf.Min(100, Mathf.Max(1, score / standLimit));
    }
	//超越玩家信息(string:) 20%_26212 (击败了多少人_超越了多少分)
	public	void onGotBeatOver(string info)
	{
		//info=88_0
		Debug.Log("onGotBeatOver.");
		if (info!=null&&info.Length>0)
		{
			try 
			{
				// Example: "88%_1200" gives a message with 88% and 1200 points still to go, then
				// stores 88 and 1200. A second part of zero or less gives the first-place message
				// instead. A parse failure, including a string with no underscore, ends in the
				// empty catch without calling back.
				string[] data = info.Split('_');
				if (data.Length>0)
				{
					if (int.Parse(data[1]) <= 0)
					{
						detail = "[000000]恭喜你成功打败全国[ff0000]所有玩家[-]。\n成为第一名！";
					}
					else
					{
						detail = "[000000]你已经超过了全国[ff0000]" + data[0] + "[-]的玩家。\n距离第一名还差" + data[1] + "积分。";
					}
                    // The percent sign is stripped before parsing, so both "88" and "88%" work for
                    // the first part.
                    setBeatInfo(int.Parse(data[0].Replace("%","")),int.Parse(data[1]));
					Debug.Log("handleScoreCallback:" + handleScoreCallback);
					if (handleScoreCallback != null)
					handleScoreCallback(detail);
				}
			}
			catch (Exception e) 
			{
				
			}
		}
	}
    
	//记录玩家击败分数信息 几率
	void setBeatInfo(int percent, int leaveScore)
    {
        PlayerPrefs.SetInt("beat_percent", percent);
        PlayerPrefs.SetInt("beat_leaveScore", leaveScore);
    }

	/// <summary>
	/// Gets the game rank.
	/// </summary>
	/// <param name="callBack">回调函数.</param>
	public void GetGameRank(OnServiceCallback callBack)
	{
		// Resetting before the request means the UI sees empty data if the reply carries no rank.
		mUserInfo = new AldeniaUserInfo();
		rankUsersInfo = null;
		getGameRankCallback = callBack;
		aldeniaManger.aldeniaSDK.getGameRank(new AldeniaSDK.OnGetServiceData(onGotRankInfo));
	}
	public delegate void OnServiceCallback();
	private OnServiceCallback getGameRankCallback;
	
	/// <summary>
	/// Ons the got rank info.
	/// </summary>
	/// <param name="data">Data.</param>
	public void onGotRankInfo(string data)
	{
		Debug.Log("RankManager ---------->");
		Debug.Log("onGotRankInfo----------------->");
		Debug.Log("data:" + data);
		// An empty reply still calls the callback, so the caller is not left waiting; data must
		// not be null here.
		if (data.Length==0)
		{
			getGameRankCallback();
			return;
		}
		Dictionary<string, object> jsonData = (Dictionary<string, object>)MiniJSON.Json.Deserialize(data);
		// Only status "1" fills the fields. Any other status leaves them as GetGameRank reset them
		// and goes straight to the callback.
		if (jsonData["status"].ToString() == "1")
		{
			jsonData = jsonData["data"] as Dictionary<string,object>;
			
			overTime = "" + jsonData["time"];
			Debug.Log("Over Time Seconds:" + (overTime).ToString());
			int overTimeInt = 0;
			// The server sends remaining seconds; a non-numeric value becomes an empty string.
			if (int.TryParse(overTime, out overTimeInt))
			{
				overTime = GetTimeFormatStr(overTimeInt);
			}
			else
			{
				overTime = "";
			}
			Debug.Log("Over Time :" + overTime);
			try
			{
				// A missing "count" key throws, and userCount falls back to the text "100000+".
				userCount = jsonData["count"] + "";
				Debug.Log("User Count:" + userCount);
			}
			catch
			{
				userCount = "100000+";
				Debug.Log("count get error.");
			}
			imageUrl = jsonData["images"].ToString();
			Debug.Log("imageUrl :" + imageUrl);
			var myRankJson = jsonData["myrank"] as Dictionary<string, object>;// 我的名次和盈利
			var allRankJson = jsonData["rank"] as List<object>;// 所有玩家排行榜
			// When the reply has no entry for this player, the cached daily best is submitted and
			// mUserInfo stays empty for this reply.
			if (myRankJson!=null)
			{
				mUserInfo.mySelf = true;
				mUserInfo.nickName = "我";
				mUserInfo.score = myRankJson["score"]+"";
				mUserInfo.rank = int.Parse(myRankJson["rank"]+"");
			
			}
			else
			{
                //没有上传分数使用最大记录分数刷一把
                SDKManager.instance.sdkInstance.SubmitScore(highestScore);
				
			}
			
			if (allRankJson.Count > 0)
			{
				// The array is sized before the loop, so an exception on one entry leaves that
				// slot and every later one null.
				rankUsersInfo = new AldeniaUserInfo[allRankJson.Count];
				try
				{
					AldeniaUserInfo userInfo;
					Dictionary<string, object> userItem = null;
					for (int i = 0; i < allRankJson.Count; i++)
					{
						userItem = allRankJson[i] as Dictionary<string, object>;
						userInfo = new AldeniaUserInfo();
						userInfo.userId = userItem["uid"] + "";
						userInfo.nickName = userItem["nickname"] + "";
						userInfo.score = userItem["score"] + "";
						userInfo.rank = int.Parse(userItem["rank"] + "");
						
						userInfo.LogShow();
						rankUsersInfo[i] = userInfo;
					}
				}
				catch
				{
					Debug.Log("allRankJson error.");
				}
			}
		}

        // Also reached when the status was not "1".
        getGameRankCallback();
    }

    public string GetTimeFormatStr(int time)
    {
        // Example: 90061 seconds gives 1 day, (90061 − 86400) / 3600 = 1 hour and (90061 % 3600) /
        // 60 = 1 minute, so the result is "1天1时1分". Seconds are dropped, and anything under 60
        // seconds returns an empty string.
        int day = time / (1 * 24 * 60 * 60);
        int hour = (time - day * 24 * 60 * 60) / (1 * 60 * 60);
        int min = (time % (1 * 60 * 60)) / (1 * 60);

        string str = "";
		if (day>0 || hour>0 || min>0)
		{
			//需求修改参考QQ
			str = day + "天" + hour + "时" + min + "分";
		}
        return str;
    }
}
