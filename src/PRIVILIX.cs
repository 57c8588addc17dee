/*
 * Shared delegate signatures for string messages, parameterless popup callbacks and an
 * object-typed hand-off, plus the mission and language enumerations used elsewhere in the game.
 */
using UnityEngine;

public delegate void PRIVILIXGame(string msg);
public delegate void PopupDelegate();
public delegate void fbookListenerDelegate(string message);
public delegate void nextDelegate(object mode);

/// <summary>
/// Mission values are passed to GameData.CheckMissionClear together with a count or amount, as the
/// popup classes below do for gems, heroes and invites.
/// </summary>
public enum Mission
{
    Rerty_Master 	   = 0 ,
    Revival_Master     = 1 ,
    Invite_Master_Main = 2, 
    Jem_Master_Main    = 3 ,
    New_Hero1          = 4 ,
    Upgrade_Master     = 5 ,
    New_Hero2          = 6 ,
    Aqua_Master        = 7 ,
    Climb_Master       = 8 ,
    Push_Master        = 9 ,
    Fish_Collector     = 10,
    DeepSea_Diver      = 11,
    Stunt_Master       = 12,
    Timing_Master      = 13,
    Block_Collector    = 14,
    Landing_Master     = 15,
    Combo_Master       = 16,
    Burningball_Collector = 17,
    Burning_Master     = 18,
    Item_Master        = 19,
    Jem_Master_Sub     = 20,
    Invite_Master_Sub  = 21,
    Ten_Heros  		   = 22,
    Evolution_Hero     = 23,
}

public enum Language {
	LANG_EN = 0,
	LANG_KO = 1,
}
