/*
 * Holds one display string chosen at construction. The two-string and array forms keep the first
 * entry for Korean and the second otherwise, and a one-element array uses that element. A null
 * array leaves the message null, and an empty array throws IndexOutOfRangeException.
 */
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
			case (int) Language.LANG_KO:
				msg 	=		message1;
			break;
			
			case (int) Language.LANG_EN:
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
                case (int)Language.LANG_KO:
                    msg = message[0];
                    break;

                case (int)Language.LANG_EN:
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
