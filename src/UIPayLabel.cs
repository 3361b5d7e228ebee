/*
 * Shows a price annotation on a UILabel. Each BindData overload builds a PayConfigItem from its
 * input: a gift tag, an item id with count and label type through SDKUIController lookups, or
 * prices given directly. It then stores the item and calls Validate, which passes the label, item,
 * obviousCls and needShowCurrency to SDKUIController.TryShowPayAnnotate.
 */
using UnityEngine;

public class UIPayLabel : MonoBehaviour
{
	UILabel mLabel;
	UILabel label{ 
		get {
			if (mLabel == null) {
				mLabel = GetComponent<UILabel> ();
			}
			return mLabel;
		}
	}
	
	PayConfigItem payItem;
	public Color32 obviousCls = UnityEngine.Color.white;
	public Color32 legalCls = UnityEngine.Color.white;

	public bool needShowCurrency = false;

	void Awake ()
	{
		mLabel = GetComponent<UILabel> ();
	}

	public void BindData (string giftTag)
	{

		float money = SDKUIController.FindGiftMoney (giftTag);
		BindData (money);
	}
	
	public void BindData (int itemId, int nums, PayLabelType type)
	{
		// Stays -1 for PayLabelType.大礼包 or any type without a case, and is still bound.
		float money = -1;
		switch (type) {
		case PayLabelType.购买物品:
			money = SDKUIController.FindItemBuyMoney (itemId, nums);
							break;
		case PayLabelType.升级物品:
											money = SDKUIController.FindItemUpgradeMoney (itemId, nums);
							break;
		case PayLabelType.一键升级物品:
											money = SDKUIController.FindItemQuickUpgradeMoney (itemId);
							break;
		}
		BindData (money);
	}

	public void BindData (int diamond, int coin, float money)
	{
		PayConfigItem payItem = new PayConfigItem ();
		payItem.priceInCoin = coin;
		payItem.priceInDiamond = diamond;
		payItem.priceInMoney = money;
		BindData (payItem);
	}

	public void BindData (float money)
	{
		PayConfigItem payItem = new PayConfigItem ();

		// Only the money price is set; coin and diamond keep the PayConfigItem defaults.
		payItem.priceInMoney = money;
		BindData (payItem);
	}


	public void BindData (PayConfigItem payItem)
	{
		this.payItem = payItem;
		Validate ();
	}

	private void Validate ()
	{
		SDKUIController.TryShowPayAnnotate(label, payItem, obviousCls, needShowCurrency);
	}

	
}
