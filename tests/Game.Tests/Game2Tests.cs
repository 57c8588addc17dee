using System;
using UnityEngine;
using Xunit;

public class Game2Tests
{
	static Game02Main Main { get { return Game02Main.Instance; } }
	static Game02Player Hero { get { return Game02Player.instance; } }

	// From the title to the main menu, holding the given gems.
	static void ToMenu(int gems)
	{
		Play.Press("UITitle", "OnTouchScreen");
		Play.Run(1);
		GameData.Instance.MY_Diamond = gems;
	}

	// Holds the screen for the given frames and lets go: the charge grows 3 a frame while held.
	static void Jump(int frames)
	{
		Play.Press("Game02UIControl", "OnPressScreen");
		Play.Run(frames * Play.Frame);
		Play.Press("Game02UIControl", "OnReleaseScreen");
	}

	// What the physics engine would report: the hero touches the first active object of that name.
	static void Touch(string other)
	{
		Engine.Contact(Hero.gameObject, Engine.Find(other));
		Play.Run(Play.Frame);
	}

	// The game's own spawn of a pot (0), sign (2), burning ball (3) or gem (4), then the frame that starts it.
	static void Spawn(int kind)
	{
		Main.SendMessage("G02_MakeObject_0", kind);
		Play.Run(Play.Frame);
	}

	// The result raises the best score under the Korean system language only (GameResult.Start).
	[Fact]
	public void ARoundWithOneScoringJumpEndsOnTheResultWithThatScoreSavedAsBest()
	{
		Play.InKorean(() =>
		{
			string dir = Play.Start();
			MHMain.Instance.isShowFreeCharge = true;	// the free charge panel that Korean opens once is not this test's
			ToMenu(0);
			Play.StartRound(2);
			Assert.Equal("Game02", Application.loadedLevelName);
			Jump(33);
			Play.Run(2.5f);
			int score = MHMain.Instance.GameNowScore;
			Assert.True(score > 0);
			Assert.Contains("label Game02/UI/TotalScore: " + score + "\n", Play.Printed());
			Touch("Hit");
			Assert.True(Main.GameOverCheck);
			Play.Run(6);
			string shown = Play.Printed();
			Assert.Contains("label Result(Clone)/script/txtScore: " + score + "\n", shown);
			Assert.Contains("label Result(Clone)/script/txtTopScore: " + score + "\n", shown);
			Play.Press("GameResult", "OnButtonExit");
			Assert.Equal("MainMenu", Application.loadedLevelName);

			Play.Start(dir);
			Assert.Equal(score, GameData.Instance.GameBestScore[1]);
		});
	}

	// Items cost gems; one is refused (popup 0) when the gems left after those chosen are short; the shown balance
	// drops at once but the gems are paid at start; the hero gets the boosts (slower sinking, the easy gauge).
	[Fact]
	public void ItemsArePaidAtStartRefusedWhenShortAndBoostTheHero()
	{
		Play.Start();
		ToMenu(2000);
		Play.Press("UIMainmenu", "OnPressGame02");
		UIGame02Item select = UIGame02Item.Instance;
		Play.Press("UIGame02Item", "OnPressItem3");
		Play.Press("UIGame02Item", "OnPressItem2");
		Assert.True(select.sprItemCheck2.IsHidden());
		Assert.NotNull(UIPopup.Instance);
		Play.Press("UIPopup", "OnPressNo");
		Play.Press("UIGame02Item", "OnPressItem3");
		Assert.True(select.sprItemCheck3.IsHidden());
		Play.Press("UIGame02Item", "OnPressItem1");
		Play.Press("UIGame02Item", "OnPressItem2");
		Assert.Contains("label Game02_ItemSelect(Clone)/Script/txtDia: 200\n", Play.Printed());
		Assert.Equal(2000, (int)GameData.Instance.MY_Diamond);
		Play.Press("UIGame02Item", "OnPressStart");
		Assert.Equal(200, (int)GameData.Instance.MY_Diamond);
		Assert.True(select.objHelp.active);
		Play.Press("UIGame02Item", "OnPressHelpScreen");
		Play.Run(1);
		Play.Press("GameReady", "OnAnimationEnd");
		Play.Press("GameGo", "OnAnimationEnd");
		Play.Run(2 * Play.Frame);
		float y = Hero.Ypos;
		Play.Run(10 * Play.Frame);
		Assert.Equal(y - 20, Hero.Ypos);
		Assert.True(Hero.easyGauge);
		Assert.Equal(0, Hero.Hp);
	}

	// A jump is judged by its charge: under 50 bad (no burn point), under 90 good (2), else wow (4); wows in a row
	// make a combo worth 10 a step; a full charge shows the shield and passes through a pot. Burning balls add 6;
	// at 100 burning mode rains gems, a gem touched counts, the boss is harmless, and the gauge runs out.
	[Fact]
	public void JumpsAreJudgedAndBurningModeRainsGems()
	{
		Play.Start();
		ToMenu(0);
		Play.StartRound(2);
		int[] frames = { 9, 21, 33, 33, 34 };
		int[] judged = { 2, 1, 0, 0, 0 };
		float[] gauge = { 0, 2, 6, 10, 14 };
		for (int i = 0; i < frames.Length; i++)
		{
			int score = MHMain.Instance.GameNowScore;
			Jump(frames[i]);
			Assert.Equal(judged[i], Game02Judge.instance.spriteResult.animIndex);
			Assert.Equal(gauge[i], Main.BurnGauge);
			Assert.Equal(gauge[i] / 100, Game02UIControl.Instance.BurnGauge.sliderValue, 3);
			if (i == 3)
			{
				Assert.Contains("label Combo(Clone)/script/ComboCnt: 1\n", Play.Printed());
				Assert.Equal(score + 10, (int)MHMain.Instance.GameNowScore);
			}
			if (i < 4)
				Play.Run(2.5f);
		}
		Assert.False(Hero.Shield.IsHidden());
		Spawn(0);
		Touch("Pot(Clone)");
		Assert.Equal(2, Hero.CheckPoint);
		Play.Run(3.2f);

		while (!Main.BurnCheck)
		{
			Spawn(3);
			Touch("Enemy02_Item(Clone)");
		}
		Assert.Equal(15, Main.BurningballNum);
		Play.Run(1);
		Assert.True(BurningBackground.Instance != null);
		Play.Printed();
		Touch("Enemy02_Jem(Clone)");
		Assert.Equal(1, (int)MHMain.Instance.GameNowDiamond);
		Assert.Contains("label Game02/UI/DiaScore: 1\n", Play.Printed());
		Touch("Hit");
		Assert.False(Main.GameOverCheck);
		Play.Run(10);
		Assert.False(Main.BurnCheck);
		Assert.True(BurningBackground.Instance == null);
		Assert.Null(Engine.Find("Enemy02_Jem(Clone)"));
	}

	// Contacts as Game02Player rules them: a sign turns the jump, a wall ends it, the boss breaks the shield and is
	// pushed back, a pot without shield makes the hero fall, and the boss then ends the round.
	[Fact]
	public void ContactsTurnEndAndHurtTheJump()
	{
		Play.Start();
		ToMenu(1800);
		Play.StartRound(2, () => Play.Press("UIGame02Item", "OnPressItem3"));
		Assert.Equal(1, Hero.Hp);
		Jump(33);
		Spawn(2);
		Game02Enemy sign = Engine.Find("Sign(Clone)").transform.Find("script").GetComponent<Game02Enemy>();
		int[] turned = { 15, 15, 5, 5, 15, 15 };
		Touch("Sign(Clone)");
		Assert.Equal(turned[sign.AniCount_1], Hero.Move_Xpos);
		Play.Run(Play.Frame);
		Assert.Null(Engine.Find("Sign(Clone)"));
		Touch("WallLeft");
		Assert.True(Hero.IsSlide());

		Touch("Hit");
		Assert.Equal(0, Hero.Hp);
		Assert.True(Hero.Shield.IsHidden());
		Assert.Equal(Main.SC_Y - 320, Game02EnemyKing.instance.Ypos);
		Assert.False(Main.GameOverCheck);
		Spawn(0);
		Touch("Pot(Clone)");
		Assert.Equal(3, Hero.CheckPoint);
		float y = Hero.Ypos;
		Play.Run(Play.Frame);
		Assert.Equal(y - Hero.D_SPEED, Hero.Ypos);
		Touch("Hit");
		Assert.True(Main.GameOverCheck);
		Assert.True(GameEffectOver.instance != null);
	}

	// Escape pauses (the menu resumes); after game over the result offers one revival for 5 star balls, which brings
	// back hero and boss; retry opens the item select in Game02 for a new round; the app going to the background
	// pauses too, and quit goes back to the main menu.
	[Fact]
	public void PauseRevivalRetryAndQuit()
	{
		Play.Start();
		ToMenu(0);
		Play.StartRound(2);
		Play.Key(KeyCode.Escape);
		Assert.NotNull(GamePauseMenu.instance);
		Assert.False(Main.Operations_Run);
		Play.Press("GamePauseMenu", "OnButtonResume");
		Assert.True(Main.Operations_Run);

		GameData.Instance.MY_Coin = 7;
		Touch("Hit");
		Play.Run(6);
		Assert.True(GameResult.instance.btnRevival.active);
		int coins = GameData.Instance.MY_Coin;
		Play.Press("GameResult", "OnButtonRevival");
		Play.Press("GameRevival", "OnAnimaionEnd");
		Assert.Equal(coins - 5, (int)GameData.Instance.MY_Coin);
		Assert.True(Main.Operations_Run);
		Assert.False(Main.GameOverCheck);
		Assert.True(Hero != null);
		Play.Run(1);
		Touch("Hit");
		Play.Run(6);
		Assert.False(GameResult.instance.btnRevival.active);

		Play.Press("GameResult", "OnButtonRetry");
		Play.Press("UIGame02Item", "OnPressStart");
		Play.Press("UIGame02Item", "OnPressHelpScreen");
		Assert.Equal("Game02", Application.loadedLevelName);
		Assert.True(GameReady.instance != null);
		Assert.Equal(0, (int)MHMain.Instance.GameNowScore);
		Play.Press("GameReady", "OnAnimationEnd");
		Play.Press("GameGo", "OnAnimationEnd");
		Play.Run(0.5f);
		Assert.True(Main.Operations_Run);
		Engine.SendToAll("OnApplicationPause", true);
		Play.Run(Play.Frame);
		Assert.NotNull(GamePauseMenu.instance);
		Play.Press("GamePauseMenu", "OnButtonQuit");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
