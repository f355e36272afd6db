/*
 * Setup fills the engine's scene table with five builder methods. It also registers, as assets,
 * the prefabs and sprites the game loads by path. The item, attack-clip and grab-effect prefabs
 * are kept in static fields instead and handed to GamePlay when Arena builds. Each builder from
 * Menu on calls Common first, because Say appends to the ChangingLanguage that Common stores in a
 * static field; a Say before Common would reach the previous scene's controller, or a null one at
 * first. The helpers share layouts the builders rely on: a Panel's body is child 1, and a button's
 * keyed label is its child 0.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The host's part: the Resources assets and the five scenes, built in code from the game's own
// classes, with blank placeholder sprites and clips where art and sound are missing.
public static class Scenes {
	// Champion name, display name, cost, speed, agility, strength, weight, quote.
	static readonly object[][] champions = {
		new object[] { "c1", "Rook", 0, 6, 5, 5, 4, "Up the wall!" },
		new object[] { "c2", "Vex", 0, 5, 6, 4, 5, "Look up." },
		new object[] { "c3", "Brick", 5, 4, 3, 8, 8, "Heavy lands hard." },
		new object[] { "c4", "Zip", 10, 9, 8, 3, 2, "Too quick." }
	};
	/// <summary>
	/// Each name becomes one item prefab in Setup, in this order, and GamePlay receives that array
	/// as its items.
	/// </summary>
	static readonly string[] itemNames = { "Ice_Wall", "Potion", "Sudden_Death", "Stun" };
	/// <summary>
	/// Replaced by Common in every scene from Menu on, so Say always adds to the controller made
	/// last.
	/// </summary>
	static ChangingLanguage language;
	/// <summary>
	/// These are built once in Setup inside Engine.Asset, so they get no messages and survive scene
	/// loads. Every Arena build hands the same objects to its GamePlay.
	/// </summary>
	static GameObject[] items;
	static AttackClip attackClip;
	static GameObject blueGrab, redGrab;

	public static void Setup() {
		// ChooseMatch objects below set scene to 2, 3 and 1, which are indices into this table:
		// champion select, versus and menu.
		Engine.Scenes[0] = Boot;
		Engine.Scenes[1] = Menu;
		Engine.Scenes[2] = ChampionSelect;
		Engine.Scenes[3] = Versus;
		Engine.Scenes[4] = Arena;
		// Built inside Engine.Asset, so every object it makes is marked as an asset: none gets
		// Awake or Update, and scene loads leave them alone. Only a copy made by Instantiate comes
		// alive.
		Engine.Register("Prefabs/StartFightLogo", Engine.Asset(() => {
			ReadyFightText r = Obj("StartFightLogo").AddComponent<ReadyFightText>();
			r.ready = Hidden("ready", r.transform);
			r.fight = Hidden("fight", r.transform);
			r.r1 = Hidden("r1", r.transform);
			r.r2 = Hidden("r2", r.transform);
			r.r3 = Hidden("r3", r.transform);
			return r.gameObject;
		}));
		Engine.Register("Prefabs/Winner Notificate", Engine.Asset(() => {
			WinnerNotificate w = Obj("Winner Notificate").AddComponent<WinnerNotificate>();
			w.blueNotification = Hidden("blue", w.transform);
			w.redNotification = Hidden("red", w.transform);
			return w.gameObject;
		}));
		// Four champions times two sides gives eight sets of eight frame sprites, e.g.
		// Images/Champions/c1/Blue/1 to /8. Each set also gets one pick image per side, e.g.
		// Images/Champions/pick champion/2/c1blue. Each placeholder sprite is named after its
		// frame number or that last key.
		foreach (object[] c in champions) {
			string name = (string)c[0];
			foreach (string side in new[] { "Blue", "Red" }) {
				for (int i = 1; i <= 8; i++) {
					Engine.Register("Images/Champions/" + name + "/" + side + "/" + i, new Sprite(i.ToString()));
				}
				Engine.Register("Images/Champions/pick champion/2/" + name + side.ToLower(), new Sprite(name + side.ToLower()));
			}
		}
		// Each item starts with its trigger collider disabled and a 0.6 s clip named Items.
		// Because the whole array is built as assets, an item only runs once it is instantiated.
		items = Engine.Asset(() => System.Array.ConvertAll(itemNames, n => {
			GameObject item = Obj(n);
			item.AddComponent<SpriteRenderer>().sprite = new Sprite(n);
			BoxCollider2D box = item.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.enabled = false;
			Animation anim = item.AddComponent<Animation>();
			anim.AddClip(new AnimationClip("Items", 0.6f), "Items");
			return item;
		}));
		// WinRound and the Flash Light beam are separate roots, not children of the clip, and only
		// the clip is returned, with w and flashLight pointing at them. Instantiate copies the
		// clip's own hierarchy, so in a copy these two references still lead to the asset objects
		// made here.
		attackClip = Engine.Asset(() => {
			WinRound win = Obj("Win Round").AddComponent<WinRound>();
			win.Winner = Obj("Winner", win.transform, -0.5f, 0).AddComponent<SpriteRenderer>();
			win.Loser = Obj("Loser", win.transform, 0.5f, 0).AddComponent<SpriteRenderer>();
			win.Loser.gameObject.AddComponent<Rigidbody2D>();
			win.Loser.gameObject.AddComponent<BoxCollider2D>();
			win.Loser.gameObject.AddComponent<ThrowBody>();
			GameObject beam = Obj("Flash Light");
			Obj("Light", Obj("Beam", beam.transform).transform).AddComponent<Image>();
			AttackClip clip = Obj("Attack Clip").AddComponent<AttackClip>();
			clip.attacker = Obj("attacker", clip.transform).AddComponent<SpriteRenderer>();
			clip.hit = Obj("hit", clip.transform).AddComponent<SpriteRenderer>();
			clip.flashbang = Hidden("flashbang", clip.transform);
			clip.w = win;
			clip.flashLight = beam;
			return clip;
		});
		// Each grab effect is a lone sprite object named after the effect; Arena gives one to each
		// fighter through Fighter.
		blueGrab = Engine.Asset(() => Sprite("Blue Grab Effect", null).gameObject);
		redGrab = Engine.Asset(() => Sprite("Red Grab Effect", null).gameObject);
	}

	/// <summary>
	/// Boot calls no Common, so it has no Fade overlay, EventSystem or language controller; it
	/// builds only the Game Manager.
	/// </summary>
	public static void Boot() {
		GameObject gm = Obj("Game Manager");
		gm.AddComponent<GameMamager>();
		for (int i = 0; i < 9; i++) {
			gm.AddComponent<AudioSource>();
		}
		SoundManager sound = gm.AddComponent<SoundManager>();
		// Fills every public AudioClip field of SoundManager with a placeholder named after the
		// field. Every AudioClip[] field gets two placeholders, e.g. a field named hit would get
		// hit1 and hit2. Fields of other types are left as they are.
		foreach (FieldInfo f in typeof(SoundManager).GetFields()) {
			if (f.FieldType == typeof(AudioClip)) {
				f.SetValue(sound, new AudioClip(f.Name));
			} else if (f.FieldType == typeof(AudioClip[])) {
				f.SetValue(sound, new[] { new AudioClip(f.Name + "1"), new AudioClip(f.Name + "2") });
			}
		}
		gm.AddComponent<LanguageManager>();
	}

	public static void Menu() {
		Common();
		AdManager ads = Obj("Ad Manager").AddComponent<AdManager>();
		Obj("Medals", ads.transform).AddComponent<Text>();
		Obj("Admob").AddComponent<ShowAdmob>();
		Obj("Analytics").AddComponent<GoogleAnalyticsV3>();

		GameObject canvas = Obj("Canvas");
		canvas.AddComponent<CanvasGroup>();
		FadingPanels fading = canvas.AddComponent<FadingPanels>();
		// The settings panel is made before the title buttons because the Settings button's lambda
		// captures it and activates it on tap.
		GameObject settings = Panel("Settings Panel", canvas.transform);
		fading.panel1 = Obj("Title Panel", canvas.transform).AddComponent<CanvasGroup>();
		Transform title = fading.panel1.transform;
		Btn("Play", title, fading.FadeMe, "Play");
		Btn("Watch Ad", title, fading.callunityads);
		Btn("Replays", title, fading.callreplay);
		Btn("More Games", title, fading.callmoregame);
		Btn("Settings", title, () => settings.SetActive(true));
		fading.panel2 = Obj("Mode Panel", canvas.transform).AddComponent<CanvasGroup>();
		// The mode panel starts invisible, passes taps through and is inactive, while panel1 keeps
		// its defaults.
		fading.panel2.alpha = 0;
		fading.panel2.blocksRaycasts = false;
		fading.panel2.gameObject.SetActive(false);
		ChooseMatch mode = fading.panel2.gameObject.AddComponent<ChooseMatch>();
		mode.scene = 2;
		// Both mode buttons lead to build index 2, the champion select scene.
		Btn("1 Player", mode.transform, () => mode.choose(true), "1Player");
		Btn("2 Players", mode.transform, () => mode.choose(false), "2Players");

		ExitGame exit = canvas.AddComponent<ExitGame>();
		exit.quitPanel = Panel("Quit Panel", canvas.transform);
		// Child 1 is the Body that Panel creates after the Dim background.
		Transform quitBody = exit.quitPanel.transform.GetChild(1);
		Say("ExitTheGame", Label("Title", quitBody));
		Say("ExitQuestion", Label("Question", quitBody));
		exit.doorBtn = Btn("Door", canvas.transform);
		exit.exitBtn = Btn("Yes", quitBody, null, "Yes");
		// Only No closes the quit panel, through CloseOrDestroy with pause false. Yes and Door get
		// no listener here; ExitGame holds them in exitBtn and doorBtn.
		Close(Btn("No", quitBody, null, "No"), exit.quitPanel, false);
		exit.medalsTxt = Label("Medals", canvas.transform);

		Transform settingsBody = settings.transform.GetChild(1);
		Settings s = settings.AddComponent<Settings>();
		Say("Settings", Label("Title", settingsBody));
		s.musicToggle = Obj("Music", settingsBody).AddComponent<Toggle>();
		Say("Music", Label("Label", s.musicToggle.transform));
		s.soundToggle = Obj("Sound Effects", settingsBody).AddComponent<Toggle>();
		Say("SoundEffects", Label("Label", s.soundToggle.transform));
		s.LanguageDropdown = Obj("Language", settingsBody).AddComponent<Dropdown>();
		s.LanguageDropdown.captionText = Label("Caption", s.LanguageDropdown.transform);
		Say("Language", Label("Label", settingsBody));
		Close(Btn("Ok", settingsBody, null, "Ok"), settings, false);
	}

	public static void ChampionSelect() {
		Common();
		GameObject canvas = Obj("Canvas");
		canvas.AddComponent<CanvasGroup>();
		P2OrBot p = canvas.AddComponent<P2OrBot>();
		p.blueChampions = new ChampionInfo[champions.Length];
		p.redChampions = new ChampionInfo[champions.Length];
		// Champions are placed 0.8 apart at y -3, blue from x -4 and red from 1.6. For four
		// champions, blue sits at -4, -3.2, -2.4 and -1.6, and red at 1.6, 2.4, 3.2 and 4.0.
		for (int i = 0; i < champions.Length; i++) {
			p.blueChampions[i] = Champion(canvas.transform, champions[i], true, -4f + i * 0.8f);
			p.redChampions[i] = Champion(canvas.transform, champions[i], false, 1.6f + i * 0.8f);
		}
		p.bluePickImage = Obj("Blue Pick", canvas.transform, -4f, -3f);
		p.redPickImage = Obj("Red Pick", canvas.transform, 1.6f, -3f);
		// The two portraits have no parent, so they are scene roots at world x -3 and 3, not
		// children of the canvas.
		p.blueSR = Sprite("Blue Portrait", null, -3f, 0);
		p.redSR = Sprite("Red Portrait", null, 3f, 0);
		p.blueSpeed = Bar("Blue Speed", canvas.transform, "Speed");
		p.blueAgility = Bar("Blue Agility", canvas.transform, "Agility");
		p.blueStrength = Bar("Blue Strength", canvas.transform, "Strength");
		p.blueWeight = Bar("Blue Weight", canvas.transform, "Weight");
		p.redSpeed = Bar("Red Speed", canvas.transform, "Speed");
		p.redAgility = Bar("Red Agility", canvas.transform, "Agility");
		p.redStrength = Bar("Red Strength", canvas.transform, "Strength");
		p.redWeight = Bar("Red Weight", canvas.transform, "Weight");
		p.blueNameText = Label("Blue Name", canvas.transform);
		p.redNameText = Label("Red Name", canvas.transform);
		p.medalsTxt = Label("Medals", canvas.transform);
		p.redText = Label("P2 Or Bot", canvas.transform);

		// The unlock panel's fields all point into its Body. Its Close button has no key, so it
		// gets no label.
		GameObject unlock = Panel("Unlock Panel", canvas.transform);
		Transform body = unlock.transform.GetChild(1);
		p.unlockPanel = unlock.AddComponent<UnLockPanel>();
		p.unlockPanel.icon = Obj("Icon", body).AddComponent<Image>();
		p.unlockPanel.speedImg = Bar("Speed", body, "Speed");
		p.unlockPanel.agilityImg = Bar("Agility", body, "Agility");
		p.unlockPanel.strengthImg = Bar("Strength", body, "Strength");
		p.unlockPanel.weightImg = Bar("Weight", body, "Weight");
		p.unlockPanel.costTxt = Label("Cost", body);
		p.unlockPanel.nameTxt = Label("Name", body);
		Say("ChampionInfomation", Label("Title", body));
		p.unlockPanel.unlockBtn = Btn("Unlock", body);
		p.unlockPanel.unlocktext = Label("Label", p.unlockPanel.unlockBtn.transform);
		Close(Btn("Close", body), unlock, false);

		p.notification = Obj("Notification", canvas.transform);
		p.notification.AddComponent<Notification>();
		Say("ChampionUnlocked", Label("Body", p.notification.transform));
		// The notification is hidden only after its label is added, so the label stays active
		// under it.
		p.notification.SetActive(false);

		// Play and Back are given no tap in Btn. Each then gets a ChooseMatch whose parameterless
		// choose is wired by hand, leading to index 3 (versus) and 1 (menu).
		ChooseMatch play = Btn("Play", canvas.transform, null, "Play").gameObject.AddComponent<ChooseMatch>();
		play.scene = 3;
		play.GetComponent<Button>().onClick.AddListener(play.choose);
		ChooseMatch back = Btn("Back", canvas.transform).gameObject.AddComponent<ChooseMatch>();
		back.scene = 1;
		back.GetComponent<Button>().onClick.AddListener(back.choose);
	}

	public static void Versus() {
		Common();
		ChampionPrepare prepare = Obj("Versus").AddComponent<ChampionPrepare>();
		// The versus scene holds only the two champion sprites at x -3 and 3 under one
		// ChampionPrepare.
		prepare.blue = Sprite("Blue", prepare.transform, -3f, 0);
		prepare.red = Sprite("Red", prepare.transform, 3f, 0);
	}

	public static void Arena() {
		Common();
		GameObject rig = Obj("Camera Rig", null, 0, 4.15f);
		rig.AddComponent<CameraController>();
		GameObject cam = Obj("Main Camera", rig.transform);
		// Tagged MainCamera so that lookups of the main camera by tag find this one rather than
		// Camera 2, its child.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Obj("Camera 2", cam.transform).AddComponent<Camera>();

		GamePlay g = Obj("GamePlay").AddComponent<GamePlay>();
		// The walls sit at x ±5.1 and are 1 wide, so their inner faces are at ±4.6, inside the
		// 11-wide ground's ends at ±5.5. The fighters start at ±4.3, 0.3 from those faces.
		g.iceWalls = new[] { Wall("Left Wall", -5.1f), Wall("Right Wall", 5.1f) };
		// Ground is centred at y -0.5 and 1 high, so its top is y 0. Top is centred at 9.8, so its
		// underside is 9.3.
		Box("Ground", "Ground", 0, -0.5f, 11, 1);
		Box("Top", "Top", 0, 9.8f, 11, 1);
		g.items = items;
		g.attackClip = attackClip;
		g.AIBtn = new Sprite("AI Button");
		// Blue faces right (x scale 1) and red left (x scale -1), each with its own grab effect
		// prefab.
		g.bluePlayer = Fighter("Blue_Player", -4.3f, 1, blueGrab);
		g.redPlayer = Fighter("Red_Player", 4.3f, -1, redGrab);
		// Hearts starts each row at the given x, so the blue row runs from -4 and the red from
		// 2.5.
		g.blueHealth = Hearts("Blue Heart", -4f);
		g.redHealth = Hearts("Red Heart", 2.5f);
		g.blueWinTicket = new[] { Hidden("Blue Ticket 1", null), Hidden("Blue Ticket 2", null) };
		g.redWinTicket = new[] { Hidden("Red Ticket 1", null), Hidden("Red Ticket 2", null) };
		g.howToPlay = Obj("How To Play Hint");
		Say("HoldToJump", Label("Label", g.howToPlay.transform));

		GameObject canvas = Obj("Canvas");
		canvas.AddComponent<CanvasGroup>();
		// Each jump button and its fighter are linked both ways inside JumpButton.
		JumpButton(canvas.transform, g.bluePlayer, true);
		JumpButton(canvas.transform, g.redPlayer, false);

		g.singlePlayerPanel = Obj("Single Player Panel", canvas.transform);
		// One Ready button per side; ChooseSide is told its side through isBlueSide.
		foreach (bool blue in new[] { true, false }) {
			Button b = Btn(blue ? "Blue Side" : "Red Side", g.singlePlayerPanel.transform, null, "Ready");
			b.gameObject.AddComponent<Animator>();
			ChooseSide side = b.gameObject.AddComponent<ChooseSide>();
			side.isBlueSide = blue;
			side.alreadyReadyImg = new Sprite("Already Ready");
			b.onClick.AddListener(side.chooseSide);
		}
		g.twoPlayersPanel = Obj("Two Players Panel", canvas.transform);
		g.twoPlayersPanel.AddComponent<TwoPlayers>();
		// The two ready buttons differ only by name; TwoPlayersReady is given no side here.
		foreach (string name in new[] { "Blue Ready", "Red Ready" }) {
			Button b = Btn(name, g.twoPlayersPanel.transform, null, "Ready");
			b.gameObject.AddComponent<Animator>();
			TwoPlayersReady ready = b.gameObject.AddComponent<TwoPlayersReady>();
			ready.readyImage = new Sprite("Ready Image");
			b.onClick.AddListener(ready.ready);
		}

		GameObject end = Panel("End Game Panel", canvas.transform);
		Transform endBody = end.transform.GetChild(1);
		g.endGamePanel = end.AddComponent<EndGameOptions>();
		g.endGamePanel.winnerTextImg = Obj("Winner Text", endBody).AddComponent<Image>();
		g.endGamePanel.winnerBannerImg = Obj("Winner Banner", endBody).AddComponent<Image>();
		g.endGamePanel.rewardText = Label("Reward", endBody);
		g.endGamePanel.blueWinTxt = new Sprite("Blue Wins");
		g.endGamePanel.redWinTxt = new Sprite("Red Wins");
		// Rematch and Replay have no key, so only OK gets a translated label.
		Btn("Rematch", endBody, g.endGamePanel.reMatch);
		Btn("Replay", endBody, g.endGamePanel.callreplay);
		Btn("OK", endBody, g.endGamePanel.ok, "Ok");

		PauseGame pause = canvas.AddComponent<PauseGame>();
		pause.pausedPanel = Panel("Paused Panel", canvas.transform);
		Transform pauseBody = pause.pausedPanel.transform.GetChild(1);
		Say("GamePaused", Label("Title", pauseBody));
		// Resume, Home, Play Again and How To Play get no listener here; PauseGame receives them
		// through its fields. Only the Pause button is wired directly, to pause.Pause.
		pause.resumeBtn = Btn("Resume", pauseBody, null, "Resume");
		pause.homeBtn = Btn("Home", pauseBody, null, "Home");
		pause.playAgainBtn = Btn("Play Again", pauseBody, null, "PlayAgain");
		pause.howToPlayBtn = Btn("How To Play", pauseBody, null, "HowToPlay");
		pause.howToPanel = Panel("How To Play Panel", canvas.transform);
		Transform howBody = pause.howToPanel.transform.GetChild(1);
		Say("HTP1", Label("Line 1", howBody));
		Say("HTP2", Label("Line 2", howBody));
		// The how-to panel's Close passes pause true, unlike every other Close call in this class.
		Close(Btn("Close", howBody), pause.howToPanel, true);
		Btn("Pause", canvas.transform, pause.Pause);
	}

	// Each scene from 1 on: "Main Controller" (Tools, Fading with its overlay), an EventSystem and
	// "_Controller" with ChangingLanguage.
	static void Common() {
		// Built first in each scene from Menu on, before the scene's own objects.
		GameObject main = Obj("Main Controller");
		main.AddComponent<Tools>();
		GameObject overlay = Obj("Fade Overlay", main.transform);
		overlay.AddComponent<Image>().color = Color.black;
		CanvasGroup fade = overlay.AddComponent<CanvasGroup>();
		// The black overlay lets taps through, so while Fading changes its alpha it never blocks
		// the buttons beneath.
		fade.blocksRaycasts = false;
		main.AddComponent<Fading>().overlay = fade;
		Obj("EventSystem").AddComponent<EventSystem>();
		// Replaces the static controller, so every Say that follows in this scene registers with
		// this one.
		language = Obj("_Controller").AddComponent<ChangingLanguage>();
	}

	/// <summary>
	/// Parents first, then sets localPosition, so x and y are relative to the parent; with a null
	/// parent they are world coordinates.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Hidden(string name, Transform parent) {
		GameObject go = Obj(name, parent);
		go.SetActive(false);
		return go;
	}

	static SpriteRenderer Sprite(string name, Transform parent, float x = 0, float y = 0) {
		SpriteRenderer sr = Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
		// The placeholder sprite takes the object's name.
		sr.sprite = new Sprite(name);
		return sr;
	}

	static Text Label(string name, Transform parent) {
		return Obj(name, parent).AddComponent<Text>();
	}

	// A text that "_Controller" translates by the key.
	static void Say(string key, Text text) {
		// Each call adds its own Description holding one text, so a reused key gives several
		// entries. HoldToJump, used for Arena's hint and both jump buttons, becomes three.
		language.descriptions.Add(new Description { key = key, texts = new[] { text } });
	}

	// A button: Image and Button, and where a key is given, child 0 a label translated by it.
	static Button Btn(string name, Transform parent, UnityAction tap = null, string key = null) {
		// The image's sprite takes the button's name. tap and key are independent: with a null tap
		// onClick stays empty for the caller to fill, as ChampionSelect does for Play and Back.
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>().sprite = new Sprite(name);
		Button b = go.AddComponent<Button>();
		if (key != null) {
			Say(key, Label("Label", go.transform));
		}
		if (tap != null) {
			b.onClick.AddListener(tap);
		}
		return b;
	}

	// A hidden panel: child 0 a dim background, child 1 the body.
	static GameObject Panel(string name, Transform parent) {
		// Dim must be made before Body, because callers reach the body with GetChild(1). The panel
		// is hidden, but its children stay active, so activating the panel shows them.
		GameObject panel = Obj(name, parent);
		Obj("Dim", panel.transform).AddComponent<Image>();
		Obj("Body", panel.transform);
		panel.SetActive(false);
		return panel;
	}

	/// <summary>
	/// The CloseOrDestroy goes on the button itself, is told which panel to act on, and receives
	/// pause unchanged.
	/// </summary>
	static void Close(Button b, GameObject panel, bool pause) {
		CloseOrDestroy close = b.gameObject.AddComponent<CloseOrDestroy>();
		close.parent = panel;
		close.pause = pause;
		b.onClick.AddListener(close.click);
	}

	/// <summary>
	/// The bar's label is its child 0, translated by the stat name given as key.
	/// </summary>
	static Image Bar(string name, Transform parent, string key) {
		Image bar = Obj(name, parent).AddComponent<Image>();
		Say(key, Label("Label", bar.transform));
		return bar;
	}

	/// <summary>
	/// Reads the row by position in the champions table's order. Each cast must match the stored
	/// type; a cost written as 5.0 would box a double and throw at the (int) unboxing.
	/// </summary>
	static ChampionInfo Champion(Transform parent, object[] c, bool blue, float x) {
		Button b = Btn((blue ? "Blue " : "Red ") + c[0], parent);
		b.transform.localPosition = new Vector3(x, -3f, 0);
		// An empty Lock object under the button, made before ChampionInfo is added.
		Obj("Lock", b.transform);
		ChampionInfo info = b.gameObject.AddComponent<ChampionInfo>();
		info.championName = (string)c[0];
		info.Name = (string)c[1];
		info.cost = (int)c[2];
		info.speed = (int)c[3];
		info.agility = (int)c[4];
		info.strength = (int)c[5];
		info.weight = (int)c[6];
		info.quote = (string)c[7];
		info.iconSpr = new Sprite(c[0] + " icon");
		info.championSpr = new Sprite(c[0] + " portrait");
		b.gameObject.AddComponent<ChooseChampionBtn>().isBlue = blue;
		return info;
	}

	// A wall reaches from far below the ground's top (y 0) to the top, so that a fighter rolling on
	// the ground meets it: between frames such a fighter falls below the ground, faster as it rolls.
	static Transform Wall(string name, float x) {
		// Centred at y -5.35 with height 29.3, the wall spans from y -20 up to 9.3, the underside
		// of Top.
		BoxCollider2D wall = Box(name, "Wall", x, -5.35f, 1, 29.3f);
		Animation anim = wall.gameObject.AddComponent<Animation>();
		anim.AddClip(new AnimationClip("Wall Freezing Anim", 1f), "Wall Freezing Anim");
		return wall.transform;
	}

	/// <summary>
	/// w and h size the collider; the object keeps scale 1. The layer is looked up by name.
	/// </summary>
	static BoxCollider2D Box(string name, string layer, float x, float y, float w, float h) {
		GameObject go = Obj(name, null, x, y);
		go.layer = LayerMask.NameToLayer(layer);
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		return box;
	}

	static Player Fighter(string name, float x, float facing, GameObject grab) {
		GameObject go = Obj(name, null, x, 3f);
		// A negative x scale mirrors the whole fighter, children included.
		go.transform.localScale = new Vector3(facing, 1, 1);
		go.layer = LayerMask.NameToLayer("Player");
		// Gravity scale 0 keeps the body from falling on its own, and the trigger collider reports
		// overlaps without solid contact.
		go.AddComponent<Rigidbody2D>().gravityScale = 0;
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		Player p = go.AddComponent<Player>();
		p.playerImg = Sprite("playerImg", go.transform).gameObject;
		p.scrollingAnim = new AnimationClip("Scrolling", 0.5f);
		// The scrolling clip is added under its own name, the same clip object that Player holds
		// in scrollingAnim.
		p.playerImg.AddComponent<Animation>().AddClip(p.scrollingAnim, p.scrollingAnim.name);
		p.director = Obj("director", go.transform).transform;
		Obj("arrow", p.director);
		// The director is hidden after its arrow child is made, so the arrow shows whenever the
		// director is activated.
		p.director.gameObject.SetActive(false);
		p.stunObj = Hidden("stun", go.transform);
		p.healingObj = Hidden("healing", go.transform);
		// The three check points have no offset, so they all start at the fighter's origin.
		p.wallCheckPoint = Obj("wallCheckPoint", go.transform).transform;
		p.groundCheckPoint = Obj("groundCheckPoint", go.transform).transform;
		p.headCheckpoint = Obj("headCheckpoint", go.transform).transform;
		p.grabEffectPrefab = grab;
		return p;
	}

	static void JumpButton(Transform canvas, Player player, bool blue) {
		// The label uses the HoldToJump key. ButtonJump and the Player point at each other through
		// jump.player and player.myBtn.
		Button b = Btn(blue ? "Blue Jump" : "Red Jump", canvas, null, "HoldToJump");
		ButtonJump jump = b.gameObject.AddComponent<ButtonJump>();
		jump.isBlue = blue;
		jump.player = player;
		player.myBtn = jump;
	}

	/// <summary>
	/// Three hearts per side at y 9, 0.5 apart: blue at -4, -3.5 and -3, red at 2.5, 3 and 3.5.
	/// Each Heart clip is set as the default clip rather than added by name.
	/// </summary>
	static GameObject[] Hearts(string name, float x) {
		List<GameObject> hearts = new List<GameObject>();
		for (int i = 0; i < 3; i++) {
			SpriteRenderer heart = Sprite(name + " " + (i + 1), null, x + i * 0.5f, 9f);
			heart.gameObject.AddComponent<Animation>().clip = new AnimationClip("Heart", 0.5f);
			hearts.Add(heart.gameObject);
		}
		return hearts.ToArray();
	}
}
