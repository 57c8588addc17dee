using UnityEngine;

public class NotiData {
	
	string title;
	string msg;
	
	/// <summary>
	/// Arrays of length 3 or more are read as Korean title and message at 0 and 1 (language 1), or
	/// other-language ones at 2 and 3. This index 3 requires at least four elements. Shorter arrays
	/// need at least two.
	/// </summary>
	public NotiData(string[] message)
	{
		if(message == null)
			return;
		
		if(message.Length >= 3){
			switch(MHMain.Instance.defalutLanguage){
			case 1:
				title = message[0];
				msg = message[1];
				break;
			case 0:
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
