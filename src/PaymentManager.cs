using System.Collections.Generic;
using UnityEngine;

public delegate void OnLoadResult();

/// <summary>
/// The game's payment layer: loads the charge points, answers price lookups and hands billing
/// results on to onPayResult.
/// </summary>
public class PaymentManager : MonoBehaviour
{
    public delegate void OnPayResult(int requestCode, int resultCode, int chargeId, bool alreadyAddToUserData);

    public static PaymentManager instance;
    public static bool isInited = false;
    public static OnLoadResult onResult;

    public bool useGamecenter = false;
    public OnPayResult onPayResult;
    public PaymentSdk paymentSdk = new PaymentSdk();

    private PaymentConfig config = new PaymentConfig();
    private ChargeItem nearChargeItem;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        FileUtil.loadConfig<PaymentConfig>("payment", ref config, null, false);
        isInited = true;
        if (onResult != null)
        {
            onResult();
        }
    }

    public chargeConfig getChargeItem(int chargeId)
    {
        return config.charges.Find(c => c.id == chargeId);
    }

    /// <summary>
    /// The charge point of that kind for the item and count, or null when none fits.
    /// </summary>
    public chargeConfig getChargeConfig(ChargeType type, int itemId, int count)
    {
        return config.charges.Find(c => c.type == type && c.itemId == itemId && c.count == count);
    }

    public ChargeItem FindChargeItemByTag(string tag)
    {
        ChargeItem item = config.items.Find(i => i.tag == tag);
        if (item != null)
        {
            nearChargeItem = item;
        }
        return item;
    }

    /// <summary>
    /// The first content of the charge item last found by tag, or null.
    /// </summary>
    public ChargeItemContent getNearChargeItemContent()
    {
        if (nearChargeItem == null || nearChargeItem.content == null || nearChargeItem.content.Count == 0)
        {
            return null;
        }
        return nearChargeItem.content[0];
    }
}

/// <summary>
/// The Java billing class; it answers false and does nothing off Android.
/// </summary>
public class PaymentSdk
{
    private AndroidJavaClass mJavaClass;

    private AndroidJavaClass javaClass
    {
        get
        {
            if (mJavaClass == null && Application.platform == RuntimePlatform.Android)
            {
                mJavaClass = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");
            }
            return mJavaClass;
        }
    }

    public bool IsCMUser()
    {
        return javaClass != null && javaClass.CallStatic<bool>("IsCMUser");
    }

    public bool isCTCard()
    {
        return javaClass != null && javaClass.CallStatic<bool>("isCTCard");
    }

    public void exitGame()
    {
        if (javaClass != null)
        {
            javaClass.CallStatic("exitGame");
        }
    }
}

public enum ChargeType
{
    purchaseItem = 1,
    upgradeItem = 2,
    quickUpgradeItem = 3
}

public class chargeConfig
{
    public int id;
    public ChargeType type;
    public int itemId;
    public int count;
    public float money;
    public string desc = "";
}

public class ChargeItemContent
{
    public int chargeId;
}

public class ChargeItem
{
    public string tag = "";
    public List<ChargeItemContent> content;
}

public class PaymentConfig
{
    public List<chargeConfig> charges = new List<chargeConfig>();
    public List<ChargeItem> items = new List<ChargeItem>();
}

public class PayConfigItem
{
    public int priceInCoin;
    public int priceInDiamond;
    public float priceInMoney;
}
