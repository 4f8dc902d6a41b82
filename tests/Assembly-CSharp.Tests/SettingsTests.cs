/*
 * Tests the INI settings store behind INI.GlobalConfig against real files. The constructor resets
 * the test game and makes a fresh temp folder, and Dispose drops the global config so the next
 * test reads its file again. The tests cover typed reads, saving with section comments, number
 * formatting under a comma culture, rebuilding an unreadable file from PlayerPrefs and defaults,
 * and saving on DeInitGlobal.
 */
using System;
using System.Globalization;
using System.IO;
using CS.Settings;
using UnityEngine;
using Xunit;

public class SettingsTests : IDisposable
{
	private readonly string folder;

	public SettingsTests()
	{
		TestGame.Reset();
		// xUnit makes a new instance per test, and the GUID in the folder name keeps each test's
		// file apart.
		folder = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid());
		Directory.CreateDirectory(folder);
	}

	public void Dispose()
	{
		INI.DeInitGlobal();
	}

	[Fact]
	public void GlobalConfigReadsTypedValuesAndSavesSectionsKeysAndComments()
	{
		string path = Path.Combine(folder, "settings.ini");
		// The file opens with a comment and has no audio section.
		File.WriteAllText(path, "#a comment\n[general]\nhintTutorial=false\n[video]\ntargetFPS=144\nfov=72.5\n");
		INI.InitGlobal(path);
		INI config = INI.GlobalConfig;

		Assert.False(config.GetBool("general", "hintTutorial", true));
		Assert.Equal(144, config.GetInt("video", "targetFPS"));
		Assert.Equal(72.5f, config.GetFloat("video", "fov"));
		// A missing key returns the default passed in.
		Assert.Equal(7, config.GetInt("video", "missing", 7));

		config.SetFloat("audio", "music", 0.25f);
		config.SetBool("general", "hintTutorial", true);
		// Saving writes guidance comments for known entries. The new audio section gets its
		// comment above the header, and fov gets its range comment above the key.
		config.Save(true);

		string saved = File.ReadAllText(path);
		Assert.Contains("[general]" + Environment.NewLine + "hintTutorial=true", saved);
		Assert.Contains("#1 for default, volume values from 0-1" + Environment.NewLine + "[audio]" + Environment.NewLine + "music=0.25", saved);
		Assert.Contains("#60 for default fov, available range: 50-90" + Environment.NewLine + "fov=72.5", saved);
	}

	[Fact]
	public void DotDecimalsAndLettersBeyondAsciiSurviveLoadAndSaveUnderACommaLocale()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// German culture uses a comma as the decimal separator, so this checks that 72.5 is read
		// and 0.25 written with a dot. The finally block restores the culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			string path = Path.Combine(folder, "settings.ini");
			// The path contains a non-ASCII letter, which has to come back unchanged after the
			// save.
			File.WriteAllText(path, "[video]\nfov=72.5\n[other]\nownMusicPath=/home/zoë/Musik\n");
			INI.InitGlobal(path);
			Assert.Equal(72.5f, INI.GlobalConfig.GetFloat("video", "fov"));
			INI.GlobalConfig.SetFloat("audio", "music", 0.25f);
			INI.GlobalConfig.Save();
			Assert.Contains("music=0.25", File.ReadAllText(path));
			Assert.Contains("ownMusicPath=/home/zoë/Musik", File.ReadAllText(path));
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void UnreadableFileIsRebuiltFromPlayerPrefsAndDefaultsAndWrittenBack()
	{
		string path = Path.Combine(folder, "settings.ini");
		// A line without '=' makes the file unreadable. Sensitivity and target FPS are then taken
		// from PlayerPrefs, cameraSmooth reads 0.5 despite the stored 19, and the rest fall to
		// defaults.
		File.WriteAllText(path, "[video]\nnot a key value line\n");
		PlayerPrefs.SetFloat("mouseSens", 2.5f);
		PlayerPrefs.SetFloat("cameraSmooth", 19f);
		PlayerPrefs.SetInt("targetfps", 30);

		INI.InitGlobal(path);
		INI config = INI.GlobalConfig;

		Assert.Equal(2.5f, config.GetFloat("mouse", "sensitivity"));
		Assert.Equal(0.5f, config.GetFloat("video", "cameraSmooth"));
		Assert.Equal(30, config.GetInt("video", "targetFPS"));
		Assert.Equal(60f, config.GetFloat("video", "fov"));
		Assert.True(config.GetBool("general", "hintTutorial"));
		Assert.Equal("1920x1080", config.Get("video", "Resolution"));
		Assert.Equal(2, config.GetInt("video_custom", "ShadowQuality"));
		Assert.Contains("targetFPS=30", File.ReadAllText(path));
	}

	[Fact]
	public void DeInitGlobalSavesAndTheNextAccessReadsTheFileAgain()
	{
		// Uses the global file in streaming assets rather than the temp folder.
		string path = Path.Combine(Application.streamingAssetsPath, "settings.ini");
		INI.DeInitGlobal();
		File.WriteAllText(path, "[general]\nhintTutorial=false\n");
		Assert.False(INI.GlobalConfig.GetBool("general", "hintTutorial", true));
		INI.GlobalConfig.SetInt("video", "targetFPS", 90);

		// DeInitGlobal writes the pending 90 to disk, and the next GlobalConfig access loads the
		// rewritten file.
		INI.DeInitGlobal();
		Assert.Contains("targetFPS=90", File.ReadAllText(path));

		File.WriteAllText(path, "[general]\nhintTutorial=true\n");
		Assert.True(INI.GlobalConfig.GetBool("general", "hintTutorial"));
	}
}
