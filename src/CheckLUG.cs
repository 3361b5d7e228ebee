/*
 * Checks the Android signing certificate against a list of allowed serial numbers. Start makes the
 * object persistent and runs Load, which posts channel, app and device details to paramUrl. A good
 * reply supplies the list and an on/off switch, and both are stored encrypted in PlayerPrefs under
 * device-keyed names; a failed request reads them back from there. Only on Android with the switch
 * on does getSingInfo read the package's first signature and pass it to parseSignature. For an
 * unlisted serial, parseSignature starts a ten-second countdown to quit; for the serial in the
 * last list entry, it shows a toast.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckLUG : MonoBehaviour {
    public static CheckLUG instance;
    /// <summary>
    /// Load clears or replaces these defaults on every path before it starts any check, leaving
    /// only the server or cached list plus the entry that the finally block appends.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    private List<string> validates = new List<string> {
        "426314904",
        "97513475",
        "1343502016",
        "1464708686",
        "1040247072",
        "1402886973",
        "1651380558",
        "1112134806",
        "381131819",
        "189470348",
        "84068987199865353540760861224935820692",
        "15241622537524465824",
        "1184177049"
    };
    public string paramUrl = "http://users.example:8100/game/getLogParam";
    private AndroidJavaObject mToast = null;//提示框
    private AndroidJavaObject mAct;
    void Start() {
        DontDestroyOnLoad(gameObject);
        instance = this;
        ReadAllData();
    }

    void ReadAllData() {
        StartCoroutine(Load());
    }
    private IEnumerator Load() {

        WWWForm param = new WWWForm();
        #region 渠道参数

        // Each field is guarded separately, so a missing manager or SDK drops only that field
        // instead of aborting the request.
        try {
            param.AddField("channelId", AldeniaManager.instance.aldeniaSDK.getChannelID());
        } catch { }
        try {
            param.AddField("appId", AldeniaManager.instance.aldeniaSDK.appId);
        } catch { }
        try {
            param.AddField("deviceId", SystemInfo.deviceName);
        } catch { }
        #endregion

        WWW www = new WWW(paramUrl, param);
        yield return www;

        string verifyStr = "";
        bool isOpenCheck = false;
        try {
            if (www != null && string.IsNullOrEmpty(www.error)) {
                verifyStr = www.text;

                Dictionary<string, object> dict = MiniJSON.Json.Deserialize(verifyStr) as Dictionary<string, object>;
                if (dict.ContainsKey("LogParam")) {
                    List<object> result = dict["LogParam"] as List<object>;
                    verifyStr = "";
                    // Each entry gets a trailing comma, so [a, b] becomes "a,b,"; the empty piece
                    // after the last comma is skipped when the list is rebuilt below.
                    foreach (var item in result) {
                        verifyStr = verifyStr + item + ",";
                    }

                    // A marker and a random number from 100 to 998, always three digits, go in
                    // front before encryption; the fallback branch strips the marker and exactly
                    // three characters to get the list back.
                    string data = "random_val_" + UnityEngine.Random.Range(100, 999) + verifyStr;
                    data = FileUtil.EncryptStr(data, "ls_k_va_");
                    PlayerPrefs.SetString("_l_s_k" + SystemInfo.deviceUniqueIdentifier, data);
                }

                Debug.Log("LogParam_switch : " + dict.ContainsKey("LogParam_switch"));

                if (dict.ContainsKey("LogParam_switch")) {
                    // This uses the same scheme with Range(10, 99), which gives 10 to 98, always
                    // two digits; the fallback strips them with Substring(2).
                    string levelJson = "random_val_lo_" + UnityEngine.Random.Range(10, 99) + dict["LogParam_switch"];
                    levelJson = FileUtil.EncryptStr(levelJson, "ls_k_vl_");
                    PlayerPrefs.SetString("_l_s_l" + SystemInfo.deviceUniqueIdentifier, levelJson);


                    // Only the value 1 turns the check on. A non-numeric value makes int.Parse
                    // throw into the outer catch, which leaves the check off and empties the list.
                    isOpenCheck = int.Parse(dict["LogParam_switch"].ToString()) == 1;
                }
            }
            else {
                // Used when the request failed. It recovers the last saved list, or an empty one
                // if nothing was saved or it cannot be decoded.
                try {
                    verifyStr = PlayerPrefs.GetString("_l_s_k" + SystemInfo.deviceUniqueIdentifier);
                    verifyStr = FileUtil.DecryptStr(verifyStr, "ls_k_va_");
                    verifyStr = verifyStr.Substring("random_val_".Length);
                    verifyStr = verifyStr.Substring(3);
                }
                catch {
                    verifyStr = "";
                }

                try {
                    string modelLog = PlayerPrefs.GetString("_l_s_l" + SystemInfo.deviceUniqueIdentifier);

                    modelLog = FileUtil.DecryptStr(modelLog, "ls_k_vl_");
                    modelLog = modelLog.Substring("random_val_lo_".Length);
                    modelLog = modelLog.Substring(2);
                    isOpenCheck = int.Parse(modelLog) == 1;
                }
                catch {
                    // If the saved switch cannot be read, the check is on only when a key named
                    // exactly _l_s_l exists, without the device suffix.
                    isOpenCheck = PlayerPrefs.HasKey("_l_s_l");
                }
            }

            string[] vs = verifyStr.Split(',');

            if (vs != null) {
                validates.Clear();
                foreach (var item in vs) {
                    if (string.IsNullOrEmpty(item)) {
                        continue;
                    }
                    validates.Add(item);
                }
            }

        }
        catch {
            validates = new List<string>();
        }
        finally {
            // Runs on every path, so the list always ends with this serial; parseSignature treats
            // a match on the last entry as the test package.
            validates.Add("1184177049");
        }

        if (Application.platform == RuntimePlatform.Android && isOpenCheck) {
            getSingInfo();
        }
        yield return 1;
    }
    //获取android签名
    public void getSingInfo() {
        try {
            #region-获取签名
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");
            string packageName = ca.Call<string>("getPackageName");
            // This is the value of PackageManager.GET_SIGNATURES, which asks getPackageInfo to
            // fill in the signatures array.
            int GET_SIGNATURES = 64;
            AndroidJavaObject pi = pm.Call<AndroidJavaObject>("getPackageInfo", packageName, GET_SIGNATURES);
            AndroidJavaObject[] signatures = pi.Get<AndroidJavaObject[]>("signatures");
            // Only the first signature is checked.
            AndroidJavaObject signature = signatures[0];
            byte[] signatureBytes = signature.Call<byte[]>("toByteArray");
            parseSignature(signatureBytes);
            #endregion
        }
        catch (System.Exception e){

        }
    }

    //解析签名
    public void parseSignature(byte[] signature) {
        try {
            var certificateFactory = new AndroidJavaClass("java.security.cert.CertificateFactory");

            var inputStream = new AndroidJavaObject("java.io.ByteArrayInputStream", signature);
            // Parses the raw signature bytes as an X.509 certificate so its serial number can be
            // read.
            var certificate = certificateFactory.CallStatic<AndroidJavaObject>("getInstance", "X.509")
                .Call<AndroidJavaObject>("generateCertificate", inputStream);
            String pubKey = certificate.Call<AndroidJavaObject>("getPublicKey").Call<String>("toString");
            // BigInteger.toString gives the serial in decimal, the same form as the strings in
            // validates.
            string signNumber = certificate.Call<AndroidJavaObject>("getSerialNumber").Call<string>("toString");
            if (!this.validates.Contains(signNumber)) {
                StartCoroutine(ShowTips());
            } else {
                //输出当前APP的包类型
                if (signNumber == validates[validates.Count - 1]) {
                    StartCoroutine(WaitToShowTips(3, "你当前使用的是测试游戏包"));
                }
            }
        }
        catch (Exception e){

        }
    }

    private IEnumerator ShowTips() {

        // Waits ten one-second steps; count ends at -1 after the loop, so the Quit branch is
        // always taken.
        int count = 10;
        while (count-- > 0) {
            yield return new WaitForSeconds(1);
        }
        if(count <= 0) {
            Application.Quit();
        }
    }

    private IEnumerator WaitToShowTips(float waitTime, string tip) {
        // The toast appears after waitTime seconds; the final one-second wait only delays the end
        // of the coroutine.
        yield return new WaitForSeconds(waitTime);
        ShowToast(tip);
        yield return new WaitForSeconds(1);
    }

    //Toast
    private void ShowToast(string text) {
        // Goes through the UI interface held by AldeniaManager; with EmptyGameDataInf, the message
        // is dropped.
        AldeniaManager.instance.mUIInf.ShowAlertTip(text);
    }


}
