// The start: does the engine's part for the boot scene and the first taps, as the engine would on
// a phone. Usage: dotnet run --project examples/Host [save file]
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		string save = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		Engine.Reset();
		PlayerPrefs.Use(save);
		Console.WriteLine(PlayerPrefs.HasKey("StageData") ? "Saved data found in " + save : "No saved data yet in " + save);

		Engine.AddScene("SceneTop", () => {
			GameObject top = new GameObject("TopScene");
			top.AddComponent<TopSceneController>();
			top.AddComponent<TalkingFrameManager>();
		});
		Engine.AddScene("SceneLoad", () => new GameObject("SceneLoad").AddComponent<SceneLoadManager>());

		GameObject app = null;
		Engine.Build(() => {
			app = new GameObject("AppManager") { tag = "AppManager" };
			GameDataManager data = app.AddComponent<GameDataManager>();
			SetEntry(data.C_GameData[0], "StageData", "0000000000");
			SetEntry(data.C_GameData[1], "GalleryData", "000000");
			app.AddComponent<AudioManager>();
			app.AddComponent<BtnActController>();
			app.AddComponent<AppMainManager>();
		});
		Console.WriteLine("StageData = " + app.GetComponent<GameDataManager>().ReturnGameData("StageData"));

		Engine.LoadScene("SceneTop");
		GameObject start = new GameObject("StartButton");
		GameButtonManager button = start.AddComponent<GameButtonManager>();
		button.functionName = "AppLoadStart";
		Engine.Set(button, "UseBtnActBtnActController", true);
		Engine.Frame();
		Console.WriteLine("Tap: " + button.functionName);
		start.SendMessage("OnClick");
		for (int frame = 0; frame < 60 && Application.loadedLevelName != "Stage01"; frame++) Engine.Frame();
		Console.WriteLine("Now in " + Application.loadedLevelName);
	}

	static void SetEntry(GameDataManager.ClassGameData entry, string name, string initial)
	{
		entry.PrsDataName = name;
		Engine.Set(entry, "PrsDataInit", initial);
	}
}
