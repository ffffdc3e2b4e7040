// Stand-in for the phone's vibrator plug-in: not the plug-in. It prints each vibration.
using System;

public static class VibrationManager
{
	public static void Vibrate (long milliseconds) => Console.WriteLine ("vibrate " + milliseconds);
}
