/*
 * Drives the title screen through the Play harness, checking the loaded level, the Korean title
 * sprite, printed toasts and the engine's quit flag, for double-escape exit, tapping into the main
 * menu and Korean language selection.
 */
using System;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void TitleGoesToMainMenuAndEscapeTwiceQuits()
	{
		Play.Start();
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.False(Engine.Find("Title").GetComponent<UITitle>().sprTitleKr.active);

		Play.Key(KeyCode.Escape);
		Assert.Contains("toast: " + Data.data_list[MessageData.TXT_EXIT].GetMessage(), Play.Printed());
		Assert.False(Engine.quitRequested);
		Play.Key(KeyCode.Escape);
		Assert.True(Engine.quitRequested);

		// Starts the game again, because the run above ended with a quit request.
		Play.Start();
		Play.Press("UITitle", "OnTouchScreen");
		Play.Run(Play.Frame);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Contains("label MainMenu/Script/txtStarBall: 0", Play.Printed());
	}

	[Fact]
	public void KoreanSystemShowsKoreanTitle()
	{
		Play.InKorean(() =>
		{
			Play.Start();
			Assert.Equal(1, MHMain.Instance.defalutLanguage);
			Assert.True(Engine.Find("Title").GetComponent<UITitle>().sprTitleKr.active);
		});
	}

	[Fact]
	public void EscapeTwiceAfterThreeSecondsOnlyShowsTheToastAgain()
	{
		Play.Start();
		Play.Key(KeyCode.Escape);
		// Waits just past the three seconds named in the test, so the second press falls outside
		// the quit window.
		Play.Run(3.1f);
		Play.Key(KeyCode.Escape);
		Assert.False(Engine.quitRequested);
	}
}
