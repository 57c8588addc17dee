using UnityEngine;

public class Define
{
	public const int IS_REVIEW_WAIT = 0;	// GameData.isReview until SaveReview(1)
}

/// <summary>
/// Best score slots of the three games (BEST1..BEST3), game n at n - 1.
/// </summary>
public enum Game
{
	BRICK = 0,
	BUBBLE = 1,
	JUMPING = 2,
}

/// <summary>
/// Stat columns of GameData.CharState: power, speed, jump (Constant.CHAR_POWER..CHAR_JUMP).
/// </summary>
public enum Hero_State
{
	MAX = 3,
}

/// <summary>
/// Size of GameData.Item_Count: one kind per game, three items each.
/// </summary>
public enum Item_Kind
{
	MAX = 3,
}

public enum Item
{
	MAX = 3,
}

/// <summary>
/// Stat that adds to how far game 3 pushes the monster down (games 1 and 2 use speed and jump).
/// </summary>
public enum CAI
{
	CAI_PlusBurning = Constant.CHAR_POWER,
}

/// <summary>
/// Currency of Constant.charBuyType (an MInt, so compared with an int).
/// </summary>
public class eCURRENCY
{
	public const int JEM = 1;	// paid with GameData.MY_Diamond; 0 with MY_Coin (star balls)
}
