/*
 * Gives each test a reset engine, its own temporary PlayerPrefs file and an open button lock, then
 * offers builders for what a scene holds and helpers that tap buttons and advance time. Boot seeds
 * saves, builds the AppManager object and keeps its GameDataManager and AudioManager in Data and
 * Audio. LoadRoom registers a stage scene whose build callback fills a Room, loads it, runs a
 * frame and leaves the Room in R for ExitToResults. Private inspector fields are written and read
 * by name through Engine.Set and Engine.Get. Tests run one at a time because the engine,
 * PlayerPrefs and several managers keep static state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the host's part for the tests: builds the objects a scene would hold (inspector values,
/// prefabs, clips, the talk CSV), then drives taps and frames on the engine stand-in.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// The file is deleted in Dispose; AppTests keeps using it after Engine.Reset to act as a
	/// restart.
	/// </summary>
	protected readonly string SaveFile = System.IO.Path.GetTempFileName();
	protected GameObject App;
	protected GameDataManager Data;
	protected AudioManager Audio;
	/// <summary>
	/// LoadRoom sets R and ExitToResults reads it, so ExitToResults needs a LoadRoom first.
	/// </summary>
	protected Room R;

	protected GameTest()
	{
		// Reset comes first because the save file must be chosen again after it, as AppTests does
		// on its restart.
		Engine.Reset();
		Engine.Echo = false;
		PlayerPrefs.Use(SaveFile);
		// The button lock is static; without this line, a test that cleared it would leave later
		// tests' taps ignored.
		AppMainManager.MsGameButtonFlg(true);
		// Scene buttons pass through SceneLoad, so it is registered for every test.
		Engine.AddScene("SceneLoad", () => Obj("SceneLoad").AddComponent<SceneLoadManager>());
	}

	public void Dispose() { File.Delete(SaveFile); }

	// ------------------------------------------------------------------ boot

	/// <summary>The boot scene: the AppManager object, with saves seeded first when given.</summary>
	protected void Boot(string stages = null, string gallery = null)
	{
		// Seeds are written before the build, so GameDataManager finds them instead of the initial
		// strings.
		if (stages != null) PlayerPrefs.SetString("StageData", stages);
		if (gallery != null) PlayerPrefs.SetString("GalleryData", gallery);
		Engine.Build(() => App = NewAppManager());
		Data = App.GetComponent<GameDataManager>();
		Audio = App.GetComponent<AudioManager>();
	}

	protected static GameObject NewAppManager()
	{
		GameObject app = Obj("AppManager", tag: "AppManager");
		GameDataManager data = app.AddComponent<GameDataManager>();
		// Each entry pairs a save name with its initial and maximum strings, whose lengths of ten
		// and six are the flag counts the tests index into.
		Set(data.C_GameData[0], "PrsDataName", "StageData", "PrsDataInit", "0000000000", "PrsDataMAX", "1111111111");
		Set(data.C_GameData[1], "PrsDataName", "GalleryData", "PrsDataInit", "000000", "PrsDataMAX", "111111");
		Set(app.AddComponent<AudioManager>(), "VoiceUseFlg", true);
		app.AddComponent<BtnActController>();
		app.AddComponent<DontDestroyObj>();
		app.AddComponent<AppMainManager>();
		return app;
	}

	// ------------------------------------------------------------------ objects

	protected static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>Finds or makes the objects along path below parent, each with a sprite and a collider.</summary>
	protected static GameObject Node(GameObject parent, string path, bool active = true)
	{
		Transform t = parent.transform;
		// Each segment reuses an existing child of that name, so repeated paths share one object,
		// and only newly made objects get the sprite and collider. For example, "a/b" under p
		// finds or makes a, then finds or makes b under a.
		foreach (string part in path.Split('/'))
		{
			Transform next = t.FindChild(part);
			if (next == null)
			{
				GameObject go = Obj(part, t.gameObject);
				go.AddComponent<UISprite>();
				go.AddComponent<BoxCollider>();
				next = go.transform;
			}
			t = next;
		}
		// Only the last object of the path is deactivated.
		if (!active) t.gameObject.SetActive(false);
		return t.gameObject;
	}

	/// <summary>Inspector values: field name and value pairs.</summary>
	protected static T Set<T>(T target, params object[] pairs)
	{
		// Pairs come as a name followed by its value.
		for (int i = 0; i < pairs.Length; i += 2) Engine.Set(target, (string)pairs[i], pairs[i + 1]);
		return target;
	}

	protected static T Get<T>(object target, string field) { return Engine.Get<T>(target, field); }

	/// <summary>
	/// Makes seconds*1000 samples at 1000 Hz on one channel, so the clip lasts exactly that many
	/// seconds; the default gives 1000 samples, one second.
	/// </summary>
	protected static AudioClip Clip(string name, float seconds = 1) { return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false); }

	/// <summary>Gives every empty AudioClip field a one-second clip named after the field.</summary>
	protected static T WithClips<T>(T component)
	{
		// Walks from the runtime type up to, but not including, MonoBehaviour, which T must derive
		// from. DeclaredOnly makes each class add only its own fields, and fields already set are
		// left alone.
		for (Type t = component.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (f.FieldType == typeof(AudioClip) && f.GetValue(component) == null) f.SetValue(component, Clip(f.Name));
		return component;
	}

	/// <summary>A prefab at path for Resources.Load: a sprite named after the path's end, with children.</summary>
	protected static GameObject Prefab(string path, params string[] children)
	{
		GameObject root = null;
		Engine.Build(() => {
			// The name is the part after the last '/', so "Prefab/number" gives "number"; a path
			// with no '/' keeps the whole path, as -1 + 1 is 0.
			root = Obj(path.Substring(path.LastIndexOf('/') + 1));
			root.AddComponent<UISprite>();
			foreach (string c in children) Node(root, c);
			// The prefab is registered under the full path, the string Resources.Load must be
			// given.
			Engine.AddAsset(path, root);
		});
		return root;
	}

	/// <summary>
	/// Returns null when the path is missing, so tests can assert that a child is absent.
	/// </summary>
	protected static GameObject Child(GameObject parent, string path) { return parent.transform.FindChild(path)?.gameObject; }

	/// <summary>
	/// Expects the child and its UISprite to exist.
	/// </summary>
	protected static UISprite Sprite(GameObject parent, string path) { return parent.transform.FindChild(path).GetComponent<UISprite>(); }

	// ------------------------------------------------------------------ taps and frames

	/// <summary>A tap on a GameButtonManager, to the GameManager object (or the AppManager), then a frame.</summary>
	protected static void Tap(string function, string str = "", int number = 0, bool app = false, bool arr = false, bool always = false)
	{
		// A new button is made for each tap and destroyed after its click. The closing frame lets
		// the destroy and any queued scene load go through, which is why a scene button shows
		// SceneLoad right after Tap.
		GameObject button = Obj("Button");
		Set(button.AddComponent<GameButtonManager>(), "functionName", function, "strArgument", str, "intArgument", number,
			"arrFlg", arr, "UseBtnActBtnActController", app, "DoNotUseflags", always);
		button.SendMessage("OnClick");
		UnityEngine.Object.Destroy(button);
		Engine.Frame();
	}

	/// <summary>
	/// Time advances in 0.05 s steps, so the timings that tests check are only as fine as that
	/// step.
	/// </summary>
	protected static void Run(float seconds) { Engine.Run(seconds, 0.05f); }

	// ------------------------------------------------------------------ talk

	protected static readonly string DefaultCsv = string.Concat(Enumerable.Range(0, 60).Select(i => "line" + i + ",Zyosyu,Face02,Left,Next,-\n"));

	/// <summary>The talk frame: window objects under ui, the CSV and both characters' prefabs.</summary>
	protected static TalkingFrameManager AddTalk(GameObject host, GameObject ui, string csv = null)
	{
		// The talk root and both window nodes start inactive.
		GameObject talk = Obj("3_Talk", ui, active: false);
		Node(talk, "10_window", false);
		Node(talk, "10_windowALLBoCor", false);
		GameObject text = Obj("Text", talk);
		text.AddComponent<UILabel>();
		TalkingFrameManager t = host.AddComponent<TalkingFrameManager>();
		Set(t, "csvFile", new TextAsset(csv ?? DefaultCsv), "goParentObj", talk, "goTextField", text);
		Set(t.Zyosyu, "CharaName", "Zyosyu");
		Set(t.Falao, "CharaName", "Falao");
		// A prefab is made only when Resources.Load does not already find it, so a second AddTalk
		// reuses the first one's prefabs.
		foreach (string name in new[] { "Prefabs/Chara/Zyosyu", "Prefabs/Chara/Falao" })
			if (Resources.Load(name) == null) CharaPrefab(name);
		return t;
	}

	/// <summary>
	/// Eleven names, prefix0 to prefix10.
	/// </summary>
	protected static string[] Faces(string prefix) { return Enumerable.Range(0, 11).Select(i => prefix + i).ToArray(); }

	static void CharaPrefab(string path)
	{
		GameObject p = Prefab(path, "Chara", "CharaFace", "IconFaceBack", "IconFace");
		Set(p.AddComponent<SwitchCharaFace>(), "stCharaFaceName", Faces("face"), "stIconFaceName", Faces("icon"),
			"goStandChara", Child(p, "Chara"), "goStandCharaFace", Child(p, "CharaFace"),
			"v3LeftPos", new Vector3(-200, 0, 0), "v3CenterPos", Vector3.zero, "v3RightPos", new Vector3(200, 0, 0));
	}

	// ------------------------------------------------------------------ rooms

	/// <summary>What a stage scene holds: the UI tree, the footer and item icons, zoom and talk
	/// objects, and the GameManager-tagged object with its managers and the stage script.</summary>
	protected class Room
	{
		public GameObject Manager, Anchor, Panel, Zoom, ZoomBg, Header, MenuBar, Left, Right;
		public readonly GameObject[] Views = new GameObject[4], HeaderIcons = new GameObject[4], FooterIcons = new GameObject[4];
		public GameManager Game;
		public ItemManager Items;
		public ZoomManager Zoomer;
		public TalkingFrameManager Talker;
		public MonoBehaviour Stage;
	}

	protected static string[] ItemKeys(int items)
	{
		// Four tools, then the given count of items: ItemKeys(2) gives Tool0 to Tool3, then Item1
		// and Item2.
		return Enumerable.Range(0, 4).Select(i => "Tool" + i).Concat(Enumerable.Range(1, items).Select(i => "Item" + i)).ToArray();
	}

	/// <summary>Loads scene as a stage scene holding the room (stage may be null), then runs a frame.</summary>
	protected Room LoadRoom(string scene, Type stage, int items, Action<Room> fill = null, string csv = null)
	{
		Room r = new Room();
		string[] keys = ItemKeys(items);
		// Zoom and character prefabs are registered before the scene is built, so Resources.Load
		// finds them during the build.
		foreach (string key in keys) Prefab("Zoom/" + key);
		Prefab("Prefabs/ViChara");
		// The callback runs when the scene loads, so r is filled only after LoadScene below.
		Engine.AddScene(scene, () => {
			r.Anchor = Obj("Anchor", Obj("Camera", Obj("UI Root (2D)")));
			r.Panel = Obj("1_Panel", r.Anchor);
			for (int i = 0; i < 4; i++) r.Views[i] = Node(r.Panel, "View" + i);
			Node(r.Views[0], "Door");
			GameObject footer = Obj("4_Header_Footer", r.Anchor);
			r.Header = Obj("0_Header", footer);
			r.MenuBar = Node(r.Header, "HeaderBg1");
			r.Left = Node(footer, "ArrowLeft");
			r.Right = Node(footer, "ArrowRight");
			foreach (GameObject arrow in new[] { r.Left, r.Right }) arrow.AddComponent<GameButtonManager>();
			GameObject atlas = Obj("Atlas");
			for (int i = 0; i < 4; i++)
			{
				r.HeaderIcons[i] = Node(footer, "Head" + i);
				// Header icons send baseIconItemChoiceOn with the tool key and its index as an
				// array argument; footer icons start inactive with no function set.
				GameButtonManager b = Set(r.HeaderIcons[i].AddComponent<GameButtonManager>(), "functionName", "baseIconItemChoiceOn", "strArgument", "Tool" + i, "intArgument", i, "arrFlg", true);
				r.FooterIcons[i] = Node(footer, "Foot" + i, false);
				Set(r.FooterIcons[i].AddComponent<GameButtonManager>(), "arrFlg", true);
			}
			r.Zoom = Obj("2_Zoom", r.Anchor, active: false);
			r.ZoomBg = Node(r.Anchor, "ZoomBg", false);
			r.Manager = Obj("GameManager", tag: "GameManager");
			r.Game = WithClips(Set(r.Manager.AddComponent<GameManager>(), "MenuBar1", r.MenuBar, "goPanelView", r.Views));
			r.Game.C_FooterBtnLeft.goObject = r.Left;
			r.Game.C_FooterBtnRight.goObject = r.Right;
			r.Zoomer = Set(r.Manager.AddComponent<ZoomManager>(), "ParentObj", r.Zoom, "goZmBg", r.ZoomBg);
			r.Items = WithClips(Set(r.Manager.AddComponent<ItemManager>(), "GoHChoiceBg", Node(r.Anchor, "HChoice"), "GoFChoiceBg", Node(r.Anchor, "FChoice")));
			// Each key gets one setting, with its own UIAtlas component added to the single Atlas
			// object.
			r.Items.C_Item = keys.Select(k => new ItemManager.ClassItemSetting {
				uiAtlas = atlas.AddComponent<UIAtlas>(), SpriteIconName = "icon_" + k, ItemZoomResPath = "Zoom/" + k, TextIndex = 2, IconGBMstrArgument = k }).ToArray();
			for (int i = 0; i < 4; i++)
			{
				r.Items.C_HeaderIconItem[i].GoIconObj = r.HeaderIcons[i];
				r.Items.C_FooterIconItem[i].GoIconObj = r.FooterIcons[i];
			}
			r.Talker = AddTalk(r.Manager, r.Anchor, csv);
			if (stage != null)
			{
				// The stage type is known only at run time, so AddComponent is closed over it by
				// reflection.
				r.Stage = WithClips((MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(stage).Invoke(r.Manager, null));
				// A field is set only where the stage type itself declares it as a non-public
				// instance field; stage types without that field are skipped.
				foreach ((string field, GameObject value) in new[] { ("goPanelObj", r.Panel), ("goZoomObj", r.Zoom), ("goDoorObj", Child(r.Views[0], "Door")) })
					if (stage.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic) != null) Engine.Set(r.Stage, field, value);
			}
			// fill runs last, so it can change anything built above.
			fill?.Invoke(r);
		});
		Engine.LoadScene(scene);
		Engine.Frame();
		return R = r;
	}

	/// <summary>Taps the item's icon unless it is already chosen (a second tap would zoom it).</summary>
	protected static void Select(Room r, string key)
	{
		ItemManager.ClassItemSetting item = Item(r, key);
		if (item.boChoiceFlg) return;
		// Items whose index in C_Item is below HEADERITEM_COUNT_MAX are in the header icons and
		// the rest in the footer, each at its FrameIndex.
		GameObject[] icons = Array.IndexOf(r.Items.C_Item, item) < ItemManager.HEADERITEM_COUNT_MAX ? r.HeaderIcons : r.FooterIcons;
		icons[item.FrameIndex].SendMessage("OnClick");
		Engine.Frame();
	}

	protected static ItemManager.ClassItemSetting Item(Room r, string key) { return r.Items.C_Item.First(c => c.IconGBMstrArgument == key); }

	/// <summary>Taps the exit once the door animation has run, and checks the save and the results scene.</summary>
	protected void ExitToResults(int stageIndex, string function = "ExitDoorClick")
	{
		// Running 4.5 s lets the door animation finish, so EscapeFlg is set before the exit tap;
		// stageIndex is the position in StageData that must then read '1'.
		Run(4.5f);
		Assert.True(R.Game.EscapeFlg);
		Tap(function);
		Engine.Frame();
		Assert.Equal('1', Data.ReturnGameOnlyData("StageData", stageIndex));
		Assert.Equal("SceneResults", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}
}
