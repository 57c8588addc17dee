/*
 * Holds the player's persistent state in one component that survives scene loads, and reads and
 * writes it across five save slots. Awake first seeds hero stats from Constant.Char_ProtoState. It
 * then loads options from PlayerPrefs and loads currency, heroes, missions, recommend flags and
 * invites from files written through MProtect, each stored as a UTF-8 JSON dictionary; when a file
 * is missing, the current defaults are saved at once. Daily missions live in four parallel arrays
 * indexed by slot, which CheckMission, CreateMission and SortMission fill, refresh and compact.
 * Reward methods add currency capped at a maximum, save it, and show a message.
 */
using UnityEngine;
using System.Collections.Generic;
using solvilor;

public class GameData : MonoBehaviour {

	/// <summary>
	/// Sizes the mission slot arrays. AchievementID is initialised with four entries and
	/// CreateMission's duplicate test reads indices 0 to 3 directly, so changing this value also
	/// means changing those two places.
	/// </summary>
	private const int MAX_ACHIEVEMENT = Constant.MAX_ACHIEVEMENT_LIST;

	/// <summary>
	/// Slot 00 holds currency and app state, 01 heroes and best scores, 02 recommend, login and
	/// posting flags, 03 missions, and 04 invites.
	/// </summary>
	private const string SAVE_FILE_NAME00 = "minihd00";
	private const string SAVE_FILE_NAME01 = "minihd01";
	private const string SAVE_FILE_NAME02 = "minihd02";
	private const string SAVE_FILE_NAME03 = "minihd03";
	private const string SAVE_FILE_NAME04 = "minihd04";

	public int MY_CharIdex;

	/// <summary>
	/// Saved in slot 00 under MYDIA and MYSTARBALL; reward code clamps them to DIAMOND_MAX and
	/// COIN_MAX.
	/// </summary>
	public MInt MY_Diamond = 0;
	public MInt MY_Coin = 0;

	public bool[] GameOpen = new bool[Constant.MAIN_GAME_NUM];
	public bool[] GameHellOpen = new bool[10];
	public bool[] GameHellCheck = new bool[10];
	/// <summary>
	/// Only the BRICK, BUBBLE and JUMPING entries are persisted, as BEST1 to BEST3.
	/// </summary>
	public int[] GameBestScore = new int[Constant.MAIN_GAME_NUM];
	public int[] GameHp = new int[Constant.CHAR_NUM];

	public int GameMaxHpMinus;
	public int GameMaxHpCount;
	public int GameMaxHpMinusKind;
	public bool GameMaxHpAllCheck;
	public int CardGambleCount;
	public int RecommendCount;
	public long RecommendDate;
	public bool FirstPopupCheck;
	public bool[] isPlayGame = new bool[Constant.MAIN_GAME_NUM];

	public float FileMakeTime;

	public bool[] CharOpen = new bool[Constant.CHAR_NUM];
	public int[] CharChange = new int[Constant.CHAR_NUM];
    public int CoinUseCount;
    public int DIA_GambleCount;

	/// <summary>
	/// Indexed [hero, Hero_State]. Awake fills it from prototypes, and slot 01 overwrites it when
	/// that file exists.
	/// </summary>
	public int[,] CharState = new int[Constant.CHAR_NUM, (int)Hero_State.MAX];
	public int[,] CharStateMAX = new int[Constant.CHAR_NUM, (int)Hero_State.MAX];
	public int[,] CharStateCount = new int[Constant.CHAR_NUM, (int)Hero_State.MAX];

	public int[,] Item_Count = new int[(int)Item_Kind.MAX, (int)Item.MAX];

	public int[] Research_Diamond = new int[Constant.CHAR_NUM];
	public int[] Research_NowLevel = new int[Constant.CHAR_NUM];
	public int[] Research_MaxLevel = new int[Constant.CHAR_NUM];

	public int[] SpareVariable = new int[(int)Constant.SpareVariable.MAX];

	/// <summary>
	/// Default 1 is on; when options are loaded, a SoundEFF of 0 sets NGUI sound volume to 0.
	/// </summary>
	public int SoundBGM = 1;
	public int SoundEFF = 1;
	public enum L_ENABLE { ON = 1 }

	public int OptionTilt;

	/// <summary>
	/// The mission arrays are parallel by slot. AchievementList is the persisted done flag and is
	/// copied into AchievementSuccess on load.
	/// </summary>
	public bool[] AchievementList = new bool[MAX_ACHIEVEMENT];
	/// <summary>
	/// A value of -1 marks an empty slot; IDs below MAIN_MISSION_CNT are main missions, and IDs
	/// from MAIN_MISSION_CNT up are sub missions.
	/// </summary>
	public int[] AchievementID = new int[]{ -1, -1, -1, -1 };
	public int[] AchievementCond = new int[MAX_ACHIEVEMENT];
	public bool[] AchievementSuccess = new bool[MAX_ACHIEVEMENT];
	/// <summary>
	/// Counts missions handed out today (it grows when a slot is filled, not when one is cleared)
	/// and is compared with MAX_MISSION_FOR_DAY.
	/// </summary>
	public int AchievementClearCount;
	/// <summary>
	/// Written with DateTime.ToString and read back with DateTime.Parse, so both depend on the
	/// current culture's date format.
	/// </summary>
	public string AchievementDate;
	/// <summary>
	/// Persisted, so slot 0 is seeded with main mission 0 only once per save.
	/// </summary>
	bool bInitAchievement;

	public int isReview;
	/// <summary>
	/// Set by gotoReview, read by getReview, cleared by SaveReview.
	/// </summary>
	bool moveReview;

	/// <summary>
	/// Set by gotoRecommend, read by getRecommend, cleared by SaveRecommend.
	/// </summary>
	bool moveRecommend;

	/// <summary>
	/// Total invites ever added; the 7-day expiry clears InviteList but never lowers this count.
	/// </summary>
	int nTotalInvite;
	public string InviteDate;
	/// <summary>
	/// May be null after LoadInviteInfo; the save and add methods recreate it before use.
	/// </summary>
	List<string> InviteList = new List<string>();

	public int isNaverLogin;	//네이버 로그인 보상
    public int inviteAgree;     //친구추천 공유설정

    public int nRewardDownload1; //추천받고 다운로드한 사용자의 보상
    public int nRewardDownload2;

    public int isPosting;
	public int localAppVer;	// 마지막 버전(번들 버전제외)

	static GameData s_Instance = null;		// Instance

	/** * \brief 게임데이터 인스턴스 가져오기. */
	public static GameData Instance{
		// Lazily finds an existing GameData in the scene and otherwise creates one; creating it
		// runs Awake, which loads every save slot.
		get{
			if( s_Instance == null){
				s_Instance = FindObjectOfType(typeof(GameData)) as GameData;
				if( s_Instance == null){
					s_Instance = new GameObject("GameData", typeof(GameData)).GetComponent<GameData>();
				}
			}

			return s_Instance;
		}
	}

	private void Awake()
	{
		// Keeps the single instance and its loaded data alive across scene changes.
		DontDestroyOnLoad( this.gameObject);

		// Seeding happens before loading so that, when slot 01 is absent, the SaveHeroInfo called
		// from LoadHeroInfo writes prototype stats rather than zeros.
		for (int i = 0; i < Constant.CHAR_NUM; i++)
		{
			for (int j = 0; j < (int)Hero_State.MAX; j++)
			{
				CharState[i,j] = Constant.Char_ProtoState[i,j] ;

			}
		}
		
		// Opens the first hero on a fresh save; LoadHeroInfo replaces the whole CharOpen array,
		// which is why Start sets it again.
		CharOpen[0] = true;

		// LoadMission must run before CheckMission, because CheckMission compares the loaded
		// AchievementDate with today and fills only slots that are still empty.
		LoadInfoData();
		LoadMission();
		LoadRecommend();
		CheckMission();
		LoadInviteInfo();
	}

	// Use this for initialization
	void Start ()
	{
		// Start runs after Awake, so this reopens hero 0 even when the saved COPEN list had it
		// closed.
		if (CharOpen[0] != true)
			CharOpen[0] = true;
	}

	void LoadInfoData()
	{
		// The BGM key marks that options were saved before; without it, SaveOption writes the
		// defaults. TILT is checked on its own and written if absent.
		if (PlayerPrefs.HasKey("BGM") == true)
		{
			SoundBGM = PlayerPrefs.GetInt("BGM");
			SoundEFF = PlayerPrefs.GetInt("EFF");
			if (PlayerPrefs.HasKey("TILT") == true)
				OptionTilt = PlayerPrefs.GetInt("TILT");
			else
				SaveOption();

			// Volume is set only in this branch, so on a first run NGUITools.soundVolume is left
			// as it was.
			if (SoundEFF == 0)
				NGUITools.soundVolume = 0f;
			else
				NGUITools.soundVolume = 1f;
		}
		else
		{
			SaveOption();
		}
		
		LoadResource();
		LoadHeroInfo();
	}

	/// <summary>
	/// Writes slots 00 and 01 and the options, then flushes PlayerPrefs; mission, recommend and
	/// invite data are saved by their own methods.
	/// </summary>
	public void SaveInfoData()
	{
		SaveResource();
		SaveHeroInfo();
		SaveOption();
		PlayerPrefs.Save();
	}

	
	void LoadResource()
	{
		// MYDIA and MYSTARBALL are read unconditionally; FIRSTRUN and APPVERSION are optional, and
		// a missing APPVERSION becomes 0.
		if (MProtect.FileExist(SAVE_FILE_NAME00))
		{
			byte[] byteArrayLoaded;
			MProtect.FileLoad(SAVE_FILE_NAME00, out byteArrayLoaded);
			string json = System.Text.Encoding.UTF8.GetString(byteArrayLoaded);
			if (Constant.debug_mode)DebugMsg.Log("msg :" + json); 
			
			if (json != null)
			{
				Dictionary<string,object>  dict = RMiniJSON.Json.Deserialize(json) as Dictionary<string,object>;
				MY_Diamond = int.Parse(dict["MYDIA"].ToString());
				MY_Coin = int.Parse(dict["MYSTARBALL"].ToString());
				
				if (dict.ContainsKey("FIRSTRUN"))
					Constant.FirstRun = int.Parse(dict["FIRSTRUN"].ToString());

				if (dict.ContainsKey("APPVERSION"))
					localAppVer = int.Parse(dict["APPVERSION"].ToString());
				else
					localAppVer = 0;
			}
		}
		else
		{
			// Writes the current values so the next load finds a file.
			SaveResource();
		}
	}

	public void SaveResource()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("MYDIA", MY_Diamond);
		data.Add("MYSTARBALL", MY_Coin);
		// FIRSTRUN is a static on Constant, so this slot also carries that global value.
		data.Add("FIRSTRUN", Constant.FirstRun);
		data.Add("APPVERSION", localAppVer);


		string msg = RMiniJSON.Json.Serialize(data);
		byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(msg);
		MProtect.FileSave(SAVE_FILE_NAME00, byteArray);
	}

	void LoadHeroInfo()
	{

		if (MProtect.FileExist(SAVE_FILE_NAME01))
		{
			byte[] byteArrayLoaded;
			MProtect.FileLoad(SAVE_FILE_NAME01, out byteArrayLoaded);
			
			string json = System.Text.Encoding.UTF8.GetString(byteArrayLoaded);
			// This logs whether or not debug_mode is set, unlike the other loaders.
			DebugMsg.Log("msg :" +json); 

			if (json != null)
			{
				DebugMsg.Log("msg :" +json); 
				Dictionary<string,object>  dict = RMiniJSON.Json.Deserialize(json) as Dictionary<string,object>;

				List<object> card_s = dict["COPEN"] as List<object>;
				int i;
				for (i = 0; i < Constant.CHAR_NUM; i++)
				{
					// Only the exact text "False" closes a hero; "True" or any other text opens
					// it.
					CharOpen[i] = ((card_s[i].ToString() == "False")?false:true) ;
				}

				List<object> cl_s = dict["CLV"] as List<object>;
				for (i = 0; i < Constant.CHAR_NUM; i++)
				{
					CharChange[i] = int.Parse(cl_s[i].ToString());
				}

				List<object> list = dict["CSTATE"] as List<object>;
				int j;
				for (i = 0; i < Constant.CHAR_NUM; i++)
				{
					for (j = 0; j < (int)Hero_State.MAX; j++)
					{
						// CSTATE is stored as a flat row-major list, so hero i, state j sits at i
						// * Hero_State.MAX + j. With 3 states, hero 2 state 1 is entry 7.
						CharState[i,j] = int.Parse(list[i*(int)Hero_State.MAX+j].ToString());
					}
				}


				// Index of the selected hero.
				MY_CharIdex = int.Parse(dict["MYCHAR"].ToString());

				CardGambleCount = int.Parse(dict["CARDCOUNT"].ToString());

				GameBestScore[(int)Game.BRICK] = int.Parse(dict["BEST1"].ToString());
				GameBestScore[(int)Game.BUBBLE] = int.Parse(dict["BEST2"].ToString());
				GameBestScore[(int)Game.JUMPING] = int.Parse(dict["BEST3"].ToString());
			}
		}
		else
		{
			SaveHeroInfo();
		}
	}

	public void SaveHeroInfo()
	{
		DebugMsg.Log("SaveHeroInfo"); 
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("COPEN", CharOpen);
		data.Add("CLV", CharChange);
		// LoadHeroInfo reads CSTATE back as one flat row-major list, so it expects the serializer
		// to flatten this 2D array in that order.
		data.Add("CSTATE", CharState);	
		data.Add("MYCHAR", MY_CharIdex);	
		data.Add("CARDCOUNT", CardGambleCount);	
		data.Add("BEST1", GameBestScore[(int)Game.BRICK]);
		data.Add("BEST2", GameBestScore[(int)Game.BUBBLE]);
		data.Add("BEST3", GameBestScore[(int)Game.JUMPING]);

		string msg = RMiniJSON.Json.Serialize(data);
		DebugMsg.Log(msg);
		byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(msg);
		MProtect.FileSave(SAVE_FILE_NAME01, byteArray);
	}

	public void SaveOption()
	{
		// Writes all three option keys and flushes immediately.
		PlayerPrefs.SetInt("BGM", SoundBGM);
		PlayerPrefs.SetInt("EFF", SoundEFF);
		PlayerPrefs.SetInt("TILT", OptionTilt);
		PlayerPrefs.Save();
	}

	//////////////////////////////////////////////////////////////////////////
	////////////////업적/////////////////////////////////
	public void InitAchievement()
	{
		// Clears the per-slot flags and targets and resets the daily count and date; AchievementID
		// and bInitAchievement are left for the caller.
		for (int i = 0; i < MAX_ACHIEVEMENT; i++)
		{
			AchievementList[i] = false;
			AchievementCond[i] = 0;
			AchievementSuccess[i] = false;
			AchievementClearCount = 0;
			AchievementDate = null;
		}
	}

	public void CheckMission()
	{
		// Compares today's calendar date with the stored one to decide whether the missions roll
		// over.
		System.DateTime currentDate = System.DateTime.Now;
		System.DateTime dateInfo;

		if (AchievementDate != null)
			dateInfo = System.DateTime.Parse(AchievementDate);
		else
			dateInfo = currentDate;

		DebugMsg.Log("currentDate : " + currentDate);

		System.TimeSpan DiffDate = currentDate.Subtract(dateInfo);

		// Missions reset only when the calendar day differs and time has moved forward. For
		// example, stored 23:50 on day 1 and now 00:10 on day 2 gives a 20-minute positive span,
		// so they reset; a clock set back to an earlier day gives a negative span, so nothing
		// happens.
		if (currentDate.Year != dateInfo.Year || currentDate.Month != dateInfo.Month || currentDate.Day != dateInfo.Day)
		{
			if (DiffDate > System.TimeSpan.Zero)
			{
				for (int j = 0; j < MAX_ACHIEVEMENT; j++)
				{
					// A main mission in slot 0 (ID below MAIN_MISSION_CNT) carries over to the
					// next day; sub missions in slot 0 and every other slot are emptied.
					if (j != 0 || (j == 0 && AchievementID[j] >= Constant.MAIN_MISSION_CNT))
					{
						AchievementID[j] = -1;
						DebugMsg.Log("init Achievement");
					}	
				}
				// InitAchievement nulls AchievementDate, so dateInfo is moved to now, and the next
				// step stores today's date.
				InitAchievement();
				dateInfo = currentDate;
			}
		}

		AchievementDate = dateInfo.ToString();
		DebugMsg.Log(dateInfo.ToString());
		
		// Empty slots are refilled only while today's quota is not reached; each slot filled
		// raises AchievementClearCount by one.
		if (AchievementClearCount < Constant.MAX_MISSION_FOR_DAY)
		{
			// The first time ever, slot 0 gets main mission 0 with a target of 1.
			if (AchievementID[0] == -1 && !bInitAchievement)
			{
				AchievementID[0] = 0;
				AchievementCond[0] = 1;
				bInitAchievement = true;
			}

			for (int i = 0; i < MAX_ACHIEVEMENT; i++)
			{
				if (AchievementID[i] == -1)
				{
					int missionId = 0;
					bool bDuplicate = true;
					
					while (bDuplicate)
					{
						// Sub mission IDs come from MY_RandSpace(0, SUB_MISSION_CNT) offset by
						// MAIN_MISSION_CNT. The loop redraws until no slot already holds the ID,
						// so it can end only if there are more distinct sub missions than occupied
						// slots.
						missionId = Constant.MAIN_MISSION_CNT + MiniUtils.MY_RandSpace(0, Constant.SUB_MISSION_CNT);
						
						bDuplicate = false;
						for (int j = 0; j < MAX_ACHIEVEMENT; j++)
						{
							if (missionId == AchievementID[j])
								bDuplicate = true;
						}
					}
					
					AchievementID[i] = missionId;
					AchievementSuccess[i] = false;
					AchievementList[i] = false;

					// Item_Master takes its base value as a fixed target. Other missions pick a
					// random multiplier and scale it by the unit: with bounds 2 and 5 and a unit
					// of 10, the call is MY_RandSpace(2, 6) and the result is multiplied by 10.
					if (missionId == (int)Mission.Item_Master)
						AchievementCond[i] = Constant.Achievement_ConditionBase[missionId, 0];
					else
						AchievementCond[i] = MiniUtils.MY_RandSpace(Constant.Achievement_ConditionBase[missionId, 0], Constant.Achievement_ConditionBase[missionId, 1] + 1) *  Constant.Achievement_ConditionUnit[missionId];

					AchievementClearCount++;
				}
			}
		}

		// Saves on every call, even when nothing changed.
		SaveMission();
	}

	/// <summary>
	/// Marks every slot holding this mission as done once count reaches its target; a count of 30
	/// against a target of 30 succeeds. It never clears success and does not save.
	/// </summary>
	public void CheckMissionClear(Mission index, int count)
	{
		int i = 0;
		
		DebugMsg.Log("CheckMissionClear[" + index + "] = " + count);
		
		for (i = 0; i < MAX_ACHIEVEMENT; i++)
		{
			if (AchievementID[i] == (int)index)
			{
				if (AchievementCond[i] <= count)
				{
					AchievementSuccess[i] = true;
					DebugMsg.Log("AchievementCond[" + i + "] = " + count);
				}
			}
		}
	}

	public void CreateMission(int index)
	{
		// A slot holding main mission 0 to 5 advances to the next main mission (ID 2 becomes 3);
		// Jem_Master_Main gets base times unit as its target, and every other main mission gets 1.
		if (AchievementID[index] < 6 && AchievementID[index] != -1)
		{
			bool bLastMissionSuccess = false;
			if (!bLastMissionSuccess)
			{
				AchievementID[index]++;
				AchievementSuccess[index] = false;
				AchievementList[index] = false;
				if (AchievementID[index] == (int)Mission.Jem_Master_Main)
					AchievementCond[index] = Constant.Achievement_ConditionBase[AchievementID[index], 0] * Constant.Achievement_ConditionUnit[AchievementID[index]];
				else
					AchievementCond[index] = 1;
			}
			else
			{
				DebugMsg.Log("create Mission1 : " + AchievementID[index]);
				AchievementID[index] = -1;
				AchievementSuccess[index] = false;
				AchievementList[index] = false;
				CreateMission(index);
			}
		}
		else if (AchievementClearCount < Constant.MAX_MISSION_FOR_DAY)
		{
			AchievementID[index] = -1;
			AchievementSuccess[index] = false;
			AchievementList[index] = false;
			
			int missionId = 0;
			bool bDuplicate = true;

			while (bDuplicate)
			{
				missionId = Constant.MAIN_MISSION_CNT + MiniUtils.MY_RandSpace(0, Constant.SUB_MISSION_CNT);
				bDuplicate = false;
				if (missionId == AchievementID[0] || missionId == AchievementID[1] || missionId == AchievementID[2] || missionId == AchievementID[3])
					bDuplicate = true;
			}
			
			AchievementID[index] = missionId;
			AchievementSuccess[index] = false;
			AchievementList[index] = false;
			
			if (missionId == (int)Mission.Item_Master)
				AchievementCond[index] = Constant.Achievement_ConditionBase[missionId, 0];
			else
				AchievementCond[index] = MiniUtils.MY_RandSpace(Constant.Achievement_ConditionBase[missionId, 0], Constant.Achievement_ConditionBase[missionId, 1] + 1) * Constant.Achievement_ConditionUnit[missionId];
			
			AchievementClearCount++;
			
			DebugMsg.Log("create Mission2 : " + AchievementID[index]);
		}
		else
		{
			// Quota reached: the slot is left empty.
			AchievementID[index] = -1;
			AchievementSuccess[index] = false;
			AchievementList[index] = false;
		}
	}


	/// <summary>
	/// Returns slot 0's ID plus one, so an empty slot 0 (-1) yields 0.
	/// </summary>
	public int GetNextMainMissionId()
	{
		int Id = -1;
		bool bStagePlayMission = false;

		if (!bStagePlayMission)
		{
			Id = AchievementID[0] + 1;
		}
		else
		{
			Id = -1;
		}

		return Id;

	}
	
	/// <summary>
	/// Moves filled slots toward the front and keeps their order, e.g. IDs [-1,7,-1,9] become
	/// [7,9,-1,-1]. Moved-from slots keep their old AchievementCond. No compaction happens once the
	/// quota is reached, but the data is saved either way.
	/// </summary>
	public void SortMission()
	{
		if (AchievementClearCount < Constant.MAX_MISSION_FOR_DAY)
		{
			for (int i = 0; i < MAX_ACHIEVEMENT; i++)
			{
				if (AchievementID[i] == -1)
				{
					for (int j = i; j < MAX_ACHIEVEMENT; j++)
					{
						if (AchievementID[j] >= 0)
						{
							AchievementID[i] = AchievementID[j];
							AchievementSuccess[i] = AchievementSuccess[j];
							AchievementList[i] = AchievementList[j];
							AchievementCond[i] = AchievementCond[j];

							AchievementID[j] = -1;
							AchievementSuccess[j] = false;
							AchievementList[j] = false;

							break;
						}
					}
				}
			}
		}
		
		SaveMission();

	}

	/// <summary>
	/// AchievementSuccess is not written; the Achievement flags stand in for it and are copied back
	/// on load.
	/// </summary>
	public void SaveMission()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("Achievement", AchievementList);
		data.Add("AchievementID", AchievementID);
		data.Add("AchievementCond", AchievementCond);
		data.Add("AchievementClearCount", AchievementClearCount);
		data.Add("AchievementDate", AchievementDate);
		data.Add("InitAchievement", bInitAchievement);
		
		string msg = RMiniJSON.Json.Serialize(data);
		DebugMsg.Log(msg);
		byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(msg);
		MProtect.FileSave(SAVE_FILE_NAME03, byteArray);
	}
	
	public void LoadMission()
	{
		if (MProtect.FileExist(SAVE_FILE_NAME03))
		{
			byte[] byteArrayLoaded;
			MProtect.FileLoad(SAVE_FILE_NAME03, out byteArrayLoaded);
			
			string json = System.Text.Encoding.UTF8.GetString(byteArrayLoaded);

			if (Constant.debug_mode)DebugMsg.Log("msg :" + json); 
			
			if (json != null)
			{
				DebugMsg.Log("msg :" + json); 
				Dictionary<string,object>  dict = RMiniJSON.Json.Deserialize(json) as Dictionary<string,object>;
				List<object> flagList = dict["Achievement"] as List<object>;
				List<object> idList = dict["AchievementID"] as List<object>;
				List<object> condList = dict["AchievementCond"] as List<object>;
				int i;
				for (i = 0; i < MAX_ACHIEVEMENT; i++)
				{
					// As with heroes, only the exact text "False" reads as false.
					AchievementList[i] = ((flagList[i].ToString() == "False")?false:true);
					AchievementID[i] = int.Parse(idList[i].ToString());
					AchievementCond[i] = int.Parse(condList[i].ToString());
				}
				AchievementClearCount = int.Parse(dict["AchievementClearCount"].ToString());
				AchievementDate = dict["AchievementDate"] as string;

				// Files without this key load with the slot-0 seeding not yet done.
				if (!dict.ContainsKey("InitAchievement"))
					bInitAchievement = false;
				else
					bInitAchievement = ((dict["InitAchievement"].ToString() == "False")?false:true);
				
				DebugMsg.Log("AchievementDate : " + AchievementDate);

				// Restores the success flags from the persisted done flags.
				AchievementList.CopyTo(AchievementSuccess, 0);
			}
		}
		else
		{
			SaveMission();
		}
	}

	/////////////////////////////////////
    //네이버 로그인
	public void SetNaverLoginComplete()
	{
		// One-time reward: the flag goes from 0 to 1 and is saved in slot 02 together with the
		// coins in slot 00, so a second call pays nothing.
		if (isNaverLogin == 0)
		{
			isNaverLogin = 1;
			Instance.MY_Coin = Mathf.Min(Instance.MY_Coin + Constant.NaverReward, Constant.COIN_MAX);
			
			SaveResource();
			
			SaveRecommendWithoutRecommendCnt();
			
			string str = System.String.Format(Data.data_list[MessageData.TXT_REWARD_STARBALL].GetMessage(), Constant.NaverReward);
			UIPopup.view(true);
			UIPopup.Instance.setMessage(str);
		}
	}
	
	/// <summary>
	/// Rewrites slot 02 with RecommendCount unchanged. NAVER is stored as a string and POSTING as
	/// an int; LoadRecommend parses both through ToString, so either form reads back.
	/// </summary>
	public void SaveRecommendWithoutRecommendCnt()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("RECNT", RecommendCount);
		data.Add("REDATE", RecommendDate.ToString());
		data.Add("NAVER", isNaverLogin.ToString());
		data.Add("POSTING", isPosting);
		
		string msg = RMiniJSON.Json.Serialize(data);
		byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(msg);
		MProtect.FileSave(SAVE_FILE_NAME02, byteArray);
	}
	
	//////////////////////////////////////
	//강제 추천.. 그냥 추천카운팅만
	public void gotoRecommend()
	{
		// Only raises the flag; the caller polls getRecommend and then calls SaveRecommend.
		moveRecommend = true;
	}
	
	public bool getRecommend()
	{
		return moveRecommend;
	}
	
	public void SaveRecommend() 
	{
		moveRecommend = false;
		// Past the daily cap, the flag is still cleared but nothing is counted, saved or paid.
		if (RecommendCount < Constant.MAX_RECOMMEND_FOR_DAY)
		{
			RecommendCount += 1;	
			
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("RECNT", RecommendCount);
			data.Add("REDATE", RecommendDate.ToString());
			data.Add("NAVER", isNaverLogin.ToString());
			data.Add("POSTING", isPosting.ToString());
			
			string msg = RMiniJSON.Json.Serialize(data);
			byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(msg);
			MProtect.FileSave(SAVE_FILE_NAME02, byteArray);

			// Slot 02 is written before the coin reward, and then the coins are saved to slot 00.
			Instance.MY_Coin = Mathf.Min(Instance.MY_Coin + Constant.Recommend_Reward, Constant.COIN_MAX);
			
			SaveResource();
			
			EtceteraAndroid.showToast(System.String.Format(Data.data_list[MessageData.TXT_REWARD_STARBALL].GetMessage(), Constant.Recommend_Reward), false);
		}
	}
	
	public void LoadRecommend()
	{
		if (MProtect.FileExist(SAVE_FILE_NAME02))
		{
			byte[] byteArrayLoaded;
			MProtect.FileLoad(SAVE_FILE_NAME02, out byteArrayLoaded);
			
			string json = System.Text.Encoding.UTF8.GetString(byteArrayLoaded);
			
			if (Constant.debug_mode)DebugMsg.Log("msg :" + json); 
			
			if (json != null)
			{
				Dictionary<string,object>  dict = RMiniJSON.Json.Deserialize(json) as Dictionary<string,object>;
				RecommendCount = int.Parse(dict["RECNT"].ToString());
				RecommendDate = long.Parse(dict["REDATE"].ToString());
				if (dict.ContainsKey("NAVER"))
					isNaverLogin = int.Parse(dict["NAVER"].ToString());
				else
					isNaverLogin = 0;

				if (dict.ContainsKey("POSTING"))
					isPosting = int.Parse(dict["POSTING"].ToString());
				else
					isPosting = 0;
			}
		}
		else
		{
			SaveRecommendWithoutRecommendCnt();
		}
		
		// When the server's TIME is later than the stored REDATE, the count resets and REDATE
		// moves to that time, so the reset happens once per new TIME value; without SERVERCONFIG
		// there is no reset.
		if (Constant.SERVERCONFIG != null && Constant.SERVERCONFIG.TIME > RecommendDate)
		{
			RecommendCount = 0;
			RecommendDate = Constant.SERVERCONFIG.TIME;
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("RECNT", RecommendCount);
			data.Add("REDATE", RecommendDate.ToString());
			data.Add("NAVER", isNaverLogin.ToString());
			data.Add("POSTING", isPosting);

			
			string msg = RMiniJSON.Json.Serialize(data);
			byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(msg);
			MProtect.FileSave(SAVE_FILE_NAME02, byteArray);
		}
	}
	
	///////////////////////////////////////
	//리뷰작성
	public void gotoReview()
	{
		moveReview = true;
	}
	
	public bool getReview()
	{
		return moveReview;
	}
	
	/// <summary>
	/// Any type marks the review as done; only type 1 pays diamonds, capped at DIAMOND_MAX.
	/// </summary>
	public void SaveReview(int type) 
	{
		moveReview = false;
		isReview = 1;
		
		PlayerPrefs.SetInt("REVIEW", isReview);
		PlayerPrefs.Save();
		
		if (type == 1)
		{
			Instance.MY_Diamond = Mathf.Min(Instance.MY_Diamond + Constant.Review_Reward, Constant.DIAMOND_MAX);
			SaveResource();
			EtceteraAndroid.showToast(System.String.Format(Data.data_list[MessageData.TXT_REWARD_DIA].GetMessage(), Constant.Review_Reward), false);
		}
	}
	
	public void LoadReview()
	{
		// If REVIEW exists it is read; otherwise the current value is written so the key exists
		// next time.
		if (PlayerPrefs.HasKey("REVIEW") == true)
		{
			isReview = PlayerPrefs.GetInt("REVIEW");
		}
		else
		{
			PlayerPrefs.SetInt("REVIEW", isReview);
			PlayerPrefs.Save();
		}
	}

	////////////////////////////////////////////////////
	//캐릭터가 모두 오픈되었는지 체크
	public bool isOpenChar()
	{
		// True only when every hero is open.
		int cnt = 0;
		for(int i=0;i<Constant.CHAR_NUM;i++)
		{
			if(CharOpen[i])
				++cnt;
		}
		if(cnt >= Constant.CHAR_NUM)
			return true;
		
		return false;
	}
	
	public int isOpenCharForJem()
	{
		// Starts at 1, so hero 0 is never offered. Returns the first closed hero whose
		// needJemForChar price MY_Coin covers, or 0 when none qualifies.
		for(int i=1;i<Constant.CHAR_NUM;i++)
		{
			if(!CharOpen[i] && MY_Coin >= Constant.needJemForChar[i])
			{
				return i;
			}
		}
		return 0;
	}
	
	//햄스터 강화 가능여부 항목에서 다이아몬드로 강화하는 것이 가능한지 체크
	public bool isUpgradeCharForDia()
	{
		for(int i=0;i<Constant.CHAR_NUM;i++)
		{
			if(CharOpen[i])
			{
				// The next level must stay below MAX_CHAR_LEVEL, and diamonds must exceed level
				// times cost. Level 3 with a cost of 100 needs more than 300 diamonds; exactly 300
				// fails.
				if(CharChange[i] + 1 < Constant.MAX_CHAR_LEVEL) //최대 강화 단계가 아닌 경우 (0~9)
					if(CharChange[i] * Constant.BASE_UPGRADE_COST < MY_Diamond)
						return true;
			}		
		}
		return false;
	}

	//////////////////
	// Init
	//////////////////

	public void Init()
	{

	}

	///////////////////
	// 초대하기 관련
	///////////////////

	// 초대하기 숫자 리턴
	public int getTotalInvite()
	{
		return nTotalInvite;
	}

	/// <summary>
	/// A linear search by exact string match; a null list gives false.
	/// </summary>
	public bool CheckInvite(string number)
	{
		if (InviteList != null)
		{
			foreach (string value in InviteList)
			{
				DebugMsg.Log ("Value : " + value);
				if (value == number)
				{
					DebugMsg.Log ("Check!!");
					return true;
				}
			}
		}
		return false;
	}

	// 로컬에 저장된 초대 정보를 불러온다 
	public void LoadInviteInfo()
	{
		// A missing or empty file leaves the defaults and writes nothing.
		if (MProtect.FileExist(SAVE_FILE_NAME04))
		{
			byte[] byteArrayLoaded;
			MProtect.FileLoad(SAVE_FILE_NAME04, out byteArrayLoaded);
			
			string strInvite = "";
			
			if (byteArrayLoaded != null && byteArrayLoaded.Length > 0)
			{
				string json = System.Text.Encoding.UTF8.GetString(byteArrayLoaded);
				
				DebugMsg.Log ("msg :" + json);
				if (json != null)
				{
					Dictionary<string,object> dict = RMiniJSON.Json.Deserialize(json) as Dictionary<string,object>;
					// INVITETOTAL and INVITELIST are read unconditionally; the date, rewards and
					// agree flag are optional.
					nTotalInvite = int.Parse(dict ["INVITETOTAL"].ToString());

					if (dict.ContainsKey ("INVITEDATE"))
						InviteDate = (dict["INVITEDATE"] == null) ? null : dict["INVITEDATE"].ToString();

					strInvite = dict ["INVITELIST"].ToString ();

					if (dict.ContainsKey ("REWARD1"))
						nRewardDownload1 = int.Parse (dict ["REWARD1"].ToString ());
					
					if (dict.ContainsKey ("REWARD2"))
						nRewardDownload2 = int.Parse (dict ["REWARD2"].ToString ());

					if (dict.ContainsKey ("INVITEAGREE"))
						inviteAgree = int.Parse (dict ["INVITEAGREE"].ToString ());

					DebugMsg.Log ("strList : " + strInvite);
					// 올바르지 않은 날짜 정보가 있으면 그냥 삭제
					if (InviteDate == null || InviteDate.Length == 0 || InviteDate == "0")
					{
						// A missing or "0" date restarts the window from now and drops the saved
						// list.
						System.DateTime	curDate = System.DateTime.Now;
						InviteDate = curDate.ToString();
						strInvite = "";
					}
					else
					{
						// The invite list is kept for 7 days after InviteDate; after that the saved
						// list is dropped. InviteDate itself is not moved forward here.
						System.DateTime saveDate = System.DateTime.Parse(InviteDate).AddDays(7);
						System.DateTime curDate = System.DateTime.Now;
						//마지막 저장시간보다 7일 지나면 초기화 시켜준다
						if (saveDate < curDate)
						{
							strInvite = "";
						}
					}
					
					// The list is rebuilt from scratch and stays null when the saved list is empty
					// or expired.
					if (InviteList != null)
					{
						InviteList.Clear();
						InviteList = null;
					}
					
					// 디코딩
					if (strInvite != null && strInvite.Length > 0)
					{
						List<object> list = RMiniJSON.Json.Deserialize (strInvite) as List<object>;
						if (list != null && list.Count > 0)
						{
							InviteList = new List<string>();
							
							// Each element is cast to string, so the stored list must hold only
							// strings.
							foreach (string value in list)
							{
								InviteList.Add (value);
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Applies the same 7-day expiry as loading but also moves InviteDate to now when it expires.
	/// The list is serialized to a JSON string and nested as a string value under INVITELIST.
	/// </summary>
	public void SaveInviteInfo()
	{
		if (InviteList == null)
			InviteList = new List<string>();

		if (InviteDate == null || InviteDate.Length == 0 || InviteDate == "0")
		{
			System.DateTime	curDate = System.DateTime.Now;
			InviteDate = curDate.ToString();
			InviteList.Clear ();
		}
		else
		{
			System.DateTime saveDate = System.DateTime.Parse(InviteDate).AddDays(7);
			System.DateTime curDate = System.DateTime.Now;
			//마지막 저장시간보다 7일 지나면 초기화 시켜준다
			if (saveDate < curDate)
			{
				InviteDate = curDate.ToString();
				InviteList.Clear();
			}
		}

		// 코딩 및 저장
		string strList = RMiniJSON.Json.Serialize(InviteList);
		
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("INVITETOTAL", nTotalInvite);
		data.Add("INVITEDATE", InviteDate);
		data.Add("INVITELIST", strList);
		data.Add("REWARD1", nRewardDownload1);
		data.Add("REWARD2", nRewardDownload2);
		data.Add("INVITEAGREE", inviteAgree);
		
		string msg = RMiniJSON.Json.Serialize(data);
		byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(msg);
		MProtect.FileSave(SAVE_FILE_NAME04, byteArray);
	}
	
	public void AddInviteList(string number)
	{
		// Counts every call, including a number that is already in the list.
		nTotalInvite++;

		if (InviteList == null)
			InviteList = new List<string>();

		if (InviteDate == null || InviteDate.Length == 0 || InviteDate == "0")
		{
			System.DateTime	curDate = System.DateTime.Now;
			InviteDate = curDate.ToString();
			InviteList.Clear ();
		}
		else
		{
			System.DateTime saveDate = System.DateTime.Parse(InviteDate).AddDays(7);
			System.DateTime curDate = System.DateTime.Now;
			//마지막 저장시간보다 7일 지나면 초기화 시켜준다
			if (saveDate < curDate)
			{
				InviteDate = curDate.ToString();
				InviteList.Clear();
			}
		}
		
		// Added after the expiry check, so a number added on an expired window starts the new
		// list.
		InviteList.Add (number);


		
		// 코딩 및 저장
		string strList = RMiniJSON.Json.Serialize(InviteList);
		
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("INVITETOTAL", nTotalInvite);
		data.Add("INVITEDATE", InviteDate);
		data.Add("INVITELIST", strList);
		data.Add("REWARD1", nRewardDownload1);
		data.Add("REWARD2", nRewardDownload2);
		data.Add("INVITEAGREE", inviteAgree);
		
		string msg = RMiniJSON.Json.Serialize(data);
		byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(msg);
		MProtect.FileSave(SAVE_FILE_NAME04, byteArray);



		// 친구 추천 보상관련
		SetRewardSMS();
	}
	
	private void SetRewardSMS()
	{
		// Invites number 1, 10, 30 and 50 pay RewardSMS[0] to [3]; any other count, such as 2 or
		// 11, pays RewardSMS[0]. The 10th invite, for example, pays RewardSMS[1], capped at
		// DIAMOND_MAX.
		switch(nTotalInvite) {
		case 1: 
			MY_Diamond = Mathf.Min(MY_Diamond + Constant.RewardSMS[0], Constant.DIAMOND_MAX); 

			SaveResource();

			string str1 = System.String.Format(Data.data_list[MessageData.TXT_REWARD_DIA].GetMessage(), Constant.RewardSMS[0]);

			UIPopup.view(true);
			UIPopup.Instance.setMessage(str1);
			break;

		case 10: 
			MY_Diamond = Mathf.Min(MY_Diamond + Constant.RewardSMS[1], Constant.DIAMOND_MAX); 
			SaveResource();
			
			string str2 = System.String.Format(Data.data_list[MessageData.TXT_REWARD_DIA].GetMessage(), Constant.RewardSMS[1]);

			UIPopup.view(true);
			UIPopup.Instance.setMessage(str2);
			break;

		case 30: 

			MY_Diamond = Mathf.Min(MY_Diamond + Constant.RewardSMS[2], Constant.DIAMOND_MAX); 
			SaveResource();
			string str3 = System.String.Format(Data.data_list[MessageData.TXT_REWARD_DIA].GetMessage(), Constant.RewardSMS[2]);
			UIPopup.view(true);
			UIPopup.Instance.setMessage(str3);
			break;

		case 50: 
			MY_Diamond = Mathf.Min(MY_Diamond + Constant.RewardSMS[3], Constant.DIAMOND_MAX); 
			SaveResource();
			string str4 = System.String.Format(Data.data_list[MessageData.TXT_REWARD_DIA].GetMessage(), Constant.RewardSMS[3]);
			UIPopup.view(true);
			UIPopup.Instance.setMessage(str4);
			break;
		
		default: 
			MY_Diamond = Mathf.Min(MY_Diamond + Constant.RewardSMS[0], Constant.DIAMOND_MAX); 
			SaveResource();
			
			string str5 = System.String.Format(Data.data_list[MessageData.TXT_REWARD_DIA].GetMessage(), Constant.RewardSMS[0]);
			
			UIPopup.view(true);
			UIPopup.Instance.setMessage(str5);
			break;		
		}
	}
}
