using UnityEngine;
using Xunit;

public class ResultTests
{
	// What the card picked makes of the stake (CardGame.showCard): 0 takes it, 1 gives it back, 2 to 4 multiply it,
	// 5 to 7 add to it.
	static int Paid(int card, int stake)
	{
		int[] times = { 0, 1, 2, 5, 10 };
		int[] plus = { 50, 100, 500 };
		return card < 5 ? stake * times[card] : stake + plus[card - 5];
	}

	// The result adds the round's gems to the balance and, at the end of its animation, opens the card game: the
	// first card of a start always pays; later ones pay or take the stake, each as the card shown says; the balance
	// is saved and the result shows it.
	[Fact]
	public void TheCardGameRisksTheRoundsGemsAndPaysOrTakesThemByTheCard()
	{
		string dir = Play.Start();
		Game1Tests.StartRound();
		MHMain.Instance.GameNowDiamond = 30;	// the gems of the round, as burning mode counts them
		Game1Tests.Die();
		Assert.Equal(30, (int)GameData.Instance.MY_Diamond);
		Play.Press("GameResult", "EndAnimation");
		Play.Press("CardGame", "OnSelectCard2");
		int card = CardGame.instance.CardGambleIndex[1];
		Assert.NotEqual(0, card);
		int balance = Paid(card, 30);
		Assert.Equal(balance, (int)GameData.Instance.MY_Diamond);
		Play.Press("CardGame", "OnSelectCard1");	// one pick a round
		Assert.Equal(balance, (int)GameData.Instance.MY_Diamond);
		Play.Press("CardGame", "OnFinishedCardAnimation");
		Assert.Contains("label Result(Clone)/script/txtMyDia: " + balance, Play.Printed());

		bool taken = false;
		for (int i = 0; i < 50 && !taken; i++)
		{
			MHMain.Instance.GameNowDiamond = 10;
			CardGame.view(true);
			Play.Run(Play.Frame);
			Play.Press("CardGame", "OnSelectCard1");
			card = CardGame.instance.CardGambleIndex[0];
			taken = card == 0;
			balance += Paid(card, 10) - 10;
			Assert.Equal(balance, (int)GameData.Instance.MY_Diamond);
			Play.Press("CardGame", "OnFinishedCardAnimation");
		}
		Assert.True(taken);
		Play.Press("GameResult", "OnButtonExit");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play.Start(dir);
		Assert.Equal(balance, (int)GameData.Instance.MY_Diamond);
	}
}
