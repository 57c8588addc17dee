/*
 * These tests restart the program on one data folder to check that values written by SaveInfoData
 * come back on the next start. They also check that each message row a caller formats accepts the
 * number of arguments that caller passes, with no '{' placeholder left unfilled.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SaveTests
{
	// Balances, heroes (the two-dimensional states through the JSON round trip), best scores, options and missions
	// saved by one start are read by the next.
	[Fact]
	public void ASecondStartReadsWhatTheFirstSaved()
	{
		string dir = Play.Start();
		GameData data = GameData.Instance;
		data.MY_Diamond = 1234;
		data.MY_Coin = 5678;
		data.CharOpen[3] = true;
		data.CharChange[3] = 4;
		data.CharState[3, 2] = 77;
		data.MY_CharIdex = 3;
		data.GameBestScore[2] = 4321;
		data.SoundBGM = 0;
		// The mission ids are cloned before saving so the whole array can be compared after the
		// restart.
		int[] missions = (int[])data.AchievementID.Clone();
		data.SaveInfoData();

		Play.Start(dir);
		data = GameData.Instance;
		Assert.Equal(1234, (int)data.MY_Diamond);
		Assert.Equal(5678, (int)data.MY_Coin);
		Assert.True(data.CharOpen[3]);
		Assert.Equal(4, data.CharChange[3]);
		Assert.Equal(77, data.CharState[3, 2]);
		// Hero 9 was never changed and must still hold its prototype stat, so cells of the
		// two-dimensional CharState keep their places through the save.
		Assert.Equal((int)Constant.Char_ProtoState[9, 1], data.CharState[9, 1]);
		Assert.Equal(3, data.MY_CharIdex);
		Assert.Equal(4321, data.GameBestScore[2]);
		Assert.Equal(0, data.SoundBGM);
		Assert.Equal(missions, data.AchievementID);
	}

	// Every row that a caller formats takes the arguments it is given.
	[Fact]
	public void FormattedRowsTakeTheirArguments()
	{
		Play.Start();
		foreach (int row in new[] { MessageData.MSG_OPEN_HERO, MessageData.MSG_BUY_STARBALL, MessageData.TXT_REWARD_STARBALL, MessageData.TXT_REWARD_HERO,
			MessageData.TXT_REWARD_DIA, MessageData.TXT_CS_EMAIL_CONTENTS, MessageData.MSG_OPEN_HERO_JEM })
			Assert.DoesNotContain("{", string.Format(Data.data_list[row].GetMessage(), "x"));
		foreach (int row in new[] { MessageData.MSG_BUY_JEM, MessageData.MSG_INSTALL_REWARD, MessageData.MSG_UPDATE_REWARD })
			Assert.DoesNotContain("{", string.Format(Data.data_list[row].GetMessage(), "x", "y"));
		// The 24 mission info rows are each formatted with one number.
		for (int id = 0; id < 24; id++)
			Assert.DoesNotContain("{", string.Format(Data.data_mission[MessageData.TXT_ACHIEVEMEN_INFO + id].GetMessage(), 3));
		// The range is half-open: NOTI_UPGRADE_HERO itself is not checked.
		for (int i = MessageData.NOTI_OPEN_HERO; i < MessageData.NOTI_UPGRADE_HERO; i++)
			Assert.DoesNotContain("{", string.Format(Data.noti_list[i].GetTitle(), "x"));
	}
}
