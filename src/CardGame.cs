/*
 * Runs a pick-one-of-three card gamble on the current diamond stake. view(true) builds the Card
 * prefab and keeps one static instance, and Start then resets the round; a character at index 6 or
 * 7 at top level gets better odds. A card button sets selectedCardIndex and calls showCard.
 * showCard draws a winning value by weighted roll, fills the other two slots with decoys, settles
 * diamonds in GameData and MHMain, and saves. Back, Escape or OnFinishedCardAnimation destroys the
 * prefab and calls GameResult.instance.SyncCard.
 */
using UnityEngine;

public class CardGame : MonoBehaviour {

	
	/// <summary>
	/// Holds the one open card screen; view reads it to decide whether to build or destroy. It is
	/// not cleared on close, but Unity makes a destroyed component compare equal to null, so a
	/// later view(true) builds a new screen.
	/// </summary>
	public static CardGame instance = null;
	public GameObject parent;
	/// <summary>
	/// Selection marks, one per slot; init hides all three, and each OnSelectCard shows the one for
	/// its slot.
	/// </summary>
	public GameObject[] check = new GameObject[3];
	/// <summary>
	/// showCard plays animation CardGambleIndex[i] on card[i], so the card values 0 to 8 choose
	/// what each face shows.
	/// </summary>
	public PackedSprite[] card = new PackedSprite[3];
	public UILabel txtDia;

	/// <summary>
	/// Card value in each slot after showCard; only the slot at selectedCardIndex is paid out, and
	/// the other two are just shown.
	/// </summary>
	public int[] CardGambleIndex = new int[3];
	public static void view(bool isflag)
	{
		if(isflag)
		{
			if(instance == null)
			{
				// The script sits on a child named script, so the prefab root is kept in parent
				// and destroyed as a whole.
				GameObject Pobj = (GameObject)Instantiate(Resources.Load ("Prefabs/Card"));
				instance = Pobj.transform.Find("script").GetComponent<CardGame>();
				instance.parent = Pobj;
			}
		}
		else
		{
			if(instance != null)
			{
				Destroy(instance.parent);
			}
		}
	}
	void Start()
	{
		init ();
	}
	void Update()
	{
		// Escape is ignored while either popup is open; both branches close the screen and sync
		// the result.
		if(Input.GetKeyDown(KeyCode.Escape) && UIPopup_AskForReview.Instance == null && UIPopup_GCM.Instance == null)
		{
			if(selectedCardIndex == -1)
				OnBackEvent();
			else
			{
				view(false);
				GameResult.instance.SyncCard();
			}
		}
	}
	void init()
	{
		// Shows the stake before any pick; showCard replaces it with the payout.
		txtDia.text = MHMain.Instance.GameNowDiamond.ToString();
		for(int i=0;i<check.Length;i++)
		{
			check[i].SetActiveRecursively(false);
		}
		selectedCardIndex = -1;
		// Example: CharChange 9 for the current character gives 9+1 >= 10, so character 6 gets the
		// high-rate weights and character 7 perfect rate; other characters and lower levels keep
		// normal odds.
		if(GameData.Instance.CharChange[GameData.Instance.MY_CharIdex]+1 >= Constant.MAX_CHAR_LEVEL)
		{
			switch(GameData.Instance.MY_CharIdex)
			{
				case 6:
					bHighRate = true;
					break;
				case 7:
					bPerfectRate = true;
					Debug.Log("bPerfectRate!!!");
					break;
			}
		}
	}
	/// <summary>
	/// CardGambleCount wraps to 0 when it reaches this.
	/// </summary>
	const int MAX_CARD_GAMBLE_COUNT = 50;
	/// <summary>
	/// Plus 6, this gives the 14 random swaps made in each shuffle attempt.
	/// </summary>
	const int RESULT_CARD_DATANUM_1 = 8;
	/// <summary>
	/// Weights per winning card value; entry 0 is never read and entry 1+j weights card 1+j. Summed
	/// in order, the normal table gives 20,35,46,50,78,100 for cards 1 to 6, and the high-rate
	/// table gives 20,35,46,50,72,92,98,100 for cards 1 to 8.
	/// </summary>
	int[] ResultCardData	= {90,20,15,11,4,28,22};
	int[] ResultCardDataHighRate	= {90,20,15,11,4,22,20,6,2};
	bool bHighRate = false;
	bool bPerfectRate = false;
	public void showCard()
	{
		int i,j;
		int[] pool = new int[9];
		for(i=0;i<9;i++)
		{
			pool[i] = i;
		}
		bool isRand = true;
		int number = 0;
		int rand = 0;
		 
		// rand is matched against the summed weights to choose the winning card; number chooses
		// between the winning and losing branch.
		rand = MiniUtils.MY_RandSpace_1(0,100);
		number = MiniUtils.MY_RandSpace_1(0,10);
		// The losing branch runs only when number is 0, perfect rate is off and isFirstCard is
		// already set, so the very first gamble always wins.
		if(number!=0 || bPerfectRate || MHMain.Instance.isFirstCard == false)
		{
			Debug.Log("Success");
			MHMain.Instance.isFirstCard = true;
			int temp = 0;
			int max = 7;
			if(bHighRate)
				max = 8;
			else
				max = 6;
			 
			// Adds each weight to temp until rand fits. Example: normal rate with rand 40 passes
			// 20 and 35 and stops at 46 with j=2, so the pick becomes card 3.
			for(j=0;j<max;j++)
			{
				if(bHighRate)
				{
					temp += ResultCardDataHighRate[1+j];
				}
				else				
					temp += ResultCardData[1+j];
			 
				if(rand <= temp)
				{
					// Reshuffles until the three drawn values exclude the winning value, and also
					// 0 under perfect rate or 7 under normal rate; pool is not reset, so each
					// attempt shuffles further.
					while(isRand == true)
					{
						for(int i1=0;i1<RESULT_CARD_DATANUM_1+6;i1++)
						{
							int rand1 = MiniUtils.MY_RandSpace_1(0,0+9-1);		
							int rand2 = MiniUtils.MY_RandSpace_1(0,0+9-1);
							int k = pool[rand1];
							pool[rand1] = pool[rand2];
							pool[rand2] = k;
						}
						for(int i2=0;i2<3;i2++)
						{
							CardGambleIndex[i2] = pool[i2];
						}
						isRand = false;
						if(CardGambleIndex[0] == 1+j || CardGambleIndex[1] == 1+j || CardGambleIndex[2] == 1+j)
							isRand = true;
						if(isRand == false && bPerfectRate)
						{
							if(CardGambleIndex[0] == 0 || CardGambleIndex[1] == 0 || CardGambleIndex[2] == 0)
								isRand = true;
						}
						if(isRand == false && bHighRate == false)
						{
							if(CardGambleIndex[0] == 7 || CardGambleIndex[1] == 7 || CardGambleIndex[2] == 7)
								isRand = true;
						}
					}
					if(bHighRate == false)
					{
						if(j == 6 || j == 7)
						{
							for(int i3=3;i3<7;i3++)
							{
								if(pool[i3] != 0 && CardGambleIndex[0] != 7)
								{
									CardGambleIndex[selectedCardIndex] = pool[i3] ;	
									if(CardGambleIndex[0] != CardGambleIndex[1] &&
									CardGambleIndex[1] != CardGambleIndex[2] &&
									CardGambleIndex[2] != CardGambleIndex[0])
									{
										break;
									}
								}
							}
						}
						else
							CardGambleIndex[selectedCardIndex] = 1+j;
					}
					else
						CardGambleIndex[selectedCardIndex] = 1+j;
					// Stops at the first weight bracket that holds rand.
					break;
				}
			}
		}
		else
		{
			Debug.Log("Fail");
			isRand = true;
			int max = 0;
			if(bHighRate)
				max = 7;
			else
				max = 5;
			// Swaps here stay in the low slots of pool, whose values start equal to their index,
			// so the decoys come from low card values; 0 is rejected for them and then written
			// into the picked slot.
			while(isRand == true)
			{
				for(int i1=0;i1<RESULT_CARD_DATANUM_1+6;i1++)
				{
					int rand1 = MiniUtils.MY_RandSpace_1(0,0+max);		
					int rand2 = MiniUtils.MY_RandSpace_1(0,0+max);
					int k = pool[rand1];
					pool[rand1] = pool[rand2];
					pool[rand2] = k;
				}
				for(int i2=0;i2<3;i2++)
				{
					CardGambleIndex[i2] = pool[i2];
				}
				isRand = false;
				if(CardGambleIndex[0] == 0 || CardGambleIndex[1] == 0 || CardGambleIndex[2] == 0)
					isRand = true;
			}
			CardGambleIndex[selectedCardIndex] = 0;
		}
		// Counted on every gamble, whether it is won or lost.
		GameData.Instance.CardGambleCount++;
		if(GameData.Instance.CardGambleCount >= MAX_CARD_GAMBLE_COUNT)
		{
			GameData.Instance.CardGambleCount=0;
		}
		MHMain.Instance.CardGambleCheck = true;
		// The stake is taken first, and each payout below adds the new GameNowDiamond back, so
		// card 1 returns exactly the stake. Example: a stake of 10 on card 3 becomes 50, a net
		// gain of 40.
		GameData.Instance.MY_Diamond -= MHMain.Instance.GameNowDiamond;
		bool isSpecialCard = false;
		// Under high rate, a picked card of 2 or more becomes card 8 when this roll gives 0; it
		// pays 100 times the stake and skips the chain below.
		if(CardGambleIndex[selectedCardIndex]>=2&&bHighRate&&MiniUtils.MY_RandSpace_1(0,10000)==0)
		{
			isSpecialCard = true;
			CardGambleIndex[selectedCardIndex]=8;
			MHMain.Instance.GameNowDiamond *= 100;
			GameData.Instance.MY_Diamond = Mathf.Min(GameData.Instance.MY_Diamond+MHMain.Instance.GameNowDiamond,Constant.DIAMOND_MAX);
		}
		// Animations start after that swap, so a replaced card shows as 8.
		for(i=0;i<3;i++)
		{
			card[i].PlayAnim(CardGambleIndex[i]);
		}
		if(!isSpecialCard)
		{
			// Card 0 leaves the stake lost and shows 0; cards 1 to 4 and 8 multiply the stake and
			// 5 to 7 add a fixed amount, each capped at DIAMOND_MAX.
			if(CardGambleIndex[selectedCardIndex] == 0)
				MHMain.Instance.GameNowDiamond = 0;
			else if(CardGambleIndex[selectedCardIndex] == 1)
				GameData.Instance.MY_Diamond = Mathf.Min(GameData.Instance.MY_Diamond+MHMain.Instance.GameNowDiamond,Constant.DIAMOND_MAX);
			else if(CardGambleIndex[selectedCardIndex]== 2)
			{
				MHMain.Instance.GameNowDiamond *= 2;
				GameData.Instance.MY_Diamond = Mathf.Min(GameData.Instance.MY_Diamond+MHMain.Instance.GameNowDiamond,Constant.DIAMOND_MAX);
			}
			else if(CardGambleIndex[selectedCardIndex]== 3)
			{
				MHMain.Instance.GameNowDiamond *= 5;
				GameData.Instance.MY_Diamond = Mathf.Min(GameData.Instance.MY_Diamond+MHMain.Instance.GameNowDiamond,Constant.DIAMOND_MAX);
			}
			else if(CardGambleIndex[selectedCardIndex]== 4)
			{
				MHMain.Instance.GameNowDiamond *= 10;
				GameData.Instance.MY_Diamond = Mathf.Min(GameData.Instance.MY_Diamond+MHMain.Instance.GameNowDiamond,Constant.DIAMOND_MAX);
			}
			else if(CardGambleIndex[selectedCardIndex]== 5)
			{
				MHMain.Instance.GameNowDiamond += 50;
				GameData.Instance.MY_Diamond = Mathf.Min(GameData.Instance.MY_Diamond+MHMain.Instance.GameNowDiamond,Constant.DIAMOND_MAX);
			}
			else if(CardGambleIndex[selectedCardIndex]== 6)
			{
				MHMain.Instance.GameNowDiamond += 100;
				GameData.Instance.MY_Diamond = Mathf.Min(GameData.Instance.MY_Diamond+MHMain.Instance.GameNowDiamond,Constant.DIAMOND_MAX);
			}
			else if(CardGambleIndex[selectedCardIndex]== 7)
			{
				MHMain.Instance.GameNowDiamond += 500;
				GameData.Instance.MY_Diamond = Mathf.Min(GameData.Instance.MY_Diamond+MHMain.Instance.GameNowDiamond,Constant.DIAMOND_MAX);
			}
			else if(CardGambleIndex[selectedCardIndex]== 8)
			{
				MHMain.Instance.GameNowDiamond *= 100;
				GameData.Instance.MY_Diamond = Mathf.Min(GameData.Instance.MY_Diamond+MHMain.Instance.GameNowDiamond,Constant.DIAMOND_MAX);
			}
		}
		txtDia.text = MHMain.Instance.GameNowDiamond.ToString();
		GameData.Instance.SaveResource();
	}
	/// <summary>
	/// -1 means no card picked yet this round; init resets it.
	/// </summary>
	int selectedCardIndex = -1;
	public void OnSelectCard1()
	{
		DebugMsg.Log ("OnSelectCard1");
		if(selectedCardIndex != -1) return;	// one pick a round
		// Must be set before showCard, which writes the result into CardGambleIndex at this index.
		selectedCardIndex = 0;
		check[0].SetActiveRecursively(true);
		showCard();
	}
	public void OnSelectCard2()
	{
		DebugMsg.Log ("OnSelectCard2");
		if(selectedCardIndex != -1) return;	// one pick a round
		selectedCardIndex = 1;
		check[1].SetActiveRecursively(true);
		showCard();
	}
	public void OnSelectCard3()
	{
		DebugMsg.Log ("OnSelectCard3");
		if(selectedCardIndex != -1) return;	// one pick a round
		selectedCardIndex = 2;
		check[2].SetActiveRecursively(true);
		showCard();
	}
	public void OnBackEvent()
	{
		view(false);
		GameResult.instance.SyncCard();
		
	}
	/// <summary>
	/// Closes the screen the same way as OnBackEvent.
	/// </summary>
	public void OnFinishedCardAnimation()
	{
		view(false);
		GameResult.instance.SyncCard();
	}
}
