/*
 * Builds the game's only scene in code. Load opens the prefs file, then hands Build to Host.Load.
 * Build creates the sound objects first, then the camera with its themes, the manager nodes, the
 * player and its box, the platform, obstacles and decoration, and the UI last. Every reference
 * between components is set by plain assignment. Small helpers make named nodes, panels, labels,
 * buttons, animators and audio sources, and several finished objects are passed through
 * Host.Prefab.
 */
using System.Linq;
using MUI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's one scene, built in code as the scene file would hold it, with blank placeholder
/// art (named sprites, materials and clips). Every field that the scripts read is wired here.
/// </summary>
public static class Scene
{
	/// <summary>
	/// A launch: the saved values come from the prefs file (none when it is null).
	/// </summary>
	public static void Load(string prefsFile)
	{
		// The prefs file is opened before the build is handed over, because
		// SandboxAchievements.Awake reads its saved progress from PlayerPrefs.
		PlayerPrefs.Open(prefsFile);
		Host.Load(Build);
	}

	static void Build()
	{
		BuildSound();

		// The ThemeManager sits on the camera node and is given that node's Camera and a child
		// Background SpriteRenderer. The three themes differ only in colour, and in each one
		// cameraColor equals fogColor.
		var camera = Node("Main Camera", null);
		var themes = camera.AddComponent<ThemeManager>();
		themes.camera = camera.AddComponent<Camera>();
		themes.renderer = Node("Background", camera.transform).AddComponent<SpriteRenderer>();
		themes.themes.Add(new Theme { cameraColor = new Color(0.9f, 0.5f, 0.4f), gradientColor = new Color(1, 0.8f, 0.6f), ambientColor = Color.white, fogColor = new Color(0.9f, 0.5f, 0.4f) });
		themes.themes.Add(new Theme { cameraColor = new Color(0.3f, 0.6f, 0.9f), gradientColor = new Color(0.6f, 0.8f, 1), ambientColor = Color.white, fogColor = new Color(0.3f, 0.6f, 0.9f) });
		themes.themes.Add(new Theme { cameraColor = new Color(0.4f, 0.8f, 0.5f), gradientColor = new Color(0.7f, 1, 0.7f), ambientColor = Color.white, fogColor = new Color(0.4f, 0.8f, 0.5f) });

		// One node per manager. IapManager and SandboxAchievements derive from MSingleton, so
		// their Instance finds these objects through FindObjectOfType rather than making new
		// GameObjects. The GameManager is kept for BuildUi to wire.
		var game = Node("GameManager", null).AddComponent<GameManager>();
		Node("SkinManager", null).AddComponent<SkinManager>();
		Node("SandboxAchievements", null).AddComponent<SandboxAchievements>();
		Node("IapManager", null).AddComponent<IapManager>();
		Node("AdManager", null).AddComponent<AdManager>();
		Node("AdmobManager", null).AddComponent<AdmobManager>();
		Node("SocialManager", null).AddComponent<SocialManager>();

		// The player starts at y -2.5 and the start point at y 0.5. The floor is centred at y -0.5
		// with a collider 1 high, so its top face is at y 0, and it spans x -15 to 15.
		var player = Node("Player", null, 0, -2.5f).AddComponent<PlayerController>();
		player.startGamePoint = Node("StartPoint", null, 0, 0.5f).transform;
		Node("Floor", null, 0, -0.5f).AddComponent<BoxCollider>().size = new Vector3(30, 1, 10);
		var box = BuildPlayerBox();
		player.boxReference = box;

		var platform = Node("Platform", null).AddComponent<Platform>();
		platform.player = player;
		// The kill zone starts inactive, 7 below the platform, and carries the same "Obstacle" tag
		// as the walls. Its trigger is 6 high, so it covers local y -10 to -4.
		platform.killzone = Node("KillZone", platform.transform, 0, -7, false);
		platform.killzone.tag = "Obstacle";
		var killzone = platform.killzone.AddComponent<BoxCollider>();
		killzone.isTrigger = true;
		killzone.size = new Vector3(30, 6, 10);

		var obstacles = Node("Obstacles", null).AddComponent<ObstacleManager>();
		obstacles.player = player;
		obstacles.nextCheckY = 1;
		for (int i = 0; i < 3; i++)
			obstacles.obstacleObjects.Add(BuildObstacle("Obstacle " + i, box.gameObject));

		var deco = Node("Deco", null).AddComponent<DecoManager>();
		deco.player = player;
		for (int i = 0; i < 3; i++)
		{
			var item = Node("Deco " + i, deco.transform, 0, -200).AddComponent<DecoObject>();
			item.back.AddRange(new[] { "Back A", "Back B" }.Select(o => Node(o, item.transform, 0, 0, false)));
			item.front.AddRange(new[] { "Front A", "Front B" }.Select(o => Node(o, item.transform, 0, 0, false)));
			deco.decoObjects.Add(item);
		}

		BuildUi(game);
	}

	static void BuildSound()
	{
		// One SfxSingle is made per E_SFX_Single value, each with its own source whose clip is
		// named after the value. Both bounds of the range are set to 1, so the range holds a
		// single value.
		var sound = Node("SoundManager", null).AddComponent<SoundManager>();
		foreach (E_SFX_Single type in System.Enum.GetValues(typeof(E_SFX_Single)))
		{
			var sfx = Node("Sfx " + type, sound.transform).AddComponent<SfxSingle>();
			sfx.sfxType = type;
			sfx.audioSource = Source(sfx.gameObject, type.ToString());
			sfx.minPith = sfx.maxPith = 1;
			sound.sfxSinleSounds.Add(sfx);
		}
		var run = Node("Sfx Run", sound.transform).AddComponent<SfxSeqence>();
		run.seqenceType = E_SFX_Seqence.Run;
		run.audioSource = Source(run.gameObject, null);
		run.seqenceClips = new[] { Clip("Run1"), Clip("Run2"), Clip("Run3") };
		run.minPith = run.maxPith = 1;
		sound.sfxSeqences.Add(run);
		// One SfxRandom is made per E_SfxRandomType value, with two clips named after the value
		// followed by "A" and "B".
		foreach (E_SfxRandomType type in System.Enum.GetValues(typeof(E_SfxRandomType)))
		{
			var sfx = Node("Sfx " + type, sound.transform).AddComponent<SfxRandom>();
			sfx.sfxRandomType = type;
			sfx.audioSource = Source(sfx.gameObject, null);
			sfx.clips = new[] { Clip(type + "A"), Clip(type + "B") };
			sfx.minPith = sfx.maxPith = 1;
			sound.sfxRandomSounds.Add(sfx);
		}
	}

	static PlayerBox BuildPlayerBox()
	{
		var box = Node("PlayerBox", null).AddComponent<PlayerBox>();
		box.rigid = box.gameObject.AddComponent<Rigidbody>();
		box.rigid.isKinematic = true;
		box.collider = box.gameObject.AddComponent<BoxCollider>();
		box.collider.enabled = false;
		// The animator runs in scaled time. Its Idle clip lasts 1 second and its Destroy clip 0.5
		// seconds, with an event that calls DestroyAnimationEvent.
		box.anim = Animate(box.gameObject, false, ("Idle", 1, null), ("Destroy", 0.5f, "DestroyAnimationEvent"));
		box.destroyFx = Host.Prefab(Node("DestroyFx", null));
		// The ids are "Default" followed by every achievement id in order, the same list that
		// BuildUi uses for the skin buttons. Each skin is an inactive child of the box, and
		// Program.Screen reports the first active one.
		foreach (var id in new[] { "Default" }.Concat(SandboxLibrarySettings.achievementData.Select(o => o.achievementId)))
		{
			var skinObject = Node(id, box.transform, 0, 0, false);
			BaseSkin skin;
			// Only this id gets a SkinBell, with a Renderer and three materials; every other id
			// gets a plain BaseSkin.
			if (id == "score_achievement_01")
			{
				var bell = skinObject.AddComponent<SkinBell>();
				bell.renderer = skinObject.AddComponent<Renderer>();
				bell.materials = new[] { new Material { name = "Bell0" }, new Material { name = "Bell1" }, new Material { name = "Bell2" } };
				skin = bell;
			}
			else
			{
				skin = skinObject.AddComponent<BaseSkin>();
			}
			box.skins.Add(new SkinData { skinID = id, skin = skin });
		}
		return Host.Prefab(box);
	}

	/// <summary>
	/// Two walls leave a gap to pass; the score trigger lies across the gap.
	/// </summary>
	static ObstacleObject BuildObstacle(string name, GameObject playerBoxRef)
	{
		// The obstacle starts at y -200. Each pattern's walls are 10 wide and centred 5 outside
		// the gap edges. For (-3.5, 2.5) the walls sit at x -8.5 and 7.5, covering -13.5 to -3.5
		// and 2.5 to 12.5, which leaves a gap 6 wide. The second pattern moves the same gap 1 to
		// the right.
		var obstacle = Node(name, null, 0, -200).AddComponent<ObstacleObject>();
		obstacle.playerBoxRef = playerBoxRef;
		foreach (var gap in new[] { (-3.5f, 2.5f), (-2.5f, 3.5f) })
		{
			var skin = Node("Pattern " + gap, obstacle.transform, 0, 0, false);
			Wall(skin.transform, gap.Item1 - 5);
			Wall(skin.transform, gap.Item2 + 5);
			obstacle.obstacles.Add(new ObstaclePattern { skin = skin, playerBoxSpawnPoints = new[] { Node("Spawn", skin.transform, 0, 3).transform } });
		}
		// The trigger sits at the obstacle's origin and is 4 wide, covering x -2 to 2. That span
		// lies inside the gap of both patterns, -3.5 to 2.5 and -2.5 to 3.5.
		var trigger = Node("ScoreTrigger", obstacle.transform);
		trigger.tag = "ScoreTrigger";
		var area = trigger.AddComponent<BoxCollider>();
		area.isTrigger = true;
		area.size = new Vector3(4, 0.5f, 2);
		obstacle.scoreTrigger = trigger.AddComponent<ScoreTrigger>();
		return obstacle;
	}

	static void Wall(Transform parent, float x)
	{
		var wall = Node("Wall", parent, x, 0);
		wall.tag = "Obstacle";
		wall.AddComponent<BoxCollider>().size = new Vector3(10, 1, 2);
	}

	static void BuildUi(GameManager game)
	{
		// Program.Screen lists the WaitingScreen node and every child of Tooltips and Popups as
		// overlays. The waiting screen starts inactive and is shared by the menu and the
		// achievement controller.
		var canvas = Node("Canvas", null).transform;
		var waiting = Node("WaitingScreen", canvas, 0, 0, false);
		var tooltips = Node("Tooltips", canvas).transform;
		Node("Popups", canvas).tag = "PopupContainer";
		var tutorial = Node("Tutorial", canvas);
		game.tutorialAnim = Animate(tutorial, false, ("Idle", 1, null), ("Show", 2, null));

		var menu = Panel<UiPanel_Menu>("Menu", canvas);
		Button("Start", menu.transform, menu.OnButtonStart);
		Button("Leaderboard", menu.transform, menu.OnButtonLeaderboard);
		Button("Achievements", menu.transform, menu.OnButtonAchievements);
		menu.muteImage = Button("Mute", menu.transform, menu.OnButtonMute).GetComponent<Image>();
		menu.soundStatusSprites = new[] { new Sprite { name = "SoundOff" }, new Sprite { name = "SoundOn" } };
		menu.shopButton = Button("Shop", menu.transform, menu.OnButtonShop);
		menu.shopPopup = Node("ShopPopup", menu.transform, 0, 0, false);
		menu.removeAdsBtn = Button("Purchase", menu.shopPopup.transform, menu.OnButtonPurchase);
		menu.restorePurchasesButton = Button("Restore", menu.shopPopup.transform, menu.OnButtonRestorePurchases);
		Button("Close", menu.shopPopup.transform, menu.OnButtonCloseShop);
		menu.waitingScreen = waiting;
		menu.newSkinIndicator = Node("NewSkinDot", menu.transform, 0, 0, false);
		menu.higscoreLabel = Label("Highscore", menu.transform);
		menu.currentLevelLabel = Label("Level", menu.transform);

		var inGame = Panel<UiPanel_InGame>("InGame", canvas);
		inGame.scoreLabel = Label("Score", inGame.transform);
		// Program.Screen shows each Image whose name ends in "Bar" as a fill percentage. That
		// covers LevelBar here and ProgressBar on the achievements panel.
		inGame.lvlBar = Node("LevelBar", inGame.transform).AddComponent<Image>();
		inGame.lvlCurrent = Label("LevelCurrent", inGame.transform);
		inGame.lvlNext = Label("LevelNext", inGame.transform);
		Button("Pause", inGame.transform, inGame.OnButtonPause);
		game.gameUi = inGame;

		var empty = Panel<UiPanel_Empty>("Empty", canvas);
		var pause = Panel<UiPanel_Pause>("Pause", canvas);
		Button("Resume", pause.transform, pause.OnButtonResume);
		Button("Cancel", pause.transform, pause.OnButtonCancel);

		var gameOver = Panel<UiPanel_GameOver>("GameOver", canvas);
		gameOver.scoreLabel = Label("Score", gameOver.transform);
		gameOver.bonsScoreLabel = Label("Bonus", gameOver.transform);
		gameOver.totalScoreLabel = Label("Total", gameOver.transform);
		// Pause, GameOver and Achievements each have a button named "Cancel". Program.Click takes
		// the first button of that name whose CanvasGroups along the parent chain all allow
		// interaction, so the panels' CanvasGroups decide which Cancel it presses.
		Button("Cancel", gameOver.transform, gameOver.OnButtonCancel);

		var achievements = Panel<UiPanel_Achievements>("Achievements", canvas);
		achievements.mainBar = Node("ProgressBar", achievements.transform).AddComponent<Image>();
		foreach (var id in new[] { "Default" }.Concat(SandboxLibrarySettings.achievementData.Select(o => o.achievementId)))
			achievements.skinButtons.Add(SkinButton(id, achievements.transform));
		Button("Cancel", achievements.transform, achievements.OnButtonCancel);

		// The tooltip is built as a root node, not under the Tooltips container, which is held
		// separately in tooltipContainer. It animates in unscaled time, with a 2-second Show whose
		// event calls OnAnimationDone.
		var controller = Node("SanboxAchievementController", null).AddComponent<SanboxAchievementController>();
		controller.tooltip = Node("Tooltip", null);
		controller.tooltip.AddComponent<Tooltip>();
		Label("Text", controller.tooltip.transform).text = "NEW SKIN UNLOCKED";
		Animate(controller.tooltip, true, ("Show", 2, "OnAnimationDone"));
		Host.Prefab(controller.tooltip);
		controller.tooltipContainer = tooltips;
		controller.waitingScreen = waiting;
		controller.achievementsPanel = achievements;

		var popups = Node("PopupManager", null).AddComponent<PopupManager>();
		popups.popupReferences = new[] { PopupType.GameOver, PopupType.Pause }.Select(Popup).ToList<BasePopup>();

		// The UiManager is created last so that every panel in ViewReferences already exists. The
		// menu panel, the achievements panel and the GameManager all get this same instance.
		var ui = Node("UI", canvas).AddComponent<UiManager>();
		ui.defaultPanel = UiPanelType.Menu;
		ui.ViewReferences = new MBaseView[] { menu, inGame, empty, pause, gameOver, achievements };
		menu.uiManager = achievements.uiManager = ui;
		game.ui = ui;
	}

	static UiSkinButton SkinButton(string id, Transform parent)
	{
		// Passing null means the Button helper adds no click listener. The UiSkinButton goes on
		// the same node.
		var skinButton = Button(id, parent, null).AddComponent<UiSkinButton>();
		skinButton.achievementID = id;
		// Only ids listed in NON_CONSUMABLE_IAPS can be bought, and only those get a "Buy" button
		// wired to OnButtonPurchase; for the others iapButton stays unset.
		skinButton.canBePurchased = SandboxLibrarySettings.NON_CONSUMABLE_IAPS.Contains(id);
		skinButton.spriteLocked = new Sprite { name = "Locked" };
		skinButton.spriteUnlocked = new Sprite { name = "Unlocked" };
		skinButton.spriteSelected = new Sprite { name = "Selected" };
		skinButton.spriteIndicatorLocked = new Sprite { name = "Lock" };
		skinButton.spriteIndicatorUnlocked = new Sprite { name = "Open" };
		skinButton.lockIndicator = Node("Lock", skinButton.transform).AddComponent<Image>();
		skinButton.goalLabel = Label("Goal " + id, skinButton.transform);
		if (skinButton.canBePurchased)
			skinButton.iapButton = Button("Buy " + id, skinButton.transform, skinButton.OnButtonPurchase);
		return skinButton;
	}

	static SimplePopup Popup(PopupType type)
	{
		var popup = Node("Popup " + type, null).AddComponent<SimplePopup>();
		// The CanvasGroup lets Program.Interactable tell whether the popup takes clicks. Show and
		// Hide each last 0.3 seconds in unscaled time and call OnShowed and OnHided.
		popup.gameObject.AddComponent<CanvasGroup>();
		Animate(popup.gameObject, true, ("Show", 0.3f, "OnShowed"), ("Hide", 0.3f, "OnHided"));
		popup.Type = type;
		popup.titleLabel = Label("Title", popup.transform);
		popup.bodyLabel = Label("Body", popup.transform);
		popup.btnPositive = Button("Positive", popup.transform, popup.OnBtnPositive);
		popup.positiveBtnLabel = Label("PositiveLabel", popup.btnPositive.transform);
		popup.btnNegative = Button("Negative", popup.transform, popup.OnBtnNegative);
		popup.negativeBtnLabel = Label("NegativeLabel", popup.btnNegative.transform);
		return Host.Prefab(popup);
	}

	static GameObject Node(string name, Transform parent, float x = 0, float y = 0, bool active = true)
	{
		var node = new GameObject(name);
		// Passing false keeps the local values, and the position is set afterwards, so x and y are
		// relative to the parent and z is always 0. The active state is set last, after the node
		// is placed.
		node.transform.SetParent(parent, false);
		node.transform.localPosition = new Vector3(x, y, 0);
		node.SetActive(active);
		return node;
	}

	static T Panel<T>(string name, Transform canvas) where T : Component
	{
		var panel = Node(name, canvas);
		panel.AddComponent<CanvasGroup>();
		return panel.AddComponent<T>();
	}

	static Text Label(string name, Transform parent)
	{
		return Node(name, parent).AddComponent<Text>();
	}

	static GameObject Button(string name, Transform parent, UnityAction onClick)
	{
		var button = Node(name, parent);
		// Every button built here carries an Image, which Program.Screen reads for the sprite
		// name, and a ButtonFx. A null onClick adds no listener.
		button.AddComponent<Image>();
		var click = button.AddComponent<Button>();
		if (onClick != null)
			click.onClick.AddListener(onClick);
		button.AddComponent<ButtonFx>();
		return button;
	}

	static Animator Animate(GameObject target, bool unscaled, params (string name, float length, string eventMethod)[] clips)
	{
		var animator = target.AddComponent<Animator>();
		// Each tuple becomes a named clip with its length and event method; the event method may
		// be null.
		animator.updateMode = unscaled ? AnimatorUpdateMode.UnscaledTime : AnimatorUpdateMode.Normal;
		animator.clips.AddRange(clips.Select(o => new AnimationClip { name = o.name, length = o.length, eventMethod = o.eventMethod }));
		return animator;
	}

	static AudioSource Source(GameObject target, string clip)
	{
		var source = target.AddComponent<AudioSource>();
		source.clip = clip == null ? null : Clip(clip);
		return source;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name, length = 0.3f };
	}
}
