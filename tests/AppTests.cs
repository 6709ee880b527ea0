/*
 * Checks the app-wide managers that the boot scene builds: saved progress, sound channels, and the
 * button taps that reach objects, load scenes or open links. Each test boots through GameTest,
 * then drives taps, frames and seconds and reads back PlayerPrefs, private fields or the engine
 * log. Recorder is added to a GameManager-tagged object or to the AppManager so that the messages
 * sent to each can be compared in order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Receives the messages that buttons and behaviours send, and notes them.</summary>
public class Recorder : MonoBehaviour
{
	public List<string> Calls = new List<string>();
	/// <summary>
	/// The handlers are private and are reached by name through SendMessage; each adds one line
	/// with its argument.
	/// </summary>
	void Arr(string[] values) { Calls.Add("arr " + string.Join(",", values)); }
	void Num(int value) { Calls.Add("num " + value); }
	void Str(string value) { Calls.Add("str " + value); }
	void None() { Calls.Add("none"); }
	void HideObjPracticeArg(string value) { Calls.Add("arg " + value); }
}

public class AppTests : GameTest
{
	[Fact]
	public void Boot_keeps_the_first_AppManager_loads_saves_and_unlocks_buttons()
	{
		Boot(stages: "1111111111");
		Assert.NotNull(Get<AudioSource>(Audio, "BGMsource"));
		Assert.All(Get<AudioSource[]>(Audio, "SEsource"), Assert.NotNull);
		Assert.True(Data.GameOneClear);
		Assert.True(AppMainManager.MsGameButtonFlg());

		// Loading SceneTop builds a second tagged AppManager. After one frame only one is left and
		// App, the first, is still alive, so the newcomer is the one removed.
		Engine.AddScene("SceneTop", () => NewAppManager());
		// Clearing the button flag first shows that the load and frame set it back to true.
		AppMainManager.MsGameButtonFlg(false);
		Engine.LoadScene("SceneTop");
		Engine.Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("AppManager"));
		Assert.True(App);
		Assert.True(AppMainManager.MsGameButtonFlg());
	}

	[Fact]
	public void Save_data_is_seeded_kept_across_a_restart_and_edited_flag_by_flag()
	{
		Boot();
		Assert.Equal("0000000000", PlayerPrefs.GetString("StageData"));
		// Index 2 of "0000000000" becomes '1', giving "0010000000".
		Data.SAVEGameDate("StageData", 2);
		Assert.Equal("0010000000", Data.ReturnGameData("StageData"));

		// The engine is reset but the same save file is reused, which acts as a restart, so the
		// edited string has to come back from the file.
		Engine.Reset();
		Engine.Echo = false;
		PlayerPrefs.Use(SaveFile);
		Boot();
		Assert.Equal("0010000000", Data.ReturnGameData("StageData"));
		Assert.Equal('1', Data.ReturnGameOnlyData("StageData", 2));
		Assert.Equal("01", Data.ReturnLatestStageData());

		Data.setAllPlayerPrefs();
		Assert.Equal("111111", PlayerPrefs.GetString("GalleryData"));
		Data.deleteAllPlayerPrefs();
		Assert.Equal("0000000000", PlayerPrefs.GetString("StageData"));
		Assert.Equal("000000", Data.ReturnGameData("GalleryData"));
	}

	[Theory]
	[InlineData("1100000000", "03")]
	[InlineData("1111111110", "10")]
	[InlineData("1111111111", "10")]
	public void Latest_stage_is_the_first_unplayed_one_or_ten(string stages, string latest)
	{
		// The first '0' picks the stage: in "1100000000" it sits at index 2, so the answer is
		// "03"; with only index 9 unplayed, or none, the answer is "10".
		Boot(stages);
		Assert.Equal(latest, Data.ReturnLatestStageData());
	}

	[Fact]
	public void Unknown_save_names_give_nothing_and_save_nothing()
	{
		Boot();
		Assert.Equal(' ', Data.ReturnGameOnlyData("Coins", 0));
		Assert.Equal("", Data.ReturnGameData("Coins"));
		Data.SAVEGameDate("Coins", 0);
		Assert.Contains("Don't_SAVE-DATA", Engine.Log);
		Assert.False(PlayerPrefs.HasKey("Coins"));
	}

	[Fact]
	public void Sound_plays_bgm_once_and_shares_two_se_channels()
	{
		Boot();
		AudioClip bgm = Clip("bgm"), a = Clip("a"), b = Clip("b"), c = Clip("c");
		AudioSource music = Get<AudioSource>(Audio, "BGMsource");
		AudioSource[] se = Get<AudioSource[]>(Audio, "SEsource");
		Audio.PlayBGM(bgm, 0.5f, false);
		Run(0.8f);
		// Asking again for the clip already playing does not restart it: the one-second clip
		// started at 0 has stopped by 1.2 s.
		Audio.PlayBGM(bgm);
		Run(0.4f);
		Assert.False(music.isPlaying);
		Audio.PlayBGM(Clip("loop"));
		Run(2);
		Assert.True(music.isPlaying);

		Audio.PlaySE(a);
		Audio.PlaySE(b);
		Assert.True(se[0].isPlaying && se[1].isPlaying);
		Audio.PlaySE(c);
		Assert.Same(c, se[0].clip);
		Run(0.5f);
		// This fourth clip lands on se[1] at 0.5 s, so at 1.2 s se[1] still plays while c, started
		// on se[0] at 0, has ended.
		Audio.PlaySE(b);
		Run(0.7f);
		Assert.True(se[1].isPlaying);
		Assert.False(se[0].isPlaying);
		// b gets its one-second length, but a gets 0, since c took a's channel.
		Assert.Equal(1, Audio.ReturnSELength(b));
		Assert.Equal(0, Audio.ReturnSELength(a));

		Audio.PlayVoice(a);
		Assert.Equal(1, Audio.ReturnVoiceLength(a));
		Audio.StopALLAusio();
		Assert.Null(music.clip);
		Assert.All(se.Concat(Get<AudioSource[]>(Audio, "VoiceSource")), s => Assert.Null(s.clip));
	}

	[Fact]
	public void Taps_reach_the_asked_object_in_each_argument_form()
	{
		Boot();
		Recorder game = Obj("Room", tag: "GameManager").AddComponent<Recorder>();
		Recorder app = App.AddComponent<Recorder>();
		// The array form passes the number and then the string, received as "3,key". The last tap,
		// sent to the AppManager, reaches only that Recorder.
		Tap("Arr", "key", 3, arr: true);
		Tap("Num", number: 7);
		Tap("Str", "s");
		Tap("None");
		Tap("None", app: true);
		Assert.Equal(new[] { "arr 3,key", "num 7", "str s", "none" }, game.Calls);
		Assert.Equal(new[] { "none" }, app.Calls);
	}

	[Fact]
	public void Locked_or_empty_buttons_do_nothing_unless_they_ignore_the_lock()
	{
		Boot();
		Recorder game = Obj("Room", tag: "GameManager").AddComponent<Recorder>();
		// An empty function name sends nothing, and neither does a tap while the flag is cleared;
		// DoNotUseflags lets the last tap through, and no error is logged.
		Tap("");
		AppMainManager.MsGameButtonFlg(false);
		Tap("None");
		Tap("Num", number: 1, always: true);
		Assert.Equal(new[] { "num 1" }, game.Calls);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData("AppLoadTitle", 0, "SceneTop")]
	[InlineData("AppLoadStart", 0, "Stage03")]
	[InlineData("AppLoadNextStage", 0, "Stage05")]
	[InlineData("AppLoadSelectStart", 7, "Stage07")]
	[InlineData("AppLoadStageSelect", 0, "SceneStageSelect")]
	[InlineData("AppLoadReStart", 0, "Stage04")]
	[InlineData("AppLoadIllustratedBook", 0, "SceneGallery")]
	public void Scene_buttons_load_their_scene_through_SceneLoad(string function, int number, string scene)
	{
		// With stages "1100000000" the start button picks Stage03, the first unplayed stage. Next
		// and restart use the stage numbers set below, and select uses the tapped number.
		Boot("1100000000");
		Data.ReturnNowStageNo = "04";
		Data.ReturnNextStageNo = "05";
		Tap(function, number: number, app: true);
		// Each button first loads SceneLoad, which moves on to the target scene one frame later;
		// the AppManager survives both loads.
		Assert.Equal("SceneLoad", Application.loadedLevelName);
		Engine.Frame();
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.True(App);
	}

	[Fact]
	public void Results_button_loads_the_results_scene()
	{
		Boot();
		Obj("Results", tag: "GameManager").AddComponent<BtnMoveResultsController>();
		Tap("MoveResultsActionNomal");
		Assert.Equal("SceneResults", Application.loadedLevelName);
	}

	[Fact]
	public void Link_buttons_open_the_browser_and_the_wall_ad()
	{
		Boot();
		Tap("callLine", app: true);
		Assert.Equal("http://links.example/line", Application.lastURL);
		Tap("callTwitter", app: true);
		Assert.Equal("http://links.example/twitter", Application.lastURL);
		Tap("callReview", app: true);
		Assert.Equal("http://links.example/review", Application.lastURL);
		Tap("callAppliPromotion", app: true);
		Assert.Contains("AndroidJavaClass com.amoad.amoadsdk.unity.WallPlugin.showWall(currentActivity)", Engine.Log);
	}
}
