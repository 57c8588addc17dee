using UnityEngine;

/// <summary>
/// Debug play-time counter: resetPlaytime starts a game's count from 0, running pauses it (game
/// over) and resumes it (revival); each pause logs the total in seconds.
/// </summary>
public class Playtime
{
	static float total;
	static float startTime;
	static bool isRunning;

	public static bool running
	{
		set
		{
			if (value == isRunning)
				return;
			isRunning = value;
			if (value)
			{
				startTime = Time.time;
			}
			else
			{
				total += Time.time - startTime;
				DebugMsg.Log("Playtime : " + total);
			}
		}
	}

	public static void resetPlaytime()
	{
		total = 0;
		startTime = Time.time;
		isRunning = true;
	}
}
