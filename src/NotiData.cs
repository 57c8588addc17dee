using UnityEngine;

public class NotiData {
	
	string title;
	string msg;
	
	/// <summary>
	/// Arrays of length 3 or more are read as Korean title and message at 0 and 1 (LANG_KO), or
	/// other-language ones at 2 and 3. This index 3 requires at least four elements. Shorter arrays
	/// need at least two.
	/// </summary>
	public NotiData(string[] message)
	{
		if(message == null)
			return;
		
		if(message.Length >= 3){
			switch(MHMain.Instance.defalutLanguage){
			case (int)Language.LANG_KO:
				title = message[0];
				msg = message[1];
				break;
			case (int)Language.LANG_EN:
			default:
				title = message[2];
				msg = message[3];
				break;
			}
		}else{
			title = message[0];
			msg = message[1];
		}
	}
	
	
	public string GetDesc()
	{
		return msg;	
	}
	public string GetTitle()
	{
		return title;
	}
}
