// A plain stand-in for the Naver sign-in plugin's listener object (NMobileGameEventListener), written for
// this project. The device answers through it by name (UnitySendMessage to the object
// "NMobileGameEventListener"); with no session behind it the only answers are a failed token check and
// a cancelled or failed login, which the start or a test can send as the device would.
using UnityEngine;

public class NMobileGameEventListener : MonoBehaviour
{
	public static PRIVILIXGame TokenCheckSuccessE;
	public static PRIVILIXGame TokenCheckFailE;
	public static PRIVILIXGame TokenCheckErrorE;
	public static PRIVILIXGame LoginEventSuccessE;
	public static PRIVILIXGame LoginEventCancelE;
	public static PRIVILIXGame LoginEventErrorE;
	public static PRIVILIXGame LogoutEventSuccessE;
	public static PRIVILIXGame LogoutEventErrorE;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void TokenCheckFail(string msg) { if (TokenCheckFailE != null) TokenCheckFailE(msg); }
	void LoginEventCancel(string msg) { if (LoginEventCancelE != null) LoginEventCancelE(msg); }
	void LoginEventError(string msg) { if (LoginEventErrorE != null) LoginEventErrorE(msg); }
}
