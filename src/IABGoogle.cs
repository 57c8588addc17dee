using UnityEngine;

/// <summary>
/// The game's glue to the Google IAB plugin. The plugin answers through the GoogleIABManager
/// events that GoogleIABEventListener turns into Popup_Cash calls.
/// </summary>
public class IABGoogle
{
	/// <summary>
	/// The "Result" codes GoogleIABEventListener writes.
	/// </summary>
	public enum Result
	{
		OK = GoogleIABEventListener.SUCCESS,
		User_Canceled = GoogleIABEventListener.FAIL_PURCHASECANCELLED,
	}

	public static void purchase(string sku, string payload)
	{
		GoogleIAB.purchaseProduct(sku, payload);
	}

	public static void consumeProduct(string sku)
	{
		GoogleIAB.consumeProduct(sku);
	}

	// Owned purchases of the game's items come back to queryInventorySucceededEvent, which saves
	// them and calls checkBill.
	public static void requestRemainPurchase()
	{
		GoogleIAB.queryInventory(Constant.IAB_CODE);
	}

	// A saved bill goes the way Popup_Cash.set_Charge sends one: InAppResult consumes it, and the
	// consume answer pays the item.
	public static void checkBill()
	{
		string pname = Popup_Cash.isSavedBillCheck();
		if (pname != null)
			Popup_Cash.InAppResult(Popup_Cash.getSavedBillJson(pname));
	}

	public static string jf(string field)
	{
		return "\"" + field + "\"";
	}
}
