/*
 * Xunit tests drive the game from the title through the main menu with Play: they press buttons by
 * object and message name, run frames, and check printed labels, GameData fields and panel
 * Instance members. ToMainMenu is the shared entry and also sets the gem balance (MY_Diamond) and
 * the star ball balance (MY_Coin) directly. Restarts with Play.Start(dir) reuse the first start's
 * data folder, so what they check is what the program saved.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The main menu and its panels: hero select and unlock, hero status and upgrade, options, missions.
public class MenuTests
{
	/// <summary>
	/// The frame after the title tap lets the main menu come up before GameData.Instance is read.
	/// The frame after the balances are set lets the menu labels show them.
	/// </summary>
	static GameData ToMainMenu(int gems = 0, int starBalls = 0)
	{
		Play.Start();
		Play.Press("UITitle", "OnTouchScreen");
		Play.Run(Play.Frame);
		GameData data = GameData.Instance;
		data.MY_Diamond = gems;
		data.MY_Coin = starBalls;
		Play.Run(Play.Frame);
		return data;
	}

	[Fact]
	public void MainMenuKeepsBalancesCurrentOpensPanelsAndGoesBack()
	{
		GameData data = ToMainMenu(12, 34);
		Assert.Contains("label MainMenu/Script/txtDia: 12", Play.Printed());
		// Changing MY_Coin from 34 to 40 shows on the label within one frame, so the label follows
		// the data and not just the value it had when the menu opened.
		data.MY_Coin = 40;
		Play.Run(Play.Frame);
		Assert.Contains("label MainMenu/Script/txtStarBall: 40", Play.Printed());

		Play.Press("UIMainmenu", "OnPressOption");
		Assert.NotNull(UIOption.Instance);
		Play.Key(KeyCode.Escape);
		Play.Press("UIMainmenu", "OnPressMission");
		Assert.NotNull(UIMission.Instance);
		Play.Key(KeyCode.Escape);
		Play.Press("UIMainmenu", "OnPressHero");
		Assert.True(UIHeroSelect.Instance);
		// Hero select opens as a panel inside the MainMenu level, not as a level of its own.
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play.Key(KeyCode.Escape);
		// The first Escape closes hero select and the second leaves the main menu; the change to
		// the Title level needs the extra frame.
		Play.Key(KeyCode.Escape);
		Play.Run(Play.Frame);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void HeroesUnlockWithStarBallsOrGemsAfterConfirmOrOfferTheShop()
	{
		// Hero 3 costs 500 star balls, so 700 − 500 = 200. Hero 1 costs 5000 gems, so 6000 − 5000
		// = 1000. Hero 4 then finds only 200 star balls, gets MSG_STARBALL and is charged nothing.
		GameData data = ToMainMenu(6000, 700);
		Play.Press("UIMainmenu", "OnPressHero");
		Play.Press("Btn3", "OnPressHero");
		Assert.Contains("label HeroSelect(Clone)/Script/txtCost: 500", Play.Printed());
		Play.Press("UIHeroSelect", "OnPressStatus");
		Assert.Contains(string.Format(Data.data_list[MessageData.MSG_OPEN_HERO].GetMessage(), 500), Play.Printed());
		Play.Press("UIPopup", "OnPressYes");
		Assert.True(data.CharOpen[3]);
		Assert.Equal(200, (int)data.MY_Coin);

		Play.Press("UIPopup", "OnPressOk");
		Play.Press("Btn1", "OnPressHero");
		// After the second press on the locked hero 1, the gem confirm is up without
		// OnPressStatus.
		Play.Press("Btn1", "OnPressHero");
		Assert.Contains(string.Format(Data.data_list[MessageData.MSG_OPEN_HERO_JEM].GetMessage(), 5000), Play.Printed());
		Play.Press("UIPopup", "OnPressYes");
		Assert.True(data.CharOpen[1]);
		Assert.Equal(1000, (int)data.MY_Diamond);

		Play.Press("UIPopup", "OnPressOk");
		Play.Press("Btn4", "OnPressHero");
		Play.Press("UIHeroSelect", "OnPressStatus");
		Assert.Contains(Data.data_list[MessageData.MSG_STARBALL].GetMessage(), Play.Printed());
		Assert.False(data.CharOpen[4]);
		Assert.Equal(200, (int)data.MY_Coin);

		// An open hero is chosen and goes on to its status.
		Play.Press("UIPopup", "OnPressNo");
		Play.Press("Btn3", "OnPressHero");
		Play.Press("UIHeroSelect", "OnPressStatus");
		Assert.Equal(3, data.MY_CharIdex);
		Assert.True(UIHeroStatus.Instance);
	}

	[Fact]
	public void UpgradeRaisesTheStatsAfterTheEffectAndLevelTenEvolves()
	{
		// Level n gives n times the prototype stat, as the asserts for level 2 and level 10 show.
		// CharChange holds one less than the shown level: it is 1 at Lv 2 and 8 before the upgrade
		// to 10. The first upgrade costs 600 gems (2000 − 1400).
		GameData data = ToMainMenu(2000);
		Play.Press("UIMainmenu", "OnPressHero");
		Play.Press("UIHeroSelect", "OnPressStatus");
		Play.Press("UIHeroStatus", "OnPressUpgrade");
		Assert.Equal(1400, (int)data.MY_Diamond);
		Assert.True(UpgradeEffect.Instance);
		// The stats and the level label change only after the effect has played about two seconds;
		// 2.5 s later the effect is gone.
		Play.Run(2.1f);
		Assert.Equal(2 * (int)Constant.Char_ProtoState[0, 0], data.CharState[0, 0]);
		Assert.Contains("label HeroStatus(Clone)/Script/txtLv: 2", Play.Printed());
		Play.Run(2.5f);
		Assert.False(UpgradeEffect.Instance);

		// 1000 gems are short of the next upgrade, so MSG_JEM is shown and CharChange stays 1.
		data.MY_Diamond = 1000;
		Play.Press("UIHeroStatus", "OnPressUpgrade");
		Assert.Contains(Data.data_list[MessageData.MSG_JEM].GetMessage(), Play.Printed());
		Assert.Equal(1, data.CharChange[0]);
		Play.Press("UIPopup", "OnPressNo");

		data.CharChange[0] = 8;
		data.MY_Diamond = 5400;
		Play.Press("UIHeroStatus", "OnPressUpgrade");
		Play.Run(2.1f);
		Assert.Equal(10 * (int)Constant.Char_ProtoState[0, 2], data.CharState[0, 2]);
		// At level 10 the menu head switches to animation 10 and the upgrade button is hidden.
		Assert.Equal(10, UIMainmenu.Instance.head.animIndex);
		Assert.False(UIHeroStatus.Instance.btnUpgrade.active);
	}

	[Fact]
	public void OptionsToggleSoundAreSavedAndMailTheDeviceId()
	{
		// The restart on the same folder reads both sound settings as 0, so the toggles are saved
		// without an explicit save call.
		string dir = Play.Start();
		Play.Press("UITitle", "OnTouchScreen");
		Play.Run(Play.Frame);
		Play.Press("UIMainmenu", "OnPressOption");
		Play.Press("UIOption", "OnPressSoundBGM");
		Play.Press("UIOption", "OnPressSoundEffect");
		Assert.False(UIMainmenu.Instance.audio.isPlaying);
		Assert.Contains("label Option(Clone)/script/txtBGM: Off", Play.Printed());
		Play.Press("UIOption", "OnPressEmail");
		Assert.Contains(SystemInfo.deviceUniqueIdentifier, Play.Printed());

		Play.Start(dir);
		Assert.Equal(0, GameData.Instance.SoundBGM);
		Assert.Equal(0, GameData.Instance.SoundEFF);
	}

	[Fact]
	public void AMetMainMissionShowsItsPopupAndPaysOnce()
	{
		GameData data = ToMainMenu();
		Assert.Equal((int)Mission.Rerty_Master, data.AchievementID[0]);
		Play.Press("UIMainmenu", "OnPressMission");
		Assert.Contains("label MissionList(Clone)/Mission0/txtTitle: " + Data.data_mission[0].GetMessage(), Play.Printed());
		Play.Key(KeyCode.Escape);

		// Meeting the mission shows UIPopup_Mission on the next return to the menu. GetReward pays
		// Achievement_Reward[0] star balls and moves slot 0 on to mission 1. A second return shows
		// no popup and pays nothing more.
		data.CheckMissionClear(Mission.Rerty_Master, 1);
		Play.Press("UIMainmenu", "OnPressHero");
		Play.Key(KeyCode.Escape);
		Assert.True(UIPopup_Mission.Instance);
		Play.Press("UIPopup_Mission", "GetReward");
		Play.Press("UIPopup_Mission", "OnPressBack");
		Assert.Equal((int)Constant.Achievement_Reward[0], (int)data.MY_Coin);
		Assert.Equal(1, data.AchievementID[0]);

		Play.Press("UIMainmenu", "OnPressHero");
		Play.Key(KeyCode.Escape);
		Assert.False(UIPopup_Mission.Instance);
		Assert.Equal((int)Constant.Achievement_Reward[0], (int)data.MY_Coin);
	}

	[Fact]
	public void ANewDayReplacesTheDailyMissionsButKeepsTheMainOne()
	{
		string dir = Play.Start();
		GameData data = GameData.Instance;
		data.AchievementID[0] = 2;
		data.AchievementID[1] = -1;
		data.AchievementClearCount = 10;
		data.AchievementDate = DateTime.Now.ToString();
		data.SaveMission();
		// With a save dated today, the empty slot 1 (-1) stays empty after the restart.
		Play.Start(dir);
		Assert.Equal(-1, GameData.Instance.AchievementID[1]);

		data = GameData.Instance;
		data.AchievementDate = DateTime.Now.AddDays(-1).ToString();
		data.SaveMission();
		// A save dated yesterday keeps main mission 2 in slot 0, fills slots 1 to 3 with ids from
		// 7 to 21, and sets the clear count from 10 to 3.
		Play.Start(dir);
		data = GameData.Instance;
		Assert.Equal(2, data.AchievementID[0]);
		for (int i = 1; i < 4; i++)
			Assert.InRange(data.AchievementID[i], 7, 21);
		Assert.Equal(3, data.AchievementClearCount);

		// Compacting moves a mission into the empty slot before it with its own target.
		data.AchievementID[1] = -1;
		data.AchievementCond[1] = 0;
		int id = data.AchievementID[2], cond = data.AchievementCond[2];
		data.SortMission();
		Assert.Equal(new[] { id, cond }, new[] { data.AchievementID[1], data.AchievementCond[1] });
	}
}
