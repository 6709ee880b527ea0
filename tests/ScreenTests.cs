/*
 * Checks the screens outside the rooms: title, opening, stage select, gallery, results and
 * endings. Each test registers a scene factory that builds the minimal hierarchy and component
 * fields the manager reads, then loads it. Assertions cover the BGM clip name, talk indices,
 * created children, scene transitions and saved gallery data. Loops over Engine.Frame have frame
 * caps so that a stalled sequence fails an assertion instead of hanging.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	/// <summary>
	/// Reads the clip on the BGMsource AudioSource of Audio; a null result means the music was
	/// stopped.
	/// </summary>
	AudioClip Bgm() { return Get<AudioSource>(Audio, "BGMsource").clip; }

	[Fact]
	public void Title_plays_its_music_greets_once_after_an_unlock_and_moves_on_after_20_seconds()
	{
		Boot();
		Data.GalleryOpenFlg = true;
		TalkingFrameManager talk = null;
		TopSceneController top = null;
		Engine.AddScene("SceneTop", () => {
			GameObject title = Obj("Title");
			top = WithClips(title.AddComponent<TopSceneController>());
			talk = AddTalk(title, Obj("UI"));
		});
		Engine.LoadScene("SceneTop");
		Engine.Frame();
		Assert.Equal("BGM_Title", Bgm().name);
		Assert.True(talk.SetGetTalkFlg);
		Assert.Equal(1, talk.ReturnTextIndex);
		Assert.False(Data.GalleryOpenFlg);
		// The title logs one fixed Android plugin call string at start.
		Assert.Contains("AndroidJavaClass com.amoad.amoadsdk.unity.WallPlugin.isFirstOnToday(currentActivity)", Engine.Log);
		// At 19.8 s the title is still shown; by 20.1 s it has loaded SceneOpening.
		Run(19.8f);
		Assert.Equal("SceneTop", Application.loadedLevelName);
		Run(0.3f);
		Assert.Equal("SceneOpening", Application.loadedLevelName);
	}

	OpeningManager LoadOpening(out GameObject mojiPanel, out UISprite bubble, out UISprite face, out UIPanel charaPanel)
	{
		Boot();
		GameObject moji = null, hukidasi = null, chara = null, panelOfChara = null;
		OpeningManager op = null;
		Engine.AddScene("SceneOpening", () => {
			GameObject panel = Obj("Panel");
			Node(panel, "bg");
			Node(panel, "Chara");
			moji = Obj("MojiPanel", panel);
			moji.AddComponent<UIPanel>();
			// The character panel and the speech bubble start inactive, and the logo panel also
			// starts hidden.
			panelOfChara = Obj("CharaPanel", panel, false);
			panelOfChara.AddComponent<UIPanel>();
			chara = Node(panelOfChara, "OpChara/CharaFace").transform.parent.gameObject;
			hukidasi = Node(panelOfChara, "Hukidasi", false);
			GameObject logo = Obj("Logo", panel, false);
			logo.AddComponent<UIPanel>();
			op = WithClips(Obj("Opening", tag: "GameManager").AddComponent<OpeningManager>());
			Set(op, "PanelObj", panel, "goMojiPanel", moji, "goCharaPanel", panelOfChara, "goMoji", Node(panel, "MojiTemplate"),
				"goChara", chara, "goHukidasi", hukidasi, "goTitleLogo", logo);
		});
		Engine.LoadScene("SceneOpening");
		Engine.Frame();
		mojiPanel = moji;
		bubble = hukidasi.GetComponent<UISprite>();
		face = Sprite(chara, "CharaFace");
		charaPanel = panelOfChara.GetComponent<UIPanel>();
		return op;
	}

	[Fact]
	public void Opening_fades_its_texts_in_order_then_the_lines_and_logo_then_goes_to_the_title()
	{
		OpeningManager op = LoadOpening(out GameObject moji, out UISprite bubble, out UISprite face, out UIPanel charaPanel);
		Assert.Equal("BGM_OP1", Bgm().name);
		Run(38.5f);
		string[] texts = Enumerable.Range(0, moji.transform.childCount).Select(i => moji.transform.GetChild(i).GetComponent<UISprite>().spriteName).ToArray();
		// After 38.5 s, the text panel holds thirteen sprites named opread01 to opread13 in
		// creation order.
		Assert.Equal(Enumerable.Range(1, 13).Select(i => "opread" + i.ToString("00")), texts);
		Run(8);
		// Eight seconds later the character panel clip range is 1136 wide and the second opening
		// track is playing.
		Assert.Equal(1136, charaPanel.clipRange.w);
		Assert.Equal("BGM_OP2", Bgm().name);
		// This waits at most 1200 frames for the logo panel to appear; by then the bubble reads
		// opread18 with face partner_face6.
		for (int i = 0; i < 1200 && Get<UIPanel>(op, "uipTitleLogo") == null; i++) Engine.Frame();
		Assert.Equal("opread18", bubble.spriteName);
		Assert.Equal("partner_face6", face.spriteName);
		UIPanel logo = Get<UIPanel>(op, "uipTitleLogo");
		float made = Time.time;
		Engine.Frame();
		// The logo starts nearly transparent and reaches alpha 1 within 1.95–2.1 s, after which
		// the scene returns to SceneTop.
		Assert.True(logo.alpha < 0.1f);
		for (int i = 0; i < 600 && Application.loadedLevelName == "SceneOpening"; i++) Engine.Frame();
		Assert.Equal(1, logo.alpha, 3);
		Assert.InRange(Time.time - made, 1.95f, 2.1f);
		Assert.Equal("SceneTop", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Opening_tap_skips_to_the_title()
	{
		LoadOpening(out _, out _, out _, out _);
		Tap("TapEndingEnd");
		Assert.Equal("SceneTop", Application.loadedLevelName);
	}

	[Fact]
	public void Stage_select_offers_cleared_stages_and_the_first_uncleared()
	{
		// With stages 1 and 2 cleared, exactly three buttons appear: the two cleared stages and
		// stage 3, the first uncleared.
		Boot("1100000000");
		Prefab("Prefabs/StageSelectButton").AddComponent<GameButtonManager>();
		Vector3[] positions = Enumerable.Range(0, 10).Select(i => new Vector3(i * 10, -i, 0)).ToArray();
		GameObject grid = null;
		Engine.AddScene("SceneStageSelect", () => {
			grid = Obj("Grid");
			Set(Obj("Select").AddComponent<StageSelect>(), "ParentObj", grid, "v3ButtonPos", positions);
		});
		Engine.LoadScene("SceneStageSelect");
		Engine.Frame();
		Assert.Equal(3, grid.transform.childCount);
		for (int i = 0; i < 3; i++)
		{
			Transform button = grid.transform.GetChild(i);
			Assert.Equal("stage0" + (i + 1), button.GetComponent<UISprite>().spriteName);
			// Each button passes its 1-based stage number and takes its x from the positions array
			// by index.
			Assert.Equal(i + 1, button.GetComponent<GameButtonManager>().intArgument);
			Assert.Equal(positions[i].x, button.localPosition.x);
		}
	}

	GameObject LoadGallery(string gallery)
	{
		Boot(gallery: gallery);
		GameObject menu = Prefab("Prefabs/GalleryS/1_GalleryMenu", "Grid");
		Child(menu, "Grid").AddComponent<UIGrid>();
		Set(menu.AddComponent<GalleryMenu>(), "ParentObj", Child(menu, "Grid"));
		Prefab("Prefabs/GalleryS/GakkeryButton", "NotButton").AddComponent<GameButtonManager>();
		// Plates 4 to 6 get a Childgallery sprite that the viewer animates; plates 1 to 3 get
		// none.
		for (int i = 1; i <= 6; i++)
			if (i < 4) Prefab("Prefabs/GalleryS/gallery" + i);
			else Prefab("Prefabs/GalleryS/gallery" + i, "Childgallery");
		GameObject parent = null;
		Engine.AddScene("SceneGallery", () => {
			parent = Obj("Parent");
			Node(parent, "Button", false);
			Set(WithClips(Obj("Gallery", tag: "GameManager").AddComponent<GalleryManager>()), "ParentObj", parent,
				"Gallery1spriteName", Faces("g4_"), "Gallery2spriteName", Faces("g5_"));
		});
		Engine.LoadScene("SceneGallery");
		// Two frames are run so that the menu and its grid entries exist before the tests inspect
		// them.
		Engine.Frame();
		Engine.Frame();
		return parent;
	}

	[Fact]
	public void Gallery_menu_unlocks_owned_plates_opens_cycles_and_closes()
	{
		GameObject parent = LoadGallery("100100");
		Transform grid = parent.transform.FindChild("1_GalleryMenu(Clone)/Grid");
		Assert.Equal(6, grid.childCount);
		// Gallery "100100" owns slots 1 and 4, so only those entries lack the NotButton overlay.
		Assert.Equal(new[] { false, true, true, false, true, true }, Enumerable.Range(1, 6).Select(i => grid.FindChild("gallery" + i + "/NotButton") != null));
		Assert.Equal("BGM_Sound", Bgm().name);

		// Opening plate 4 replaces the menu with the viewer. The face cycles from g4_0 to g4_1
		// after 1.05 s, and ChangeGallery jumps to g4_3.
		Tap("OpenGallery", number: 4);
		Assert.True(Child(parent, "Button").activeSelf);
		Assert.Null(Child(parent, "1_GalleryMenu(Clone)"));
		UISprite face = Sprite(parent, "gallery4(Clone)/Childgallery");
		Assert.Equal("g4_0", face.spriteName);
		Run(1.05f);
		Assert.Equal("g4_1", face.spriteName);
		Tap("ChangeGallery", "gallery4");
		Assert.Equal("g4_3", face.spriteName);

		// Closing hides the viewer button, destroys the plate clone and rebuilds all six menu
		// entries.
		Tap("CloseGallery");
		Engine.Frame();
		Assert.False(Child(parent, "Button").activeSelf);
		Assert.Null(Child(parent, "gallery4(Clone)"));
		Assert.Equal(6, parent.transform.FindChild("1_GalleryMenu(Clone)/Grid").childCount);
	}

	[Theory]
	[InlineData("111111", true)]
	[InlineData("111110", false)]
	public void Gallery_secrets_need_all_six_plates(string gallery, bool secret)
	{
		GameObject parent = LoadGallery(gallery);
		Tap("OpenGallery", number: 5);
		Tap("ChangeGallery", "gallery5");
		// With all six plates owned, plate 5 changes to g5_3 and plate 6's hidden child appears;
		// otherwise plate 5 shows g5_6 and the child stays hidden.
		Assert.Equal(secret ? "g5_3" : "g5_6", Sprite(parent, "gallery5(Clone)/Childgallery").spriteName);
		Tap("CloseGallery");
		Tap("OpenGallery", number: 6);
		GameObject hidden = Child(parent, "gallery6(Clone)/Childgallery");
		Assert.False(hidden.activeSelf);
		Tap("ChangeGallery", "gallery6");
		Assert.Equal(secret, hidden.activeSelf);
	}

	[Fact]
	public void Results_play_their_music_once()
	{
		Boot();
		Engine.AddScene("SceneResults", () => WithClips(Obj("Results").AddComponent<ResultsManager>()));
		Engine.LoadScene("SceneResults");
		Engine.Frame();
		Assert.Equal("BGM_CM", Bgm().name);
		// Results music plays once, so the BGM source is not set to loop.
		Assert.False(Get<AudioSource>(Audio, "BGMsource").loop);
	}

	GameObject LoadEnding(string type, out TalkingFrameManager talk, string gallery = null)
	{
		Boot(gallery: gallery);
		// The ending type is set before the scene loads, since EndingManager reads it on start.
		Data.stEndType = type;
		foreach (string end in new[] { "End2BAD", "End3Normal", "End4Happy" })
			Prefab("Ending/" + end, "ChildPanel/Bg", "ChildPanel/Moji_1", "ChildPanel/Moji_2");
		GameObject panel = null;
		TalkingFrameManager frame = null;
		Engine.AddScene("SceneEnding", () => {
			panel = Obj("Panel");
			GameObject host = Obj("Ending", tag: "GameManager");
			frame = AddTalk(host, panel);
			Set(WithClips(host.AddComponent<EndingManager>()), "PanelObj", panel);
		});
		Engine.LoadScene("SceneEnding");
		Engine.Frame();
		talk = frame;
		return panel;
	}

	[Fact]
	public void Normal_ending_talks_changes_music_rolls_credits_and_unlocks_its_plate()
	{
		GameObject panel = LoadEnding("Normal", out TalkingFrameManager talk);
		Assert.Equal("BGM_END0", Bgm().name);
		Assert.Equal(10, talk.ReturnTextIndex);
		for (int i = 0; i < 3; i++) Tap("EndFrameTap");
		Assert.Equal("BGM_END0_1", Bgm().name);
		Tap("EndFrameTap");
		Tap("EndFrameTap");
		Assert.Null(Bgm());
		// The sixth tap starts BGM_END2, ends the talk and disables the game buttons while the
		// credits roll.
		Tap("EndFrameTap");
		Assert.Equal("BGM_END2", Bgm().name);
		Assert.False(talk.SetGetTalkFlg);
		Assert.False(AppMainManager.MsGameButtonFlg());
		GameObject credits = Child(panel, "End3Normal(Clone)");
		GameObject moji2 = Child(credits, "ChildPanel/Moji_2");
		// At 20.5 s the first credit text has been destroyed; 1.5 s later the background is at
		// full colour, Moji_2 is fully shown and the buttons are back on.
		Run(20.5f);
		Assert.Null(Child(credits, "ChildPanel/Moji_1"));
		Run(1.5f);
		Assert.Equal(1, credits.GetComponent<UISprite>().color.r);
		Assert.True(moji2.activeSelf);
		Assert.Equal(1, moji2.GetComponent<UISprite>().alpha);
		Assert.True(AppMainManager.MsGameButtonFlg());

		// Leaving writes '1' to GalleryData index 1 for Normal, raises GalleryOpenFlg and returns
		// to SceneTop.
		Tap("TapEndingEnd");
		Engine.Frame();
		Assert.Equal('1', Data.ReturnGameOnlyData("GalleryData", 1));
		Assert.True(Data.GalleryOpenFlg);
		Assert.Equal("SceneTop", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData("Bad", 1, 0)]
	[InlineData("Happy", 17, 2)]
	public void Each_ending_starts_at_its_own_line_and_unlocks_its_slot_once(string type, int firstLine, int slot)
	{
		LoadEnding(type, out TalkingFrameManager talk);
		Assert.Equal(firstLine, talk.ReturnTextIndex);
		Tap("TapEndingEnd");
		Assert.Equal('1', Data.ReturnGameOnlyData("GalleryData", slot));
		Assert.True(Data.GalleryOpenFlg);

		// Replaying with the slot already unlocked leaves GalleryOpenFlg false, so the flag is
		// raised only on a new unlock.
		Data.GalleryOpenFlg = false;
		Engine.LoadScene("SceneEnding");
		Engine.Frame();
		Tap("TapEndingEnd");
		Assert.False(Data.GalleryOpenFlg);
	}
}
