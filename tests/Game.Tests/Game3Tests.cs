using UnityEngine;
using Xunit;

// Game 3: item select from the main menu, level Game03, landings on the blocks, the giant, the round's end.
public class Game3Tests
{
	static Game03Main Main { get { return Game03Main.Instance; } }
	static GameObject Hero { get { return Game03Player.Instance.gameObject; } }

	// From the title to a running round: main menu, item select, start, help, ready, go.
	static void ToGame03(System.Action onItemSelect = null)
	{
		Play.Start();
		Play.Press("UITitle", "OnTouchScreen");
		Play.Run(Play.Frame);
		Play.StartRound(3, onItemSelect);
		Assert.Equal("Game03", Application.loadedLevelName);
		Assert.True(Main.Operations_Run);
	}

	// Runs until a block has slid in under the hero (one that fits, where asked) and gives it.
	static Game03Enemy NextBlock(System.Predicate<Game03Enemy> which = null)
	{
		return Next(e => e.Kind < 5 && e.AniCount_0 == 0 && e.ViewCheck && Mathf.Abs(e.Xpos) < 30 && (which == null || which(e)));
	}

	static Game03Enemy Next(System.Predicate<Game03Enemy> which)
	{
		for (int frames = 0; frames < 900; frames++)
		{
			Game03Enemy found = System.Array.Find(Main.enemy, e => e != null && which(e));
			if (found != null)
				return found;
			Play.Run(Play.Frame);
		}
		throw new Xunit.Sdk.XunitException("none came");
	}

	// A touch of the screen (the jump), then the hero comes down on that part of the block.
	static void Land(Game03Enemy block, string zone)
	{
		Play.Press("Game03UIControl", "OnClickScreen");
		Engine.Contact(Hero, block.transform.Find(zone).gameObject);
		Play.Run(Play.Frame);
	}

	static string Score { get { return ((int)MHMain.Instance.GameNowScore).ToString(); } }

	[Fact]
	public void ARoundWithOneLandingEndsWithItsScoreOnTheResultAndGoesBackToTheMenu()
	{
		ToGame03();
		Play.Printed();
		Land(NextBlock(), "Good");
		Assert.Contains("label Game03UI/script/TotalScore: 10", Play.Printed());

		Engine.Contact(Engine.Find("Game03EnemyKing"), Engine.Find("Bottom"));
		Play.Run(0.5f);
		Assert.True(Game03Player.Instance.SlideCheck);
		Engine.Contact(Hero, Engine.Find("WallLeft"));
		Play.Run(3.5f);
		Assert.Contains("label Result(Clone)/script/txtScore: 10", Play.Printed());

		Play.Press("GameResult", "OnButtonExit");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	// Items cost gems: refused with popup 0 when short (gems held back for others count), held back until start,
	// given back when unchosen. Escape leaves for the menu, or closes the help first. The one-side item sends every
	// block from the right.
	[Fact]
	public void ItemsArePaidInGemsAtStartAndRefusedWhenShort()
	{
		ToGame03(() =>
		{
			Play.Key(KeyCode.Escape);
			Assert.True(UIGame03Item.Instance == null);
			Assert.True(UIMainmenu.Instance.parent.active);
			Play.Press("UIMainmenu", "OnPressGame03");
			UIGame03Item select = UIGame03Item.Instance;
			Play.Printed();
			Play.Press("UIGame03Item", "OnPressItem1");
			Play.Run(Play.Frame);
			Assert.Contains("message: " + Data.data_list[MessageData.MSG_JEM].GetMessage(), Play.Printed());
			Assert.True(select.sprItemCheck1.IsHidden());
			Assert.False(MHMain.Instance.useItemState[0]);
			Play.Press("UIPopup", "OnPressNo");

			GameData.Instance.MY_Diamond = 2000;
			Play.Press("UIGame03Item", "OnPressItem2");
			Play.Press("UIGame03Item", "OnPressItem3");
			Assert.True(select.sprItemCheck3.IsHidden());
			Play.Press("UIPopup", "OnPressNo");
			Play.Press("UIGame03Item", "OnPressItem2");
			Play.Press("UIGame03Item", "OnPressItem1");
			Assert.Contains("label Game03_ItemSelect(Clone)/Script/txtDia: 1400", Play.Printed());
			Assert.False(select.sprItemCheck1.IsHidden());
			Assert.Equal(2000, (int)GameData.Instance.MY_Diamond);

			Play.Press("UIGame03Item", "OnPressStart");
			Assert.Equal(1400, (int)GameData.Instance.MY_Diamond);
			Assert.True(select.objHelp.active);
			Play.Key(KeyCode.Escape);
			Assert.False(select.objHelp.active);
		});
		Assert.Equal(1400, (int)GameData.Instance.MY_Diamond);
		Assert.True(MHMain.Instance.useItemState[0]);
		for (int i = 0; i < 3; i++)
		{
			Game03Enemy block = NextBlock();
			Assert.True(block.Move_Xpos < 0);
			Land(block, "Bad");
		}
	}

	// Bad 5, good 10, great 20 and a combo from the second great in a row (20 x combo); a good ends the combo.
	// Only the first landing on a block counts, none without a jump. A landing raises dust until its effect ends; a
	// great pushes the giant down; a burning block adds to the gauge and is used up.
	[Fact]
	public void LandingsScoreByWhereTheHeroComesDown()
	{
		ToGame03();
		Game03Enemy first = NextBlock(e => e.Kind != 4);
		Play.Press("Game03UIControl", "OnClickScreen");
		float y = Main.monster.Ypos;
		Engine.Contact(Hero, first.transform.Find("Wow").gameObject);
		Assert.Equal(y - 15, Main.monster.Ypos);
		Play.Run(Play.Frame);
		Assert.Equal("20", Score);
		Assert.Equal(0, Game03Judge.instance.spriteResult.animIndex);
		Assert.False(first.effectDust.IsHidden());
		first.effectDust.SendMessage("EndEffect");
		Assert.True(first.effectDust.IsHidden());
		Land(first, "Wow");
		Assert.Equal("20", Score);

		Land(NextBlock(), "Wow");
		Assert.Equal("60", Score);
		Assert.Contains("label Combo(Clone)/script/ComboCnt: 1", Play.Printed());
		Assert.Equal(1, (int)MHMain.Instance.GameNowCombo);
		Game03Enemy block = NextBlock();
		Engine.Contact(Hero, block.transform.Find("Wow").gameObject);
		Play.Run(Play.Frame);
		Assert.Equal("60", Score);
		Land(block, "Good");
		Assert.Equal("70", Score);
		Assert.Equal(0, Main.ComboNum);
		Land(NextBlock(), "Bad");
		Assert.Equal("75", Score);
		Assert.Equal(2, Game03Judge.instance.spriteResult.animIndex);

		Game03Enemy burning;
		while ((burning = NextBlock()).Kind != 4)
			Land(burning, "Bad");
		int score = (int)MHMain.Instance.GameNowScore;
		float gauge = Main.BurnGauge;
		Land(burning, "Bad");
		Assert.Equal(score + 5, (int)MHMain.Instance.GameNowScore);
		Assert.Equal(gauge + 6, Main.BurnGauge);
		Play.Run(0.2f);
		Assert.True(burning == null);
	}

	// A moving block that runs into the hero throws him and no touch makes him jump again; a settled block does
	// not. The wall ends the round: game over, then the result by itself after 3 s.
	[Fact]
	public void ARunningBlockThrowsTheHeroAndTheWallEndsTheRound()
	{
		ToGame03();
		Engine.Contact(Main.enemyObject[0], Hero);
		Play.Run(Play.Frame);
		Assert.False(Game03Player.Instance.SlideCheck);

		Game03Enemy block = NextBlock();
		Engine.Contact(block.gameObject, Hero);
		Play.Run(Play.Frame);
		Assert.True(Game03Player.Instance.SlideCheck);
		Play.Press("Game03UIControl", "OnClickScreen");
		Assert.False(Game03Player.Instance.Jumpcheck);

		Engine.Contact(Hero, Engine.Find("WallRight"));
		Play.Run(0.2f);
		Assert.True(GameOver.instance != null);
		Assert.False(Main.Operations_Run);
		Assert.True(GameResult.instance == null);
		Play.Run(3f);
		Assert.True(GameResult.instance != null);
	}

	// The giant rises while nobody lands; above -300 the warning shows. At the bottom it bites: a landing then
	// counts for nothing, and 0.4 s later the hero is thrown.
	[Fact]
	public void TheGiantRisesWarnsAndBitesAtTheBottom()
	{
		ToGame03();
		GameObject warning = Game03UIControl.Instance.ScreenWarning;
		Assert.False(warning.active);
		Play.Run(16f);
		Assert.True(Main.monster.Ypos > -300);
		Assert.True(warning.active);

		Game03Enemy block = NextBlock();
		Engine.Contact(Main.monster.gameObject, Engine.Find("Bottom"));
		Play.Run(Play.Frame);
		Assert.Equal(2, Main.monster.GetMouthFame());
		Land(block, "Wow");
		Assert.Equal("0", Score);
		Assert.False(Game03Player.Instance.Jumpcheck);
		Play.Run(0.2f);
		Assert.False(Game03Player.Instance.SlideCheck);
		Play.Run(0.2f);
		Assert.True(Game03Player.Instance.SlideCheck);
	}

	// Greats fill the gauge; at 100 the stack is cleared and, after the zoom, only gems come: each one caught counts
	// on the gem label and in the result. The gauge drains a point a tick, then the stack is built again, and from
	// then on birds come too: after their warning one that flies into the hero throws him.
	[Fact]
	public void AFullGaugeRainsGemsThenBuildsTheStackAgainWithBirds()
	{
		ToGame03();
		while (!Main.BurnCheck)
			Land(NextBlock(), "Wow");
		Play.Run(0.6f);
		Assert.True(BurningBackground.Instance != null);
		Assert.True(Engine.Find("Block(Clone)") == null);
		Play.Printed();
		Engine.Contact(Hero, Engine.Find("Enemy03_Jem(Clone)"));
		Play.Run(Play.Frame);
		Assert.Contains("label Game03UI/script/DiaScore: 1", Play.Printed());

		while (Main.BurnCheck)
			Play.Run(Play.Frame);
		Assert.Equal(19, System.Array.FindAll(Main.enemy, e => e != null).Length);
		Game03Enemy bird;
		while ((bird = Next(e => e.Kind == 5 || (e.Kind < 5 && e.AniCount_0 == 0 && Mathf.Abs(e.Xpos) < 30))).Kind != 5)
			Land(bird, "Bad");
		float x = bird.Xpos;
		Play.Run(0.3f);
		Assert.Equal(x, bird.Xpos);
		Play.Run(0.5f);
		Assert.True(bird.effectWarning.IsHidden());
		Assert.NotEqual(x, bird.Xpos);
		Engine.Contact(bird.gameObject, Hero);
		Play.Run(Play.Frame);
		Assert.True(Game03Player.Instance.SlideCheck);
		Engine.Contact(Hero, Engine.Find("WallLeft"));
		Play.Run(3.5f);
		Assert.Contains("label Result(Clone)/script/txtDia: 1", Play.Printed());
	}

	// The pause button (or leaving the app) stops the round and its music; Escape resumes both; restart builds a
	// fresh round; quit goes back to the menu.
	[Fact]
	public void PauseStopsTheRoundUntilResumeRestartOrQuit()
	{
		ToGame03();
		Land(NextBlock(), "Wow");
		Play.Press("Game03UIControl", "ButtonPause");
		Assert.True(GamePauseMenu.instance != null);
		Assert.False(Main.audio.isPlaying);
		float y = Main.monster.Ypos;
		Play.Run(1f);
		Assert.Equal(y, Main.monster.Ypos);
		Play.Key(KeyCode.Escape);
		Assert.True(GamePauseMenu.instance == null);
		Assert.True(Main.Operations_Run);
		Assert.True(Main.audio.isPlaying);

		Engine.SendToAll("OnApplicationPause", true);
		Assert.False(Main.Operations_Run);
		Play.Press("GamePauseMenu", "OnButtonRestart");
		Assert.Equal("0", Score);
		Assert.True(GameReady.instance != null);
		Play.Press("GameReady", "OnAnimationEnd");
		Play.Press("GameGo", "OnAnimationEnd");
		Play.Run(0.2f);
		Assert.True(Main.Operations_Run);

		Play.Press("Game03UIControl", "ButtonPause");
		Play.Press("GamePauseMenu", "OnButtonQuit");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	// With 5 star balls the result offers revival once: the round goes on with its score on a new stack, the star
	// balls are paid; the next result offers none.
	[Fact]
	public void RevivalForStarBallsGoesOnOnce()
	{
		ToGame03();
		GameData.Instance.MY_Coin = 7;
		Land(NextBlock(), "Good");
		Engine.Contact(Hero, Engine.Find("WallLeft"));
		Play.Run(3.5f);
		Assert.True(GameResult.instance.btnRevival.active);
		Play.Press("GameResult", "OnButtonRevival");
		Play.Press("GameRevival", "OnAnimaionEnd");
		Assert.True(Main.Operations_Run);
		Assert.Equal(2, (int)GameData.Instance.MY_Coin);
		Assert.Equal("10", Score);

		Land(NextBlock(), "Good");
		Assert.Equal("20", Score);
		Engine.Contact(Hero, Engine.Find("WallLeft"));
		Play.Run(3.5f);
		Assert.False(GameResult.instance.btnRevival.active);
		Assert.Contains("label Result(Clone)/script/txtScore: 20", Play.Printed());
	}
}
