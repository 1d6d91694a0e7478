// The start: plays the host's part, as Unity's player does on a phone. It registers the scenes in build
// order, builds the start scene (FirstScenceUI and its inspector fields), lets the phone stand-in answer
// the activity's calls, runs the engine loop and prints what the game logs. `--fresh` starts from a new save.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		bool fresh = Array.IndexOf(args, "--fresh") >= 0;
		string save = fresh
			? Path.Combine(Path.GetTempPath(), "plane-shooter-" + Guid.NewGuid().ToString("N"))
			: Environment.GetEnvironmentVariable("GAME_SAVE_DIR")
				?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "plane-shooter");
		EngineHost.Reset(save);
		EngineHost.EchoLog = true;
		EngineHost.AndroidActivity = new Device.PhoneActivity();
		bool found = PlayerPrefs.HasKey("Key_First_RUN");
		Console.WriteLine("save: " + save + (found ? " (found: set-up skipped)" : " (new: set up on this run)"));

		EngineHost.RegisterScene("Start", BuildStartScene);
		EngineHost.RegisterScene("MainUI", BuildMainUI);
		EngineHost.RegisterScene("LoadingScence", null);
		foreach (string level in DataConfigs.LevelName) EngineHost.RegisterScene(level, null);
		EngineHost.RegisterScene("Level_Study", null);
		EngineHost.RegisterScene("Level_06_end", null);

		EngineHost.LoadFirstScene();
		string scene = Application.loadedLevelName;
		Console.WriteLine("loaded scene: " + scene);
		Console.WriteLine("device check: saved id " + DataManager.GetDeviceUniqueIdentifier() + ", this phone " + PlatformPlugin.m_Plugins.GetDeviceUniqueIdentifier());
		Console.WriteLine("gold " + DataManager.GetInstance().Value_Gold_Count + ", sound from the phone: " + DataManager.SoundState);
		EngineHost.Step();
		Console.WriteLine("login days in a row: " + DataManager.GetSavedInt("Key_SeriesLoginDays"));
		for (int frame = 0; frame < 150; frame++)
		{
			EngineHost.Step();
			System.Threading.Thread.Sleep(1000 / 30);	// at a phone's pace, so the score server's answer arrives in the run
			if (Application.loadedLevelName == scene) continue;
			scene = Application.loadedLevelName;
			Console.WriteLine("loaded scene: " + scene + " after " + Time.realtimeSinceStartup.ToString("0.0") + " s");
		}
		if (fresh) Directory.Delete(save, true);	// a fresh run's save is not kept
	}

	static void BuildStartScene()
	{
		var go = new GameObject("FirstScence");
		go.SetActive(false);
		var ui = go.AddComponent<FirstScenceUI>();
		ui.stretch = new GameObject("Background").AddComponent<UIStretch>();
		ui.sprite = new GameObject("Logo");
		ui.tweens = new UITweener[0];
		ui.UIBackgroundSound = new GameObject("UIBackgroundSound");
		new GameObject("PluginsManager").AddComponent<PluginsManager>();
		go.SetActive(true);
	}

	// MainUIControl with its windows, labels and tabs as blank objects, so that its Start runs on arrival.
	static void BuildMainUI()
	{
		var go = new GameObject("MainUI");
		go.SetActive(false);
		var menu = go.AddComponent<MainUIControl>();
		foreach (FieldInfo f in typeof(MainUIControl).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.FieldType == typeof(GameObject)) f.SetValue(menu, Blank(f.Name, go));
			else if (f.FieldType == typeof(UILabel) || f.FieldType == typeof(UIToggle))
				f.SetValue(menu, Blank(f.Name, go).AddComponent(f.FieldType));
		}
		go.SetActive(true);
	}

	static GameObject Blank(string name, GameObject parent)
	{
		var blank = new GameObject(name);
		blank.transform.parent = parent.transform;
		blank.SetActive(false);
		return blank;
	}
}
