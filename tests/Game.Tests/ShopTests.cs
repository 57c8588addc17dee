/*
 * These tests open the shop from a fresh start's main menu through OpenShop. They cover trading
 * star balls for gems, closing back to the panel that opened the shop, money purchases for each
 * MARKET_CODE, a paid Google purchase, a saved bill that was never consumed, and interstitial ads.
 * MARKET_CODE changes are restored in finally.
 */
using System;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// The shop opened from the main menu of a new start holding these star balls (the free charge screen that a
	// Korean menu shows once is not the shop's).
	static string OpenShop(int starBalls, string dir = null)
	{
		dir = Play.Start(dir);
		MHMain.Instance.isShowFreeCharge = true;
		Play.Press("UITitle", "OnTouchScreen");
		Play.Run(Play.Frame);
		GameData.Instance.MY_Coin = starBalls;
		Play.Press("UIMainmenu", "OnPressShop");
		return dir;
	}

	[Fact]
	public void ShopTradesStarBallsForJemsAfterTheConfirmAndRefusesWhenShort()
	{
		string dir = OpenShop(130);
		GameData data = GameData.Instance;
		// The main mission is set to Jem_Master_Main with an 11000 gem target and marked not met,
		// so the trade below is what completes it.
		data.AchievementID[0] = (int)Mission.Jem_Master_Main;
		data.AchievementCond[0] = 11000;
		data.AchievementSuccess[0] = data.AchievementList[0] = false;
		Play.Press("UICashShop", "OnPressJemShop");
		// At 130 star balls Btn1002 is too dear: MSG_STARBALL is shown, and Yes closes the JemShop
		// panel.
		Play.Press("Btn1002", "OnPressBuyItem");
		Assert.Contains("label Popup(Clone)/script/message: " + Data.data_list[MessageData.MSG_STARBALL].GetMessage(), Play.Printed());
		Play.Press("UIPopup", "OnPressYes");
		Assert.Null(Engine.Find("JemShop"));

		Play.Press("UICashShop", "OnPressJemShop");
		// Btn1001 trades 100 star balls for 11000 gems: 130 − 100 = 30 star balls are left. This
		// meets the mission target, so its popup follows the Ok.
		Play.Press("Btn1001", "OnPressBuyItem");
		Assert.Contains("message: " + string.Format(Data.data_list[MessageData.MSG_BUY_JEM].GetMessage(), 11000, 100), Play.Printed());
		Play.Press("UIPopup", "OnPressYes");
		Assert.Contains("label Shop(Clone)/script/txtStarBall: 30", Play.Printed());
		Assert.Equal(11000, (int)data.MY_Diamond);
		Assert.True(data.AchievementSuccess[0]);
		Play.Press("UIPopup", "OnPressOk");
		Assert.NotNull(UIPopup_Mission.Instance);

		// Both balances come back after the restart, so the trade was saved.
		Play.Start(dir);
		Assert.Equal(30, (int)GameData.Instance.MY_Coin);
		Assert.Equal(11000, (int)GameData.Instance.MY_Diamond);
	}

	[Fact]
	public void ShopFromTheHeroSelectClosesBackToIt()
	{
		OpenShop(0);
		// The shop was opened from the main menu, so Escape returns there with useBackbtn on.
		// Opened from hero select, it returns to hero select and leaves the menu's back button
		// off.
		Play.Key(KeyCode.Escape);
		Assert.True(UICashShop.Instance == null);
		Assert.True(UIMainmenu.Instance.useBackbtn);

		Play.Press("UIMainmenu", "OnPressHero");
		Play.Press("UIHeroSelect", "OnPressShop");
		Assert.NotNull(UICashShop.Instance);
		Play.Key(KeyCode.Escape);
		Assert.True(UICashShop.Instance == null);
		Assert.NotNull(UIHeroSelect.Instance);
		Assert.False(UIMainmenu.Instance.useBackbtn);
	}

	// Each market build buys through its own popup and billing; each billing answers unpaid.
	[Theory]
	[InlineData("KG", "Popup_Cash")]
	[InlineData("KS", "PopupCashTstore")]
	[InlineData("KN", "PopupCashPRIVILIX")]
	public void MoneyPurchaseEndsUnpaidInEachMarket(string market, string popup)
	{
		string was = Constant.MARKET_CODE;
		Constant.MARKET_CODE = market;
		try
		{
			OpenShop(0);
			Play.Press("Btn9001", "OnPressBuyItem");
			// Btn9001 opens the market's own popup, and btn_Yes starts billing. After 1.5 s the
			// popup is gone and both balances are 0.
			Play.Press(popup, "btn_Yes");
			Play.Run(1.5f);
			string printed = Play.Printed();
			Assert.Null(Engine.Find(popup));
			Assert.Equal(0, (int)GameData.Instance.MY_Coin);
			Assert.Equal(0, (int)GameData.Instance.MY_Diamond);
			if (market == "KG")
				Assert.Contains("purchaseFailedEvent: no billing service", printed);
			else
			{
				// The KS and KN popups print the price with tax. KS shows the store's error text
				// and KN shows TXT_BUY_JEM_CANCEL.
				Assert.Contains("(부가세 포함 5,500원)", printed);
				string shown = market == "KS" ? "purchase failed: no store on this device" : Data.data_list[MessageData.TXT_BUY_JEM_CANCEL].GetMessage();
				Assert.Contains("label Popup(Clone)/script/message: " + shown, printed);
			}
		}
		finally
		{
			Constant.MARKET_CODE = was;
		}
	}

	[Fact]
	public void APaidGooglePurchaseGrantsItsStarBallsOnceThroughTheConsume()
	{
		string dir = OpenShop(0);
		Play.Press("Btn9001", "OnPressBuyItem");
		// This makes the next purchase answer paid. Btn9001 then buys ministarball02, which is
		// consumed and pays 550 star balls.
		GoogleIAB.answerNextPurchasePaid();
		Play.Press("Popup_Cash", "btn_Yes");
		Play.Run(1.5f);
		string printed = Play.Printed();
		Assert.Contains("GoogleIAB.consumeProduct ministarball02", printed);
		Assert.Contains("label Popup(Clone)/script/message: " + Data.data_list[MessageData.MSG_COMPLETED_BUY].GetMessage(), printed);
		Assert.Equal(550, (int)GameData.Instance.MY_Coin);
		// The saved bill is cleared and the popup instance is gone; the restart shows the 550 star
		// balls were saved.
		Assert.Null(Popup_Cash.isSavedBillCheck());
		Assert.Null(Popup_Cash.instance);

		Play.Start(dir);
		Assert.Equal(550, (int)GameData.Instance.MY_Coin);
	}

	// A bill that an earlier run saved but never consumed is found at start and settled at the next purchase: the
	// stand-in store owns no such item, so the consume fails, the bill is dropped and nothing is granted.
	[Fact]
	public void ABillLeftUnfinishedIsFoundAtStartAndSettledInsteadOfTheNextPurchase()
	{
		string dir = Play.Start();
		// A bill stored in PlayerPrefs under ministarball03, with isSavedBill reset, lets the next
		// start find it.
		PlayerPrefs.SetString("ministarball03", "{\"Result\":\"1\",\"SignedData\":\"{}\",\"Signature\":\"\",\"Pname\":\"ministarball03\",\"payload\":\"\"}");
		PlayerPrefs.Save();
		Popup_Cash.isSavedBill = false;
		OpenShop(0, dir);
		Assert.True(Popup_Cash.isSavedBill);
		// Buying Btn9000 consumes the saved bill instead of starting a purchase. The consume
		// fails, so a toast shows, the bill is cleared, and no star balls are paid.
		Play.Press("Btn9000", "OnPressBuyItem");
		Play.Press("Popup_Cash", "btn_Yes");
		string printed = Play.Printed();
		Assert.Contains("GoogleIAB.consumeProduct ministarball03", printed);
		Assert.DoesNotContain("purchaseProduct", printed);
		Assert.Contains("toast: " + Data.data_list[MessageData.TXT_PURCHASE_FAIL].GetMessage(), printed);
		Assert.Null(Popup_Cash.isSavedBillCheck());
		Assert.Equal(0, (int)GameData.Instance.MY_Coin);
	}

	[Fact]
	public void NoAdIsEverReadySoNoneIsShown()
	{
		Play.Start();
		// LoadAdMob requests an interstitial, and a second later ShowAdMob shows none.
		Play.Press("MHMain", "LoadAdMob");
		Play.Run(1f);
		Play.Press("MHMain", "ShowAdMob");
		string printed = Play.Printed();
		Assert.Contains("AdBannerObserver.requestInterstitalAd", printed);
		Assert.DoesNotContain("showInterstitialAd", printed);
	}
}
