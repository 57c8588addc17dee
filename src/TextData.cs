using UnityEngine;

public class TextData {

    private string msg;

    public TextData(string message)
    {
        msg = message;
    }

    public TextData(string message1,string message2)
    {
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

    public TextData(string[] message)
    {
        if (message == null)
            return;
        if(message.Length>=2){
            switch (MHMain.Instance.defalutLanguage)
            {
                case (int)GameData.L_SYSTEM.KOR:
                    msg = message[0];
                    break;

                case (int)GameData.L_SYSTEM.USA:
                default:
                    msg = message[1];
                    break;
            }
        }else{
            msg = message[0];
        }
    }

    public string GetMessage()
    {
        return msg;
    }



}
