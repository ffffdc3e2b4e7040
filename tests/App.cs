using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// One run of the app: the built player in a folder of its own (a fresh PlayerPrefs file unless
// the folder of an earlier run is given), fed commands separated by ';'.
static class App
{
	public static string Run (string commands, string folder = null, string lang = "en_US.UTF-8")
	{
		var start = new ProcessStartInfo ("dotnet", Path.Combine (AppContext.BaseDirectory, "player.dll")) {
			WorkingDirectory = folder ?? Folder (),
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true
		};
		start.Environment["LANG"] = lang;
		using Process player = Process.Start (start);
		player.ErrorDataReceived += (s, e) => { };
		player.BeginErrorReadLine ();
		player.StandardInput.Write (commands.Replace (";", "\n"));
		player.StandardInput.Close ();
		string output = player.StandardOutput.ReadToEnd ();
		player.WaitForExit ();
		return output;
	}

	public static string Folder () => Directory.CreateTempSubdirectory ().FullName;
	public static string Prefs (string folder) => File.ReadAllText (Path.Combine (folder, "PlayerPrefs.txt"));

	// The number of the card whose front shows at this place in the last show, such as
	// "(0, 0, 0) mat2a".
	public static string Card (string output, string place)
	{
		MatchCollection cards = Regex.Matches (output.Substring (output.LastIndexOf (", fov ")), @"scroll/(\d+)/QuadFront " + Regex.Escape (place));
		Assert.NotEmpty (cards);
		return cards[0].Groups[1].Value;
	}

	public static void Shows (string output, params string[] lines)
	{
		foreach (string line in lines)
			Assert.Contains (line, output);
	}
}
