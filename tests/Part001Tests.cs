/*
 * Drives the menu, intro and screenshot scripts through the stub engine, with a fresh scene for
 * each check. Press holds a key for a single frame so it counts as pressed once, and the waits
 * between presses give the typing time to finish.
 */
using System;
using System.IO;
using BigGustave;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Part001Tests
{
	private static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Engine.Frames(1);
		Input.SetKey(key, false);
	}

	private static GUIText Menu()
	{
		Engine.Reset();
		GameObject menu = new GameObject("menu");
		GUIText text = menu.AddComponent<GUIText>();
		menu.AddComponent<AudioSource>();
		typeMenuText script = menu.AddComponent<typeMenuText>();
		script.audioPlayer = script.audio;
		script.mainText = "main";
		script.helpText = "help";
		Engine.Frames(60);
		return text;
	}

	[Fact]
	public void MenuTypesPagesAndActsOnKeysOnlyOnceTyped()
	{
		GUIText text = Menu();
		Assert.Equal("main", text.text);
		Press(KeyCode.Alpha2);
		// Return arrives while the help page is still typing, so it is ignored and help stays.
		Press(KeyCode.Return);
		Engine.Frames(60);
		Assert.Equal("help", text.text);
		Press(KeyCode.Return);
		Engine.Frames(60);
		Assert.Equal("main", text.text);
		Application.loadedLevel = 0;
		Press(KeyCode.Alpha1);
		// Counting the press frame, the level is still 0 after 40 frames and is loaded on the
		// 41st.
		Engine.Frames(39);
		Assert.Equal(0, Application.loadedLevel);
		Engine.Frames(1);
		Assert.Equal(1, Application.loadedLevel);

		Menu();
		Application.quit = false;
		Press(KeyCode.Alpha5);
		Engine.Frames(40);
		Assert.True(Application.quit);
	}

	[Fact]
	public void IntroTypesTheWordAndShowsLoadTextWithTheLastLetter()
	{
		Engine.Reset();
		GameObject intro = new GameObject("intro");
		GUIText text = intro.AddComponent<GUIText>();
		intro.AddComponent<AudioSource>();
		typeGUIText script = intro.AddComponent<typeGUIText>();
		script.loadText = new GameObject("loadText");
		for (int frame = 0; frame < 150; frame++)
		{
			Engine.Frames(1);
			// On every frame the load text is shown exactly when the full word has been typed.
			Assert.Equal(text.text == script.word, script.loadText.active);
		}
		// No word was set, so the text ends as the script's own starting word.
		Assert.Equal("Hello World", text.text);
	}

	[Fact]
	public void KeyKWritesAPngOfTheResolutionAtDataPathAndTime()
	{
		Engine.Reset();
		GameObject camera = new GameObject("camera");
		camera.AddComponent<Camera>();
		takeAScreenshot script = camera.AddComponent<takeAScreenshot>();
		script.resWidth = 32;
		script.resHeight = 20;
		string folder = Path.GetDirectoryName(Application.dataPath), prefix = Path.GetFileName(Application.dataPath);
		// Old shots are removed first, so a single file after the press proves that this press
		// made it.
		Array.ForEach(Directory.GetFiles(folder, prefix + "*.png"), File.Delete);
		Engine.Frames(2);
		Assert.Empty(Directory.GetFiles(folder, prefix + "*.png"));
		Press(KeyCode.K);
		string file = Assert.Single(Directory.GetFiles(folder, prefix + "*.png"));
		// The file name is the prefix followed by the capture time, which must be within five
		// seconds of now.
		DateTime taken = DateTime.ParseExact(Path.GetFileNameWithoutExtension(file).Substring(prefix.Length), "dd-MM-yyyy_HH-mm-ss", null);
		Assert.InRange(DateTime.Now - taken, TimeSpan.Zero, TimeSpan.FromSeconds(5));
		Png png = Png.Open(file);
		Assert.Equal((32, 20), (png.Width, png.Height));
	}
}
