// The host: it does the Unity engine's part for the game's scripts. It sets up each scene's objects (blank
// placeholders named after the scripts' fields, no art), then feeds them taps, drags, keys and time,
// one command a line from standard input. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code and keeps the map from tappable objects to their handlers.
/// Run turns each command into changes to Input and Engine, then lets frames pass through Step, so
/// scripts see a tap, key or drag in the frame after the command.
/// </summary>
public static class Host
{
	/// <summary>
	/// Tools start at x = Home, on screen, or wait at x = Away. ToolY is their default y, and it is
	/// also the y of the objects parked at Away.
	/// </summary>
	const float Home = -0.1751425f, Away = 8, ToolY = -3.81f;
	/// <summary>
	/// A tap only reaches an object that has an entry here; an object without one ignores it.
	/// Button and Menu add entries, and Start clears them along with the engine's objects.
	/// </summary>
	static readonly Dictionary<GameObject, Action<GameObject>> taps = new Dictionary<GameObject, Action<GameObject>>();
	/// <summary>
	/// Passed to With to add a component already switched off.
	/// </summary>
	static readonly Action<Behaviour> Off = b => b.enabled = false;
	/// <summary>
	/// Leaves a sprite white and fully transparent (alpha 0), so show reports it as alpha 0 until a
	/// script changes its colour.
	/// </summary>
	static readonly Action<tk2dSprite> Clear = s => s.color = new Color(1, 1, 1, 0);

	static Host()
	{
		Engine.Scenes["MainMenu"] = MainMenu;
		Engine.Scenes["LevelSelection"] = LevelSelection;
		Engine.Scenes["DressUp"] = DressUp;
		Engine.Scenes["WristCheckUp"] = WristCheckUp;
		Engine.Scenes["SurgeryScene"] = SurgeryScene;
		Engine.Scenes["MiniGame"] = MiniGame;
		Engine.Scenes["HappyFace"] = HappyFace;
		DMAD.Instance.RateUsAddress = "store://rate-us";
		DMAD.Instance.MoreFunAddress = "store://more-fun";
	}

	public static void Main()
	{
		// Set before anything reads a pref: PlayerPrefs loads this file on first use and writes it
		// back on every set.
		PlayerPrefs.path = "PlayerPrefs.txt";
		Start();
		string line;
		// Stops at the end of input, or once Application.Quit has set Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// With piped input, the command is echoed so that a transcript shows each command
			// ahead of the lines it prints.
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			Run(line);
		}
	}

	// Starts the game: loads MainMenu.
	public static void Start()
	{
		// Reset destroys every object, including those kept across loads, and drops pending
		// invokes and coroutines. The taps map is cleared with them because its keys would be dead
		// objects. LoadLevel only queues MainMenu; Step builds it and runs its first frame.
		Engine.Reset();
		taps.Clear();
		Application.LoadLevel("MainMenu");
		Step();
	}

	public static void Run(string line)
	{
		// Only the first space separates the command from its argument. For example, "down 1.5 -2"
		// gives the command "down", the argument "1.5 -2" and xy ["1.5", "-2"].
		var words = line.Trim().Split(' ', 2);
		var arg = words.Length > 1 ? words[1].Trim() : "";
		var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words[0])
			{
				case "load": Application.LoadLevel(arg); break;
				case "tap":
					var button = Active(arg);
					// A tk2dButton that is switched off blocks the tap. An object with no
					// tk2dButton, such as the avatar items in Menu, gives null here, and null !=
					// false holds, so its tap goes through.
					if (button != null && taps.TryGetValue(button, out var onTap) && button.GetComponent<tk2dButton>()?.enabled != false) onTap(button);
					break;
				// The first word names the object and the second the method. With no second word,
				// xy[1] throws IndexOutOfRangeException, which is reported as a bad command.
				case "send": Active(xy[0])?.SendMessage(xy[1]); break;
				case "down":
					// Two numbers pick the last live, active object whose enabled BoxCollider
					// contains the point, so an object made later wins an overlap. For example,
					// "down 4 0" on WristCheckUp hits Injection, whose unit box spans x 3.5 to
					// 4.5, but only once a script enables its collider. Any other argument is read
					// as an object name.
					Engine.pressed = xy.Length == 2 ? Engine.Live().LastOrDefault(o => o.activeInHierarchy
						&& o.GetComponent<BoxCollider>() is BoxCollider c && c.enabled && c.bounds.Intersects(new Bounds(Point(xy), default))) : Active(arg);
					// The pointer goes to the given point, or else to the pressed object's
					// position, or else stays where it was.
					Input.mousePosition = xy.Length == 2 ? Point(xy) : Engine.pressed?.transform.position ?? Input.mousePosition;
					Input.mouseHeld = true;
					// Sent to every component of the object; while mouseHeld stays true, each
					// later frame sends OnMouseDrag to the same object.
					Engine.pressed?.SendMessage("OnMouseDown");
					break;
				// Only the pointer moves here; the drag reaches the script in the frame that Step
				// runs afterwards.
				case "move": Input.mousePosition = Point(xy); break;
				case "up":
					Input.mouseHeld = false;
					Engine.pressed?.SendMessage("OnMouseUp");
					Engine.pressed = null;
					break;
				case "key":
					// Matched without regard to case, so "escape" works. A name the enum lacks
					// throws ArgumentException and becomes a bad command. The engine clears
					// keyDown at the end of the one frame Step runs.
					Input.keyDown = Enum.Parse<KeyCode>(arg, true);
					break;
				case "type":
					// The keyboard exists only after a script has called TouchScreenKeyboard.Open;
					// scripts read the new text in later frames.
					if (TouchScreenKeyboard.current == null) Console.WriteLine("no keyboard is open");
					else TouchScreenKeyboard.current.text = arg;
					break;
				case "wait":
					// Seconds are turned into 60 frames each and rounded: "wait 0.5" runs 30
					// frames, and "wait 0" runs none. The result of each Frame is ignored, so a
					// scene loaded in the last waited frame starts only in the next frame some
					// later command runs.
					for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60); i > 0; i--) Engine.Frame();
					return;
				// show and prefs only read state, so they return before Step and no frame passes.
				case "show": Show(arg); return;
				case "prefs": foreach (var p in PlayerPrefs.All.OrderBy(p => p.Key)) Console.WriteLine(p.Key + "=" + p.Value); return;
				case "": return;
				default: Console.WriteLine("unknown command: " + words[0]); return;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			// Only parse and index errors are caught; they print this line and no frame runs.
			// Other exceptions go past Run and end Main.
			Console.WriteLine("bad command: " + line);
			return;
		}
		Step();
	}

	// One frame, and one more when it loaded a scene, so that the new scene starts.
	static void Step()
	{
		// A second load queued during that extra frame gets no third frame here; its scripts start
		// with the next command's frame.
		if (Engine.Frame()) Engine.Frame();
	}

	/// <summary>
	/// Finds only objects that are active in the hierarchy, the first one made with that name. It
	/// prints a notice and returns null when none matches.
	/// </summary>
	static GameObject Active(string name)
	{
		var found = GameObject.Find(name);
		if (found == null) Console.WriteLine("no active object " + name);
		return found;
	}

	/// <summary>
	/// The invariant culture reads "1.5" the same in every locale. z is 0, and fewer than two
	/// numbers throws IndexOutOfRangeException.
	/// </summary>
	static Vector3 Point(string[] xy) => new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);

	/// <summary>
	/// Rounds to two decimals and drops trailing zeros: 1.23456 prints "1.23" and 2.0 prints "2".
	/// Adding 0.0 turns a rounded -0 into +0, so -0.001 prints "0" and not "-0".
	/// </summary>
	static string F(float v) => (Math.Round(v, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture);

	static void Show(string name)
	{
		// Unlike Active, this searches hidden objects too, so the state of a closed popup can be
		// read.
		var o = Engine.Live().FirstOrDefault(g => g.name == name);
		if (o == null) { Console.WriteLine("no object " + name); return; }
		var t = o.transform;
		// The position shown is the world position; the angle and scale are local.
		var line = $"{name}: {(o.activeInHierarchy ? "active" : o.activeSelf ? "active in a hidden parent" : "hidden")} at {F(t.position.x)}, {F(t.position.y)} angle {F(t.localEulerAngles.z)} scale {F(t.localScale.x)}, {F(t.localScale.y)}";
		foreach (var c in o.GetComponents<Component>())
		{
			if (c is tk2dTextMesh m) line += $" text \"{m.text}\"";
			else if (c is tk2dSprite s) line += (s.spriteName != null ? " sprite " + s.spriteName : "") + " alpha " + F(s.color.a);
			else
			{
				line += " " + c.GetType().Name;
				if (c is Behaviour b && !b.enabled) line += "(off)";
				// The state comes first, then each bool; a null state is dropped. For example,
				// state "Idle" with Open true prints "Animator[Idle Open=True]".
				if (c is Animator a && (a.state != null || a.bools.Count > 0)) line += $"[{string.Join(" ", a.bools.Select(p => p.Key + "=" + p.Value).Prepend(a.state).Where(p => p != null))}]";
				if (c is AudioSource { isPlaying: true } || c is ParticleSystem { isPlaying: true }) line += "(playing)";
			}
		}
		Console.WriteLine(line);
	}

	/// <summary>
	/// With no parent the object is a root, which a scene load destroys unless it is kept. The
	/// position is local to the parent, and an inactive object hides its whole subtree from Find
	/// and from frames.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		var o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y, 0);
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// Adds a tk2dButton along with the handler, so that tap can check whether the button is
	/// enabled.
	/// </summary>
	static GameObject Button(string name, Action<GameObject> onTap, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		var o = Make(name, parent, x, y, active).With<tk2dButton>();
		taps[o] = onTap;
		return o;
	}

	/// <summary>
	/// Returns the GameObject and not the component, so that calls chain. set runs after the
	/// component is added, and so after any component it requires.
	/// </summary>
	static GameObject With<T>(this GameObject o, Action<T> set = null) where T : Component
	{
		var c = o.AddComponent<T>();
		set?.Invoke(c);
		return o;
	}

	static GameObject Scale(this GameObject o, float x, float y)
	{
		o.transform.localScale = new Vector3(x, y, 1);
		return o;
	}

	static GameObject Turn(this GameObject o, float z)
	{
		o.transform.localEulerAngles = new Vector3(0, 0, z);
		return o;
	}

	/// <summary>
	/// Unlike the other helpers, returns the text mesh, because the scripts' fields hold
	/// tk2dTextMesh.
	/// </summary>
	static tk2dTextMesh Text(string name, GameObject parent, string text = "") => Make(name, parent).With<tk2dTextMesh>(m => m.text = text).GetComponent<tk2dTextMesh>();

	// A drag tool, at its place (x) or waiting off screen.
	static T Tool<T>(string name, float x, float y = ToolY) where T : Component
		=> Make(name, null, x, y).With<Animator>().With<MeshRenderer>().With<AudioSource>(Off).AddComponent<T>();

	// A tool's pointer: hidden, pulsing (FadeinOut).
	static GameObject Pointer(string name, float x = 0, float y = 0, float size = 1)
		=> Make(name, null, x, y, false).Scale(size, size).With<BoxCollider>().With<tk2dSprite>().With<FadeinOut>(f => f.Speed = 0.05f);

	// The persistent menu, as the first scene builds it; a later copy is destroyed by DontDestoryObject.
	static void Menu()
	{
		// Every menu object hangs under this root, so keeping or destroying the root carries all
		// of them along.
		var root = Make("Tk2dMenuFinal").With<DontDestoryObject>();
		// Both scripts share objects: LevelUp is both rank.LevelUp and profile.LevelUpPopUp, and
		// Profile is both rank.Profile and profile.PopUp.
		var rank = root.AddComponent<AvatarandLevelScript>();
		var profile = root.AddComponent<AvatarLevelScript>();
		Text("SceneText", Make("SceneBox", root, 0, 4.5f).With<Animator>());

		Button("Ranking", _ => rank.ShowRankingPopup(), root, 5, 4);
		rank.PopUp = Make("PopUp", root, 0, 0, false);
		Button("Cross", _ => rank.onCrossClick(), rank.PopUp, 4, 3);
		rank.Contents = Make("Contents", rank.PopUp, 0, -2);
		rank.Badges = Make("Badges", rank.Contents);
		// No field holds the Badge and LevelBadge objects; they can be reached only as children of
		// Badges and LevelBadges, in order from 1 to 9.
		rank.GreyBackGrounds = new GameObject[9];
		rank.LevelUp = profile.LevelUpPopUp = Make("LevelUp", root, 0, 0, false);
		rank.Rank = Text("Rank", rank.LevelUp);
		rank.LevelBadges = Make("LevelBadges", rank.LevelUp);
		for (int i = 0; i < 9; i++)
		{
			// x = i - 4 spreads the nine badges from -4 to 4.
			Make("Badge" + (i + 1), rank.Badges, i - 4, 0, false);
			rank.GreyBackGrounds[i] = Make("GreyBackGround" + (i + 1), rank.Contents, i - 4, 0);
			Make("LevelBadge" + (i + 1), rank.LevelBadges, 0, 0, false);
		}
		rank.TargetLevel = Text("TargetLevel", rank.Contents);
		rank.LevelAchieved = Text("LevelAchieved", rank.Contents);

		profile.DP_inGame = Button("DP_inGame", _ => profile.ShowPopUp(), root, -5, 4).With<tk2dSprite>(s => s.SetSprite("1"));
		profile.Name_InGame = Text("Name_InGame", root, "Player");
		rank.Profile = profile.PopUp = Make("Profile", root, 0, 0, false).With<DontDestoryObjectPopUp>();
		Make("Panel", profile.PopUp).With<Animator>(Off);
		profile.PopUp_Wall = Make("PopUp_Wall", root, 0, 0, false);
		profile.Dp_Preview = Make("Dp_Preview", profile.PopUp).With<tk2dSprite>(s => s.SetSprite("1"));
		profile.Name_Preview = Text("Name_Preview", profile.PopUp, "Player");
		profile.Avatars = Make("Avatars", profile.PopUp);
		for (int i = 0; i < 4; i++)
		{
			Make("Mark" + i, profile.Avatars, i - 2, -2, false);
			// Named "0" to "3", so "tap 0" selects the first avatar. These items carry no
			// tk2dButton, and their handler receives the tapped item.
			var item = Make("" + i, profile.PopUp, i - 2, -2).With<tk2dUIItem>();
			taps[item] = o => profile.ChangeDP(o.GetComponent<tk2dUIItem>());
		}
		Button("EditName", _ => profile.EditName(), profile.PopUp, 0, 1);
		Button("Done", _ => profile.HidePopUp(), profile.PopUp, 3, 3);
	}

	static void MainMenu()
	{
		Menu();
		// Menu runs first, so its objects come earlier in creation order than this scene's
		// objects.
		var menu = Make("MainMenu").AddComponent<MainMenu>();
		menu.exitMenu = Make("exitMenu", null, 0, 0, false);
		Button("Exit", _ => menu.onExitClick(), menu.exitMenu);
		Button("Play", _ => menu.onPlayClick(), null, 0, -1).With<ScaleScript>();
		Button("Rate", _ => menu.onRateUsClick(), null, -3, -3);
		Button("MoreFun", _ => menu.onMoreFunClick(), null, 3, -3);
		Make("RotateLeft", null, 0, 3).With<RotateLeft>();
		Make("LoadingBar", Make("LoadingScreen").With<LoadingScreen>()).Scale(0, 1);
	}

	static void LevelSelection()
	{
		var s = Make("LevelSelection").AddComponent<LevelSelection>();
		// Entry i is the handler for button Level(i+1).
		Action<GameObject>[] levels = { _ => s.onLevel1Click(), _ => s.onLevel2Click(), _ => s.onLevel3Click(), _ => s.onLevel4Click(),
			_ => s.onLevel5Click(), _ => s.onLevel6Click(), _ => s.onLevel7Click(), _ => s.onLevel8Click() };
		s.Buttons = Make("Buttons");
		s.Locks = Make("Locks");
		for (int i = 0; i < 8; i++)
		{
			// x = 1.5i - 5 gives -5, -3.5, …, 5.5. Only Level1's button starts enabled, and Locks
			// 2 to 8 start shown, so taps on the other levels are ignored until a script enables
			// them.
			Button("Level" + (i + 1), levels[i], s.Buttons, 1.5f * i - 5, 0).GetComponent<tk2dButton>().enabled = i == 0;
			Make("Lock" + (i + 1), s.Locks, 1.5f * i - 5, 0, i > 0);
		}
		s.Shadow = Make("Shadow", null, -5, 0);
		s.BackPopup = Make("BackPopup", null, 0, 0, false);
		Button("Yes", _ => s.Yes(), s.BackPopup);
		Button("Home", _ => s.onHomeClick(), null, -6, 4);
	}

	static void DressUp()
	{
		var s = Make("DressUpScene").AddComponent<DressUpScene>();
		s.Chracter1 = Make("Chracter1");
		s.Chracter2 = Make("Chracter2");
		Button("NextButton", b => s.onNextClick(b), null, 5, -4);
		Button("Back", _ => s.onbackbuttonclick(), null, -6, 4);
	}

	static void WristCheckUp()
	{
		var s = Make("CheckUpScene").AddComponent<CheckUpScene>();
		s.Chracter1 = Make("Chracter1");
		s.Chracter2 = Make("Chracter2");
		// Their colliders and animators start off, so a "down" at their place misses until a
		// script switches the collider on.
		s.Injection = Make("Injection", null, 4, 0).With<BoxCollider>(Off).With<Animator>(Off);
		s.Picker = Make("Picker", null, 5, 0).With<BoxCollider>(Off).With<Animator>(Off);
		s.BottleCap = Button("BottleCap", _ => s.onBottleCapClick(), null, 4, 1);
		s.DBcap = Button("DBcap", _ => s.onDBCapClick(), null, 5, 1);
		Button("NextButton", b => s.onNextClick(b), null, 5, -4);
		Button("Back", _ => s.onBackClick(), null, -6, 4);
		// One hidden star object is shared by all three tools.
		var star = Make("StarParticle", null, 0, 0, false);

		// The thermometer starts on screen. The stethoscope and BP machine wait at Away and are
		// reached through thermo.StethoScop and stetho.BpMachine.
		var thermo = Tool<DragThermometer>("Thermometer", Home);
		thermo.ThermoCollider = Make("ThermoCollider", thermo.gameObject).With<BoxCollider>();
		thermo.ThermoAnim = Make("ThermoAnim", null, 0.65f, 1.65f, false);
		thermo.Pointer = Pointer("ThermoPointer");
		thermo.StarParticle = star;

		var stetho = Tool<DragStetho>("StethoScop", Away);
		var bp = Tool<DragBpMachine>("BpMachine", Away);
		thermo.StethoScop = stetho.gameObject;
		stetho.StethoAfterPick = Make("StethoAfterPick", stetho.gameObject, 0, 0, false).With<BoxCollider>();
		stetho.EcgMachine = Make("EcgMachine", null, Away, 0);
		stetho.BpMachine = bp.gameObject;
		stetho.Current = Make("Current", null, -2, 0, false).With<AudioSource>().With<Animator>();
		stetho.Pointer = Pointer("StethoPointer");
		stetho.StarParticle = star;

		// This field holds the cuff object, not the BpMachine tool.
		bp.BpMachine = Make("BpCuff", null, 1.92f, -1.38f, false);
		bp.Pointer = Pointer("BpPointer");
		bp.Needle = Make("Needle", null, 2.79f, 2).With<Animator>(Off);
		bp.dripPin = Make("dripPin", null, Away, ToolY);
		bp.Pump = Button("Pump", _ => bp.ShowBpAnim(), null, 2.79f, 0.85f).With<AudioSource>(Off).With<Animator>(Off);
		bp.StarParticle = star;
	}

	static void SurgeryScene()
	{
		var s = Make("SurgeryScript").AddComponent<SurgeryScript>();
		s.Picker = Make("Picker", null, 5, 0).With<BoxCollider>(Off).With<Animator>(Off);
		s.BottleCap = Button("BottleCap", _ => s.onBottleCapClick(), null, 5, 1);
		// Parked at Away; the bandage tool gets this same object as its NextButton.
		var next = Button("NextButton", b => s.onNextClick(b), null, Away, -4);
		Button("Back", _ => s.onBackClick(), null, -6, 4);
		var star = Make("StarParticle", null, 0, 0, false);

		var tongs = Tool<DragTongs>("Tongs", 2, -3.21f);
		// A child of the tongs, so its position and collider bounds follow the tongs while they
		// are dragged.
		tongs.CCotton = Make("CCotton", tongs.gameObject).With<BoxCollider>().With<MeshRenderer>(Off);
		tongs.Bowl = Make("Bowl", null, -2.5f, -3).With<BoxCollider>();
		tongs.MCotton = Make("MCotton", tongs.Bowl, 0, 0, false).With<tk2dSprite>(Clear);
		tongs.Pointer = Pointer("TongsPointer");
		tongs.Cotton = Make("Cotton", null, 3, -1).With<BoxCollider>().With<Animator>();
		tongs.Scalpel = Make("Scalpel", null, Away, ToolY);
		tongs.CottonEffect = Make("CottonEffect", null, -0.06f, 1.61f).With<BoxCollider>().With<tk2dSprite>(Clear).With<AudioSource>(Off);
		tongs.StarParticle = star;

		var sucker = Tool<DragBloodSucker>("BloodSucker", Home);
		// A 0.5 scale gives a 0.5 by 0.5 box centred on the sucker.
		sucker.BovieCollider = Make("BovieCollider", sucker.gameObject).Scale(0.5f, 0.5f).With<BoxCollider>();
		sucker.BloodDrops = Make("BloodDrops");
		// Six drops at y = 1, x from -2.5 to 2.5, each with a DropMark child.
		for (int i = 0; i < 6; i++)
			Make("DropMark" + (i + 1), Make("BloodDrop" + (i + 1), sucker.BloodDrops, i - 2.5f, 1).Scale(0.5f, 0.5f).With<tk2dSprite>().With<BoxCollider>().With<AudioSource>(Off));
		sucker.Retracters = Make("Retracters", null, Away, 0);
		sucker.BovieMeter = Make("BovieMeter", null, 4, 3).Scale(0, 1);
		sucker.StarParticle = star;

		// The straightener starts on screen. Bjoin and the wrench wait at Away and are linked
		// through straightener.Bjoin and join.rench.
		var straightener = Tool<DragBoneStreighter>("BoneStreighter", Home);
		var join = Tool<DragBjoin>("Bjoin", Away);
		var wrench = Tool<DragWrench>("rench", Away);
		straightener.BSCollider = Make("BSCollider", straightener.gameObject).With<BoxCollider>();
		straightener.Pointer = Pointer("BSPointer");
		straightener.Bjoin = join.gameObject;
		// The bones start at 30 and 330 degrees; show reads the second back as 330.
		straightener.LeftBone = Make("LeftBone", null, -0.6f, 0.6f).Turn(30);
		straightener.RightBone = Make("RightBone", null, 0.6f, 0.6f).Turn(330);
		straightener.StarParticle = star;

		join.Pointer1 = Pointer("Pointer1", 0, 0, 0.3f);
		join.Pointer2 = Pointer("Pointer2", 0, 0, 0.3f);
		join.Bjoin1 = Make("Bjoin1", null, -0.16f, 1.7f, false);
		join.Bjoin2 = Make("Bjoin2", null, -0.7f, 1.7f, false);
		join.rench = wrench.gameObject;
		join.StarParticle = star;

		wrench.Pointer = Pointer("WrenchPointer");
		wrench.Pin = Make("Pin", null, Away, ToolY);
		// The same Retracters object that the blood sucker holds.
		wrench.Retracter = sucker.Retracters;
		wrench.StarParticle = star;

		var bandage = Tool<DragBandage>("BandageTool", 0, -3.8f);
		bandage.gameObject.Turn(270);
		bandage.BandageCollider = Make("BandageCollider", null, 0, 2).With<BoxCollider>();
		bandage.Pointer = Pointer("BandagePointer", 0, 2);
		bandage.Bandage = Make("Bandage", null, -0.41f, 1.5f).Scale(1, 0).With<tk2dSprite>();
		bandage.NextButton = next;
		bandage.Baloons = Make("Baloons", null, 0, -5, false);
		// i / 2f is a float division, so the three balloons get times 2, 2.5 and 3 at x = -2, 0
		// and 2.
		for (int i = 0; i < 3; i++) Make("Baloon" + (i + 1), bandage.Baloons, 2 * i - 2, 0).With<moveForward>(m => m.time = 2 + i / 2f);
		bandage.StarParticle = star;
	}

	static void MiniGame()
	{
		var g = Make("CleaningGame").AddComponent<CleaningGame>();
		// Made without Make so that its transform is a RectTransform; the object is an active
		// root.
		g.myCanvas = new GameObject("myCanvas", typeof(RectTransform)).AddComponent<Canvas>();
		g.bg = Make("bg").With<AudioSource>();
		g.sceneEndParticles = Make("sceneEndParticles").AddComponent<ParticleSystem>();
		// Spray and Vaccum start with their 2D colliders off, so the engine reports no trigger
		// contact for them until a script enables one.
		g.Spray = Button("WaterSpray", _ => g.SprayClicked(), null, -5, -3).With<Animator>().With<BoxCollider2D>(Off);
		g.SprayParticle = Make("SprayParticle", g.Spray).AddComponent<ParticleSystem>();
		g.Vaccum = Button("Vaccum", _ => g.VaccumClicked(), null, 5, -3, false).With<Animator>().With<BoxCollider2D>(Off);
		g.NextButton = Button("NextButton", _ => g.changeScene(), null, 5, -4, false);
		Button("Back", _ => g.PreviousScene(), null, -6, 4);
		for (int i = 0; i < 8; i++)
			Make("Dirt" + (i + 1), null, i - 3.5f, 2).Scale(0.5f, 0.5f).With<Animator>().With<BoxCollider2D>().With<SprayCollider>(d => d.surgerySceneObjects = g);
		// The food stays 3 below the dirt in y, so the two rows never overlap.
		var food = new GameObject[7];
		for (int i = 0; i < 7; i++)
			food[i] = Make("DirtyFood" + (i + 1), null, i - 3, -1).Scale(0.5f, 0.5f).With<Animator>(Off).With<BoxCollider2D>().With<AudioSource>().With<VaccumCollider>(v => v.surgerySceneObjects = g);
		(g.DirtyFood1, g.DirtyFood2, g.DirtyFood3, g.DirtyFood4, g.DirtyFood5, g.DirtyFood6, g.DirtyFood7) = (food[0], food[1], food[2], food[3], food[4], food[5], food[6]);
	}

	static void HappyFace()
	{
		var h = Make("HappyFace").AddComponent<HappyFace>();
		h.Chracter1 = Make("Chracter1");
		h.Chracter2 = Make("Chracter2");
		h.NextSurgeryPopup = Make("NextSurgeryPopup", null, 0, 0, false);
		Button("Yes", _ => h.Yes(), h.NextSurgeryPopup);
		h.NextPatient = Button("NextPatient", _ => h.onNextClick(), null, 5, -4);
		h.HomeButton = Button("HomeButton", _ => h.onHomeClick(), null, -6, 4);
		h.Rate = Button("Rate", _ => h.onRateUsClick(), null, -3, -4);
		h.MoreFun = Button("MoreFun", _ => h.onMoreFunClick(), null, 3, -4);
	}
}
