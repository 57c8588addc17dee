/*
 * Integer codes kept as compile-time constants. The TXT_ values are indexes into message tables:
 * UIMission reads Data.data_list[TXT_MISSION_INFO], and UIMissionItem reads the mission
 * description at TXT_ACHIEVEMEN_INFO + idx in Data.data_mission, so mission 5's description sits
 * at 24 + 5 = 29. The NOTI_ codes reuse numbers the MSG_ codes also use, so each group is its own
 * code space and they are not interchangeable.
 */
using UnityEngine;

public class MessageData
{
	public	const	int		MSG_JEM = 			0;
	public	const	int		MSG_STARBALL = 		1;
	public	const	int		MSG_OPEN_HERO = 	2;
	public	const	int		MSG_COMPLETED_BUY = 3;
	public	const	int		MSG_BUY_JEM = 		4;
	public	const	int		MSG_BUY_STARBALL = 	5;
	public	const	int		MSG_EXIT = 			6;
	/// <summary>
	/// MSG_SMSSEND sits far outside the 0 to 75 run used by every other constant here.
	/// </summary>
	public	const	int		MSG_SMSSEND =		1000;
	
	/// <summary>
	/// From here the TXT_ codes take up the numbers that follow MSG_EXIT.
	/// </summary>
	public	const	int		TXT_HEROSKILL_INFO = 7;
	
	public	const	int		TXT_HERO_NAME = 18;
	
	public	const	int		TXT_ITEM_INFO = 28;
	
	public  const	int		TXT_REVIEW_TITLE = 37;
	public  const	int		TXT_REVIEW_INFO = 38;
	
	public	const	int		TXT_ITEM_SELECT = 39;
	
	public	const	int		TXT_MISSION_INFO = 40;
	
	public  const	int		TXT_RECOMMEND_INFO = 41;
	
	public  const	int		TXT_GAME01_HELP = 42;
	public  const	int		TXT_GAME02_HELP = 45;

	public  const	int		TXT_GAME03_HELP = 48;

	public  const	int		TXT_UPGRADE_VERSION1 = 52;
	public  const	int		TXT_UPGRADE_VERSION2 = 53;
	public  const	int		TXT_REWARD_STARBALL = 54;
	public  const	int		TXT_REWARD_HERO = 55;
	
	public  const	int		TXT_CS_EMAIL_TITLE = 56;
	
	public  const	int		TXT_BUY_JEM_CANCEL = 57;
	public  const	int		TXT_RECOMMEND_TITLE = 58;
	public  const	int		TXT_RECOMMEND_DESC = 59;
	public  const	int		TXT_REWARD_DIA = 60;
	public  const	int		TXT_REWARD_FAIL = 61;

	public  const	int		TXT_ASKFORREVIEW_BTN = 62;
	
	public  const	int		TXT_EXIT = 65;
	
	public  const	int		TXT_MISSION_CLEAR_DESC = 66;
	
	public  const	int		TXT_MISSION_NEXT_DESC = 67;
	
	public  const	int		TXT_MISSION_ALL_CLEAR = 68;
	
	public  const	int		TXT_RECOMMEND_BUTTON = 69;
	
	public  const	int		TXT_CS_EMAIL_CONTENTS = 70;
	
	public  const	int		TXT_PURCHASE_FAIL = 71;
	
	public  const	int		TXT_PURCHASE_UNABLE = 72;
	
	/// <summary>
	/// The MSG_ codes pick up again after the last TXT_ value, 72.
	/// </summary>
	public  const	int		MSG_OPEN_HERO_JEM	= 73;
	public  const	int		MSG_INSTALL_REWARD	= 74;
	public  const	int		MSG_UPDATE_REWARD	= 75;	

	
//---------- LOCAL PUSH ------

	public	const	int		NOTI_FREE_STARBALL 		= 0;
	public	const	int		NOTI_OPEN_HERO 			= 1;
	public	const	int		NOTI_UPGRADE_HERO 		= 4;
	
	
//---------- Achievement ------
	
	public  const	int		TXT_ACHIEVEMEN_INFO = 24;
	
}
