/*
 * Connects the game to a native Android SDK so it can fetch a competition leaderboard and upload a
 * run's score, and returns the parsed results through a callback. Each request calls a static Java
 * method with a name and a reply method's name, and the JSON reply arrives as a string at
 * onGotCompetitionData or onGotRankDataAfterUpload. Both replies go through parseCompetitionData,
 * which fills one shared CompetitionData object and passes it to the stored callback, or passes
 * null. Each request replaces its stored callback, so a reply goes to whichever callback was
 * stored last.
 */
using UnityEngine;

public class CompetitionManager : MonoBehaviour {

    private static CompetitionManager instance = null;
    /// <summary>
    /// Created on first use by attaching to the object that holds AldeniaManager, so it shares
    /// that object's lifetime.
    /// </summary>
    public static CompetitionManager Instance {
        get {
            // AddComponent runs Awake, which sets instance before the assignment below sets it
            // again to the same component.
            if (instance == null) {
                GameObject go = AldeniaManager.instance.gameObject;
                instance = go.AddComponent<CompetitionManager>();
            }
            return instance;
        }
    }

    private CompetitionData competitionData = null;
    private GetCompetitionDataCallback comptitionCallback = null;
    private GetCompetitionDataCallback onCallbackForUpload = null;

    void Awake() {
        // A component placed in a scene also registers here, and the last one to wake wins.
        instance = this;
    }

    /// <summary>
    /// Looked up again on every access, so the null check and the call below each fetch it.
    /// </summary>
    private AndroidJavaClass mJavaClass {
        get {
            return AldeniaManager.instance.aldeniaSDK.GetSDKJavaClass();
        }
    }

    /// <summary>
    /// 标准接口
    /// 获取竞速排行信息
    /// </summary>
    /// <param name="_comptitionCallback">请求数据结果回调</param>
    public void getCompetitionData(GetCompetitionDataCallback _comptitionCallback) {
        // A null callback returns here, so no request is sent at all.
        if (_comptitionCallback == null)
            return;

        comptitionCallback = _comptitionCallback;
        Debug.Log("getCompetitionData");
        if (null != mJavaClass) {
            mJavaClass.CallStatic("getZhengBaiSaiT", "Zhengbasai", "onGotCompetitionData");
        }
    }

    private void onGotCompetitionData(string data) {
        Debug.Log("onGotCompetitionData");
        if (data.Length == 0) {
            if (comptitionCallback != null) {
                comptitionCallback(null);
            }
        } else {
            System.GC.Collect();
            // The full fetch passes isOnlyRank false, so title, id, image and end time are
            // refreshed.
            parseCompetitionData(data, comptitionCallback);
        }
    }

    private void parseCompetitionData(string data, GetCompetitionDataCallback callback, bool isOnlyRank = false) {
        var rawObject = MiniJSON.Json.Deserialize(data) as System.Collections.Generic.Dictionary<string, object>;
        // Appending "" turns the value into text, so both a numeric 1 and the string "1" count as
        // success.
        if (rawObject["status"] + "" == "1") {
            // The same object is reused across replies: its ranks are cleared, and any other field
            // this reply does not set keeps its earlier value.
            if (competitionData == null)
                competitionData = new CompetitionData();

            competitionData.serverData = data;
            competitionData.mRankInfo = null;
            competitionData.otherRankInfos = null;

            rawObject = rawObject["data"] as System.Collections.Generic.Dictionary<string, object>;

            // An empty data object gives the callback null, but the shared object has already had
            // its ranks cleared and its serverData replaced.
            if (rawObject.Count == 0) {
                if (callback != null) callback(null);
                return;
            }

            // An upload reply skips these fields, so they keep the values from the last full
            // fetch.
            if (!isOnlyRank) {
                competitionData.overTime = int.Parse(rawObject["time"] + "");
                competitionData.id = rawObject["id"] + "";
                competitionData.imgURL = rawObject["images"] + "";
                competitionData.title = rawObject["title"] + "";
            }

            var rawMyRankInfo = rawObject["myrank"] as System.Collections.Generic.Dictionary<string, object>;
            var rawRankInfoList = rawObject["rank"] as System.Collections.Generic.List<object>;

            // The player's own rank is set only when myrank is a non-empty object.
            if (rawMyRankInfo != null && rawMyRankInfo.Count > 0 && rawObject["myrank"] + "" != "False" && rawObject["myrank"] + "" != "false") {
                Debug.Log("myrank is not false.");
                competitionData.mRankInfo = new AldeniaUserInfo();
                competitionData.mRankInfo.mySelf = true;
                competitionData.mRankInfo.score = rawMyRankInfo["score"] + "";
                competitionData.mRankInfo.rank = int.Parse(rawMyRankInfo["rank"] + "");
            }

            if (rawRankInfoList != null && rawRankInfoList.Count > 0) {
                // The array is sized to the list before parsing, so if an entry fails to parse,
                // the catch keeps the entries already filled and leaves the remaining slots null.
                competitionData.otherRankInfos = new AldeniaUserInfo[rawRankInfoList.Count];
                try {
                    AldeniaUserInfo info;
                    int index = 0;
                    foreach (System.Collections.Generic.Dictionary<string, object> curDictionary in rawRankInfoList) {
                        info = new AldeniaUserInfo();
                        info.userId = curDictionary["uid"] + "";
                        info.nickName = curDictionary["nickname"] + "";
                        info.score = curDictionary["score"] + "";
                        info.rank = int.Parse(curDictionary["rank"] + "");
                        competitionData.otherRankInfos[index] = info;
                        index ++;
                    }
                } catch {
                    Debug.Log("allRankJson error.");
                }
            }

            if (callback != null) {
                if (competitionData == null) {
                    Debug.Log("competitionData null");
                } else if (competitionData.otherRankInfos == null) {
                    Debug.Log("competitionData.otherRankInfos null");
                } else {
                    Debug.Log("competitionData.otherRankInfos : "+competitionData.otherRankInfos.Length);
                }
                // The callback receives the shared object itself, so it will also see changes made
                // by later replies.
                callback(competitionData);
            }
        } else {
            if (callback != null) {
                callback(null);
            }
        }
    }

    public void addCompetitionData(
        GetCompetitionDataCallback _comptitionCallback,
        float expAdd, float petAdd, float vipAdd,
        System.Collections.Generic.Dictionary<string, object> param = null) {
        onCallbackForUpload = _comptitionCallback;

        float runDistance = DynamicData.RunDistance;
        float baseScore = GameDataManager.getVali(G_DataType.rank_running, false);
        // For example, baseScore 999 with bonuses 0.25, 0.25 and 0 gives 999 × 1.5 = 1498.5, which
        // is floored to 1498.
        int finalScore = Mathf.FloorToInt(baseScore * (1 + expAdd + petAdd + vipAdd));

        //扩展信息，Key value 键值对
        if (param == null) {
            param = new System.Collections.Generic.Dictionary<string, object>();
        }
        // Sets these keys in the caller's dictionary, replacing any values it already holds.
        param["baseScore"] = baseScore;
        param["expAdd"] = expAdd;
        param["petAdd"] = petAdd;
        param["vipAdd"] = vipAdd;
        param["distance"] = runDistance;
        param["totalScore"] = finalScore;
        // The run time is floored to a whole number before it is sent.
        param["totalTime"] = Mathf.FloorToInt(DynamicData.RunTime);

        var jsonStr = MiniJSON.Json.Serialize(param);

        Debug.Log("addCompetitionData");
        if (null != mJavaClass) {
            // Unlike the fetch, this call has no null-callback guard, so the score is still
            // uploaded, and the reply is parsed but not delivered.
            mJavaClass.CallStatic("addScoreT", jsonStr, "Zhengbasai", "onGotRankDataAfterUpload");
        }
    }

    private void onGotRankDataAfterUpload(string data) {
        Debug.Log("onGotRankDataAfterUpload");
        // Passing true keeps the competition's title, id, image and end time from the last full
        // fetch.
        parseCompetitionData(data, onCallbackForUpload, true);
    }
}
