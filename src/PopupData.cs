/*
 * Holds a type number and one message string. The two-string constructor reads MHMain.Instance at
 * construction and keeps the first string for Korean, or the second for English or any other
 * language.
 */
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
			case (int) Language.LANG_KO:
				msg 	=		message1;
			break;

			case (int) Language.LANG_EN:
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
