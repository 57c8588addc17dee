using UnityEngine;

/// <summary>
/// The game's debug log: shown only in debug mode (Constant.debug_mode), as the release build is
/// meant to log nothing.
/// </summary>
public class DebugMsg
{
	public static void Log(object msg)
	{
		if (Constant.debug_mode)
			Debug.Log(msg);
	}
}
