using System;
using UnityEngine;
using Xunit;

public class Game1Tests
{
	// From the title through the main menu and the item select to level Game01, past ready and go.
	internal static void StartRound()
	{
		Play.Press("UITitle", "OnTouchScreen");
		Play.Run(1);
		Play.StartRound(1);
	}

	// The hero touches the first active object of that name or script, as the physics engine would report it.
	internal static void Touch(string other)
	{
		GameObject touched = Engine.Find(other);
		if (touched != null)
			Engine.Contact(Engine.Find("Game01Player"), touched);
		Play.Run(Play.Frame);
	}

	// The hero falls on the bottom: game over, and the result 3 s later.
	internal static void Die()
	{
		Touch("Bottom");
		Play.Run(0.2f);
		Assert.True(GameOver.instance != null);
		Play.Run(3);
		Assert.True(GameResult.instance != null);
	}

	// The result raises the best score under the Korean system language only (GameResult.Start).
	[Fact]
	public void ARoundWithOneCatchEndsOnTheResultWithThatScoreSavedAsBest()
	{
		Play.InKorean(() =>
		{
			string dir = Play.Start();
			MHMain.Instance.isShowFreeCharge = true;	// the free charge panel that Korean opens once is not this test's
			StartRound();
			Play.Printed();
			Touch("Game01Enemy");
			Assert.Contains("label UI/TotalScore: 10", Play.Printed());
			Die();
			string shown = Play.Printed();
			Assert.Contains("label Result(Clone)/script/txtScore: 10", shown);
			Assert.Contains("label Result(Clone)/script/txtTopScore: 10", shown);
			Play.Press("GameResult", "OnButtonExit");
			Assert.Equal("MainMenu", Application.loadedLevelName);

			Play.Start(dir);
			Assert.Equal(10, GameData.Instance.GameBestScore[0]);
		});
	}

	// Each fish adds 2 to the gauge; at 100 burning mode clears the fish, only gems come and each one caught counts
	// on the gem label; the gauge then drains back to normal play.
	[Fact]
	public void TheBurnGaugeFillsToBurningModeWhereGemsCount()
	{
		Play.Start();
		StartRound();
		Game01Main main = Game01Main.instance;
		for (int i = 0; i < 100 && !main.BurnCheck; i++)
		{
			Touch("Game01Enemy");
			Play.Run(0.2f);
		}
		Assert.True(main.BurnCheck);
		Assert.Equal(1f, Game01UIControl.Instance.BurnGauge.sliderValue);
		Play.Run(1);
		Assert.True(BurningBackground.Instance != null);
		Assert.Equal("Jem", Engine.Find("Game01Enemy").tag);
		Play.Printed();
		Touch("Game01Enemy");
		Assert.Contains("label UI/DiaScore: 1", Play.Printed());
		Play.Run(15);
		Assert.False(main.BurnCheck);
		Assert.True(BurningBackground.Instance == null);
		Assert.Equal("Enemy", Engine.Find("Game01Enemy").tag);
	}

	// Revival costs Constant.needForRevival star balls: without them the button is gone and a press does nothing;
	// with them the round goes on from where it ended, once.
	[Fact]
	public void RevivalIsRefusedWithoutStarBallsAndPaidWithThem()
	{
		Play.Start();
		StartRound();
		Die();
		Assert.False(GameResult.instance.btnRevival.active);
		Play.Press("GameResult", "OnButtonRevival");
		Assert.True(GameRevival.instance == null);

		Play.Start();
		GameData.Instance.MY_Coin = 5;
		StartRound();
		Touch("Game01Enemy");
		Die();
		Assert.True(GameResult.instance.btnRevival.active);
		Play.Press("GameResult", "OnButtonRevival");
		Play.Press("GameRevival", "OnAnimaionEnd");
		Assert.Equal(0, (int)GameData.Instance.MY_Coin);
		Assert.True(GameResult.instance == null);
		Play.Run(3);
		Assert.True(Game01Main.instance.Operations_Run);
		Assert.Equal(10, (int)MHMain.Instance.GameNowScore);
		Die();
		Assert.False(GameResult.instance.btnRevival.active);
	}

	// An item costs Constant.GAME_ITEM_COST gems: short of them the shop popup comes; with them the cost is held
	// back on the label and paid when the game starts. With the tilt option on, tilting turns the hero.
	[Fact]
	public void ItemsArePaidInGemsOrRefusedAndTiltTurnsTheHero()
	{
		Play.Start();
		Play.Press("UITitle", "OnTouchScreen");
		Play.Run(1);
		Play.Press("UIMainmenu", "OnPressGame01");
		Play.Press("UIGame01Item", "OnPressItem1");
		Assert.Contains("label Popup(Clone)/script/message: " + Data.data_list[MessageData.MSG_JEM].GetMessage(), Play.Printed());
		Assert.False(MHMain.Instance.useItemState[0]);
		Play.Press("UIPopup", "OnPressNo");

		GameData.Instance.MY_Diamond = 1300;
		Play.Press("UIGame01Item", "OnPressItem1");
		Assert.True(MHMain.Instance.useItemState[0]);
		Assert.Contains("label Game01_ItemSelect(Clone)/Script/txtDia: 700", Play.Printed());
		// The gems held back for the first item are not there for the second.
		Play.Press("UIGame01Item", "OnPressItem2");
		Assert.False(MHMain.Instance.useItemState[1]);
		Play.Press("UIPopup", "OnPressNo");
		Play.Press("UIGame01Item", "OnPressStart");
		Assert.Equal(700, (int)GameData.Instance.MY_Diamond);

		Play.Press("UIGame01Item", "OnPressTilt");
		Assert.Equal(1, GameData.Instance.OptionTilt);
		Play.Press("UIGame01Item", "OnPressHelpScreen");
		Play.Run(0.5f);
		Play.Press("GameReady", "OnAnimationEnd");
		Play.Press("GameGo", "OnAnimationEnd");
		Play.Run(0.5f);
		Transform hero = Game01Main.instance.player.transform;
		float x = hero.position.x;
		Engine.SetAcceleration(new Vector3(0, 0.5f, 0));
		Play.Run(0.5f);
		Assert.Equal(0, Game01Main.instance.player.Dir);
		Assert.True(hero.position.x < x);
		// Just past the dead zone the other way is too little to turn, as on this side.
		Engine.SetAcceleration(new Vector3(0, -0.15f, 0));
		Play.Run(0.5f);
		Assert.Equal(0, Game01Main.instance.player.Dir);
	}

	// At the distance's cap of 12000 the sea urchins keep coming one at a time, not one every tick.
	[Fact]
	public void AtTheDistanceCapSeaUrchinsComeOneAtATime()
	{
		Play.Start();
		StartRound();
		Game01Main.instance.player.AniCount_1 = 12000;
		Play.Run(6);
		int urchins = 0;
		foreach (Game01Enemy enemy in Game01Main.instance.enemy)
			if (enemy != null && enemy.Kind == 7)
				urchins++;
		Assert.InRange(urchins, 1, 2);
	}
}
