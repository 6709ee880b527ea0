/*
 * Checks scene behaviours that run without the boot scene: ad calls, screen fitting, the memory
 * label, score digits, and small hide, destroy and message components. Each test builds its
 * objects inside Engine.Build, runs frames or seconds, then reads transforms, components,
 * materials or the engine log. The ad and icon plugin calls are checked as text lines in that log.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BehaviourTests : GameTest
{
	/// <summary>
	/// Counts exact log lines for the interstitial call, one line per ad shown.
	/// </summary>
	int AdsShown() { return Engine.Log.Count(l => l == "AdfurikunUtility showIntersAd 0"); }

	[Fact]
	public void Ads_show_icons_the_interstitial_after_start_and_on_back_keys_and_the_Aid_dialog()
	{
		GameObject hider = null;
		Engine.Build(() => {
			Obj("AdfurikunUtility").AddComponent<AdfurikunUtility>();
			Obj("Ads").AddComponent<AdsManager>();
			Obj("Show").AddComponent<ImobileIconShow>();
			(hider = Obj("Hide")).AddComponent<ImobileIconFalse>();
			Obj("Inters").AddComponent<AdsShowInters>();
			Obj("Back").AddComponent<AndroidBackBtn>();
			Obj("Aid").AddComponent<AidAdContoller>();
		});
		const string icons = "AndroidJavaClass com.garvolio.imoblieiconplugin.IconController.";
		// At build the icons are created and disabled. After one frame the Hide object is
		// destroyed, the icons are enabled and the Aid dialog has been requested.
		Assert.Contains(icons + "createAdIcon(currentActivity, 0, 0, 1, 5, 0, 0, 0, 0, 0, 0, False, False)", Engine.Log);
		Assert.Contains(icons + "enableAdIcon(currentActivity, 1, False)", Engine.Log);
		Engine.Frame();
		Assert.False(hider);
		Assert.Contains(icons + "enableAdIcon(currentActivity, 1, True)", Engine.Log);
		Assert.Contains("Aid showDialog", Engine.Log);
		// The interstitial waits: no ad within 0.7 s of run time, one ad by 0.85 s.
		Run(0.7f);
		Assert.Equal(0, AdsShown());
		Run(0.15f);
		Assert.Equal(1, AdsShown());
		// Holding Escape for a frame shows one more ad.
		Input.Hold(KeyCode.Escape, true);
		Engine.Frame();
		Assert.Equal(2, AdsShown());
	}

	[Fact]
	public void Interstitial_is_skipped_while_the_Aid_flag_is_set()
	{
		// The Aid flag is static, so it is cleared in finally; otherwise it would block the
		// interstitial in later tests.
		GameinfoScript.setAidFlg(true);
		try
		{
			Engine.Build(() => {
				Obj("AdfurikunUtility").AddComponent<AdfurikunUtility>();
				Obj("Inters").AddComponent<AdsShowInters>();
			});
			Run(1);
			Assert.Equal(0, AdsShown());
		}
		finally { GameinfoScript.setAidFlg(false); }
	}

	[Fact]
	public void Screen_fit_moves_objects_by_the_extra_size_fixes_the_UI_root_and_places_objects()
	{
		Screen.width = 720;
		GameObject target = Obj("Target"), second = Obj("Second");
		UIRoot root = null;
		Engine.Build(() => {
			Set(Obj("Display").AddComponent<DisplaySettingManager>(), "ChangeWidthFlg", true, "MAXWidthSize", 800, "ChangeHeightFlg", true);
			Obj("Setting").AddComponent<DisplaySetting>().ChangeObject = new List<GameObject> { target };
			Obj("Setting2").AddComponent<DisplaySetting>().ChangeObject = new List<GameObject> { second };
			GameObject ui = Obj("UI Root");
			root = ui.AddComponent<UIRoot>();
			ui.AddComponent<NGUIUtilScalableUIRoot>();
		});
		Engine.Frame();
		// The width of 720 is 80 short of MAXWidthSize 800. One frame leaves the target at 40, 88;
		// a frame with ChangeFlg set moves it to 80, 176 and clears the flag.
		Assert.Equal((40f, 88f), (target.transform.localPosition.x, target.transform.localPosition.y));
		DisplaySetting.ChangeFlg = true;
		Engine.Frame();
		Assert.Equal((80f, 176f), (target.transform.localPosition.x, target.transform.localPosition.y));
		Assert.Equal(80f, second.transform.localPosition.x);
		Assert.False(DisplaySetting.ChangeFlg);
		Assert.Equal((UIRoot.Scaling.FixedSize, 1009, 1, int.MaxValue), (root.scalingStyle, root.manualHeight, root.minimumHeight, root.maximumHeight));

		Screen.width = 640;
		Screen.height = 960;
		// At 640 by 960 the device flag reads true once the component exists.
		// ObjectPositionSetting then copies position, rotation and scale from the three vectors,
		// and the rotation is read back as the z angle of 90.
		Obj("Judge").AddComponent<JudgeDeviceController>();
		Assert.True(JudgeDeviceController.getFlag4s());
		Obj("Device").AddComponent<DeviceObjectController>().ObjectPositionSetting(target, new Vector3(1, 2, 3), new Vector3(0, 0, 90), new Vector3(2, 2, 2));
		Assert.Equal((1f, 90f, 2f), (target.transform.localPosition.x, target.transform.localRotation.eulerAngles.z, target.transform.localScale.x));
	}

	[Fact]
	public void Memory_label_shows_used_and_system_megabytes()
	{
		GameObject label = Obj("Label");
		label.AddComponent<UILabel>();
		Engine.Build(() => Set(Obj("Debug").AddComponent<DebugScript>(), "setobj", label));
		Engine.Frame();
		// The label shows two whole numbers of megabytes, used and then system.
		Assert.Matches(@"^\d+ / \d+ MB$", label.GetComponent<UILabel>().text);
	}

	[Fact]
	public void Score_digits_are_placed_right_to_left_reused_and_removed_by_tag()
	{
		Material[] digits = Enumerable.Range(0, 10).Select(d => new Material { name = "number" + d }).ToArray();
		for (int d = 0; d < 10; d++) Engine.AddAsset("Materials/DynamicNumber/number" + d, digits[d]);
		Prefab("Prefab/number").AddComponent<Renderer>();
		Color red = new Color(1, 0, 0);
		// Digits start at x 100 and step left by 10, ones first, so 305 puts 5 at 100, 0 at 90 and
		// 3 at 80.
		DynamicNumber score = new DynamicNumber(new Vector3(100, 0, 0), Vector3.one, Vector3.zero, red, "Number");
		score.dispDynamicNumber(305);
		string Shown() => string.Join(" ", GameObject.FindGameObjectsWithTag("Number").OrderByDescending(g => g.transform.localPosition.x)
			.Select(g => g.transform.localPosition.x + ":" + g.renderer.material.name));
		Assert.Equal("100:number5 90:number0 80:number3", Shown());
		// The red colour is set on the loaded material object for 5 itself, so its green reads 0.
		Assert.Equal(0, digits[5].color.g);
		// Showing 12 reuses the two right-hand digits and, after a frame, drops the third.
		score.dispDynamicNumber(12);
		Engine.Frame();
		Assert.Equal("100:number2 90:number1", Shown());
		// Removal goes by tag and takes a frame; the next number is then built afresh at 100.
		score.dynamicNumberAllDestroy("Number");
		Engine.Frame();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Number"));
		score.dispDynamicNumber(7);
		Assert.Equal("100:number7", Shown());
	}

	[Fact]
	public void Small_behaviours_destroy_hide_message_open_copies_and_set_the_render_queue()
	{
		Recorder game = null;
		GameObject destroyOnHide = null, parent = null, hideWithParent = null, practice = null, practiceArg = null, tapped = null, told = null, howTo = null, zoomParent = null, rendered = null;
		Material shared = new Material();
		Engine.Build(() => {
			game = Obj("Room", tag: "GameManager").AddComponent<Recorder>();
			(destroyOnHide = Obj("A")).AddComponent<HideObjDestroy>();
			parent = Obj("Parent");
			(hideWithParent = Obj("B", parent)).AddComponent<HideObjNonIndication>();
			Set((practice = Obj("C")).AddComponent<HideObjPractice>(), "functionName", "None");
			Set((practiceArg = Obj("D")).AddComponent<HideObjPracticeArg>(), "strArgument", "x");
			(tapped = Obj("E")).AddComponent<TachDestroyObj>();
			(told = Obj("F")).AddComponent<ThesDestroy>();
			zoomParent = Obj("ZoomParent");
			Set((howTo = Obj("G")).AddComponent<HowToPlayButton>(), "goParentObj", zoomParent, "goZoomObj", Node(Obj("Templates"), "HowTo"));
			(rendered = Obj("H")).AddComponent<Renderer>().sharedMaterial = shared;
			rendered.AddComponent<RenderNGUI>();
		});
		// One frame runs before any object is hidden or messaged, and the next frame lets the
		// destroys, hides and copies take effect.
		Engine.Frame();
		destroyOnHide.SetActive(false);
		parent.SetActive(false);
		practice.SetActive(false);
		practiceArg.SetActive(false);
		tapped.SendMessage("OnClick");
		told.SendMessage("ThisObjDestroy");
		howTo.SendMessage("OpenObj");
		Engine.Frame();
		Assert.False(destroyOnHide);
		// B's own activeSelf is checked, not its state in the hierarchy.
		Assert.False(hideWithParent.activeSelf);
		// When hidden, the two practice objects send None and HideObjPracticeArg with "x" to the
		// GameManager object.
		Assert.Equal(new[] { "none", "arg x" }, game.Calls);
		Assert.False(tapped);
		Assert.False(told);
		Assert.NotNull(Child(zoomParent, "HowTo(Clone)"));
		// The queue of 4000 goes on the renderer's own material, while the shared material set
		// earlier keeps 2000.
		Assert.Equal(4000, rendered.renderer.material.renderQueue);
		Assert.Equal(2000, shared.renderQueue);
	}
}
