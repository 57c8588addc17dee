/*
 * Holds the game's fixed settings in one static class: ids and limits for games, characters and
 * currencies, per-character stats and prices, direction and stat indices, shop, reward and
 * achievement tables. Values declared const are fixed at compile time, while the static fields,
 * the MInt ones among them, can be reassigned while the game runs. Other classes read them
 * directly, as CardGame does with DIAMOND_MAX and MAX_CHAR_LEVEL.
 */
using UnityEngine;
using solvilor;

public class Constant
{
    public const bool bControlCheat = false;

     public const string GCM_PN = "YOUR_GCM_PROJECT_NUMBER";           //google-service.json -> project_info-> project_number

    //gameData
    public const int GAME_01 = 101;
    public const int GAME_02 = 102;
    public const int GAME_03 = 103;
    public const int GAME_NUM = 23;
    public const int MAIN_GAME_NUM = 3;
    public const int CHAR_NUM = 10;
    public const int GAMESCORE_MAX = 99999999;
    /// <summary>
    /// Caps of GameData.MY_Diamond and MY_Coin.
    /// </summary>
    public const int DIAMOND_MAX = 99999999;
    public const int COIN_MAX = 99999999;
    public const int PINK_DIA_NUM = 100;
    public const int LEASE_MAX = 10;
    public const int CHAR_STATE_MAX = 150;
    public enum SpareVariable { MAX = 1 }

    //charData
    public static MInt[,] Char_ProtoState = new MInt[,] {
		{5,8,7},
		{7,5,6},
		{5,5,8},
		{5,7,5},
		{5,5,7},
		{6,5,5},
		{5,5,6},
		{5,5,5},
		{10,8,9},
        {8,9,10}
	};
    /// <summary>
    /// One entry per character, ten in all; in charBuyType only entries 1 and 2 hold 1, and they
    /// have the two highest prices here, 5000 and 10000.
    /// </summary>
    public static MInt[] needJemForChar = new MInt[] { 0, 5000, 10000, 500, 600, 700, 900, 1200, 1600, 2000 };
    public static MInt[] charBuyType = new MInt[] { 0, 1, 1, 0, 0, 0, 0, 0, 0, 0 };

    //resourceOption
    public const int IMG_0 = 0;
    public const int IMG_500 = 500;
    public const int IMG_1000 = 1000;
    public const int IMG_1500 = 1500;
    public const int ALPHA_COLOR_INDEX = 199;
    /// <summary>
    /// Eight directions: 0 to 3 carry M_ and 4 to 7 carry S_, each group in the order left, right,
    /// up, down.
    /// </summary>
    public const int DIR_M_LEFT = 0;
    public const int DIR_M_RIGHT = 1;
    public const int DIR_M_UP = 2;
    public const int DIR_M_DOWN = 3;
    public const int DIR_S_LEFT = 4;
    public const int DIR_S_RIGHT = 5;
    public const int DIR_S_UP = 6;
    public const int DIR_S_DOWN = 7;
    public const int CHAR_POWER = 0;
    public const int CHAR_SPEED = 1;
    public const int CHAR_JUMP = 2;

    //GameConfig
    public const int ENEMY_NUM = 20;
    public const int GAME01_ENEMY_TYPE00 = 0;
    public const int GAME01_ENEMY_TYPE01 = 1;
    public const int GAME01_ENEMY_TYPE02 = 2;
    public const int GAME01_ENEMY_TYPE03 = 3;
    public const int GAME01_ENEMY_TYPE04 = 4;
    public const int GAME01_ENEMY_TYPE05 = 5;
    public const int GAME01_ENEMY_TYPE06 = 6;
    public const int GAME01_ENEMY_TYPE07 = 7;
    public const int GAME01_ENEMY_TYPE08 = 8;
    public const int GAME01_ENEMY_TYPE09 = 9;
    public const int GAME01_ENEMY_TYPE10 = 10;

    public const int MAX_BURNGAUGE = 100;
    /// <summary>
    /// CardGame adds 1 to a character's CharChange before comparing, so a value of 9 already
    /// reaches this level.
    /// </summary>
    public const int MAX_CHAR_LEVEL = 10;
    public const int BASE_UPGRADE_COST = 600;

    public const int MAX_ACHIEVEMENT_LIST = 4;
    public const int TOTAL_MISSION_CNT = 22;
    public const int MAIN_MISSION_CNT = 7;
    /// <summary>
    /// Derived from the two counts above: 22 minus 7 gives 15.
    /// </summary>
    public const int SUB_MISSION_CNT = TOTAL_MISSION_CNT - MAIN_MISSION_CNT;

    /// <summary>
    /// Unlike the consts above, these static fields can change at runtime, and every reader sees
    /// the current value.
    /// </summary>
    public static bool debug_mode = false;
	public static int cheat_mode = 0;
	public static bool isAndroid = true;
    public static int App_Version = 1103;
    public static string MARKET_CODE = "KG";

	public static MHServiceConfig SERVERCONFIG;
	/// <summary>
	/// One, two and three times BASE_UPGRADE_COST.
	/// </summary>
	public static MInt[] GAME_ITEM_COST = new MInt[]{600,1200,1800};

	public static string MARKET_URL = "market://details?id=com.example.minihd";
	public static string MARKET_REDIRECT_URL = "http://link.example/market";


	public static string CACAO_POSTING_URL = "http://link.example/posting";
	public static bool GCM_DEBUG = false;

	//Major Contact CS
	public static string CS_ADDRESS		= "help@support.example";
	public static string CS_TITLE		= "request CS";
	/// <summary>
	/// {0} is a composite-format slot, so this text needs string.Format with one argument; the br
	/// tags are HTML line breaks.
	/// </summary>
	public static string CS_MESSAGE		= "Service ID: {0}<br>Message:<br>";

	public static string   STORE_APP_ID = string.Empty;
	public static string   STORE_PUBLIC_KEY = string.Empty;
	public static string   STORE_CP_ID = string.Empty;
	public static string   STORE_API_KEY = string.Empty;
    public static string   STORE_APP_CODE = string.Empty;
    public static string STORE_IAP_KEY = string.Empty;

    //AdMob
    public static string    ADMOB_PUBLISHER_ID = "YOUR_ADMOB_PUBLISHER_ID";
    public static bool      USE_ADMOB = false;
    public static long      ADMOB_RATIO = 0;


	// Coin
	public static MInt[] CashItemPrice = new MInt[]{30,100,500,1000,3000};
	public static MInt[] CashItemReword = new MInt[]{3000,11000,34500,120000,375000};
	public static MInt[] CashItemRewordStarBall = new MInt[]{100,550,1150,3600,6500};
	public static MInt[] CashItemStarBallCode = new MInt[]{9000,9001,9002,9003,9004};
	public static string[] IAB_CODE	=new string[]{"ministarball01","ministarball02","ministarball03","ministarball04","ministarball05"};
	public static float[] IAB_PRICE = new float[]{0.99f,4.99f,9.99f,29.99f,49.99f};
	public static float[] IAB_PRICE_KO = new float[]{1100.0f,5500.0f,11000.0f,33000.0f,55000.0f};
	public enum L_CASHSHOP_TYPE { GOLD = 0, STARBALL = 1 }	// UICashShop page: 0 star balls for money, 1 jems for star balls
	public enum L_DEFAULT { STARBALL = 0 }	// UICashShop item code: none chosen

	public static string NAVER_CONSUMER_KEY	= string.Empty;

	//shopData
	public static MInt MAX_MISSION_FOR_DAY		= 10;
	public static MInt MAX_RECOMMEND_FOR_DAY	= 10;
	public static int useReview					= 0;
	public static int useNotification			= 0;
	public static int useRecommendMenu			= 0;

	//rewardData
	public static MInt Review_Reward = 3000;
	public static MInt Recommend_Reward = 1;
	public static MInt NaverReward = 100;
	public static MInt FirstRun = 0;
	/// <summary>
	/// Four reward amounts rising from 500 to 45000.
	/// </summary>
	public static MInt[] RewardSMS = new MInt[]{500,6000,25000,45000};
	//Set Banner Download Coin
	public static MInt RewardDownload1 = 300;
	public static string Link_URL_300 = "market://details?id=com.example.baseball2013.playstore";
	public static MInt RewardDownload2 = 200;
	public static string Link_URL_200 = "market://details?id=com.example.scmaster4.f";

	//Cost
	public static MInt needForRevival = 5;

	//Mission Reward
	public static int[] Achievement_Condition = new int[]{1,1,1,5000,1,1,1,1000,1000,1000,50,100,20,10,4,1,1,3,200,1,10,1,1,10};
	public static int[,] Achievement_ConditionBase = new int[,]{{1,3},{1,2},{1,2},{5,5},{1,1},{1,2},{1,1},{1,3},{3,5},{2,4},{5,10},{5,10},{1,3},{5,10},{1,3},{1,3},{1,3},{1,3},{3,5},{3,3},{1,3},{2,10},{1,2},{1,2}};
	public static int[] Achievement_ConditionUnit = new int[]{1,1,1,1000,1,1,1,1000,1000,1000,10,1,100,1,100,10,5,10,1,1,100,1,1,1};
	/// <summary>
	/// Rewards run 5 to 100 for the first seven positions and 1 for the other seventeen.
	/// </summary>
	public static MInt[] Achievement_Reward = new MInt[]{5,5,50,5,50,5,100,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1};

	public static MInt RewardPosting = 2000;
}
