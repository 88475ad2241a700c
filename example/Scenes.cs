// The host's part: the menu and one level, built and wired as their scenes' inspectors wire them, and the input
// a player gives. The example and the tests use these same builders.
using UnityEngine;
using Soomla.Example;

/// <summary>
/// Holds the static builders and input helpers; MenuScene and LevelScene derive from it so that
/// they can call these without a class name.
/// </summary>
public class Scene
{
	/// <summary>
	/// The parent is set while the object is still at the origin, and localPosition is set after
	/// it, so (x, y) ends up as an offset from the parent even though reparenting keeps world
	/// position. An inactive object hides its whole subtree from activeInHierarchy, GameObject.Find
	/// and the frame loop's Awake and Start.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		GameObject g = new GameObject(name);
		// The test uses Object's bool conversion, so a null or destroyed parent leaves the object
		// at the root.
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		g.SetActive(active);
		return g;
	}

	public static T Add<T>(GameObject g) where T : Component, new() { return g.AddComponent<T>(); }

	/// <summary>
	/// Adds an Animation whose clip has this name and a length in seconds; Program reads
	/// Animation.lastPlayed to see which clip a script played.
	/// </summary>
	public static GameObject Anim(GameObject g, string clip, float length = 1)
	{
		g.AddComponent<Animation>().clip = new AnimationClip { name = clip, length = length };
		return g;
	}

	/// <summary>
	/// A click target: a sphere collider for tools and a mesh collider otherwise, for the scripts'
	/// own ray tests, plus an AudioSource.
	/// </summary>
	public static GameObject Clickable(string name, GameObject parent, float x, float y, bool sphere = false)
	{
		GameObject g = Obj(name, parent, x, y);
		if (sphere) Add<SphereCollider>(g); else Add<MeshCollider>(g);
		Add<AudioSource>(g);
		return g;
	}

	/// <summary>
	/// The world position is set after parenting, so every camera sits at z = -10 whatever its
	/// parent, with the scene's objects at z = 0 in front of it; only the camera tagged MainCamera
	/// is the one Camera.main returns, and Click(GameObject) projects through it.
	/// </summary>
	public static Camera Cam(string name, GameObject parent = null, bool main = false)
	{
		GameObject g = Obj(name, parent);
		g.transform.position = new Vector3(0, 0, -10);
		if (main) g.tag = "MainCamera";
		return Add<Camera>(g);
	}

	// A level to choose: level n is scene n.
	public static GameObject LevelButton(string name, GameObject parent, float x, float y, int n, Camera cam)
	{
		// GoToScene.Start turns off the mesh collider and applies LockedMat while
		// PlayButton.LevelStat[n] is below 1, so both a MeshCollider and a MeshRenderer are needed
		// here.
		GameObject g = Obj(name, parent, x, y);
		Add<MeshCollider>(g);
		Add<MeshRenderer>(g);
		GoToScene go = Add<GoToScene>(g);
		go.LockedMat = new Material { name = "Locked" };
		go.LevelToLoad = n;
		go.UsingCamera = cam;
		return g;
	}

	public static Texture Tex(string name) { return new Texture { name = name }; }

	/// <summary>
	/// Only Android counts as mobile for these helpers, so on any other platform, iPhone included,
	/// input is given as a mouse click.
	/// </summary>
	public static bool Mobile { get { return Application.platform == RuntimePlatform.Android; } }

	// A click on desktop, a tap on mobile, at an object seen through the main camera, or on a GUI texture.
	public static void Click(GameObject g) { Press(Camera.main.WorldToScreenPoint(g.transform.position)); }

	/// <summary>
	/// A GUITexture's transform position is in viewport units (0 to 1), so it is scaled to pixels
	/// and the centre of the pixel inset is added. Example: at (0, 1) with a 64 × 64 inset at (0,
	/// -64), the press lands at (0 + 0 + 32, 768 - 64 + 32) = (32, 736).
	/// </summary>
	public static void Click(GUITexture t)
	{
		Vector3 p = t.transform.position;
		Press(new Vector3(p.x * Screen.width + t.pixelInset.x + t.pixelInset.width / 2, p.y * Screen.height + t.pixelInset.y + t.pixelInset.height / 2, 0));
	}

	/// <summary>
	/// A click lasts one frame because Input.EndFrame clears it; a tap takes two frames, Began and
	/// then Ended, and the shown scripts act on the Ended phase of the first touch.
	/// </summary>
	static void Press(Vector3 p)
	{
		if (!Mobile) { Input.Click(p); Engine.Run(1); return; }
		Input.AddTouch(TouchPhase.Began, p);
		Engine.Run(1);
		Input.AddTouch(TouchPhase.Ended, p);
		Engine.Run(1);
	}

	/// <summary>
	/// The key and the axis it moves last only the one frame run here.
	/// </summary>
	public static void Key(KeyCode key) { Input.PressKey(key); Engine.Run(1); }

	/// <summary>
	/// Counts 60 frames per second and adds two; the cast truncates, so Wait(0.5f) runs 32 frames
	/// and Wait(7) runs 422.
	/// </summary>
	public static void Wait(float seconds) { Engine.Run((int)(seconds * 60) + 2); }
}

/// <summary>
/// Keeps references to the menu's objects and scripts, so that callers can click them and read
/// their state after Build.
/// </summary>
public class MenuScene : Scene
{
	public GameObject Store, Root, Screen2, Screen2Inside, Screen3, HowToScreen, OtherButtons, Level1, Level2, Lock;
	public PlayButton Play;
	public Options Options;
	public HowTo HowTo;
	public MenuBack Back;
	public SoundButton Sound;
	public PayeToUnlock Pay;
	public shopButton Shop;
	public GUIText Piments;
	/// <summary>
	/// These textures are made once per MenuScene instance, when it is constructed, before Build
	/// hands them to the SoundButton.
	/// </summary>
	public Texture SoundOn = Tex("SoundOn"), SoundOff = Tex("SoundOff");

	public static MenuScene Build()
	{
		MenuScene m = new MenuScene();
		// Every menu script below that takes a camera gets this one, and so do the level buttons.
		Camera cam = Cam("Main Camera", null, true);
		m.Root = Anim(Obj("Menu"), "Go");
		m.OtherButtons = Obj("OtherButtons", m.Root);
		// Return is a root object outside Menu, placed at viewport (0, 1), the top-left corner,
		// because a GUITexture reads its position in viewport units.
		GameObject ret = Obj("Return", null, 0, 1);
		Add<GUITexture>(ret);
		Add<AudioSource>(ret);
		m.Back = Add<MenuBack>(ret);
		// The Press clip goes on the group above Play and Options, not on the clickable object
		// itself.
		m.Play = Add<PlayButton>(Clickable("Play", Anim(Obj("PlayGroup", m.OtherButtons), "Press", 0.2f), -4, 0));
		m.Options = Add<Options>(Clickable("Options", Anim(Obj("OptionsGroup", m.OtherButtons), "Press", 0.2f), -1.5f, 0));
		m.HowTo = Add<HowTo>(Clickable("HowTo", m.OtherButtons, 1.5f, 0));
		GameObject sound = Clickable("Sound", m.OtherButtons, 4, 0);
		Add<MeshRenderer>(sound);
		m.Sound = Add<SoundButton>(sound);
		m.Shop = Add<shopButton>(Clickable("Shop", m.OtherButtons, 4, -3));
		// The counter's GUIText sits on a child of the bouncing pepper button; menupimentsCount is
		// given both the button's GUITexture and that text.
		GameObject pimentsButton = Anim(Obj("PimentsButton", null, 1, 1), "Bounce");
		menupimentsCount count = Add<menupimentsCount>(Obj("Piments", pimentsButton));
		m.Piments = Add<GUIText>(count.gameObject);
		count.PimentButton = Add<GUITexture>(pimentsButton);
		count.PimentNumber = m.Piments;
		m.Screen2 = Obj("Screen2", m.Root);
		m.Screen2Inside = Obj("Screen2Inside", m.Screen2);
		// Each level button carries the scene index it loads: Level1 loads scene 1 and Level2
		// loads scene 2, the level that Pay unlocks.
		m.Level1 = LevelButton("Level1", m.Screen2Inside, -3, 3, 1, cam);
		m.Level2 = LevelButton("Level2", m.Screen2Inside, 0, 3, 2, cam);
		m.Lock = Anim(Obj("Lock2", m.Screen2Inside), "Open", 0.5f);
		// Pay2 is placed under the lock at local (0, 3), which is the same world spot as Level2,
		// (0, 3), so one click at that spot reaches both objects' ray tests.
		m.Pay = Add<PayeToUnlock>(Clickable("Pay2", m.Lock, 0, 3));
		// Screen3 and HowToPlay start hidden and are handed to Options, HowTo and MenuBack below.
		m.Screen3 = Obj("Screen3", m.Root, 0, 0, false);
		m.HowToScreen = Obj("HowToPlay", m.Root, 0, 0, false);
		m.Store = Obj("Store");
		Add<StoreFrontChilieStart>(m.Store);
		// LoadingShop carries nothing but its name and stays active, so GameObject.Find can reach
		// it.
		Obj("LoadingShop");

		// Wiring comes after every object exists, as the inspector does; no script has woken yet,
		// because Awake and Start wait for the next frame.
		m.Play.Screen2 = m.Screen2;
		m.Play.Screen2Inside = m.Screen2Inside;
		m.Play.ReturnButton = ret.guiTexture;
		m.Play.PimentNumber = m.Piments;
		m.Options.Screen3 = m.Screen3;
		m.Options.ReturnButton = ret.guiTexture;
		m.HowTo.ReturnButton = ret.guiTexture;
		m.HowTo.HowToPlayScreen = m.HowToScreen;
		m.HowTo.OtherButtons = m.OtherButtons;
		m.HowTo.RelativeCam = cam;
		m.Back.Screen2 = m.Screen2;
		m.Back.Screen2Inside = m.Screen2Inside;
		m.Back.Screen3 = m.Screen3;
		m.Back.HowToPlayScreen = m.HowToScreen;
		m.Back.OtherButtons = m.OtherButtons;
		m.Sound.RelativeCamera = cam;
		m.Sound.SoundOn = m.SoundOn;
		m.Sound.SoundOff = m.SoundOff;
		// Level 2, 5 peppers and lock ID 1 are the same three values that the level scene's
		// NextLock uses.
		m.Pay.LevelToUnlock = 2;
		m.Pay.PimentToPaye = 5;
		m.Pay.LockID = 1;
		m.Pay.LevelLocked = m.Level2;
		m.Pay.LevelUnlockedMat = new Material { name = "Unlocked" };
		m.Pay.PimentsNumber = m.Piments;
		m.Pay.NotEnoughPiment = new AudioClip { name = "NotEnough" };
		m.Pay.UsingCamera = cam;
		m.Shop.UsingCamera = cam;
		m.Shop.Screen = m.Screen2;
		m.Shop.Return = ret;
		return m;
	}
}

/// <summary>
/// Holds the built level's objects for callers; Build runs when scene 1 loads, through the builder
/// registered with Engine.AddLevel.
/// </summary>
public class LevelScene : Scene
{
	public SwipeDetector Player;
	public GameObject Interface, Grid, Directions, Tool, Tool2, CraftTool, Timeline, Character, Continue, Shop;
	public ChangeTool Up, Close;
	public PayeToUnlock NextLock;
	public AudioClip Game = new AudioClip { name = "Game" }, GameWin = new AudioClip { name = "GameWin" }, GameOver = new AudioClip { name = "GameOver" };

	public static LevelScene Build()
	{
		LevelScene l = new LevelScene();
		Camera cam = Cam("Main Camera", null, true);
		Add<Light>(Obj("Directional light"));
		l.Timeline = Obj("Timeline");
		Add<Animator>(l.Timeline);
		Add<AnimatorTimeline>(l.Timeline);
		l.Character = Obj("Character");
		Add<Animator>(l.Character);

		GameObject p = Obj("Player");
		Add<AudioSource>(p);
		// SwipeDetector sits on Player and receives each part of the level through its fields;
		// most of the panels start inactive under Player.
		SwipeDetector s = l.Player = Add<SwipeDetector>(p);
		s.CharactersMorph = new[] { l.Character };
		s.WinParicle = Add<ParticleSystem>(Obj("WinParticle", p));
		s.Game = l.Game;
		s.GameWin = l.GameWin;
		s.LevelSuccess = new AudioClip { name = "LevelSuccess" };
		s.GameOverSound = l.GameOver;
		// Interface starts hidden, and the number cube's TextMesh Chiffre starts at 1.
		l.Interface = Obj("Interface", p, 0, 0, false);
		s.Chiffre = Add<TextMesh>(Obj("Chiffre", Anim(Obj("Cube", l.Interface), "Turn")));
		s.Chiffre.text = "1";
		s.TreeDGUICamera = Cam("Camera3DGUI", l.Interface);
		s.Actions = Add<TextMesh>(Obj("Actions", p));
		// Objectif0 is a fixed goal of 8. The equipped tools give +1, -1, ×0.5 and ×2, so from the
		// starting 1 the steps +1, ×2 and ×2 go 1 → 2 → 4 → 8.
		TextMesh goal = Add<TextMesh>(Obj("Objectif0", Obj("Objectif0Panel", p, 0, 0, false)));
		goal.text = "8";
		Add<CompteurChiffreCommence>(goal.gameObject);
		TextMesh rolled = Add<TextMesh>(Obj("Objectif1", Obj("Objectif1Panel", p, 0, 0, false)));
		Add<CompteurChiffreCommence>(rolled.gameObject).ChiffreDebutCube = 3;
		// RandomObjectivNum.NextRandom shows ten quick picks from these three numbers.
		Add<RandomObjectivNum>(rolled.gameObject).Nombres = new[] { 6, 12, 24 };
		s.ObjectifChiffre = new[] { goal, rolled };

		GameObject i2 = Obj("Interface2", p, 0, 0, false);
		s.Game2 = new Game2Class { Interface2 = i2, TreeDGUICamera2 = Cam("Camera3DGUI2", i2), TimeBar = Obj("TimeBar", i2) };
		// Game2 has two arrow patterns, matched by index with MemoryGame, TempsReponse and
		// ParrticleWinPlace (two entries each); pattern 1 is the memory one, so each of its arrows
		// sits under its own Carte object.
		s.Game2.ObjectifGame2 = new[] { Pattern(i2, "Pattern0", false, SwipeDetector.SwipeDirection.Up, SwipeDetector.SwipeDirection.Right), Pattern(i2, "Pattern1", true, SwipeDetector.SwipeDirection.Left, SwipeDetector.SwipeDirection.Down) };
		s.Game2.ParrticleWinPlace = new[] { Obj("Win0", p), Obj("Win1", p) };
		s.Game2.MemoryGame = new[] { false, true };
		s.Game2.TempsReponse = new[] { 5, 5 };

		GameObject score = Obj("ScoreScreen", p, 0, 0, false);
		// The score screen starts hidden, and its Stats text starts hidden inside it as well.
		s.Score = new ScoreClass { TreeDGUICamera3 = Cam("Camera3DGUI3", score), Stats = Add<TextMesh>(Obj("ScoreStats", score, 0, 0, false)) };
		s.Score.Etoile1 = Anim(Obj("Etoile1", score), "Star");
		s.Score.Etoile2 = Anim(Obj("Etoile2", score), "Star");
		s.Score.Etoile3 = Anim(Obj("Etoile3", score), "Star");
		Anim(Obj("3startsWinPiment", score), "Win");
		for (int t = 1; t <= 5; t++) Anim(Obj("Tool" + t + "OK", score), "Unlock");
		GameObject nextLock = Anim(Obj("NextLock", score), "Open", 0.5f);
		// NextLock repeats the menu's Pay2 values as an in-game button; NextButton is a level
		// button for scene 2, placed on the score screen.
		l.NextLock = Add<PayeToUnlock>(Clickable("PayNext", nextLock, 0, -2));
		l.NextLock.InGameButton = true;
		l.NextLock.LevelToUnlock = 2;
		l.NextLock.PimentToPaye = 5;
		l.NextLock.LockID = 1;
		l.NextLock.NextButton = LevelButton("Next", score, 0, 0, 2, cam);
		l.NextLock.PepperShopButton = Obj("PepperShop", score, 0, 0, false);
		l.NextLock.PepperPleaseButton = Obj("PeppersPlease", score, 0, 0, false);
		l.NextLock.NotEnoughPiment = new AudioClip { name = "NotEnough" };
		l.NextLock.UsingCamera = cam;

		GameObject pause = Obj("PauseButton", p, 0, 1);
		s.Pause = new PauseClass { PauseButton = Add<GUITexture>(pause), PlayText = Tex("Play"), PauseInterface = Obj("PauseScreen", p, 0, 0, false) };
		s.Pause.PauseButton.texture = Tex("Pause");

		GameObject over = Obj("GameOverScreen", p, 0, 0, false);
		s.GameOver = new GameOverClass { TreeDGUICamera4 = Cam("Camera3DGUI4", over), Stats = Add<TextMesh>(Obj("GameOverStats", over)) };
		l.Continue = Clickable("Continue", over, 0, -2);
		Add<ButtonPayePimentContinue>(l.Continue).UsingCamera = cam;
		l.Shop = Clickable("Shop", over, 3, -2);
		Add<shopButton>(l.Shop);

		// The level's pepper GUIText is also handed to NextLock, so both of them refer to the same
		// text object.
		GameObject piment = Anim(Obj("PimentButton", p, 1, 1), "Bounce");
		s.Piment = new PimentClass { PimentButton = Add<GUITexture>(piment), PimentNumber = Add<GUIText>(Obj("PimentNumber", piment)) };
		s.Piment.PimentButton.texture = Tex("PimentNormal");
		s.Piment.PimentActions = Tex("PimentActions");
		s.Piment.PimentTime = Tex("PimentTime");
		s.Piment.PimentAlone = Tex("PimentAlone");
		l.NextLock.PimentsNumber = s.Piment.PimentNumber;

		// The grid sits at (0, 10) and holds 20 slots in two rows of ten. Slot i is at world x =
		// -6 + 1.3 × (i mod 10) and y = 13 - 1.5 × (i div 10), so slot 12 is at (-3.4, 11.5).
		l.Grid = Obj("GrilleTools", null, 0, 10);
		GameObject[] slots = new GameObject[20];
		for (int i = 0; i < 20; i++) slots[i] = Obj("Slot" + i, l.Grid, -6 + 1.3f * (i % 10), 3 - 1.5f * (i / 10));
		l.Directions = Obj("Directions", null, -0.1505f, -0.0083f);
		GameObject fond = Anim(Obj("FondCrafting"), "Crafting");
		// FondCrafting's own Animator becomes CraftMode's BonusAnimat.
		Add<CraftMode>(fond).BonusAnimat = Add<Animator>(fond);
		Obj("Repere", null, 5, -1);
		ParticleSystem tap = Add<ParticleSystem>(Obj("ParticleTAP"));
		string[] names = { "UpTool", "DownTool", "LeftTool", "RightTool", "Close" };
		string[] shown = { "+1", "-1", "x1/2", "x2" }, values = { "1", "-1", "0.5", "2" };
		// Five buttons are placed in a row at local x = -6 + 1.5d, that is -6, -4.5, -3, -1.5 and
		// 0; the fifth, Close, is flagged CloseButton and skips the tool.
		for (int d = 0; d < 5; d++)
		{
			ChangeTool c = Add<ChangeTool>(Clickable(names[d], l.Directions, -6 + 1.5f * d, -4));
			c.DirectionHUD = l.Directions;
			c.GrilleTools = l.Grid;
			c.CamUsing = cam;
			c.CloseButton = d == 4;
			if (d == 0) l.Up = c;
			if (d == 4) { l.Close = c; continue; }
			// Each of the other four buttons gets an equipped tool as a child with Captured 2 and
			// its value from values. MultiplyDivide is set only for Left and Right (d > 1), and
			// the tool's collider is turned off.
			ToolsValue equipped = MakeTool(shown[d], c.gameObject, 0, 0, slots, tap, p, cam);
			equipped.Captured = 2;
			equipped.Value = values[d];
			equipped.MultiplyDivide = d > 1;
			equipped.GetComponent<TextMesh>().text = shown[d];
			equipped.collider.enabled = false;
		}
		// Three free tools stand at local x 2, 3.5 and 5 on y = -4; of these three, only CraftTool
		// is flagged CraftNumber.
		l.Tool = MakeTool("Tool", null, 2, -4, slots, tap, p, cam).gameObject;
		l.Tool2 = MakeTool("Tool2", null, 3.5f, -4, slots, tap, p, cam).gameObject;
		l.CraftTool = MakeTool("CraftTool", null, 5, -4, slots, tap, p, cam).gameObject;
		l.CraftTool.GetComponent<ToolsValue>().CraftNumber = true;
		// CRAFTRESULT is placed at (20, 20) with its collider off and is flagged CraftNumber.
		ToolsValue result = MakeTool("CRAFTRESULT", null, 20, 20, slots, tap, p, cam);
		result.CraftNumber = true;
		result.collider.enabled = false;
		return l;
	}

	/// <summary>
	/// Builds an inactive pattern with one arrow and its MeshRenderer per direction, in order, so
	/// Fleches[i] matches DirectionFleches[i]; in a memory pattern each arrow sits under its own
	/// Carte object.
	/// </summary>
	static GameObject Pattern(GameObject parent, string name, bool memory, params SwipeDetector.SwipeDirection[] directions)
	{
		PatternFleches f = Add<PatternFleches>(Obj(name, parent, 0, 0, false));
		f.DirectionFleches = directions;
		f.Fleches = new GameObject[directions.Length];
		for (int i = 0; i < directions.Length; i++)
		{
			f.Fleches[i] = Obj("Fleche" + i, memory ? Obj("Carte" + i, f.gameObject) : f.gameObject);
			Add<MeshRenderer>(f.Fleches[i]);
		}
		return f.gameObject;
	}

	/// <summary>
	/// Builds a tool with a sphere collider, a TextMesh and a renderer, linked to the player
	/// object, the shared tap particle, the grid slots and the main camera. All tools get the same
	/// three random choices, matched by index, and x3 is the only one with the multiply flag set.
	/// </summary>
	static ToolsValue MakeTool(string name, GameObject parent, float x, float y, GameObject[] slots, ParticleSystem tap, GameObject player, Camera cam)
	{
		GameObject g = Clickable(name, parent, x, y, true);
		Add<TextMesh>(g);
		Add<MeshRenderer>(g);
		ToolsValue t = Add<ToolsValue>(g);
		t.SwipeDetectorObject = player;
		t.ParticleTAP = tap;
		t.RandomAffichage = new[] { "+3", "x3", "-2" };
		t.RandomValues = new[] { "3", "3", "-2" };
		t.RandomMultiDivide = new[] { false, true, false };
		t.Emplacements = slots;
		t.GUICamera = cam;
		t.TapOK = new AudioClip { name = "TapOK" };
		return t;
	}
}
