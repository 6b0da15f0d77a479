using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the scene that the start builds through the engine stand-in's frames and clicks, reading
// its screen. Each test starts with empty prefs in a file of its own.
public abstract class Play
{
	protected static readonly string[] words = { "Dog", "Cat", "Fish", "Pig", "Mouse", "Duck" };

	protected Play()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "lesson-tests-prefs.txt");
		File.Delete(PlayerPrefs.path);
		Engine.Reset();
	}

	// A start of the program; the scripts' statics are as a new process has them.
	protected static void Start(RuntimePlatform platform = RuntimePlatform.Android)
	{
		Engine.Reset();
		Application.platform = platform;
		Messege.on = false;
		RateApp.rated = false;
		Scene.Build();
		Engine.Frame(0);
	}

	protected static string Screen => Engine.screen;

	protected static void Own(params int[] lessons)
	{
		foreach (int i in lessons)
			PlayerPrefs.SetInt(Conf.Pref_Own + i, 1);
	}

	protected static void Step(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.25f)
			Engine.Frame(0.25f);
	}

	// Clicks the button shown last before text on its line, then runs a frame.
	protected static void Click(string text)
	{
		Match line = Regex.Match(Screen, "^(.*" + Regex.Escape(text) + ")(  |$)", RegexOptions.Multiline);
		Assert.True(line.Success, "no " + text + " on\n" + Screen);
		Engine.Click(int.Parse(Regex.Matches(line.Groups[1].Value, @"\[(\d+)\]").Last().Groups[1].Value));
		Engine.Frame(0.1f);
	}

	protected static void TakeTest()
	{
		Click("Lesson 1");
		Click("Take Test");
		Click("YES");
	}

	// Answers lesson 1's test up to its summary, the first word `wrong` times wrong; gives back each
	// word asked with the number of pictures shown for it.
	protected static List<(string, int)> Answer(int wrong)
	{
		List<(string, int)> asked = new List<(string, int)>();
		while (!Screen.Contains("Summary of Lesson"))
		{
			string word = words.Single(w => Regex.IsMatch(Screen, "^" + w + "$", RegexOptions.Multiline));
			string right = "Picture/0/" + (Array.IndexOf(words, word) + 1);
			string[] pictures = Regex.Matches(Screen, @"Picture/0/\d").Select(m => m.Value).ToArray();
			bool miss = wrong-- > 0;
			string pick = miss ? pictures.First(p => p != right) : right;
			Click(pick);
			Assert.Contains(pick + "  " + (miss ? "wrong_mark" : "correct_mark"), Screen);
			Step(2.25f);
			if (miss)
				Assert.Equal("♪ Voice_Eng/0/" + right.Substring(10), Engine.log.Last());
			else
				asked.Add((word, pictures.Length));
		}
		return asked;
	}

	protected static void Complete()
	{
		Click("Complete");
		if (Screen.Contains("Enjoy this app?"))
			Click("NO");
	}
}
