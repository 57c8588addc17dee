/*
 * Holds the per-market settings from the server config and applies them to Constant and GameData.
 * setConfig deserializes the response, picks the entry for Constant.MARKET_CODE, copies its flags
 * into this object and into Constant, grants update and first-install rewards, and shows an
 * upgrade popup when the server version is newer than the app. Any failed lookup or cast inside is
 * caught and logged, and everything assigned before that point is kept.
 */
using UnityEngine;
using System.Collections.Generic;
using RMiniJSON;

public class MHServiceConfig {

    public string MARKET = "";
    public string APP_VERSION = "";
    public string MARKET_URL = "";
    public bool ADMOB = false;
    public bool RECOMMEND = false;
    public bool REVIEW = false;
    public bool NOTI   = false;
    public long TIME = 0;
    public long BEGINNER_STAR = 0;
    public long BEGINNER_JEM = 0;
	public long UPDATE_STAR = 0;
    public long UPDATE_JEM = 0;
    void Start () {

	}
	
	void Update () {
	}

    public void setConfig(string json, string type){
		// Input that does not deserialize to a JSON object leaves dict null, and nothing is
		// applied.
		var dict = Json.Deserialize(json.Trim()) as Dictionary<string,object>;
				
		if(Constant.debug_mode){
			DebugMsg.Log("======= "+Json.Serialize(dict));
		}
		
		try{
			if(dict != null){
				Dictionary<string,object> market = null;
			
				// type is only checked for null; the market entry is chosen by
				// Constant.MARKET_CODE, not by type.
				if(type != null){
					market = dict[Constant.MARKET_CODE] as Dictionary<string,object>;
			
					DebugMsg.Log("======= "+Json.Serialize(market));

					MARKET = (string)(market["MARKET"]);
					APP_VERSION = (string)(market["APP_VERSION"]);
					MARKET_URL = (string)(market["MARKET_URL"]);
					
					// In debug mode the local MARKET_URL is kept, and it is also kept whenever the
					// server sends an empty URL.
					if(!Constant.debug_mode && MARKET_URL.Length>0){
						Constant.MARKET_URL = MARKET_URL;
					}
					NOTI = (bool)(market["NOTI"]);
					ADMOB = (bool)(market["ADMOB"]);
					Constant.USE_ADMOB = ADMOB;

					// These (long) casts need integers to be deserialized as long; any other type
					// throws InvalidCastException, which the catch below handles.
					Constant.ADMOB_RATIO = (long)(market["ADMOB_RATIO"]);
					RECOMMEND = (bool)(market["RECOMMEND"]);
					REVIEW = (bool)(market["REVIEW"]);
					BEGINNER_STAR = (long)(market["BEGINNER_STAR"]);
					BEGINNER_JEM = (long)(market["BEGINNER_JEM"]);
					// UPDATE_STAR and UPDATE_JEM are optional and fall back to 0.
					if (market.ContainsKey("UPDATE_STAR"))
						UPDATE_STAR = (long)(market["UPDATE_STAR"]);
					else
						UPDATE_STAR = 0L;
					if (market.ContainsKey("UPDATE_JEM"))
						UPDATE_JEM = (long)(market["UPDATE_JEM"]);
					else
						UPDATE_JEM = 0L;
					
					int prevVersion = (GameData.Instance.localAppVer);
					int serverVersion = int.Parse(APP_VERSION);
					// Server versions above 2000 are shifted down by 1000 before comparison, so
					// 2013 is compared as 1013.
					int localServerVersoin = serverVersion > 2000 ? serverVersion - 1000 : serverVersion;
					
					// The update reward needs the server version to equal App_Version, plus either
					// a first run with no stored version or an app newer than the stored one;
					// storing localAppVer afterwards limits the reward to once per version.
					if( (prevVersion == 0 && Constant.FirstRun == 1 && localServerVersoin == Constant.App_Version) || 
						(Constant.App_Version > prevVersion && localServerVersoin == Constant.App_Version) )
					{
						GameData.Instance.MY_Coin += (int)UPDATE_STAR;
						GameData.Instance.MY_Diamond += (int)UPDATE_JEM;
						
						GameData.Instance.localAppVer = Constant.App_Version;
						GameData.Instance.SaveResource();
						
						string msg = string.Format(Data.data_list[MessageData.MSG_UPDATE_REWARD].GetMessage(), (int)UPDATE_STAR, (int)UPDATE_JEM);
						
						UIPopup.view(true);
						UIPopup.Instance.setMessage(msg);
					}
					
					
					// On a first install both blocks can fire if App_Version is above localAppVer
					// and matches the server version; FirstRun is set to 1 so this block runs
					// once.
					if(Constant.FirstRun == 0)
					{
						GameData.Instance.MY_Coin += (int)BEGINNER_STAR;
						GameData.Instance.MY_Diamond += (int)BEGINNER_JEM;
						
						Constant.FirstRun = 1;
						
						GameData.Instance.localAppVer = Constant.App_Version;
						GameData.Instance.SaveResource();
						
						string msg = string.Format(Data.data_list[MessageData.MSG_INSTALL_REWARD].GetMessage(), (int)BEGINNER_STAR, (int)BEGINNER_JEM);
						
						UIPopup.view(true);
						UIPopup.Instance.setMessage(msg);
					}

					// TIME is read from the top level of the response, not from the market entry.
					TIME = (long)(dict["TIME"]);
					DebugMsg.Log("=== TIME " + TIME);

					Constant.useRecommendMenu = RECOMMEND?1:0;
					Constant.useReview = REVIEW?1:0;
					Constant.useNotification = NOTI?1:0;
					
					
					int verVar = int.Parse(APP_VERSION);
					
					// A value of 2015 means version 1015 is required, so App_Version 1014 gets
					// TXT_UPGRADE_VERSION2; values up to 2000 are compared directly and use
					// TXT_UPGRADE_VERSION1.
					if(verVar > 2000)
					{
						if(Constant.App_Version < verVar - 1000){
						
							UIPopup.view(true, MessageData.TXT_UPGRADE_VERSION2);						
						}
					}
					else
					{
					
						if(Constant.App_Version < verVar ){
						
							UIPopup.view(true, MessageData.TXT_UPGRADE_VERSION1);						
						}
					}
				}
			}
		}catch (System.Exception e){
				DebugMsg.Log("ERROR:" + e);
		}
	}
}
