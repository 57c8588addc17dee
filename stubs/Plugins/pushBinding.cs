// A plain stand-in for the iOS push plugin (pushBinding), written for this project: it only prints.
using System;

public static class pushBinding
{
	public static void regPush(Action<string> onToken, Action<string> onMessage)
	{
		Console.WriteLine("pushBinding.regPush");
	}
}
