using UnityEngine;

public class PopupData {

    private int type;
    private string msg;

    public PopupData(int a, string message)
    {
        type = a;
        msg = message;
    }

    public PopupData(int a, string message1,string message2)
    {
        type = a;
		switch( MHMain.Instance.defalutLanguage ) {
			case (int) GameData.L_SYSTEM.KOR:
				msg 	=		message1;
			break;

			case (int) GameData.L_SYSTEM.USA:
			default :
				msg 	=		message2;
			break;
		}
    }

    public string GetMessage()
    {
        return msg;
    }

    public int GetType()
    {
        return type;
    }

	


}
