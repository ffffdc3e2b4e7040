// Stand-in for an Android toast and dialog plug-in: not the plug-in. It prints what the phone
// would show, one line each.
using System;

public class AndroidDialogAndToastBinding
{
	public static AndroidDialogAndToastBinding instance = new AndroidDialogAndToastBinding ();

	public void toastLong (string text) => Console.WriteLine ("toast " + text);

	public void dialogBoxWithTwoButtons (string title, string message, string yes, string no, string icon, string tag) =>
		Console.WriteLine ("dialog " + title + " / " + message + " / " + yes + " / " + no);
}
