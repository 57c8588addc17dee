/*
 * Holds state and rules shared by the games: screen bounds from the main camera, the score with
 * its combo tally, and a burn gauge that starts a burning mode when full. InitBase resets the
 * per-run values and applies the bonus of a top-level character. GameScoreSum and BurnPointSum
 * then update values and push them to the UI control of the game named in MHMain's GAME_STATE.
 * After the gauge fills, DrawBurning_Zoom counts five calls and then sets Operations_Run.
 */
using UnityEngine;

public class GameBase : MonoBehaviour
{
	public int SC_X;
	public int SC_Y;
	public int SC_W;
	public int SC_H;
	public int SC_C;
	public int SC_M;
	public int Game_Count_0;
	
	public bool Operations_Run;
	public bool GameReadyCheck;
	
	public bool GameOverCheck;
	public bool GameResultCheck;
	public int GameOver_AniCount;
	public bool PinkDiamondCheck;
	public int PinkDiamondAniCount;
	public bool HellModeCheck;
	public int GameCharIndex;
	public int RevivalCount_0;
	public int RevivalCount_1;
	public bool BurnCheck;
	public float BurnGauge;
	public int BurnCount_0;
	public int BurnCount_1;
	
	public int ComboNowScore;
	public int ComboNum;
	public int comboRate;

	public int BurnGaugeEx;
	public int AddBurnGaugeEx;
	
	public bool GameOverAni;
	public bool[] GetCharGameCount = new bool[10];

	private int scoreRate = 1;
	public float burnRate = 2.0f;
	
	public int BurningballNum;
	public int burningItemCount = 20;
	
	private int[] GameBurnGaugePoint = { 3, 3, 3 };
	const int BASE_BURNGAUGE_EXTRA = 20;

	
	
	public void GameScoreSum(int PlusScore)
	{
		// Only the total is multiplied by scoreRate and clamped to 0..GAMESCORE_MAX; ComboNowScore
		// takes the raw amount, floored at 0. With scoreRate 2, 50 points add 100 to the total and
		// 50 to the combo score.
		MHMain.Instance.GameNowScore = MHMain.Instance.GameNowScore + PlusScore * scoreRate;
		MHMain.Instance.GameNowScore = Mathf.Min(MHMain.Instance.GameNowScore , Constant.GAMESCORE_MAX);
		MHMain.Instance.GameNowScore = Mathf.Max(MHMain.Instance.GameNowScore , 0);
		ComboNowScore += PlusScore;
		ComboNowScore = Mathf.Max(ComboNowScore, 0);
		switch( MHMain.Instance.GAME_STATE )
		{
		case Constant.GAME_01 :
			Game01UIControl.Instance.SetTotalScore( MHMain.Instance.GameNowScore );
			break;
		case Constant.GAME_02 :
			Game02UIControl.Instance.SetTotalScore( MHMain.Instance.GameNowScore );
			break;
		case Constant.GAME_03 :
			Game03UIControl.Instance.SetTotalScore( MHMain.Instance.GameNowScore );
			break;
		}
	}	

	public void MY_SoundPlay(int FileIndex, int FileOrder)
	{
	}
	
	public void MY_SoundStop()
	{
	}
	
	public void MY_VibPlay(float Time)
	{
	}
	
	public void MY_VibStop()
	{
	}

	public void BurnPointSum(float BurnPoint)
	{
		// No points are added while burning.
		if( BurnCheck == true) return;
		
		if( BurnPoint == -1.0f) {
			
			// Index is GAME_STATE minus GAME_01, game 1 first. The base point is
			// 3, so it adds 6 at burnRate 2 and 9 at 3.
			BurnGauge += ( GameBurnGaugePoint[ MHMain.Instance.GAME_STATE -Constant.GAME_01] ) * burnRate;
		}else if( BurnPoint == 50.0f) {
			// The value 50 is added as it is, without burnRate.
			BurnGauge += 50.0f;	
		}else {
			
			BurnGauge += BurnPoint * burnRate;
		}
		
		// A fill clamps the gauge to the maximum, starts burning and restarts BurnCount_0 for
		// DrawBurning_Zoom; the third fill in a run sets PinkDiamondCheck.
		if( BurnGauge >= Constant.MAX_BURNGAUGE)
		{
			BurnGauge = Constant.MAX_BURNGAUGE;
			BurnCheck = true;
			BurnCount_0 = 0;
			BurnCount_1++;
			if( BurnCount_1 >= 3)
				PinkDiamondCheck = true;


			BurnGaugeEx = AddBurnGaugeEx;
		}

		switch( MHMain.Instance.GAME_STATE )
		{
		case Constant.GAME_01 :
			Game01UIControl.Instance.SetBurnGauge( BurnGauge, Constant.MAX_BURNGAUGE );
			break;
		case Constant.GAME_02 :
			Game02UIControl.Instance.SetBurnGauge( BurnGauge, Constant.MAX_BURNGAUGE );
			break;
		case Constant.GAME_03 :
			Game03UIControl.Instance.SetBurnGauge( BurnGauge, Constant.MAX_BURNGAUGE );
			break;
		}
	}

	public void MakeAniCombo(Vector3 position, int nCombo)
	{
		if( MHMain.Instance.GameNowCombo <= nCombo ) 
		{
			MHMain.Instance.GameNowCombo = nCombo;
		}
		
		GameObject effect = Instantiate( Resources.Load("Prefabs/Combo") ) as GameObject;
		effect.transform.position = position;
		effect.GetComponentInChildren<GameCombo>().SetCombo(nCombo);		
	}
	
	public void MakeAniComboPoint(int Xpos, int Ypos, int ComboPoint)
	{

	}

	private void MakeAniEffect_0(int Xpos, int Ypos)
	{

	}
	
	public void SetPinkDiaEffect(float Xpos, float Ypos)
	{
		GameObject effect = Instantiate( Resources.Load("Prefabs/Effect_GetJem")) as GameObject;
		effect.transform.position = new Vector3(Xpos, Ypos, effect.transform.position.z);
		
	}
	
	public void DrawBurning_Zoom()
	{
		// A BurnCount_0 of 100 marks the countdown as finished.
		if( BurnCheck == false || BurnCount_0 == 100 ) return;
		
		// The fifth call after a fill reaches 5, plays sound 5, parks the count at 100 and sets
		// Operations_Run.
		if( ( BurnCount_0 += 1 ) >= 5 )
		{
			MY_SoundPlay(5, 0);
			BurnCount_0 = 100;
			Operations_Run = true;
		}
	}
	
	public void InitBase()
	{
		Vector3 bottomLeft;
		Vector3 topRight;
		Vector3 bottomRight;
		
		Camera camera = Camera.mainCamera;
		
		// The viewport corners at depth 0 give world bounds, truncated to int: SC_X and SC_Y are
		// the bottom-left corner, and SC_W and SC_H are the width and height.
		topRight = camera.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, 0.0f)); 
		bottomLeft = camera.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, 0.0f)); 
		bottomRight  = camera.ViewportToWorldPoint(new Vector3(1.0f, 0.0f, 0.0f)); 		
		
		SC_X = (int)bottomLeft.x;
		SC_W = (int)(topRight.x-bottomLeft.x);

		SC_Y =(int)bottomLeft.y;
		SC_H = (int)(topRight.y-bottomRight.y);
		
		SC_C = 0;
		SC_M = 0;		
		DebugMsg.Log("SC_X("+SC_X+"), SC_Y("+SC_Y+"), SC_W("+SC_W+"), SC_H("+SC_H+")"+bottomRight.y);
		
		Game_Count_0 = 0;
		
		GameOverAni = false;		
		
		MHMain.Instance.GameNowCombo = 0;
		MHMain.Instance.GameNowDiamond = 0;
		MHMain.Instance.GameNowScore = 0;
		MHMain.Instance.CardGambleCheck = false;
		
		BurnGauge = 0;
		
		GameCharIndex = GameCharIndex = GameData.Instance.MY_CharIdex;
		
		// Bonuses apply only when the character's level plus one reaches MAX_CHAR_LEVEL.
		// Characters 8 and 9 combine two of the earlier bonuses, and 6 and 7 get none.
		if( (GameData.Instance.CharChange[GameCharIndex] + 1) >= Constant.MAX_CHAR_LEVEL)
		{
			switch(GameCharIndex)
			{
				case 0 :
					burningItemCount = 10;
					break;
				case 1 :
					scoreRate = 2;
					break;
				case 2 :
					comboRate = 1;
					break;
				case 3 :
					burnRate = 3.0f;
					break;
				case 4 :
					// BurnGauge was set to 0 above, so with no burn in progress this character
					// starts with 50 in the gauge.
					BurnPointSum(50);
					break;
				case 5 :
					AddBurnGaugeEx = BASE_BURNGAUGE_EXTRA;
					break;
				case 6 :
					break;
				case 7 :
					break;
				case 8 :
					burningItemCount = 10;
					scoreRate = 2;
					break;
				case 9 :
					comboRate = 1;
					burnRate = 3.0f;
					break;
				
			default :
				break;
			}
		}
		
		MHMain.Instance.CoinCheck = false;
	}
}
