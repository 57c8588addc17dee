// A plain stand-in for the UI library's text label, written for this project.
// It keeps its text and prints a changed text as the screen would show it.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			if (value == mText) return;
			mText = value;
			string path = gameObject.name;
			for (Transform t = transform.parent; t != null; t = t.parent)
				path = t.gameObject.name + "/" + path;
			Console.WriteLine("label " + path + ": " + value);
		}
	}
}
