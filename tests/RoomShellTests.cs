/*
 * Exercises the shared room shell through the GameTest harness. Each test boots, loads a "Room"
 * scene with any extra nodes it needs, and drives it by tapping handler names or calling manager
 * methods directly. Simulated time advances with Run or Engine.Frame, and the tests assert on view
 * indices, sprite names, button bindings and the hierarchy. The areas covered are view wrapping
 * with zoom-driven footer arrows, the plate bar, item slots, zoom depth stacking, the CSV-fed
 * dialogue frame and the hint panel. State carries across steps within a test, so the order of
 * taps is part of what is checked.
 */
using UnityEngine;
using Xunit;

public class RoomShellTests : GameTest
{
	[Fact]
	public void Room_views_wrap_arrows_follow_zoom_and_the_side_door_opens()
	{
		Boot();
		// DoorL and DoorR are added to View0 before load so that the side-door animation later has
		// the nodes whose final x positions are asserted.
		LoadRoom("Room", null, 0, r => {
			Node(r.Views[0], "DoorL");
			Node(r.Views[0], "DoorR");
		});
		GameButtonManager left = R.Left.GetComponent<GameButtonManager>();
		// From view 0, Left wraps to view 3 and shows only that view; Right from 3 wraps back to
		// 0, so both ends of the ring are covered.
		Tap("baseFooterViewChangeClick", "Left");
		Assert.Equal(3, R.Game.ViewNumber);
		Assert.True(R.Views[3].activeSelf && !R.Views[0].activeSelf);
		Tap("baseFooterViewChangeClick", "Right");
		Assert.Equal(0, R.Game.ViewNumber);

		// Opening a zoom rebinds the left footer arrow to BaseZoomEnd with a cancel sprite; ending
		// the zoom restores the StFooterViewChangeClick binding with its "Left" argument and the
		// right arrow's sprite.
		R.Zoomer.BaseZoomStart("Zoom/Tool0", 10);
		Assert.Equal("BaseZoomEnd", left.functionName);
		Assert.Equal("play_camera_cancel", R.Left.GetComponent<UISprite>().spriteName);
		Tap("BaseZoomEnd");
		Assert.Equal("StFooterViewChangeClick", left.functionName);
		Assert.Equal("Left", left.strArgument);
		Assert.Equal("play_camera_rite", R.Right.GetComponent<UISprite>().spriteName);

		// Buttons are switched off before the door plays; the final assertion shows the finished
		// animation turns them back on.
		AppMainManager.MsGameButtonFlg(false);
		R.Game.BaseDoorOpenAnime("Side");
		// At 3.5 s the escape flag is still false. After 4.5 s in total, the doors sit at -165 and
		// +165, the panel x is back at zero and EscapeFlg is set.
		Run(3.5f);
		Assert.False(R.Game.EscapeFlg);
		Run(1);
		Assert.Equal(-165, Child(R.Views[0], "DoorL").transform.localPosition.x);
		Assert.Equal(165, Child(R.Views[0], "DoorR").transform.localPosition.x);
		Assert.Equal(Vector3.zero.x, R.Panel.transform.localPosition.x);
		Assert.True(R.Game.EscapeFlg);
		Assert.True(AppMainManager.MsGameButtonFlg());
	}

	[Fact]
	public void Plate_bar_opens_from_the_menu_and_shows_owned_plates()
	{
		Boot();
		// HeaderBg2 is registered with six plate children; the bar and palate6 start hidden so
		// that CollectionClick must actively reveal owned plates.
		GameObject bar = Prefab("Prefabs/HeaderBg2", "platebar/palate1", "platebar/palate2", "platebar/palate3", "platebar/palate4", "platebar/palate5", "platebar/palate6");
		Child(bar, "platebar").SetActive(false);
		Child(bar, "platebar/palate6").SetActive(false);
		LoadRoom("Room", null, 0);
		// Plate number 2 is stored as '1' at GalleryData index 2; the bar then shows palate3 for
		// it and palate6 for plate 5, while palate1 stays hidden.
		Tap("BassGetPlate", number: 2);
		Tap("BassGetPlate", number: 5);
		Assert.Equal('1', Data.ReturnGameOnlyData("GalleryData", 2));

		// Menu option 1 hides the menu bar and instantiates HeaderBg2 under the header; option 2
		// brings the bar back and destroys that clone.
		Tap("MenuButtonClick", number: 1);
		Assert.False(R.MenuBar.activeSelf);
		GameObject plates = Child(R.Header, "HeaderBg2(Clone)/platebar");
		Tap("CollectionClick");
		Assert.True(plates.activeSelf);
		Assert.True(Child(plates, "palate3").activeSelf);
		Assert.False(Child(plates, "palate1").activeSelf);
		Assert.True(Child(plates, "palate6").activeSelf);

		Tap("MenuButtonClick", number: 2);
		Assert.True(R.MenuBar.activeSelf);
		Assert.Null(Child(R.Header, "HeaderBg2(Clone)"));
	}

	[Fact]
	public void Items_fill_free_slots_highlight_then_zoom_and_free_their_slot_when_used()
	{
		Boot();
		LoadRoom("Room", null, 5);
		// The first pickup lands in slot 0 with the item's icon sprite and atlas, and binds the
		// slot button to baseIconItemChoiceOn with the key and slot index 0.
		Assert.True(R.Items.baseItemGet("Item1"));
		GameObject slot0 = R.FooterIcons[0];
		Assert.True(slot0.activeSelf);
		Assert.Equal("icon_Item1", slot0.GetComponent<UISprite>().spriteName);
		Assert.Same(Item(R, "Item1").uiAtlas, slot0.GetComponent<UISprite>().atlas);
		GameButtonManager button = slot0.GetComponent<GameButtonManager>();
		Assert.Equal(("baseIconItemChoiceOn", "Item1", 0), (button.functionName, button.strArgument, button.intArgument));
		// Each pickup is followed by BaseZoomEnd before the next; four items fill the footer, so
		// the fifth pickup returns false.
		Tap("BaseZoomEnd");
		foreach (string key in new[] { "Item2", "Item3", "Item4" }) Assert.True(R.Items.baseItemGet(key));
		Tap("BaseZoomEnd");
		Assert.False(R.Items.baseItemGet("Item5"));
		// Deleting a key that was never stored leaves the occupied slot 0 untouched.
		R.Items.baseIconItemDelete("Item5");
		Assert.True(slot0.activeSelf);

		// The first click on a held item only selects it, setting boChoiceFlg and adding an
		// FChoice marker without opening the zoom; a second click opens its zoom clone and shows
		// talk line "line2".
		R.FooterIcons[1].SendMessage("OnClick");
		Engine.Frame();
		Assert.True(Item(R, "Item2").boChoiceFlg);
		Assert.NotNull(Child(R.FooterIcons[1], "FChoice(Clone)"));
		Assert.False(R.Zoom.activeSelf);
		R.FooterIcons[1].SendMessage("OnClick");
		Engine.Frame();
		Assert.NotNull(Child(R.Zoom, "Item2(Clone)"));
		Assert.Equal("line2", Child(R.Anchor, "3_Talk/Text").GetComponent<UILabel>().text);

		// Removing Item2 empties slot 1, and the pending Item5 then fits and reuses that freed
		// slot rather than being refused.
		R.Items.baseIconItemDelete("Item2");
		Assert.False(R.FooterIcons[1].activeSelf);
		Assert.True(R.Items.baseItemGet("Item5"));
		Assert.Equal("Item5", R.FooterIcons[1].GetComponent<GameButtonManager>().strArgument);
	}

	[Fact]
	public void Zoom_levels_stack_by_depth_replace_at_the_same_depth_and_unwind()
	{
		Boot();
		LoadRoom("Room", null, 0);
		foreach (string name in new[] { "A", "B", "C" }) Prefab("Zoom/" + name);
		UISprite backdrop = R.ZoomBg.GetComponent<UISprite>();
		// The backdrop depth is preset to 15 so that it can be shown as restored only when every
		// zoom level is closed.
		backdrop.depth = 15;
		// A zoom at depth 10 puts the backdrop at 10 and the zoom sprite one above it, at 11.
		R.Zoomer.BaseZoomStart("Zoom/A", 10);
		GameObject a = Child(R.Zoom, "A(Clone)");
		Assert.Equal((10, 11), (backdrop.depth, a.GetComponent<UISprite>().depth));
		// With false as the third argument, the deeper B hides A instead of replacing it; C at the
		// same depth 20 replaces B, which is gone after one frame.
		R.Zoomer.BaseZoomStart("Zoom/B", 20, false);
		Assert.False(a.activeSelf);
		R.Zoomer.BaseZoomStart("Zoom/C", 20);
		Engine.Frame();
		Assert.Null(Child(R.Zoom, "B(Clone)"));
		Assert.NotNull(Child(R.Zoom, "C(Clone)"));

		// BaseZoomEnd pops one level: C is destroyed, A is shown again and the backdrop returns to
		// depth 10 and stays visible.
		Tap("BaseZoomEnd");
		Assert.Equal(10, backdrop.depth);
		Assert.True(a.activeSelf);
		Assert.Null(Child(R.Zoom, "C(Clone)"));
		Assert.True(R.ZoomBg.activeSelf);

		R.Zoomer.BaseZoomStart("Zoom/B", 30);
		// BaseZoomALLEnd clears every level, puts the backdrop back at its original 15, hides it
		// and restores the footer arrow binding.
		Tap("BaseZoomALLEnd");
		Assert.Equal(15, backdrop.depth);
		Assert.False(R.ZoomBg.activeSelf);
		Assert.Equal(0, R.Zoom.transform.childCount);
		Assert.Equal("StFooterViewChangeClick", R.Left.GetComponent<GameButtonManager>().functionName);

		// Opening a shallower depth after a deeper one leaves nothing underneath, so a single
		// BaseZoomEnd empties the zoom root.
		R.Zoomer.BaseZoomStart("Zoom/A", 20);
		R.Zoomer.BaseZoomStart("Zoom/B", 10);
		Tap("BaseZoomEnd");
		Assert.False(R.ZoomBg.activeSelf);
		Assert.Equal(0, R.Zoom.transform.childCount);
	}

	/// <summary>
	/// Each row holds text, speaker, face, placement, a continuation column and a final column. Row
	/// 0's "Next" lets a tap advance to row 1, and "@" shows as a line break ("Hello\nthere").
	/// </summary>
	const string TalkCsv = "Hello@there,Zyosyu,Face02,Left,Next,-\nHi,Falao,Face01,Right,,-\nAlone,Zyosyu,Face03,NoStand,,-\nAgain,Zyosyu,Face02,Right,,-\n";

	/// <summary>
	/// Builds a Talk scene holding a GameManager-tagged talker and a UI root, and hands back the
	/// manager and the UI's 3_Talk frame.
	/// </summary>
	TalkingFrameManager LoadTalk(out GameObject frame)
	{
		Boot();
		TalkingFrameManager talk = null;
		GameObject ui = null;
		Engine.AddScene("Talk", () => talk = AddTalk(Obj("Talker", tag: "GameManager"), ui = Obj("UI"), TalkCsv));
		Engine.LoadScene("Talk");
		frame = Child(ui, "3_Talk");
		return talk;
	}

	[Fact]
	public void Dialogue_shows_rows_with_speakers_placed_and_listeners_dimmed_until_a_row_ends_it()
	{
		TalkingFrameManager talk = LoadTalk(out GameObject frame);
		talk.StartTalking(0);
		// Row 0 is a Left speaker, so it uses the wide window and places Zyosyu's figure at x
		// -200.
		Assert.True(Child(frame, "10_windowALLBoCor").activeSelf);
		Assert.Equal("Hello\nthere", Child(frame, "Text").GetComponent<UILabel>().text);
		GameObject zyosyu = Child(frame, "Zyosyu(Clone)");
		Assert.Equal("face3", Sprite(zyosyu, "CharaFace").spriteName);
		Assert.Equal(-200, Child(zyosyu, "Chara").transform.localPosition.x);

		// The tap follows row 0's continuation to row 1. Falao stands at +200 at full colour,
		// while the previous speaker is dimmed to red 0.5.
		Tap("FrameTap");
		GameObject falao = Child(frame, "Falao(Clone)");
		Assert.Equal(200, Child(falao, "Chara").transform.localPosition.x);
		Assert.Equal(0.5f, Sprite(zyosyu, "Chara").color.r);
		Assert.Equal(1, Sprite(falao, "Chara").color.r);
		Run(1.05f);
		Assert.Equal("face1", Sprite(falao, "CharaFace").spriteName);

		// Row 1 has no continuation, so this tap closes the frame, clears the text, destroys the
		// portrait and clears SetGetTalkFlg.
		Tap("FrameTap");
		Assert.False(frame.activeSelf);
		Assert.Equal("", Child(frame, "Text").GetComponent<UILabel>().text);
		Assert.Null(Child(frame, "Falao(Clone)"));
		Assert.False(talk.SetGetTalkFlg);
	}

	[Fact]
	public void Dialogue_hides_a_listener_in_the_speakers_place_and_a_NoStand_portrait()
	{
		TalkingFrameManager talk = LoadTalk(out GameObject frame);
		talk.StartTalking(1);
		// Row 3 puts Zyosyu on the Right where Falao stood, so Falao's figure is disabled while
		// Zyosyu's stays shown.
		talk.StartTalking(3);
		Assert.False(Sprite(frame, "Falao(Clone)/Chara").enabled);
		Assert.True(Sprite(frame, "Zyosyu(Clone)/Chara").enabled);
		// NoStand row 2 swaps to the plain 10_window and hides the portrait; the standing row 3
		// afterwards hides 10_window again.
		talk.StartTalking(2);
		Assert.True(Child(frame, "10_window").activeSelf);
		Assert.False(Child(frame, "10_windowALLBoCor").activeSelf);
		Assert.False(Sprite(frame, "Zyosyu(Clone)/Chara").enabled);
		talk.StartTalking(3);
		Assert.False(Child(frame, "10_window").activeSelf);
	}

	[Fact]
	public void Hint_panel_names_the_stage_slides_its_character_in_and_closes()
	{
		Boot();
		GameObject hint = Prefab("Prefabs/5_Hint", "Moji", "HintChara/Chara", "HintChara/CharaFace");
		// The mini face switcher gets its sprite list and default face, and HintManager gets its
		// character and text nodes.
		Set(Child(hint, "HintChara").AddComponent<SwitchCharaFaceMini>(), "stCharaFaceName", Faces("mini"), "DefortFise", "Face02");
		Set(hint.AddComponent<HintManager>(), "goChara", Child(hint, "HintChara"), "goHintMoji", Child(hint, "Moji"));
		LoadRoom("Room", null, 0);
		// The stage number "03" selects the "hint03" text sprite; after 0.4 s the character has
		// slid to x 125 showing "mini3".
		Data.ReturnNowStageNo = "03";
		Tap("HintClick");
		Engine.Frame();
		GameObject panel = Child(R.Anchor, "5_Hint(Clone)");
		Assert.Equal("hint03", Sprite(panel, "Moji").spriteName);
		Run(0.4f);
		Assert.Equal(125, Child(panel, "HintChara").transform.localPosition.x);
		Assert.Equal("mini3", Sprite(panel, "HintChara/CharaFace").spriteName);
		panel.SendMessage("CloseHint");
		Engine.Frame();
		Assert.Null(Child(R.Anchor, "5_Hint(Clone)"));
	}
}
