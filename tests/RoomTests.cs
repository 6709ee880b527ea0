/*
 * Plays each stage scene from load to exit through the harness. Each test loads a stage with its
 * controller type and the nodes or prefabs its logic looks up, then performs the puzzle as taps on
 * handler names with item selections. Animations are waited out with Run, and most tests end with
 * ExitToResults given the zero-based stage index. Plate tests pass a ten-digit stage string and
 * check that the gallery plate appears only for the all-'1' string, and that taking it writes its
 * gallery slot. LoadStage07, LoadStage10 and FindGreenGems hold setup shared by several tests.
 */
using UnityEngine;
using Xunit;

public class RoomTests : GameTest
{
	[Fact]
	public void Stage01_combined_torch_lights_both_fires_and_opens_the_door()
	{
		Boot();
		// The fire nodes are created with false, so seeing Fire2 active at the end shows the
		// torches were lit by the steps below.
		LoadRoom("Stage01", typeof(Stage01), 4, r => {
			Node(r.Views[1], "bg_Item1");
			Node(r.Views[3], "bg_Item2");
			Node(r.Views[0], "bg_torch1/Fire1", false);
			Node(r.Views[0], "bg_torch1/Fire2", false);
			Node(r.Views[0], "bg_torch1/bg_torch2");
		});
		Tap("StItemGet", "Item1");
		Tap("StItemGet", "Item2");
		// Using Item1 in Item2's zoom produces Item3; Tool1 on Item3 readies it to light both
		// torches in turn.
		Select(R, "Item1");
		Tap("StZoomObjTouch", "Item1");
		Assert.True(Item(R, "Item3").boGetFlg);
		Select(R, "Tool1");
		Tap("StZoomObjTouch", "Item3");
		Tap("ItemTouch", "torch1");
		Tap("ItemTouch", "torch2");
		Assert.True(Child(R.Panel, "View0/bg_torch1/Fire2").activeSelf);
		// Stage01 reports as index 0, matching the zero-based StageData index used for Stage10
		// (9).
		ExitToResults(0);
	}

	[Fact]
	public void Stage02_door_breaks_on_the_fifth_hit_only()
	{
		Boot();
		LoadRoom("Stage02", typeof(Stage02), 0);
		Select(R, "Tool0");
		// Before each of the five hits the escape flag is still false and the door carries no
		// iTween once the 0.6 s wait has passed. Hits one to four therefore do not open it, and
		// the fifth leads to the exit.
		for (int hit = 1; hit <= 5; hit++)
		{
			Assert.False(R.Game.EscapeFlg);
			Assert.Null(Child(R.Views[0], "Door").GetComponent<iTween>());
			Tap("ExitDoorClick");
			Run(0.6f);
		}
		ExitToResults(1);
	}

	[Fact]
	public void Stage03_pot_crack_and_flute_free_the_exit()
	{
		Boot();
		LoadRoom("Stage03", typeof(Stage03), 2, r => {
			Node(r.Views[0], "KoburaS");
			Node(r.Views[0], "Tubo", false);
			Node(r.Views[2], "bg_Item1");
			Node(r.Views[3], "bg_Kiretu");
			Node(r.Views[3], "bg_Item2", false);
		});
		Tap("StItemGet", "Item1");
		// Item1 on the snake reveals the pot. Tool0 on the crack changes it to the hall sprite,
		// and Item2 taken from there is then used on the snake.
		Tap("ItemTouch", "KoburaS");
		Assert.True(Child(R.Views[0], "Tubo").activeSelf);
		Select(R, "Tool0");
		Tap("ItemTouch", "Kiretu");
		Assert.Equal("stg03_bg2_hall", Sprite(R.Views[3], "bg_Kiretu").spriteName);
		Tap("StItemGet", "Item2");
		Tap("ItemTouch", "KoburaS");
		// The final snake touch locks the game buttons while it plays; after 2.5 s the snake shows
		// its third sprite and the exit follows.
		Assert.False(AppMainManager.MsGameButtonFlg());
		Run(2.5f);
		Assert.Equal("stg03_bg1_snake3", Sprite(R.Views[0], "KoburaS").spriteName);
		ExitToResults(2);
	}

	[Theory]
	[InlineData("1111111111", true)]
	[InlineData("0000000000", false)]
	public void Stage03_plate_is_offered_after_a_first_clear_and_saved_when_taken(string stages, bool offered)
	{
		Boot(stages);
		Prefab("StageObj/st03/vi2Plate");
		Prefab("StageObj/st03/ZoomItemPlate");
		LoadRoom("Stage03", typeof(Stage03), 2, r => Node(r.Views[0], "KoburaS"));
		// Two Right taps reach View2, where the plate prefab is present only for the all-cleared
		// stage string.
		Tap("StFooterViewChangeClick", "Right");
		Tap("StFooterViewChangeClick", "Right");
		Assert.Equal(offered, Child(R.Views[2], "vi2Plate(Clone)") != null);
		if (!offered) return;
		Tap("GetPlate");
		// Taking the Stage03 plate writes '1' to GalleryData index 3 and removes the plate from
		// the view.
		Assert.Equal('1', Data.ReturnGameOnlyData("GalleryData", 3));
		Assert.Null(Child(R.Views[2], "vi2Plate(Clone)"));
	}

	[Fact]
	public void Stage04_lit_item_and_oasis_item_fill_both_stands()
	{
		Boot();
		foreach (string path in new[] { "View0/aube1", "View0/aube2", "View1/bg_Item1" }) Prefab("StageObj/st04/" + path);
		Prefab("StageObj/st04/View3Aube2");
		LoadRoom("Stage04", typeof(Stage04), 4, r => {
			// Both aube1 nodes get a GameButtonManager, and View3's gets an img child, because the
			// stage logic drives them as buttons.
			Node(r.Views[1], "aube1").AddComponent<GameButtonManager>();
			Node(r.Views[3], "aube1/img");
			Child(r.Views[3], "aube1").AddComponent<GameButtonManager>();
			Node(r.Views[1], "bg_Item1");
			Node(r.Views[3], "bg_Item2");
			Node(r.Views[3], "bg_Mizu");
		});
		Tap("StItemGet", "Item1");
		// Item1 is set on the View1 stand and then lit with Tool1, which switches bg_Item1 to the
		// second aube sprite.
		Tap("View1RaTouch", "SetRedaube");
		Select(R, "Tool1");
		Tap("View1RaTouch", "GetRedaube");
		Assert.Equal("stg04_bg3_aube2", Sprite(R.Views[1], "bg_Item1").spriteName);
		Tap("View1RaTouch", "GetRedaube");
		// Setting the red aube at the oasis removes the water node after 0.6 s, freeing the blue
		// aube to be taken as well.
		Tap("View3OasisTouch", "SetRedaube");
		Run(0.6f);
		Assert.Null(Child(R.Views[3], "bg_Mizu"));
		Tap("View3OasisTouch", "GetBlueaube");
		Tap("View3OasisTouch", "GetRedaube");
		Tap("View0StandTouch", "Stand2");
		Select(R, "Item3");
		Tap("View0StandTouch", "Stand1");
		ExitToResults(3);
	}

	[Theory]
	[InlineData("R,L,R,L,L", true)]
	[InlineData("R,L,R,L,R,L", false)]
	public void Stage05_door_code_opens_and_a_wrong_press_starts_over(string presses, bool opens)
	{
		Boot();
		LoadRoom("Stage05", typeof(Stage05), 3, r => {
			Node(r.Views[0], "Door/LButton");
			Node(r.Views[0], "Door/RButton");
		});
		// "R,L,R,L,L" opens the door; in the longer run the fifth press is wrong, and the presses
		// after it do not complete the code, so after 4.5 s there is still no escape.
		foreach (string press in presses.Split(',')) Tap("DoorTouchAnswer", press);
		if (opens) ExitToResults(4);
		else
		{
			Run(4.5f);
			Assert.False(R.Game.EscapeFlg);
		}
	}

	[Fact]
	public void Stage06_sliding_puzzle_solved_opens_the_door()
	{
		Boot();
		LoadRoom("Stage06", typeof(Stage06), 0, r => {
			// Each entry of the stage's C_Pazzle array is bound to a P-numbered node in View1
			// before the stage starts.
			Stage06.ClassSettingPazzle[] pieces = Get<Stage06.ClassSettingPazzle[]>(r.Stage, "C_Pazzle");
			for (int i = 0; i < pieces.Length; i++) pieces[i].goObject = Node(r.Views[1], "P" + i);
		});
		Tap("StFooterViewChangeClick", "Right");
		// Each number is passed to PazzleMain as the piece to slide, with 0.3 s allowed for each
		// slide; once solved, the zoom closes within a second and the exit opens.
		const string moves = "13 14 2 13 14 12 15 8 4 6 1 2 12 15 8 4 11 1 3 10 1 3 2 5 7 9 13 14 15 12 6 11 3 2 5 7 10 5 7 6 11 7 6 10 9 13 14 15";
		foreach (string move in moves.Split(' '))
		{
			Tap("PazzleMain", number: int.Parse(move));
			Run(0.3f);
		}
		Run(1);
		Assert.False(R.Zoom.activeSelf);
		ExitToResults(5);
	}

	Room LoadStage07(string stages = null)
	{
		Boot(stages);
		foreach (string name in new[] { "vi1rope", "vi1son3", "vi3son1", "Vi1ZoomHall1", "Vi1ZoomHall2", "Vi1ZoomSon4", "Vi1ZoomPlate5", "ZoomItemPlate5", "DoorSon1", "DoorSon2", "DoorSon3", "DoorSon4" })
			Prefab("StageObj/st07/" + name);
		Prefab("StageObj/st07/vi3hall", "vi3son2", "vi3coffin", "vi3mummy2");
		return LoadRoom("Stage07", typeof(Stage07Controller), 4, r => {
			// The straw and rock nodes are assigned to the controller's fields, and vi3creck is
			// added for Tool0 to break.
			Set(r.Stage, "govi3straw", Node(r.Views[3], "vi3straw"), "govi1rock", Node(r.Views[1], "vi1rock"));
			Node(r.Views[3], "vi3creck");
		});
	}

	[Fact]
	public void Stage07_four_found_pieces_set_in_the_door_open_it()
	{
		LoadStage07();
		Select(R, "Tool0");
		Tap("ItemTouch", "vi3creck");
		Tap("StItemGet", "Item2");
		Select(R, "Tool1");
		Tap("ItemTouch", "vi3straw");
		Run(1.2f);
		Tap("StItemGet", "Item1");
		Select(R, "Tool2");
		Tap("ItemTouch", "vi1rock");
		Run(1.7f);
		Tap("StItemGet", "Item3");
		Tap("ItemTouch", "vi1hall");
		Select(R, "Tool1");
		Tap("StZoomObjTouch", "ZoomHall1");
		Tap("StItemGet", "Item4");
		// The four found pieces are set in the order Item4, Item1, Item2, Item3, leaving four
		// children under the door.
		foreach (string key in new[] { "Item4", "Item1", "Item2", "Item3" })
		{
			Select(R, key);
			Tap("DoorTouchSetSon");
		}
		Assert.Equal(4, Child(R.Views[0], "Door").transform.childCount);
		// This exit passes DoorTouchSetSon as well as the stage index 6.
		ExitToResults(6, "DoorTouchSetSon");
	}

	[Theory]
	[InlineData("1111111111", true)]
	[InlineData("1111111110", false)]
	public void Stage07_plate_is_offered_after_a_first_clear_and_saved_when_taken(string stages, bool offered)
	{
		LoadStage07(stages);
		Tap("ItemTouch", "vi1hall");
		Select(R, "Tool1");
		Tap("StZoomObjTouch", "ZoomHall1");
		Assert.Equal(offered, Child(R.Zoom, "Vi1ZoomPlate5(Clone)") != null);
		if (!offered) return;
		Tap("GetPlate");
		// The Stage07 plate writes GalleryData index 4 and is removed from the zoom.
		Assert.Equal('1', Data.ReturnGameOnlyData("GalleryData", 4));
		Assert.Null(Child(R.Zoom, "Vi1ZoomPlate5(Clone)"));
	}

	[Fact]
	public void Stage08_rings_turned_to_ten_and_one_open_the_door_when_the_zoom_closes()
	{
		Boot();
		Prefab("StageObj/st08/Vi1ZoomStand");
		Prefab("StageObj/st08/Vi1ZoomAnubis");
		Prefab("StageObj/st08/Vi1ZoomSphinx");
		LoadRoom("Stage08", typeof(Stage08Controller), 4, r => {
			// Each ring node starts inactive in the zoom root with two hide components, and is
			// assigned to the controller field of the same name.
			foreach (string ring in new[] { "goZoomRingAnu", "goZoomRingSphi" })
			{
				GameObject go = Node(r.Zoom, ring, false);
				go.AddComponent<HideObjPractice>();
				go.AddComponent<HideObjNonIndication>();
				Engine.Set(r.Stage, ring, go);
			}
		});
		// The Anubis ring is turned ten times and the Sphinx ring once, with 0.35 s per turn. Ten
		// turns leave the Anubis ring at a z angle of -300, which is -30 per turn.
		foreach ((string stand, string ring, int turns) in new[] { ("vi1Stand1", "Vi1ZoomAnubis", 10), ("vi1Stand2", "Vi1ZoomSphinx", 1) })
		{
			Tap("ItemTouch", stand);
			for (int i = 0; i < turns; i++)
			{
				Tap("StZoomObjTouch", ring);
				Run(0.35f);
			}
			Tap("BaseZoomEnd");
		}
		Assert.Equal(-300, Child(R.Zoom, "goZoomRingAnu").transform.localRotation.eulerAngles.z, 3);
		ExitToResults(7, "DoorTouchSetSon");
	}

	[Fact]
	public void Stage09_dial_code_0566_opens_the_door()
	{
		Boot();
		LoadRoom("Stage09", typeof(Stage09Controller), 0, r => {
			foreach (char dial in "ABCD") Node(r.Views[0], "Door/vi0Number" + dial);
		});
		// Tap counts are 9, 4, 5 and 5 for dials A to D; after nine taps dial A shows "number_a0".
		foreach ((string dial, int taps) in new[] { ("numA", 9), ("numB", 4), ("numC", 5), ("numD", 5) })
			for (int i = 0; i < taps; i++) Tap("DoorTouchSetNum", dial);
		Assert.Equal("number_a0", Sprite(R.Views[0], "Door/vi0NumberA").spriteName);
		ExitToResults(8);
	}

	/// <summary>
	/// Extra stage strings or gallery strings let the plate and ending tests start from chosen save
	/// data.
	/// </summary>
	void LoadStage10(string stages = null, string gallery = null)
	{
		Boot(stages, gallery);
		foreach (string name in new[] { "vi1RedEye", "Vi3ZoomAnubis", "Vi3ZoomRedEye", "Vi3ZoomGreenEye", "DarkBg", "Vi3ItemGreenEye2", "Vi0ItemCandy",
			"vi0TreBoxAna3", "vi0Plare", "ZoomItemPlate6", "vi3GreenEyeL", "vi3GreenEyeR", "vi3RedEyeL", "vi3RedEyeR" })
			Prefab("StageObj/st10/" + name);
		LoadRoom("Stage10", typeof(Stage10Controller), 5, r => {
			Node(r.Views[0], "Vi0ItemGreenEye1");
			Node(r.Views[1], "vi1Sphinx1");
			GameObject sphinx = Node(r.Views[1], "vi1Sphinx2");
			Node(sphinx, "vi1GreenEyeL", false);
			Node(sphinx, "vi1GreenEyeR", false);
			Node(sphinx, "vi1Sphinx3");
			Node(r.Views[3], "Door");
			// The controller fields point at the box, the second sphinx and a UIAtlas component
			// added on it.
			Set(r.Stage, "govi0TreBox2", Node(r.Views[0], "vi0TreBox2"), "govi1Sphinx2", sphinx, "uiaStage10Atlas", sphinx.AddComponent<UIAtlas>());
		});
	}

	/// <summary>Both green gems found: one in View0, one in View3 once the red eye is taken out.</summary>
	void FindGreenGems()
	{
		Tap("StItemGet", "Item3");
		// Taking the red eye from the left stand's zoom reveals the second green gem in View3,
		// which is picked up after closing that zoom.
		Tap("vi3AnubisTouch", "vi3StandL");
		Tap("vi3AnubisZoomTouch", "Vi3ZoomRedEye");
		Assert.NotNull(Child(R.Views[3], "Vi3ItemGreenEye2(Clone)"));
		Tap("BaseZoomEnd");
		Tap("StItemGet", "Item4");
		Tap("BaseZoomEnd");
	}

	[Theory]
	[InlineData("Normal", false, "Normal")]
	[InlineData("Bad", false, "Bad")]
	[InlineData("Bad", true, "Happy")]
	public void Stage10_sphinx_door_leads_to_the_ending_the_exit_and_the_candy_choose(string exit, bool candy, string ending)
	{
		// Gallery string "110111" leaves slot 2 unset. A Normal exit gives the Normal ending and
		// Bad without the candy gives Bad, while Bad with the candy gives Happy.
		LoadStage10(gallery: "110111");
		if (candy)
		{
			// Opening the first treasure box and waiting 7 s reveals Item5, the candy, which is
			// then picked up.
			Tap("vi0TreBox1Touch");
			Run(7);
			Tap("StItemGet", "Item5");
			Assert.True(Item(R, "Item5").boGetFlg);
		}
		FindGreenGems();
		Tap("StFooterViewChangeClick", "Right");
		Select(R, "Item3");
		Tap("vi1SphinxTouch", "vi1GreenEyeL");
		Select(R, "Item4");
		Tap("vi1SphinxTouch", "vi1GreenEyeR");
		// With both gems in the sphinx eyes, the second sphinx rises to y 365 after 4.5 s,
		// exposing the exit.
		Run(4.5f);
		Assert.Equal(365, Child(R.Views[1], "vi1Sphinx2").transform.localPosition.y);
		Tap("ExitDoorClick", exit);
		Engine.Frame();
		// Leaving marks StageData index 9, sets GameOneClear, records the ending type and loads
		// SceneEnding without errors.
		Assert.Equal('1', Data.ReturnGameOnlyData("StageData", 9));
		Assert.True(Data.GameOneClear);
		Assert.Equal(ending, Data.stEndType);
		Assert.Equal("SceneEnding", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Stage10_a_second_red_eye_opens_the_View3_door()
	{
		LoadStage10();
		// Tool3 on the third sphinx part exposes a red eye that is taken as Item1. Used on the
		// right Anubis stand in View3, it raises that door to y 430 and sets EscapeFlg.
		Select(R, "Tool3");
		Tap("vi1SphinxTouch", "vi1Sphinx3");
		Tap("vi1SphinxTouch", "vi1RedEye");
		Tap("BaseZoomEnd");
		Tap("StFooterViewChangeClick", "Left");
		Tap("vi3AnubisTouch", "vi3StandR");
		Select(R, "Item1");
		Tap("vi3AnubisZoomTouch", "Vi3ZoomRedEye");
		Run(4.5f);
		Assert.Equal(430, Child(R.Views[3], "Door").transform.localPosition.y);
		Assert.True(R.Game.EscapeFlg);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData("1111111111", true)]
	[InlineData("1111111110", false)]
	public void Stage10_plate_is_offered_after_a_first_clear_and_saved_when_taken(string stages, bool offered)
	{
		LoadStage10(stages);
		FindGreenGems();
		// Both gems go into the Anubis stands; leaving View0 and returning shows the treasure box
		// hole, plus the plate when all stages are clear.
		foreach ((string side, string gem) in new[] { ("vi3StandL", "Item3"), ("vi3StandR", "Item4") })
		{
			Tap("vi3AnubisTouch", side);
			Select(R, gem);
			Tap("vi3AnubisZoomTouch", "Vi3ZoomGreenEye");
			Tap("BaseZoomEnd");
		}
		Run(1);
		Tap("StFooterViewChangeClick", "Right");
		Tap("StFooterViewChangeClick", "Left");
		Assert.NotNull(Child(R.Views[0], "vi0TreBoxAna3(Clone)"));
		Assert.Equal(offered, Child(R.Views[0], "vi0Plare(Clone)") != null);
		if (!offered) return;
		// Plate 6 writes GalleryData index 5 and removes the plate from View0.
		Tap("GetPlate", number: 6);
		Assert.Equal('1', Data.ReturnGameOnlyData("GalleryData", 5));
		Assert.Null(Child(R.Views[0], "vi0Plare(Clone)"));
	}
}
