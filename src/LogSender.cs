/*
 * Collects game state and sends typed logs (death/play, consume, charge, temporary, click,
 * page-jump and output) through a static Java LogAPI class on Android. Initialize must run first:
 * it requests the log flags, hooks pay results and item-count events, and creates the Java class
 * only on Android with gamecenter enabled; otherwise mLogJavaCls stays null and every InitLog,
 * CallMethod and SendLog call does nothing. Each log follows the same order: InitLog(type), then a
 * run of CallMethod setters, then SendLog(type), which sends only when the server flag for that
 * type is 1. Pay context comes from SaveIntentPayInfo, which writes the shared static curPayLog
 * that the consume and charge logs read.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
public class LogSender : MonoBehaviour
{

    /// <summary>
    /// Fallback reply used when the server returns nothing: status 1 with seven flags, all set to
    /// 1.
    /// </summary>
    string initStr_editor = "{\"status\":1,\"data\":[1,1,1,1,1,1,1]}";
    AldeniaManager aldeniaManager;
    AndroidJavaClass mJavaClass;
    AndroidJavaClass mLogJavaCls;
    /// <summary>
    /// Indexed by log type value minus one; stays null until a reply with status 1 and a non-empty
    /// data array is parsed.
    /// </summary>
    int[] logsFlag;
    /// <summary>
    /// Static, so SaveIntentPayInfo can write it without an instance; every LogSender reads the
    /// same object.
    /// </summary>
    static PayLogInfo curPayLog = new PayLogInfo();
    /// <summary>
    /// Snapshot of the previous pay info and the time it was taken, used by getExtraData to warn
    /// when the same intent is logged twice.
    /// </summary>
    PayLogInfo lastPayInfo;
    float lastTime = 0f;
    public void Initialize()
    {
        aldeniaManager = AldeniaManager.instance;

       
        //请求配置文件
        aldeniaManager.aldeniaSDK.initLogFlag(onGotInitLog);

        // Both this handler and the two event listeners are removed in OnDestroy.
        PaymentManager.instance.onPayResult += OnPayResult;

        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountListener);
        GameEventDispatcher.addListener("G_StartGameEvent", OnStartGameListener);
        mJavaClass = aldeniaManager.aldeniaSDK.GetSDKJavaClass();

        // The log class exists only here, so in the editor and on other platforms no log reaches
        // the SDK.
        if (PaymentManager.instance.useGamecenter && Application.platform == RuntimePlatform.Android)
        {
            mLogJavaCls = new AndroidJavaClass("com.dorteza.gamecenter.sdk.offline.api.LogAPI");
            Debug.Log("mLogJavaCls:" + mLogJavaCls);
        }
    }

    void OnDestroy()
	{
		PaymentManager.instance.onPayResult -= OnPayResult;
		
		GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountListener);
        GameEventDispatcher.removeListener("G_StartGameEvent", OnStartGameListener);
    }

    /// <summary>
    /// An empty reply falls back to initStr_editor.
    /// </summary>
    public void onGotInitLog(string data)
    {

        var initStr = initStr_editor;
        if (!string.IsNullOrEmpty(data))
        {
            initStr = data;
        }

        Debug.Log("onGotInitLog:" + initStr+"_"+data);
        
        // Deserialization runs outside the try, so only indexing and parsing errors below are
        // caught; a reply of {"status":1,"data":[1,0,1]} gives logsFlag [1,0,1].
        var dict = Json.Deserialize(initStr) as Dictionary<string, object>;
        try
        {

            // Status is compared as text, so a numeric 1 and a string "1" both pass; any other
            // status leaves logsFlag unchanged.
            if (dict["status"] + "" == "1")
            {
                List<object> arr = dict["data"] as List<object>;
                if (arr.Count > 0)
                {
                    logsFlag = new int[arr.Count];
                    for (int i = 0; i < arr.Count; ++i)
                    {
                        logsFlag[i] = int.Parse(arr[i] + "");
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("解析日志数据发生报错");
        }
    }
	
  
    /// <summary>
    /// Code -100 marks a start-of-game record in the same death-log format used for game end.
    /// </summary>
    public void SendStartGameLog()
    {
        //游戏开始日志
        sendPlayLog(-100);
    }
	
	/// <summary>
    /// 游戏结束消费日志
    /// </summary>
    /// <param name="isSuccess"></param>
    public void sendPlayLog(bool isSuccess = false)
    {
        // Maps the result to code 1 on success or 0 otherwise.
        sendPlayLog(isSuccess ? 1 : 0);
    }

    /// <summary>
    /// 
    /// 游戏结束消费日志
    /// 
    /// </summary>
    /// <param name="code"></param>
    private void sendPlayLog(int code)
    {
        // Without a network connection the whole log is skipped, not queued.
        if (!IsHaveInternet)
            return;

        //道具消耗详情
        Dictionary<int, Item> costItems = GameDataManager.getCostItems();
        string[] arr = new string[0];
        if (costItems != null && costItems.Count > 0)
        {
            int i = 0;
            arr = new string[costItems.Count];

            // Each cost entry becomes "itemId_count"; for example, item 5 with count 2 serializes
            // as ["5_2"].
            foreach (int key in costItems.Keys)
            {
                arr[i] = costItems[key].itemId + "_" + costItems[key].Count;
                i++;
            }
        }

        string json = Json.Serialize(arr);

        int isrevift = 1;      //1 没有使用复活  2 使用了复活道具，3 使用了复活币
        int special = -1;      //没有特型
        int roleId = GameDataManager.getCurrentRoleId();
        int codeA = -1;        //没有使用引导道具
        if (GameDataManager.getVali(G_DataType.RevifyGuideFlag) > 0)
        {
            codeA = GameDataManager.getVali(G_DataType.RevifyGuidePropType);
        }
        int horse = GameDataManager.getCurrentPetId();
        string roadName = GameDataManager.getValstr(G_DataType.UsedMap);
        if (string.IsNullOrEmpty(roadName))
        {
            roadName = GameDataManager.getVali(G_DataType.DynamicRoadName).ToString();
        }
        int revifyCount = GameDataManager.getVali(G_DataType.ReviveCount);

        int rideId = GameDataManager.getCurrentRiderId();
        int snowBoardId = GameDataManager.getCurrentSnowboardId();

        string itemStr = "";

        int gameDis = 0;
        // Prefers the live run distance when it is positive, otherwise the stored GameDistance,
        // truncated to int in both cases.
        if (DynamicData.RunDistance > 0)
        {
            gameDis = (int)(DynamicData.RunDistance);
        }
        else
        {
            gameDis = (int)GameDataManager.getValf(G_DataType.GameDistance);
        }
        Debug.Log("游戏星级：" + GameDataManager.getVali(G_DataType.GameStarCount));
        InitLog(SDKLogType.死亡日志);
        // The death setters each forward one value to the Java class between InitLog and SendLog.
        CallMethod("setDeathHeroId", ParseHeroId(true));         //玩家当前主角Id
        CallMethod("setDeathScore", GameDataManager.getVali(G_DataType.GameScore)); //当前得分
        CallMethod("setDeathGameStar", GameDataManager.getVali(G_DataType.GameStarCount)); //当前星级
        CallMethod("setDeathCoinCollection", GameDataManager.getVali(G_DataType.CoinCount));    //本局收集到的金币数量
        CallMethod("setDeathDistance", gameDis);  //游戏距离 非关卡模式记录无尽路程，关卡模式记录关卡
        CallMethod("setDeathRoadName", GameDataManager.getVali(G_DataType.DynamicRoadName));    //当前的地图id，地图order(配map表），因为地图数据地图传递的是地图index，对应地图order
        CallMethod("setDeathRevieveCount", GameDataManager.getVali(G_DataType.ReviveCount));   //复活次数
        CallMethod("setDeathItemCosts", json);  //使用的所有道具
        CallMethod("setDeathDiamondNum",ItemManager.instance.GetItem((int)ItemID.Diamond).Count );
        // Carries the code passed in: 1 or 0 from game end, or -100 from game start.
        CallMethod("setDeathResult",code);
        CallMethod("setDeathItems",ItemManager.instance.GetItemDataString());
        CallMethod("setDeathGameTime",(int)DynamicData.RunTime); //游戏时间
        CallMethod("setDeathPath",GameDataManager.getVali(G_DataType.DisPlaceSceneId));
        SendLog(SDKLogType.死亡日志);
    }

    public void sendConsumeLog(int cost, int costItemId, int itemId = -1)
    {
        if (!IsHaveInternet)
            return;


     

        // An itemId of zero or less falls back to the item recorded by the last SaveIntentPayInfo.
        if (itemId <= 0 && curPayLog != null )
        {
            itemId = curPayLog.itemId;
        }

        InitLog(SDKLogType.消费日志);
        CallMethod("setConsumeHeroId", ParseHeroId(false));   //当前消费时核心类Id
        CallMethod("setConsumeCardNum", costItemId);   //收集卡Id
        CallMethod("setConsumeItemId", itemId);        //消耗物品Id
        // CurLevel is -9999 when no game is running.
        CallMethod("setConsumeDistance", CurLevel);   //玩家当前的地图order
        CallMethod("setConsumeDiamondNum", cost);  //钻石消耗数量
        // A null curPayLog is sent as PayPos.None.
        CallMethod("setConsumePath", (int)(curPayLog==null?PayPos.None:curPayLog.path) );    //玩家在当前界面的位置
        CallMethod("setConsumeMaxLevel", MaxLevel);   //关卡模式的最大地图数
        SendLog(SDKLogType.消费日志);
    }
    /// <summary>
    /// 
    /// 计费
    /// 
    /// </summary>
    /// <param name="chargeId"></param>
    public void sendPaymentLog(int chargeId)
    {

        if (!IsHaveInternet)
            return;

        try
        {

            // If getChargeItem returns null, the pay call is skipped and reading money below
            // throws, which the catch turns into a debug message, so no charge log is sent.
            chargeConfig itm = PaymentManager.instance.getChargeItem(chargeId);
            if (itm != null)
            {
                // The charge is passed to the SDK's pay, with money truncated to int, before the
                // charge log is built.
                SDKManager.instance.sdkInstance.pay((int)itm.money, itm.count, itm.desc, 1);
            }

            float price = PaymentManager.instance.getChargeItem(chargeId).money;
            var chargeItemContent = PaymentManager.instance.getNearChargeItemContent();
            InitLog(SDKLogType.计费日志);

            CallMethod("setChargeId", chargeId);   ////收费点Id
            CallMethod("setChargeHeroId", ParseHeroId(false));   //当前主角ID
            CallMethod("setChargeMoney", price);     //钱数
            CallMethod("setChargeLevel", CurLevel);    //当前关卡ID
            CallMethod("setChargePath", (int)(curPayLog == null ? PayPos.None : curPayLog.path) );    //玩家在当前界面的位置
            CallMethod("setChargeMaxLevel", MaxLevel);   //关卡模式最大关卡数
            SendLog(SDKLogType.计费日志);

        }
        catch (System.Exception e)
        {
            Debug.Log("sendPaymentLog Exception ====" + e.Message);
        }


    }

    public void sendPaymentFailLog(int chargeId)
    {
   
    }

    public void SendCollectInfo(Item item, int type)
    {
        List<Item> items = new List<Item>();
        items.Add(item);

       SendCollectInfo(items, type);
    }

    public void SendTmpLog(int type, int level, int getPetId, List<Item> items)
    {
        if (!IsHaveInternet)
            return;


        // The local values computed before InitLog are not passed to the Java class; only the four
        // setters below are.
        int actType = 6;    //1氪金2引导弹出3其他    5 产出日志 6 临时日志



        int special = -1;      //没有特型
        int roleId = GameDataManager.getCurrentRoleId();
        int codeA = -1;        //没有使用引导道具
        if (GameDataManager.getVali(G_DataType.RevifyGuideFlag) > 0)
        {
            codeA = GameDataManager.getVali(G_DataType.RevifyGuidePropType);
        }
        int horse = GameDataManager.getCurrentPetId();
        string roadName = GameDataManager.getValstr(G_DataType.UsedMap);
        if (string.IsNullOrEmpty(roadName))
        {
            roadName = GameDataManager.getVali(G_DataType.DynamicRoadName).ToString();
        }
        int revifyCount = GameDataManager.getVali(G_DataType.ReviveCount);



        //获得的卡
        Item item;
        string itemStr = "";

        if (items != null)
        {
            for (int i = 0, len = items.Count; i < len; i++)
            {
                item = items[i];
                // Items are joined as "itemId_count," with a trailing comma; (7,1) and (9,3) give
                // "7_1,9_3,".
                itemStr += item.itemId + "_" + item.Count + ",";
            }
        }

        int rideId = GameDataManager.getCurrentRiderId();
        int snowBoardId = GameDataManager.getCurrentSnowboardId();

        InitLog(SDKLogType.临时日志);
        CallMethod("setSnapItems", itemStr);  //描述
        CallMethod("setSnapType", type);      //来源事件类型
        CallMethod("setSnapLevel", level);  //当前关卡
        // The pet id is sent as a string, so the string overload of CallMethod is used.
        CallMethod("setSnapPetId", horse + "");       //宠物ID
        SendLog(SDKLogType.临时日志);
    }

    public void SendDebugLog(bool page,int uniqueId,string param="")
    {
        if (!IsHaveInternet)
            return;


        int actType = 7;    //1氪金2引导弹出3其他    5 产出日志 6 临时日志 7 点击日志

        int special = -1;      //没有特型
        int roleId = GameDataManager.getCurrentRoleId();
        int codeA = -1;        //没有使用引导道具
        if (GameDataManager.getVali(G_DataType.RevifyGuideFlag) > 0)
        {
            codeA = GameDataManager.getVali(G_DataType.RevifyGuidePropType);
        }
        int horse = GameDataManager.getCurrentPetId();


        int rideId = GameDataManager.getCurrentRiderId();
        int snowBoardId = GameDataManager.getCurrentSnowboardId();


        InitLog(SDKLogType.点击日志);
        CallMethod("setClickHeroId", ParseHeroId(true));
        CallMethod("setClickId", uniqueId);
        // The page flag is encoded as 103 for a page and 104 otherwise.
        CallMethod("setClickPage", page ? 103 : 104);
        CallMethod("setClickParam", param);
        SendLog(SDKLogType.点击日志);

    }

    /// <summary>
    /// Unlike the other senders, this one does not check the network before building the log.
    /// </summary>
    public void SendPageLog(bool isPage,string from,string to ,string mark)
    {
        Debug.Log("发送界面跳转日志 ： " + from + "__" + to + "__" + mark);

        InitLog(SDKLogType.页面跳转日志);
        CallMethod("setPageType", isPage ? 1 : 2);  //类型 1 - page   2 - event
        CallMethod("setPageFrom", from);
        CallMethod("setPageTo", to );
        CallMethod("setPageRemark", mark);
        SendLog(SDKLogType.页面跳转日志);
    }

    /// <summary>
    /// items must not be null because Count is read directly; an empty list sends an empty item
    /// string.
    /// </summary>
    public void SendCollectInfo(List<Item> items, int type)
    {
        if (!IsHaveInternet)
            return;

        int actType = 5; //1氪金2引导弹出3其他    5 产出日志 

        //获得的卡
        int rc = items.Count;
        Item item;
        string itemStr = "";
        for (int i = 0; i < rc; i++)
        {
            item = items[i];
            itemStr += item.itemId + "_" + item.Count + ",";
        }


        InitLog(SDKLogType.产出日志);
        CallMethod("setOutPutType", type);      //类型
        CallMethod("setOutPutItems", itemStr);  //产生的物品
        CallMethod("setOutPutGamemode", GameDataManager.getVali(G_DataType.GameType));  //游戏模式
        SendLog(SDKLogType.产出日志);



    }

    internal void SendPageShownLog(Dictionary<int, int> data)
    {
        
    }

    bool CanSendLog(SDKLogType type)
    {
        // A type with value v reads logsFlag[v-1]; with seven flags, type 3 reads index 2, and a
        // type above 7 returns false.
        if (logsFlag == null || (int)type > logsFlag.Length || logsFlag[(int)type - 1] != 1)
        {
            return false;
        }
        return true;
    }

    bool IsHaveInternet
    {
        // Depends on aldeniaManager, which is set only in Initialize.
        get { return aldeniaManager.aldeniaSDK.IsHaveInternet; }
    }
  
    //拼写日志信息
    private string getExtraData()
    {
        // Builds "type_itemId_level_pos_gameType_road", with "_extra" appended when extra is
        // non-empty; type 2, item 10, level 1, pos 0, game type 1 and road 4 give "2_10_1_0_1_4".
        if (curPayLog == null )
        {
            Debug.LogError("没有设置当前消费/重新信息的目的");
            return "";
        }

        string extraData;

        try {

            extraData = curPayLog.type + "_" + curPayLog.itemId + "_" + curPayLog.level + "_" + curPayLog.pos + "_" + GameDataManager.getVali(G_DataType.GameType) + "_" + GameDataManager.getVali(G_DataType.DynamicRoadName);

            if (!string.IsNullOrEmpty(curPayLog.extra))
            {
                extraData += "_" + curPayLog.extra;
            }
            

            if (lastPayInfo != null)
            {
                // The duplicate warning is checked only when more than 0.1 seconds have passed
                // since the previous build.
                if (Time.realtimeSinceStartup - lastTime > 0.1f)
                {
                    if (lastPayInfo != null && lastPayInfo.type == curPayLog.type
                        && lastPayInfo.itemId == curPayLog.itemId && lastPayInfo.level == curPayLog.level
                        && lastPayInfo.pos == curPayLog.pos && lastPayInfo.extra.Equals(curPayLog.extra)
                        && lastPayInfo.time == curPayLog.time && lastPayInfo.path == curPayLog.path)
                    {
                        Debug.LogError("Current log-info equal with last , Are you sure have call SaveIntentPayInfo for this SendLog , please check your code ! ");
                    }
                }
            }

            // The time and snapshot are refreshed on every successful build, so the next call
            // compares against this one.
            lastTime = Time.realtimeSinceStartup;
            lastPayInfo = PayLogInfo.copy(curPayLog);
        }
        catch
        {
            Debug.LogError("解析玩家消费/计费信息的时候报错了！！~");
            extraData = "";
        }
        return extraData;
       
    }

    /// <summary>
    /// Overwrites every field of the shared curPayLog, and time is stored as whole seconds since
    /// startup; call it before the consume or charge log it describes.
    /// </summary>
    public static void SaveIntentPayInfo(PayReason reason, int itemId, int itemLevel, int param2, PayPos path, string extra = "")
    {
        curPayLog.type = (int)reason;
        curPayLog.itemId = itemId;
        curPayLog.level = itemLevel;
        curPayLog.pos = param2;
        curPayLog.extra = extra;
        curPayLog.path = path;
        curPayLog.time = (int)Time.realtimeSinceStartup;
    }


    /// <summary>
    /// Returns the live curPayLog, not the lastPayInfo snapshot, so later SaveIntentPayInfo calls
    /// change what callers see.
    /// </summary>
    public PayLogInfo LastPayInfo
    {
        get
        {
            return curPayLog;
        }
    }
    //发送道具消费关卡信息
    public void sendCurrencyCostLog(int itemID, float distance = -1f)
    {

    }

   

    public void OnApplicationPause(bool pause)
    {
       
        // Flushes the page manager when the app is paused, if one exists.
        if (pause && LogPageManager.Instance != null)
        {
            LogPageManager.Instance.Flush();
        }
        
    }

    public void OnPayResult(int requestCode, int resultCode, int chargeId, bool alreadyAddToUserData)
    {
        // A result code of 1 is treated as success and logged as a charge; every other code goes
        // to the failure handler.
        if (resultCode == 1)
        {
            sendPaymentLog(chargeId);
        }
        else
        {
            sendPaymentFailLog(chargeId);
        }
    }

    public void OnItemCountListener(object  sender,GameEvent evt)
    {
        // The cast throws if the event is not an ItemCountChangeEvent.
        ItemCountChangeEvent datas = (ItemCountChangeEvent)evt;
        if (!datas.needSendLog)
        {
            return;
        }

        if (datas.isConsume)
        {
            if (datas.itemId == ItemID.Diamond || datas.itemId == ItemID.Coin)
            {
                // The cost sent is -nums, so a nums of -20 is logged as a cost of 20; only diamond
                // and coin consumption is logged.
                sendConsumeLog(-datas.nums, (int)datas.itemId);
            }
        }
    }


    void OnStartGameListener(object sender, GameEvent evt)
    {
    }


    private void OnPageChangeEvent(string from, string to, string mark)
    {
        // Page changes are always logged as page type 1.
        SendPageLog(true, from, to, mark);
    }


    void InitLog(SDKLogType type)
    {
        if (mLogJavaCls != null)
        {
            mLogJavaCls.CallStatic("initLogT", (int)type);
        }
    }
    void SendLog(SDKLogType type)
    {
        if (mLogJavaCls != null && CanSendLog(type))
        {
            // The Java side is given "OnSendLogResult" as the callback name, and that handler
            // ignores the result.
            mLogJavaCls.CallStatic("sendLogT", (int)type, "OnSendLogResult");
        }
    }
     void OnSendLogResult(string result)
    {

    }

    /// <summary>
    /// In game, returns "role_heroLv_pet_petLv_shield_shieldLv_rider_riderLv_gameType", with -1
    /// levels for ids of zero or less; role 1001 at level 3, pet 0, shield 0, no rider, snowboard
    /// 50 at level 2 and game type 1 give "1001_3_0_-1_0_-1_50_2_1".
    /// </summary>
    string ParseHeroId(bool isGaming)
    {
        if (isGaming)
        {
            int _rider = GameDataManager.getCurrentRiderId();

            int _snowBoard = GameDataManager.getCurrentSnowboardId();

            int _shield = -1;

            int _roleId = GameDataManager.getCurrentRoleId();
            int _petId = -1;
            _shield = GameDataManager.getVali(G_DataType.RevifyGuidePropType);
            _petId = GameDataManager.getCurrentPetId();


            // The role item is looked up without a check, unlike the pet, rider, shield and
            // snowboard lookups below.
            int heroLv = ItemManager.instance.GetItem(_roleId).Level;

            int petLv = -1;

            int riderLv = -1;

            int shieldLv = -1;
            int snowBoardLv = -1;

            if (_petId > 0)
            {
                petLv = ItemManager.instance.GetItem(_petId).Level;
            }

            if (_rider > 0)
            {
                riderLv = ItemManager.instance.GetItem(_rider).Level;
            }

            if (_shield > 0)
            {
                shieldLv = ItemManager.instance.GetItem(_shield).Level;
            }

            if (_snowBoard > 0)
            {
                snowBoardLv = ItemManager.instance.GetItem(_snowBoard).Level;
            }

            // With no rider, the snowboard fills the rider slot together with its level.
            if (_snowBoard > 0 && _rider <= 0)
            {
                _rider = _snowBoard;
                riderLv = snowBoardLv;
            }

            return _roleId + "_" + heroLv + "_" + _petId + "_" + petLv + "_" + _shield + "_" + shieldLv + "_" + _rider + "_" + riderLv + "_" +
                GameDataManager.getVali(G_DataType.GameType);
        }
        else
        {
            if (curPayLog == null)
            {
                Debug.LogError("没有设置当前消费/重新信息的目的");
                return "";
            }
            // Outside a game, returns "type_itemId_level_0_0_gameType" built from curPayLog.
            string extraData = curPayLog.type + "_" + curPayLog.itemId + "_" + curPayLog.level + "_" + 0 + "_" + 0 + "_" + GameDataManager.getVali(G_DataType.GameType);
            return extraData;
        }
    }


    /// <summary>
    /// Returns -1 when no MaxPass item exists, 0 if level mode was never entered, and otherwise the
    /// MaxPass count plus one; a count of 4 gives 5.
    /// </summary>
    int MaxLevel
    {
        get 
        {
            int val = -1;
            if (ItemManager.instance.GetItem((int)ItemID.MaxPass) == null)
            {
                return val;
            }
            val = 0;
            if (GameDataManager.HasEnterLevelMode)
            {
                val = ItemManager.instance.GetItem((int)ItemID.MaxPass).Count   +1 ;
            }
            return val;
        }
    }

    /// <summary>
    /// Returns the current road value during a game and -9999 otherwise.
    /// </summary>
    int CurLevel
    {
        get 
        {
            if (GameDataManager.CurrentGaming)
            {
               return GameDataManager.getVali(G_DataType.DynamicRoadName);
            }
            return -9999;
        }
    }

    /// <summary>
    /// The overloads choose the Java parameter type, skip the call when the class is null, and turn
    /// Java exceptions into error logs, so one failed setter does not stop the rest of the log.
    /// </summary>
    void CallMethod(string method, string param)
    {
        if (mLogJavaCls != null)
        {
            try
            {
                mLogJavaCls.CallStatic(method, param);
            }
            catch (System.Exception e)
            {
                Debug.LogError("调用日志方法(string) :: " + method + " 发生了错误。" + (e == null ? "" : e.Message));
            }
            
        }
    }

    void CallMethod(string method, int param)
    {
        if (mLogJavaCls != null)
        {
            try
            {
                mLogJavaCls.CallStatic(method, param);
            }
            catch (System.Exception e)
            {
                Debug.LogError("调用日志方法(int) :: " + method + " 发生了错误。" + (e == null ? "" : e.Message));
            }
            
        }
    }

    /// <summary>
    /// Used for the charge money, which is sent as a float.
    /// </summary>
    void CallMethod(string method, float param)
    {
        if (mLogJavaCls != null)
        {

            try
            {
                mLogJavaCls.CallStatic(method, param);
            }
            catch (System.Exception e)
            {
                Debug.LogError("调用日志方法(float) :: " + method + " 发生了错误。" + (e == null ? "" : e.Message));
            }
            
        }
    }
}

public class PayLogInfo
{
    public int type; //引导类型
    public int itemId; //引导物品
    public int level; //引导地图
    public int pos = 0;  //参数2
    public string extra = "";  //参数3

    public int time=0;  //上报时间戳
    public PayPos path = PayPos.None;
    /// <summary>
    /// Copies every field except time, so the copy's time stays 0.
    /// </summary>
    public static PayLogInfo copy(PayLogInfo obj)
    {
        PayLogInfo cObj = new PayLogInfo();
        cObj.type = obj.type;
        cObj.itemId = obj.itemId;
        cObj.level = obj.level;
        cObj.pos = obj.pos;
        cObj.extra = obj.extra;
        cObj.path = obj.path;
        return cObj;
    }
}
