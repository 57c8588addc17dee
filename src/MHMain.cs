/*
 * Persistent singleton that starts the app's platform services and sends its server traffic. Awake
 * picks the default language and keeps the object alive across scene loads. Start then creates the
 * purchase listener for the store named by Constant.MARKET_CODE, plus the utility, push, ad and
 * Facebook listeners, and begins fetching the server config. A push registration arrives in
 * CallBackGCM, which posts it through GCM_Save and then requests metadata; CallBackMetaDataGCM
 * checks that metadata and turns it into coin or hero rewards. Every outgoing log uses one
 * envelope: a JSON map whose MD5 placeholder json2MD5 fills in before base64 encoding, posted by
 * send_www or send_Action.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RMiniJSON;
using solvilor;


public class MHMain : MonoBehaviour
{

    public MInt GameNowScore = 0;
    public MInt GameNowCombo = 0;
    public MInt GameNowDiamond = 0;
    public bool CoinCheck = false;

    private const string PUSH_KEY = "SF_TH_GCM_PUSH";

    /// <summary>
    /// StateInit resets GAME_STATE and all three useItemState flags together.
    /// </summary>
    public int GAME_STATE = 0;
    public bool[] useItemState = new bool[3];
    public bool CardGambleCheck = false;
    public int currCursorIdx = 0;
	public int defalutLanguage = 0;
	private bool isReadyInterstitalAd = false;
	
	public bool bReview = false;
	
	public bool isNaverLoggedIn = false;
	public bool isShowFreeCharge = false;
	public bool isFirstCard = false;
	
	 private static MHMain _instance = null;  
    public static MHMain Instance  
    {  
        get  
        {  
            // Looks for an existing MHMain in the scene first and creates a new GameObject only
            // when none is found, so the first access from any script can spawn the object; the
            // result is cached in _instance.
            if (_instance == null)  
            {  
                _instance = FindObjectOfType(typeof(MHMain)) as MHMain;  
                if (_instance == null)  
                    _instance = new GameObject("MHMain", typeof(MHMain)).GetComponent<MHMain>();  
            }  
  
            return _instance;  
        }  
    }

    void Awake()
    {
        // Keeps the singleton and the coroutines it starts alive across scene changes.
        DontDestroyOnLoad(transform.gameObject);

        // 게임이 끝나기 전까진 화면 꺼진 화면으로 바뀌지 않음.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		//국가별 기본 언어 설정
		defalutLanguage = (int)Language.LANG_EN;
		// English is the default and Korean is chosen when the device language is Korean; the
		// market check below overrides both, so KS and KN builds always use Korean.
		if (Application.systemLanguage == SystemLanguage.Korean)
		{
			defalutLanguage = (int)Language.LANG_KO;
		}
		//한국 스토어일 경우 언어 설정 무시/한국어 적용
		if(Constant.MARKET_CODE == "KS" || Constant.MARKET_CODE == "KN" )
		{
			defalutLanguage = (int)Language.LANG_KO;	
		}
    }


    void Start()
    {
        // 인앱결제
        if (Constant.MARKET_CODE == "KG")
        {
            // For KG the charge data is initialized before the purchase listener prefab is
            // instantiated.
            Popup_Cash.init_Charge(); // 구글 리스너 : 인앱 결제
            GameObject gg = (GameObject)Instantiate(Resources.Load("Prefabs/IABListener"));
        }
        else if (Constant.MARKET_CODE == "KS")
        {
            GameObject gg = new GameObject("TstoreEventListener", typeof(TstoreEventListener));
            AndroidTstore.CheckTIAP();
        }
        else if (Constant.MARKET_CODE == "KN")
        {
            // 네이버 컨수머키 초기화
            GameObject nn = new GameObject("PRIVILIXEventListener", typeof(PRIVILIXEventListener));
            GameObject gg = new GameObject("NMobileGameEventListener", typeof(NMobileGameEventListener));
            // The handlers are set before Initialize and isValidToken run, so the token check
            // result reaches TokenCheckSuccess, TokenCheckFail or TokenCheckError.
            setNaverLoginEventListener();

            NMobileGame.Initialize(Constant.NAVER_CONSUMER_KEY, true);

            NMobileGame.isValidToken();
        }
        // 유틸
        GameObject util = new GameObject("UtilityEventListener", typeof(UtilityEventListener));
        Utility.Init();

        // GCM
        GameObject gcm = new GameObject("SolvilorGCM", typeof(SolvilorGCM));
        // The SolvilorGCM component is created on the line above, just before set_PushInit
        // registers callbacks with it.
        set_PushInit();

        // 이텍팩
        GameObject eDroid = new GameObject("EtceteraAndroidEventListener", typeof(EtceteraAndroidEventListener));

        // 전광판 메세지
        StartCoroutine(getServiceConfig());

        // CS 메세지
        Constant.CS_TITLE = Data.data_list[MessageData.TXT_CS_EMAIL_TITLE].GetMessage();
        // Both strings are read from Data.data_list, so the message table must be loaded before
        // this Start runs.
        Constant.CS_MESSAGE = Data.data_list[MessageData.TXT_CS_EMAIL_CONTENTS].GetMessage();

        // FB
        if (FindObjectOfType(typeof(FacebookController)) == null)
        {
            // The controller prefab is instantiated only when no FacebookController exists yet.
            GameObject fb = (GameObject)Instantiate(Resources.Load("Prefabs/Facebook/FacebookController"));
        }
        FacebookController.FB_onDebug(Constant.debug_mode);
        // FB_init is skipped while a session is still valid.
        if (!FacebookController.isSessionValid())
        {
            FacebookController.FB_init();
        }
		
		//admob 리스너
       	GameObject adms = new GameObject("AdmobAndroidEvent", typeof(AdmobAndroidEvent));

    }

    void Update()
    {

    }

    // 뽑기 해볼까 감사편지로 (캐릭터, 아이템 샵에 달아놔서 쓰기로함)
    public void ShowItemShop(bool isMenu)
    {
        UICashShop.view(true, 0, isMenu);
    }

    public void StateInit()
    {
        // Clears the flags through MHMain.Instance, which is this object only when this component
        // is the singleton.
        GAME_STATE = 0;
        for (int i = 0; i < 3; ++i)
        {
            MHMain.Instance.useItemState[i] = false;
        }
    }

    /*
	 * =====================================================
	 * 웹블럭 관련
	 * =====================================================
	 * */
    public static bool is_PushRegist()
    {
        return false;
    }

    public void set_PushInit()
    {
        // Registration results go to CallBackGCM and metadata goes to CallBackMetaDataGCM; Regist
        // runs after Init so both callbacks are already in place.
        SolvilorGCM.Init(new GcmDelegate(CallBackGCM), new GcmDelegate(CallBackMetaDataGCM), Constant.GCM_DEBUG);
        SolvilorGCM.Regist("YOUR_GCM_SENDER_ID");
    }

    public static void send_Push(string str_key)
    {
        if (str_key == null || str_key == string.Empty) return;
    }


    // Push Message 이벤트
    public void CallBackMetaDataGCM(string msg)
    {
		Debug.Log("Meta Data : "+msg);
        // A null or empty payload is ignored; any other payload must be a JSON object with a TYPE
        // key for the lookup below to work.
        if (msg == null || msg.Length == 0) return;
		
		var dict = Json.Deserialize(msg) as Dictionary<string,object>;

        // GCM 'meta' 데이터를 해석한다.
        DebugMsg.Log("Meta Data dict: " + dict);
        string type = (string)dict["TYPE"];
		
		// 1: 실버스타 코드전송 => '별 지급' 처리
        if (type == "CS")
		{
            string strItem = (string)dict["ITEM"];
			string strHash = (string)dict["HASH"];
			
			// ITEM is parsed before the hash check, so a non-numeric ITEM throws FormatException
			// whatever HASH holds.
			int item = int.Parse(strItem);
			
			if(Net_Encryption.verifyMd5Hash(strItem, strHash)){
				GameData.Instance.MY_Coin = Mathf.Min(GameData.Instance.MY_Coin + item, Constant.COIN_MAX);
				GameData.Instance.SaveResource();
				
				string msg1 = string.Format(Data.data_list[MessageData.TXT_REWARD_STARBALL].GetMessage(), item);
			
				UIPopup_GCM.view(true);
				UIPopup_GCM.Instance.setMessage(msg1);
				// Type 0 is logged as the cs_item action.
				sendCSLog(0, item);
				
	    	}
		}
		// 2 : 실버스타 소환권 전송 => '캐릭터 잠금해제/업그레이드 처리'
        else if (type == "CHAR")
		{
            string strItem = (string)dict["ITEM"];
			string strLevel = (string)dict["LEVEL"];
			string strHash = (string)dict["HASH"];
			
			
			if(Net_Encryption.verifyMd5Hash(strItem, strHash)){
				int item = int.Parse(strItem);
				int level = int.Parse(strLevel);
				
				//해금
				if(!GameData.Instance.CharOpen[item])
				{
					GameData.Instance.CharOpen[item] = true;
				}

				//갯수 강화
				GameData.Instance.CharChange[item] = level;
				// Every stat of the hero is rebuilt from its prototype times (level + 1); a
				// prototype stat of 10 at level 2 becomes 30, and the result is saved after the
				// loop.
				for(int k=0; k<(int)Hero_State.MAX; k++)
				{
					GameData.Instance.CharState[item, k] = Constant.Char_ProtoState[item, k] * (GameData.Instance.CharChange[item]+ 1);
				}
				
				GameData.Instance.SaveHeroInfo();			

				
				// Hero names are looked up at TXT_HERO_NAME + item, so each hero's name uses its
				// own message id counted from that base.
				string msg1 = string.Format(Data.data_list[MessageData.TXT_REWARD_HERO].GetMessage(), Data.data_list[(MessageData.TXT_HERO_NAME+item)].GetMessage() );
			
				UIPopup_GCM.view(true);
				UIPopup_GCM.Instance.setMessage(msg1);
				// Type 1 is logged as the cs_hero action.
				sendCSLog(1, item);
			}
		}
    }
    public void CallBackGCM(string msg)
    {
        DebugMsg.Log("Call Back GCM : " + msg);

        // Posts the registration first, then requests metadata, which is delivered to
        // CallBackMetaDataGCM.
        GCM_Save(msg);
        SolvilorGCM.GetMetaData();
    }

    public string json2MD5(string json){
		// The hash is taken over the JSON while it still holds the placeholder text; the
		// placeholder is then replaced with that hash and the whole string is base64 encoded.
		string md5 = Net_Encryption.getMD5Hash(json);
		
		string temp = json.Replace("*MD5_PLACEHOLDER*", md5);
		
		temp = Net_Encryption.base64Encode(temp);
		
		return temp;
	}
	

	IEnumerator send_www(string UDID, string json) {

		string url = "http://touch-hero.example/game/install.php";
		// The device id is sent as field a without escaping, while the encoded payload in b is
		// escaped because base64 can contain +, / and =.
		string postData = "a=" + UDID + "&b=" + System.Uri.EscapeDataString(json2MD5(json));
		WWW www;

		// Passing a byte body makes WWW send a POST; the text is encoded with the platform's
		// default encoding.
		www = new WWW(url, System.Text.Encoding.Default.GetBytes(postData));

		// Waits for the request to finish; the response is only logged.
		yield return www;

		DebugMsg.Log("result: " + www.text);
		DebugMsg.Log("url: " + url);

		www = null;

	}
	
	
    public void GCM_Save(string msg)
    {
        DebugMsg.Log("GCM_Save send");

        ArrayList apps = new ArrayList();
        apps.Add("com.solvilor.minihd");

        // TIME is DateTime.ToBinary cast to ulong; VERSION is App_Version minus 1000, so 1012 is
        // sent as "12"; LANGUAGE is "KO" only when the default language is Korean and "EN"
        // otherwise.
        var jsonMapObj = new Dictionary<string, object> { { "MD5", "*MD5_PLACEHOLDER*" }, { "TIME", (ulong)System.DateTime.Now.ToBinary() } , 
											{"KID", SystemInfo.deviceUniqueIdentifier}, {"APP", apps}, {"MARKET", Constant.MARKET_CODE}, {"VERSION", (Constant.App_Version-1000).ToString()}, 
											{"C2DM", msg} , {"LANGUAGE", (defalutLanguage==(int)Language.LANG_KO?"KO":"EN")} };

        string json = Json.Serialize(jsonMapObj);

        StartCoroutine(this.send_www(SystemInfo.deviceUniqueIdentifier, json));
		
        DebugMsg.Log("GCM_Save send complete : " + json);
    }

    IEnumerator getServiceConfig()
    {
        string url = "http://touch-hero.example/config/init.php";

        // A plain GET with no body.
        WWW www = new WWW(url);

        yield return www;

        string msg = null;
		msg = www.text;
		
		// SERVERCONFIG is cleared before the result is checked, so a failed request leaves it
		// null, and OnApplicationPause uses that null to fetch again on the next resume.
		Constant.SERVERCONFIG = null;

        if (www.error != null)
        {

        }
        else if (msg != null)
        {
			// A successful request always creates a config object, but setConfig runs only when
			// the body is not empty.
			Constant.SERVERCONFIG = new MHServiceConfig();
			if(msg.Length>0){
				Constant.SERVERCONFIG.setConfig(msg, Constant.MARKET_CODE);
			}
        }

        www = null;
    }

    void OnApplicationPause(bool pause)
    {
        // Runs when the app resumes: pending review and recommend flags are saved, and the config
        // is fetched again only if it is still missing.
        if (pause == false)
        {
			if(GameData.Instance.getReview())
			{
				GameData.Instance.SaveReview(1);
			}

            if (GameData.Instance.getRecommend())
            {
                GameData.Instance.SaveRecommend();
            }

            if(Constant.SERVERCONFIG == null){
				StartCoroutine(getServiceConfig());
			}
        }
    }

	IEnumerator send_Action(string UDID, string json) {

		// Same envelope and encoding as send_www but sent to the action endpoint; sendBillLog,
		// sendCSLog, sendSMSLog and sendCPILog all post through it.
		string url = "http://touch-hero.example/game/action.php";
		string postData = "a=" + UDID + "&b=" + System.Uri.EscapeDataString(json2MD5(json));
		WWW www;

		www = new WWW(url, System.Text.Encoding.Default.GetBytes(postData));

		yield return www;

		DebugMsg.Log("result: " + www.text);
		DebugMsg.Log("url: " + url);

		www = null;
	}

    public void sendBillLog(string msg) 
	{
        DebugMsg.Log("Bill Log send");
		
		// The action name carries the market, for example "bill_KG".
		string upType = "bill_"+ Constant.MARKET_CODE;
		
        var jsonMapObj = new Dictionary<string, object> { { "MD5", "*MD5_PLACEHOLDER*" }, { "TIME", (ulong)System.DateTime.Now.ToBinary() } , 
											{"KID", SystemInfo.deviceUniqueIdentifier}, {"ACTION", upType}, {"DATA", msg} };

        string json = Json.Serialize(jsonMapObj);
		
        StartCoroutine(this.send_Action(SystemInfo.deviceUniqueIdentifier, json));
        DebugMsg.Log("GCM_Save send complete : " + json);
    }
	
	
    public void sendCSLog(int type, int count) 
	{
        // The inner map is serialized first and stored as the DATA string, so DATA holds JSON text
        // nested inside the outer JSON.
        var jsonMapObj = new Dictionary<string, object> { {"MARKET", Constant.MARKET_CODE}, {"ITEM", count.ToString()} };
        string json = Json.Serialize(jsonMapObj);
		
		
        jsonMapObj = new Dictionary<string, object> { { "MD5", "*MD5_PLACEHOLDER*" }, { "TIME", (ulong)System.DateTime.Now.ToBinary() } , 
											{"KID", SystemInfo.deviceUniqueIdentifier}, {"ACTION", (type==0?"cs_item":"cs_hero")}, {"DATA", json} };

        string json2 = Json.Serialize(jsonMapObj);
        StartCoroutine(this.send_Action(SystemInfo.deviceUniqueIdentifier, json2));
		
        DebugMsg.Log("cs Log send complete : " + json2);
    }

    public void LoadAdMob()
    {
		// The ready flag is cleared before each request; LoadedInterstitalAd sets it once the ad
		// has loaded.
		isReadyInterstitalAd = false;
        AdBannerObserver.requestInterstitalAd(Constant.ADMOB_PUBLISHER_ID, false, new AdMobDelegate(LoadedInterstitalAd));
    }

    public void LoadedInterstitalAd() {
		print("LoadedInterstitalAd");
		isReadyInterstitalAd = true;
    }

    public void ShowAdMob()
    {
		// An ad is shown only after it has loaded, and the flag is then cleared, so each loaded ad
		// shows once and LoadAdMob must run again before the next one.
		if(isReadyInterstitalAd)
		{
			AdBannerObserver.showInterstitialAd();
			isReadyInterstitalAd = false;
		}
    }

    public static void AppQuit()
    {
        Application.Quit();
    }

    void OnDestroy()
    {
        if (Constant.MARKET_CODE == "KS")
        {
            // For KS the AndroidTstore session is closed when this object is destroyed.
            AndroidTstore.Exit();
        }
    }
    
    public void setNaverLoginEventListener() {
		// Each static event is assigned rather than added to, so calling this again replaces the
		// earlier handlers.
		NMobileGameEventListener.TokenCheckSuccessE  		= new PRIVILIXGame(TokenCheckSuccess);
		NMobileGameEventListener.TokenCheckFailE			= new PRIVILIXGame(TokenCheckFail);
		NMobileGameEventListener.TokenCheckErrorE 			= new PRIVILIXGame(TokenCheckError);
		NMobileGameEventListener.LoginEventSuccessE			= new PRIVILIXGame(LoginEventSuccess);
		NMobileGameEventListener.LoginEventCancelE 			= new PRIVILIXGame(LoginEventCancel);
		NMobileGameEventListener.LoginEventErrorE 			= new PRIVILIXGame(LoginEventError);
		NMobileGameEventListener.LogoutEventSuccessE		= new PRIVILIXGame(LogoutEventSuccess);
		NMobileGameEventListener.LogoutEventErrorE 			= new PRIVILIXGame(LogoutEventError);		
    }
    
    //////////// Naver Login Callback
	void TokenCheckSuccess(string msg){
		DebugMsg.Log("Resulet TokenCheckSuccess -> " + msg);
		EtceteraAndroid.showToast("로그인 성공",true);
		
		// Only the two success callbacks set the logged-in flag to true; the cancel and login
		// error callbacks leave it unchanged.
		this.isNaverLoggedIn = true;
	}
	
	void TokenCheckFail(string msg){
		DebugMsg.Log("Resulet TokenCheckFail -> " + msg);
		EtceteraAndroid.showToast("로그인 상태가 아닙니다.",true);
		this.isNaverLoggedIn = false;
	}
	
	void TokenCheckError(string msg){
		DebugMsg.Log("Resulet TokenCheckError -> " + msg);
		EtceteraAndroid.showToast("로그인 여부 확인 실패",true);
		this.isNaverLoggedIn = false;
	}
	
	void LoginEventSuccess(string msg){
		DebugMsg.Log("Resulet LoginEventSuccess -> " + msg);
		EtceteraAndroid.showToast("로그인 성공",true);
		this.isNaverLoggedIn = true;
		
		// Unlike a token check success, a login success also records the login in GameData and
		// refreshes the main menu icon when the menu exists.
		GameData.Instance.SetNaverLoginComplete();
		
		if(UIMainmenu.Instance != null){
			UIMainmenu.Instance.setNaverIcon();
		}
	}
	
	void LoginEventCancel(string msg){
		DebugMsg.Log("Resulet LoginEventCancel -> " + msg);
		EtceteraAndroid.showToast("로그인 취소",true);
	}
	
	void LoginEventError(string msg){
		DebugMsg.Log("Resulet LoginEventError -> " + msg);
		EtceteraAndroid.showToast("로그인 실패",true);
	}
	
	void LogoutEventSuccess(string msg){
		DebugMsg.Log("Resulet LogoutEventSuccess -> " + msg);
		EtceteraAndroid.showToast("로그아웃 성공",true);
		this.isNaverLoggedIn = false;
	}
	
	void LogoutEventError(string msg){
		DebugMsg.Log("Resulet LogoutEventError -> " + msg);
		EtceteraAndroid.showToast("로그아웃 실패",true);
		this.isNaverLoggedIn = false;
	}

	public void sendSMSLog(string msg) {
		
		// Builds the same cpi envelope as sendCPILog with the type fixed to "sms_send".
		var jsonMapObj = new Dictionary<string, object> { {"TYPE", "sms_send"}, {"ADDR", msg} };
        string json = Json.Serialize(jsonMapObj);
		
        jsonMapObj = new Dictionary<string, object> { { "MD5", "*MD5_PLACEHOLDER*" }, { "TIME", (ulong)System.DateTime.Now.ToBinary() } , 
											{"KID", SystemInfo.deviceUniqueIdentifier}, {"ACTION", "cpi"}, {"DATA", json} };

        string json2 = Json.Serialize(jsonMapObj);
		
        StartCoroutine(this.send_Action(SystemInfo.deviceUniqueIdentifier, json2));
	}
	
	public void sendCPILog(string type, string msg) {
		
		var jsonMapObj = new Dictionary<string, object> { {"TYPE", type}, {"ADDR", msg} };
        string json = Json.Serialize(jsonMapObj);
		
        jsonMapObj = new Dictionary<string, object> { { "MD5", "*MD5_PLACEHOLDER*" }, { "TIME", (ulong)System.DateTime.Now.ToBinary() } , 
											{"KID", SystemInfo.deviceUniqueIdentifier}, {"ACTION", "cpi"}, {"DATA", json} };

        string json2 = Json.Serialize(jsonMapObj);
		
		
        StartCoroutine(this.send_Action(SystemInfo.deviceUniqueIdentifier, json2));
	}
}
