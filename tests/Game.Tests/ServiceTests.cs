/*
 * These tests cover the menu's outside services, each from its own start. Environment variables
 * point the program at a contacts file (GAME_CONTACTS) or a local HTTP server (GAME_BASE_URL);
 * each is cleared in finally so later tests see the defaults, and static Constant fields a test
 * changes are put back the same way. Rewards that wait for the player's return are triggered
 * through Resume, which sends OnApplicationPause(false) to every object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Invites, free charge, recommend, review, push, server config and Naver login.
public class ServiceTests
{
	/// <summary>
	/// Two hash strings: the push tests pair each with a matching ITEM, and the wrong-hash test
	/// reuses them with other items.
	/// </summary>
	const string MD5_OF_100 = "f899139df5e1059396431415e770c6dd", MD5_OF_3 = "eccbc87e4b5ce2fe28308fd9f2a7baf3";

	/// <summary>
	/// Only the title tap and a frame; callers make the start themselves, so they choose the data
	/// folder.
	/// </summary>
	static void ToMenu()
	{
		Play.Press("UITitle", "OnTouchScreen");
		Play.Run(Play.Frame);
	}

	// The player comes back to the game (from the market, a store page, ...).
	static void Resume()
	{
		Engine.SendToAll("OnApplicationPause", false);
		Play.Run(Play.Frame);
	}

	[Fact]
	public void InvitesListTheContactsByPageAndPayEachSendOnce()
	{
		List<string> contacts = new List<string>();
		for (int i = 1; i <= 11; i++)
			contacts.Add("{\"Name\":\"Friend " + i + "\",\"Number\":\"010-0000-" + i.ToString("0000") + "\"}");
		// The list holds eleven friends with mobile numbers, plus an office number at index 3 and
		// an entry without a number at index 5.
		contacts.Insert(3, "{\"Name\":\"Office\",\"Number\":\"02-123-4567\"}");
		contacts.Insert(5, "{\"Name\":\"No number\"}");
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "[" + string.Join(",", contacts) + "]");
		Environment.SetEnvironmentVariable("GAME_CONTACTS", file);
		try
		{
			string dir = Play.Start();
			ToMenu();
			Play.Press("UIMainmenu", "OnPressFreeCharge");
			Play.Press("UIFreeCharge", "OnPressSMS");
			Play.Press("UIInviteAgree", "OnPressAgree");
			// Row 3 shows Friend 4, not Office, so entries like the office one are left out of the
			// list.
			Assert.Contains("Row3/txtName: Friend 4\n", Play.Printed());

			Play.Press("Row0", "OnPressSendSms");
			Play.Press("UIPopup", "OnPressYes");
			Play.Run(Play.Frame);
			Assert.Contains("sms to 010-0000-0001: Friend 1", Play.Printed());
			// One invite pays 500 gems. Pressing the same row again opens no popup, because a
			// number is invited only once.
			Assert.Equal(500, (int)GameData.Instance.MY_Diamond);
			Play.Press("UIPopup", "OnPressOk");
			Play.Press("Row0", "OnPressSendSms");
			Assert.True(UIPopup.Instance == null);

			// Ten rows fit on a page: page two holds only Friend 11 in Row0. Down from the last
			// page goes back to page one (Friend 10 in Row9), and up from the first page goes back
			// to the last.
			Play.Press("UIInvite", "OnPressDownPage");
			Assert.Contains("Row0/txtName: Friend 11\n", Play.Printed());
			Assert.Null(Engine.Find("Row1"));
			Play.Press("UIInvite", "OnPressDownPage");
			Assert.Contains("Row9/txtName: Friend 10\n", Play.Printed());
			Play.Press("UIInvite", "OnPressUpPage");
			Assert.Contains("Row0/txtName: Friend 11\n", Play.Printed());

			// The agreement and the sent numbers are kept: the list opens at once and the friend is not asked twice.
			Play.Start(dir);
			ToMenu();
			Play.Press("UIMainmenu", "OnPressFreeCharge");
			Play.Press("UIFreeCharge", "OnPressSMS");
			Play.Press("Row0", "OnPressSendSms");
			Assert.True(UIPopup.Instance == null);
			// After the restart the list opens with no agree press and Friend 1 is refused, so the
			// total of 1 was kept.
			Assert.Equal(1, GameData.Instance.getTotalInvite());

			// A week after the first invite the sent numbers are forgotten, and a new week's are kept.
			string saved = Path.Combine(dir, "minihd04");
			File.WriteAllText(saved, File.ReadAllText(saved).Replace(GameData.Instance.InviteDate, DateTime.Now.AddDays(-8).ToString()));
			Play.Start(dir);
			ToMenu();
			Play.Press("UIMainmenu", "OnPressFreeCharge");
			Play.Press("UIFreeCharge", "OnPressSMS");
			foreach (string row in new[] { "Row0", "Row1" })
			{
				Play.Press(row, "OnPressSendSms");
				Play.Press("UIPopup", "OnPressYes");
				Play.Run(Play.Frame);
				Play.Press("UIPopup", "OnPressOk");
			}
			Assert.True(GameData.Instance.CheckInvite("010-0000-0001"));
			// The sent numbers were forgotten, so Friend 1 could be invited again, but the total
			// keeps counting: 1 + 2 = 3.
			Assert.Equal(3, GameData.Instance.getTotalInvite());
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_CONTACTS", null);
		}
	}

	[Fact]
	public void FreeDownloadPaysOnTheFirstReturnOnly()
	{
		Play.Start();
		ToMenu();
		Play.Press("UIMainmenu", "OnPressFreeCharge");
		Play.Press("UIFreeCharge", "OnPressFreeDownload1");
		Play.Press("UIPopup", "OnPressOk");
		// Confirming only opens the link; no star balls are paid until the player returns.
		Assert.Contains("open url: " + Constant.Link_URL_300, Play.Printed());
		Assert.Equal(0, (int)GameData.Instance.MY_Coin);

		Resume();
		Assert.Contains("message: " + string.Format(Data.data_list[MessageData.TXT_REWARD_STARBALL].GetMessage(), 300), Play.Printed());
		Play.Press("UIPopup", "OnPressOk");
		Resume();
		// The first return shows the 300 star ball reward; the second pays nothing more and opens
		// no popup.
		Assert.Equal(300, (int)GameData.Instance.MY_Coin);
		Assert.True(UIPopup.Instance == null);
	}

	[Fact]
	public void RecommendWithoutFacebookSessionPaysNothing()
	{
		Play.Start();
		ToMenu();
		UISelectRecommend.view(true);	// what the shop's free button opens in English
		Play.Run(Play.Frame);
		Play.Press("UISelectRecommend", "OnPressFaceBook");
		string shown = Play.Printed();
		// Without a session the press goes to login, nothing is sent, the card stays hidden, and
		// both balances stay at 0.
		Assert.Contains("FacebookController.FB_login", shown);
		Assert.DoesNotContain("FB_sendMessage2Friends", shown);
		Assert.False(UISelectRecommend.Instance.objCard.active);
		Assert.Equal(0, (int)GameData.Instance.MY_Coin + (int)GameData.Instance.MY_Diamond);
	}

	// What Facebook would answer once friends were sent the message: the card plays, its end shows the reward.
	[Fact]
	public void RecommendSentToFriendsShowsTheCardThenTheReward()
	{
		Play.Start();
		ToMenu();
		UISelectRecommend.view(true);
		Play.Run(Play.Frame);
		// This is the callback's query text: a request id and two recipients, where %5B and %5D
		// are the URL-encoded brackets of to[0] and to[1].
		UISelectRecommend.Instance.CBSendFacebookMessage("request=5&to%5B0%5D=11&to%5B1%5D=22");
		Assert.True(UISelectRecommend.Instance.objCard.active);

		Play.Press("Card", "OnAnimationEnd");
		// The card pays either 1 star ball or the fail message, so the expected text follows the
		// balance.
		string reward = GameData.Instance.MY_Coin == 1 ? string.Format(Data.data_list[MessageData.TXT_REWARD_STARBALL].GetMessage(), 1) : Data.data_list[MessageData.TXT_REWARD_FAIL].GetMessage();
		Assert.Contains("message: " + reward, Play.Printed());
		Play.Press("UIPopup", "OnPressOk");
		Assert.False(UISelectRecommend.Instance.objCard.active);

		// Under the daily limit a send may also pay 100 to 500 gems.
		for (int i = 0; i < 20 && GameData.Instance.MY_Diamond == 0; i++)
			UISelectRecommend.Instance.CBSendFacebookMessage("request=5&to%5B0%5D=11&to%5B1%5D=22");
		Assert.InRange((int)GameData.Instance.MY_Diamond, 100, 500);
	}

	[Fact]
	public void ReviewOpensTheMarketAndPaysOnReturnOnce()
	{
		Play.Start();
		// Setting bReview makes the menu show UIPopup_AskForReview once it opens.
		MHMain.Instance.bReview = true;	// as the result sets it once the three games were played
		ToMenu();
		Play.Press("UIPopup_AskForReview", "OnButtonWillOpenMarket");
		Assert.Contains("open url: " + Constant.MARKET_URL, Play.Printed());
		Resume();
		Assert.Contains("toast: " + string.Format(Data.data_list[MessageData.TXT_REWARD_DIA].GetMessage(), 3000), Play.Printed());
		Resume();
		// The first return shows a toast for 3000 gems; the second return adds nothing, and
		// isReview is 1.
		Assert.Equal(3000, (int)GameData.Instance.MY_Diamond);
		Assert.Equal(1, GameData.Instance.isReview);
	}

	[Fact]
	public void ReviewLaterAsksAgainAndNoEndsItUnpaid()
	{
		string dir = Play.Start();
		MHMain.Instance.bReview = true;
		ToMenu();
		Play.Press("UIPopup_AskForReview", "OnButtonRemindMeLater");
		Assert.True(UIPopup_AskForReview.Instance == null);
		// Remind-later closes the popup and sets IS_REVIEW_WAIT. After the restart the popup comes
		// back, and No sets isReview to 1 with no gems.
		Assert.Equal(Define.IS_REVIEW_WAIT, GameData.Instance.isReview);

		Play.Start(dir);
		MHMain.Instance.bReview = true;
		ToMenu();
		Play.Press("UIPopup_AskForReview", "OnButtonNo");
		Resume();
		Assert.Equal(1, GameData.Instance.isReview);
		Assert.Equal(0, (int)GameData.Instance.MY_Diamond);
	}

	[Fact]
	public void PushIsLoggedAndItsVerifiedItemsAreGranted()
	{
		Play.Start();
		Play.Run(Play.Frame);
		Play.Press("SolvilorGCM", "MessageFromGCMClass", "hello");
		// The push message sends the install log, and the program prints the request.
		Assert.Contains("www: http://touch-hero.example/game/install.php", Play.Printed());

		// A CS push with ITEM 100 and its matching hash pays 100 star balls and shows Popup_GCM.
		Play.Press("SolvilorGCM", "MetaDataFromGCMClass", "{\"TYPE\":\"CS\",\"ITEM\":\"100\",\"HASH\":\"" + MD5_OF_100 + "\"}");
		Assert.Contains("label Popup_GCM(Clone)/script/message: " + string.Format(Data.data_list[MessageData.TXT_REWARD_STARBALL].GetMessage(), 100), Play.Printed());
		Assert.Equal(100, (int)GameData.Instance.MY_Coin);
		Play.Press("UIPopup_GCM", "OnPressOk");

		Play.Press("SolvilorGCM", "MetaDataFromGCMClass", "{\"TYPE\":\"CHAR\",\"ITEM\":\"3\",\"LEVEL\":\"4\",\"HASH\":\"" + MD5_OF_3 + "\"}");
		Assert.True(GameData.Instance.CharOpen[3]);
		Assert.Equal(4, GameData.Instance.CharChange[3]);
		// A CHAR push with LEVEL 4 opens hero 3 with CharChange 4 and stats at five times the
		// prototype, the same one-less rule as the upgrade.
		Assert.Equal((int)Constant.Char_ProtoState[3, 0] * 5, GameData.Instance.CharState[3, 0]);
		Assert.NotNull(UIPopup_GCM.Instance);
	}

	[Fact]
	public void PushWithAWrongHashGrantsNothing()
	{
		Play.Start();
		Play.Run(Play.Frame);
		// Each hash here belongs to a different ITEM, so neither push pays, opens a hero or shows
		// a popup.
		Play.Press("SolvilorGCM", "MetaDataFromGCMClass", "{\"TYPE\":\"CS\",\"ITEM\":\"5000\",\"HASH\":\"" + MD5_OF_100 + "\"}");
		Play.Press("SolvilorGCM", "MetaDataFromGCMClass", "{\"TYPE\":\"CHAR\",\"ITEM\":\"5\",\"LEVEL\":\"4\",\"HASH\":\"" + MD5_OF_3 + "\"}");
		Assert.Equal(0, (int)GameData.Instance.MY_Coin);
		Assert.False(GameData.Instance.CharOpen[5]);
		Assert.True(UIPopup_GCM.Instance == null);
	}

	// A server of our own on this machine that answers the config request with the given text (and keeps the
	// bodies posted to it in posts).
	static HttpListener Serve(string config, out string url, List<string> posts = null)
	{
		// Binding port 0 lets the system pick a free port; the probe is stopped and the
		// HttpListener takes that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		url = "http://127.0.0.1:" + port;
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(url + "/");
		listener.Start();
		// The background loop answers every request. Only the path /config/init.php gets the
		// config text; every other path gets an empty body.
		Task.Run(() =>
		{
			try
			{
				while (true)
				{
					HttpListenerContext context = listener.GetContext();
					// posts is locked because this thread adds to it while the test thread reads
					// it.
					if (posts != null)
						lock (posts)
							posts.Add(new StreamReader(context.Request.InputStream).ReadToEnd());
					byte[] body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath == "/config/init.php" ? config : "");
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
			}
			catch (Exception) { }	// stopped
		});
		return listener;
	}

	// The install, action and bill logs reach the server whole: their form field b is the base64 of the JSON sent.
	[Fact]
	public void LogsReachTheServerWhole()
	{
		List<string> posts = new List<string>();
		string server;
		HttpListener listener = Serve("", out server, posts);
		Environment.SetEnvironmentVariable("GAME_BASE_URL", server);
		try
		{
			Play.Start();
			Play.Run(Play.Frame);
			// Each run of '~' bytes encodes in base64 to text with '+' characters (three bytes
			// 0x7E give fn5+), and a form decoder turns '+' into a space unless it was escaped. A
			// log that arrives whole therefore shows encoding was kept through the post.
			Play.Press("SolvilorGCM", "MessageFromGCMClass", "~~~~~~");
			MHMain.Instance.sendBillLog("~~~~~~");
			Play.Press("GoogleIABEventListener", "sendBillLog", "~~~~~~");
			// The loop waits for four bodies, but only those that start with a= are counted as
			// logs; three are expected, one from each source.
			for (int i = 0; i < 500 && posts.Count < 4; i++)
			{
				Thread.Sleep(10);
				Play.Run(Play.Frame);
			}
			lock (posts)
			{
				List<string> logs = posts.FindAll(post => post.StartsWith("a="));
				Assert.Equal(3, logs.Count);
				foreach (string post in logs)
				{
					string b = System.Web.HttpUtility.ParseQueryString(post)["b"];
					Assert.Contains("~~~~~~", Encoding.UTF8.GetString(Convert.FromBase64String(b)));
				}
			}
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_BASE_URL", null);
			listener.Stop();
			// SERVERCONFIG is static, so it is cleared to keep later starts from finding a config
			// already loaded.
			Constant.SERVERCONFIG = null;
		}
	}

	/// <summary>
	/// SERVERCONFIG is cleared so the wait only ends when this start has fetched the config. The
	/// loop polls up to 500 times at 10 ms plus a frame; the last frame lets the program act on the
	/// config.
	/// </summary>
	static void StartWithConfig(string dir)
	{
		Constant.SERVERCONFIG = null;
		Play.Start(dir);
		for (int i = 0; i < 500 && Constant.SERVERCONFIG == null; i++)
		{
			Thread.Sleep(10);
			Play.Run(Play.Frame);
		}
		Assert.NotNull(Constant.SERVERCONFIG);
		Play.Run(Play.Frame);
	}

	[Fact]
	public void ServerConfigIsAppliedPaysTheBeginnerOnceAndAsksForTheNewVersion()
	{
		Play.Start();
		// With no GAME_BASE_URL server, no config arrives within a second and no popup opens.
		Play.Run(1);
		Assert.Null(Constant.SERVERCONFIG);
		Assert.True(UIPopup.Instance == null);

		// The Constant fields the config changes are kept so finally can restore them.
		string url = Constant.MARKET_URL;
		bool admob = Constant.USE_ADMOB;
		long ratio = Constant.ADMOB_RATIO;
		int recommend = Constant.useRecommendMenu, review = Constant.useReview, noti = Constant.useNotification, firstRun = Constant.FirstRun;
		string server;
		HttpListener listener = Serve("{\"TIME\":1700000000,\"KG\":{\"MARKET\":\"KG\",\"APP_VERSION\":\"1104\",\"MARKET_URL\":\"market://new\","
			+ "\"NOTI\":true,\"ADMOB\":true,\"ADMOB_RATIO\":3,\"RECOMMEND\":true,\"REVIEW\":true,\"BEGINNER_STAR\":1000,\"BEGINNER_JEM\":50}}", out server);
		Environment.SetEnvironmentVariable("GAME_BASE_URL", server);
		try
		{
			string dir = Play.Start();
			// A plain start makes a fresh folder; the restart on it then fetches the config and
			// pays the beginner 1000 star balls and 50 gems.
			StartWithConfig(dir);
			Assert.Contains("message: " + string.Format(Data.data_list[MessageData.MSG_INSTALL_REWARD].GetMessage(), 1000, 50), Play.Printed());
			Assert.Equal(1000, (int)GameData.Instance.MY_Coin);
			Assert.Equal(50, (int)GameData.Instance.MY_Diamond);
			Assert.Equal("market://new", Constant.MARKET_URL);
			Assert.True(Constant.USE_ADMOB);
			Assert.Equal(3, Constant.ADMOB_RATIO);
			Assert.Equal(new[] { 1, 1, 1 }, new[] { Constant.useRecommendMenu, Constant.useReview, Constant.useNotification });

			// The second start on the same folder pays nothing more but asks for the new version.
			// Yes opens the config's MARKET_URL and requests a quit.
			StartWithConfig(dir);
			Assert.Contains("message: " + Data.data_list[MessageData.TXT_UPGRADE_VERSION1].GetMessage(), Play.Printed());
			Assert.Equal(1000, (int)GameData.Instance.MY_Coin);
			Play.Press("UIPopup", "OnPressYes");
			Assert.Contains("open url: market://new", Play.Printed());
			Assert.True(Engine.quitRequested);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_BASE_URL", null);
			listener.Stop();
			Constant.SERVERCONFIG = null;
			Constant.MARKET_URL = url;
			Constant.USE_ADMOB = admob;
			Constant.ADMOB_RATIO = ratio;
			Constant.useRecommendMenu = recommend;
			Constant.useReview = review;
			Constant.useNotification = noti;
			Constant.FirstRun = firstRun;
		}
	}

	[Fact]
	public void NaverLoginAnswersFailureOrCancelAsToastsAndTheIconsShowLoggedOut()
	{
		// KN makes the start check the Naver token. Each answer from the event listener shows a
		// Korean toast, and the icons stay in the logged-out state.
		Constant.MARKET_CODE = "KN";
		try
		{
			Play.Start();
			Play.Run(Play.Frame);
			Assert.Contains(".isValidToken()", Play.Printed());
			Play.Press("NMobileGameEventListener", "TokenCheckFail");
			Assert.Contains("toast: 로그인 상태가 아닙니다.", Play.Printed());

			ToMenu();
			Play.Press("UIMainmenu", "OnPressNaver");
			Assert.Contains(".login()", Play.Printed());
			Play.Press("NMobileGameEventListener", "LoginEventCancel");
			Assert.Contains("toast: 로그인 취소", Play.Printed());
			Assert.False(MHMain.Instance.isNaverLoggedIn);
			Assert.True(UIMainmenu.Instance.imgNaverLogin.active);
			Assert.False(UIMainmenu.Instance.imgNaverLogout.active);
			Assert.Equal(0, (int)GameData.Instance.MY_Coin);
		}
		finally
		{
			Constant.MARKET_CODE = "KG";
		}
	}
}
