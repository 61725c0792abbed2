// The start's part of Unity: it builds the three scenes from the game's components, as the scene files
// would, with blank placeholders for every inspector reference, and lists the buttons a player can tap.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds what the input loop needs from a built scene: the named buttons, plus the robot, HUD and
/// level selection where the scene has them. Screen skips the HUD part while hud is null and the
/// cards while levelSelection is null.
/// </summary>
public class Scene
{
	/// <summary>
	/// Keyed by the word typed after press; Program calls the action directly, so a name not stored
	/// here is reported as unknown input.
	/// </summary>
	public readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();
	/// <summary>
	/// Set only by Game. Program's move command checks it for null, and Screen reads its HeroCtrl
	/// whenever hud is set.
	/// </summary>
	public GameObject robot;
	public GpUiManager hud;
	public LevelSelectionScript levelSelection;
	/// <summary>The scripts whose GameObject references are listed when they are up.</summary>
	public List<object> shown = new List<object>();

	/// <summary>The level cards in order: o open, x locked.</summary>
	public string Cards()
	{
		// Gives one character per child, in child order. With the five cards Levels builds and
		// LevelsUnlocked at 2, unlockLevels makes cards 0 to 2 interactable, so this returns
		// "oooxx".
		Transform cards = levelSelection.levelCards;
		return string.Concat(Enumerable.Range(0, cards.childCount).Select(i => cards.GetChild(i).GetComponent<Button>().interactable ? "o" : "x"));
	}

	/// <summary>One line of what the screen shows.</summary>
	public string Screen()
	{
		// Every line starts with the clock to one decimal, the time scale and the shared current
		// level.
		string line = "t=" + Time.time.ToString("0.0") + " timeScale=" + Time.timeScale + " level=" + GameConstants.currentLevel;
		if (hud != null)
		{
			// Reading HeroCtrl assumes a robot whenever hud is set, which Game, the only builder
			// that sets hud, provides.
			HeroCtrl hero = robot.GetComponent<HeroCtrl>();
			// Fill amounts are printed to two decimals. The objective text appears only while its
			// dialog is active, and flying and combat appear only when true, so a missing word
			// means off.
			line += " timer=" + hud.timerFiller.fillAmount.ToString("0.00") + " stamina=" + hud.staminaFiller.fillAmount.ToString("0.00")
				+ " health=" + hud.healthBarFiller.fillAmount.ToString("0.00") + " shield=" + hud.shield_bar_image.fillAmount.ToString("0.00")
				+ " enemies=" + hud.criminalCount.text + " rocket=" + (hud.rocketLauncherButton.interactable ? "ready" : "reloading")
				+ (hud.objectiveDialogue.activeSelf ? " objective=\"" + hud.objectiveDialogue.GetComponent<ObjectiveDialogueHandler>().objectiveText.text + "\"" : "") + " robot=" + robot.transform.position + (hero.PlayerState() ? " flying" : "")
				+ (hero.doCombat ? " combat" : "");
		}
		if (levelSelection != null)
		{
			line += " cards=" + Cards();
		}
		// Coins default to 0. Everything after "up:" names the watched objects that are currently
		// active.
		line += " coins=" + PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + " up:";
		foreach (object script in shown)
		{
			// Each public field is tried. A GameObject array is used as it is, and a single
			// GameObject becomes a one-item array. Any other field type becomes a one-item array
			// holding null, which the null check below then skips.
			foreach (FieldInfo f in script.GetType().GetFields())
			{
				GameObject[] objects = f.GetValue(script) as GameObject[] ?? new[] { f.GetValue(script) as GameObject };
				for (int i = 0; i < objects.Length; i++)
				{
					// Only objects active in the hierarchy count. Array fields get an index, for
					// example enemyWaves[1] once the second wave is up, while a plain GameObject
					// field is named bare.
					if (objects[i] != null && objects[i].activeInHierarchy) { line += " " + f.Name + (objects.Length > 1 || f.FieldType.IsArray ? "[" + i + "]" : ""); }
				}
			}
		}
		// Ends with SceneManager.requestedScene, or a dash while it is null.
		return line + " scene=" + (SceneManager.requestedScene ?? "-");
	}
}

/// <summary>
/// Each builder goes through Load, so a SoundManager is made ahead of the scene's own objects.
/// Objects are linked by hand first, and Fill afterwards gives every still-null public reference a
/// blank.
/// </summary>
public static class Scenes
{
	/// <summary>The gameplay scene holds levels 0 to levelCount - 1.</summary>
	public const int levelCount = 14;
	/// <summary>
	/// A blank object gets all four of these except the one equal to the requested type. For
	/// example, a blank Animator field gets an object whose only Animator is the one returned.
	/// </summary>
	static readonly Type[] blankParts = { typeof(Animation), typeof(Animator), typeof(Rigidbody), typeof(ParticleSystem) };

	/// <summary>A blank, hidden stand-in for a model, dialog, control or asset the inspector would point at.</summary>
	static object Blank(Type type, string name)
	{
		// These two are built with their parameterless constructors, since they are neither
		// GameObjects nor components.
		if (type == typeof(Texture) || type == typeof(Material)) { return Activator.CreateInstance(type); }
		// Any other type that is not a component gets null. A null string field, for example,
		// stays null after Fill.
		if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) { return null; }
		GameObject go = new GameObject(name);
		// Blanks start inactive, so Screen lists one only after the game activates it.
		go.SetActive(false);
		foreach (Type part in blankParts.Where(p => p != type)) { go.AddComponent(part); }
		// A Transform field gets the object's own transform rather than a second one.
		if (type == typeof(Transform)) { return go.transform; }
		return type == typeof(GameObject) ? go : (object)go.AddComponent(type);
	}

	/// <summary>Fills every inspector reference still empty with blanks; arrays get five.</summary>
	public static T Fill<T>(T script)
	{
		// Only fields that are still null are filled, so references set before the call survive.
		// This is why the builders link objects first and call Fill afterwards.
		foreach (FieldInfo f in script.GetType().GetFields())
		{
			// The static check keeps fields such as SoundManager.instance untouched.
			if (f.GetValue(script) != null || f.IsStatic) { continue; }
			if (f.FieldType.IsArray)
			{
				// An empty array field gets five blanks named after the field and index, such as
				// commonControls[0]. Game relies on that element existing when it adds the
				// joystick.
				Array items = Array.CreateInstance(f.FieldType.GetElementType(), 5);
				for (int i = 0; i < 5; i++) { items.SetValue(Blank(f.FieldType.GetElementType(), f.Name + "[" + i + "]"), i); }
				f.SetValue(script, items);
			}
			else
			{
				f.SetValue(script, Blank(f.FieldType, f.Name));
			}
		}
		return script;
	}

	/// <summary>
	/// The object is parented before it is activated or deactivated; a null parent leaves it at the
	/// root.
	/// </summary>
	static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.SetActive(active);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The position is set after parenting, so it is relative to the parent.
	/// </summary>
	static GameObject Child(string name, Transform parent, Vector3 localPosition, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.transform.localPosition = localPosition;
		go.SetActive(active);
		return go;
	}

	/// <summary>A trigger spot that tells T when something enters it.</summary>
	static T Spot<T>(string name, Transform parent, Vector3 localPosition, bool active = true) where T : Component, new()
	{
		GameObject go = Child(name, parent, localPosition, active);
		// Makes a trigger of radius 2 around the spot, for T's trigger handler to react to.
		go.AddComponent<Collider>().isTrigger = true;
		go.GetComponent<Collider>().radius = 2;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Enemies sit 2 apart along local z from 10, so a count of 2 gives (0,1,10) and (0,1,12).
	/// RobotBattleHandler counts a group's children as that wave's kill target.
	/// </summary>
	static GameObject Enemies(string name, Transform parent, int count, Transform player, bool active = true)
	{
		GameObject group = Child(name, parent, Vector3.zero, active);
		for (int i = 0; i < count; i++)
		{
			GameObject enemy = Child("enemy", group.transform, new Vector3(0, 1, 10 + 2 * i));
			// LauncherMechanics_Handler picks its missile targets by this tag.
			enemy.tag = "Enemy";
			enemy.AddComponent<Collider>();
			enemy.AddComponent<CharacterDamage>();
			enemy.AddComponent<NPCAttack>().target = player;
			enemy.GetComponent<NPCAttack>().attackRange = 12;
			enemy.GetComponent<NPCAttack>().damage = 5;
		}
		return group;
	}

	/// <summary>
	/// The build callback runs inside Engine.Load and its result is captured there; the
	/// SoundManager is added before build in every scene.
	/// </summary>
	static Scene Load(Func<Scene> build)
	{
		Scene scene = null;
		Engine.Load(() => { Fill(Add<SoundManager>("SoundManager")); scene = build(); });
		return scene;
	}

	/// <summary>The gameplay scene of the given level, as the level selection leaves it.</summary>
	public static Scene Game(int level)
	{
		// This is set before building, because the level loop compares each n with it to choose
		// whose scripts Screen watches.
		GameConstants.currentLevel = level;
		return Load(() =>
		{
			Scene scene = new Scene();
			GameObject robot = scene.robot = new GameObject("Robot");
			robot.tag = "Player";
			// The robot starts far from every spot placed below (the nearest is the final spot at
			// z = -20), until a move command puts it elsewhere.
			robot.transform.position = new Vector3(0, 0, -100);
			robot.AddComponent<Collider>().radius = 1.5f;
			robot.AddComponent<HeroCtrl>();
			robot.AddComponent<HeroCamera>();
			HeroControllerExtension hero = robot.AddComponent<HeroControllerExtension>();
			hero.healthLeft = hero.totalHealth = 100;
			ShakeCamera cam = Add<ShakeCamera>("MainCamera");

			// The gun and launcher start inactive under the robot. The hero's links to them are
			// set before Fill(hero), so they are kept.
			MiniGun_FireScript_Handler gun = Add<MiniGun_FireScript_Handler>("miniGun", robot.transform, false);
			gun.transform.localPosition = new Vector3(0, 1, 0);
			Child("aim", gun.transform, new Vector3(0, 0, 30)).AddComponent<Collider>().radius = 1;
			gun.startPosition = gun.transform;
			gun.cam = cam;
			gun.miniGun_FrontSideRotator = Child("barrel", null, Vector3.zero);
			Child("muzzleFlash", gun.miniGun_FrontSideRotator.transform, Vector3.zero).AddComponent<MeshRenderer>();
			hero.miniGun = gun.gameObject;
			LauncherMechanics_Handler launcher = Add<LauncherMechanics_Handler>("rocketLauncher", robot.transform, false);
			launcher.launchPoint = launcher.transform;
			launcher.missile = Add<HomingMissile_Launcher>("missile").gameObject;
			hero.rocketLauncher = launcher.gameObject;
			// Fill comes after the hand-made links, so only the remaining null references of hero
			// and gun get blanks.
			Fill(hero);
			Fill(gun);

			GpUiManager hud = scene.hud = Add<GpUiManager>("Canvas");
			hud.Robot = hud.PlayerRobot = robot;
			// Each pair of fields must point at the same blank object.
			hud.Car = hud.PlayerCar = (GameObject)Blank(typeof(GameObject), "PlayerCar");
			hud.Bike = hud.playerBike = (GameObject)Blank(typeof(GameObject), "playerBike");
			hud.Main_Camera = cam.gameObject;
			hud.timeDecreaseAmount = 0.02f;
			hud.staminaIncreaseAmount = 0.05f;
			hud.staminaDecreaseAmount = 0.1f;
			// Fill(hud) must run before the next lines, because it creates commonControls and the
			// dialog objects those lines add components to.
			Fill(hud);
			hud.commonControls[0].AddComponent<SimpleJoystick>();
			ObjectiveDialogueHandler objective = Fill(hud.objectiveDialogue.AddComponent<ObjectiveDialogueHandler>());
			PauseHandler pause = hud.pauseDialogue.AddComponent<PauseHandler>();
			// The complete and fail dialogs each get their own handler. Both raise the same static
			// events, so they differ only in the dialog they sit on.
			LevelEndHandler complete = hud.levelCompleteDialogue.AddComponent<LevelEndHandler>();
			LevelEndHandler fail = hud.levelFailDialogue.AddComponent<LevelEndHandler>();

			// The hint needs the HUD's switch buttons, which exist only after Fill(hud).
			GenericButtonTextANim hint = Spot<GenericButtonTextANim>("hintZone", null, new Vector3(-40, 0, 0));
			hint.RobotButton1 = hud.robot_to_car;
			hint.RobotButton2 = hud.robot_to_bike;
			Fill(hint);

			GamePlayManager manager = new GameObject("GamePlayManager").AddComponent<GamePlayManager>();
			manager.myPlayer = robot;
			manager.playerCam = cam.gameObject;
			manager.miniGunFireHandler = gun;
			manager.rocketLauncherHandler = launcher;
			manager.gpUiManager = hud;
			manager.personSwitchingHandler = Fill(Add<PersonSwitchingHandler>("persons"));
			manager.levelHandler = Add<LevelHandler>("Levels");
			Transform levels = manager.levelHandler.transform;
			// All levels are built inactive under the LevelHandler, each with a handler chosen by
			// n.
			for (int n = 0; n < levelCount; n++)
			{
				LevelModel model = Add<LevelModel>("Level" + n, levels, false);
				model.objectiveText = "Objective of level " + n + ".";
				model.startPosition = model.transform;
				// Level 3 and every level above TotalLevels (4), that is 5 to 13, are shooting
				// levels; level 1 is the rescue level, and 2 and 4 are dual levels.
				model.isShootingLevel = n == 3 || n > GameConstants.TotalLevels;
				model.isRescueLevel = n == 1;
				model.isDualLevel = n == 2 || n == 4;
				model.criminalCount = 2;
				GameObject level = model.gameObject;
				List<object> levelScripts = new List<object>();
				if (n == 0)
				{
					levelScripts.Add(Fill(Spot<TutorialHandler>("checkpoint", level.transform, new Vector3(0, 0, 20))));
					TutorialHandler last = Fill(Spot<TutorialHandler>("lastCheckpoint", level.transform, new Vector3(0, 0, 40)));
					last.isLastCheckpoint = true;
					levelScripts.Add(last);
				}
				else if (n == 1)
				{
					KidnapedSceneHandler kidnap = level.AddComponent<KidnapedSceneHandler>();
					kidnap.pickingSpot = Spot<PickUpHandler>("pickingSpot", level.transform, new Vector3(20, 0, 0), false).gameObject;
					model.pickingPosition = kidnap.pickingSpot.transform;
					levelScripts.Add(Fill(kidnap));
				}
				else if (n == 2 || n == 3)
				{
					// Levels 2 and 3 share this handler type. It copies isDualLevel from the
					// model, which is true only for level 2, and the manager keeps level 2's as
					// School_Attack_Handler and level 3's as Casino_Attack_Handler.
					HiestHandler heist = level.AddComponent<HiestHandler>();
					heist.isDualLevel = model.isDualLevel;
					heist.delayTime = 3;
					heist.realCriminals = Enemies("realCriminals", level.transform, 2, robot.transform);
					heist.pickingPosition = Spot<PickUpHandler>("pickingSpot", level.transform, new Vector3(20, 0, 0), false).gameObject;
					model.pickingPosition = heist.pickingPosition.transform;
					levelScripts.Add(Fill(heist));
					if (n == 2) { manager.School_Attack_Handler = heist; } else { manager.Casino_Attack_Handler = heist; }
				}
				else if (n == 4)
				{
					TriosLevelHandler trios = manager.killingSpree = level.AddComponent<TriosLevelHandler>();
					trios.delayTime = 3;
					// The first group starts active. The second starts inactive and is the one
					// ShowCriminals switches on, while the drop spot reacts only while
					// pickup_check is set.
					Enemies("criminals", level.transform, 2, robot.transform);
					trios.pickingPosition = Spot<PickUpHandler>("pickingSpot", level.transform, new Vector3(20, 0, 0), false).gameObject;
					model.pickingPosition = trios.pickingPosition.transform;
					Spot<DropPerson>("dropSpot", level.transform, new Vector3(-20, 0, 0));
					trios.criminals = Enemies("moreCriminals", level.transform, 2, robot.transform, false);
					levelScripts.Add(Fill(trios));
				}
				else if (n == 5 || n == 6 || n == 10)
				{
					RobotBattleHandler battle = level.AddComponent<RobotBattleHandler>();
					levelScripts.Add(battle);
					// There are two inactive waves of two. Start shows wave 0 and reports 2
					// enemies, ManageEnemies moves on to wave 1, and after that wave the level is
					// complete.
					battle.enemyWaves = new[] { Enemies("wave1", level.transform, 2, robot.transform, false), Enemies("wave2", level.transform, 2, robot.transform, false) };
					if (n == 5) { manager.prisonEscapeHandler = battle; } else if (n == 6) { manager.scientificExperimentHandler = battle; } else { manager.robotBattleHandler = battle; }
				}
				else
				{
					// Levels 7 to 13 index this with n - 7, so 7 gives AccidentHandler and 13
					// gives RoofTopFireHandler. Slot 3 would be level 10, which the branch above
					// already takes.
					Type intro = new[] { typeof(AccidentHandler), typeof(AmbulanceHandler), typeof(BeatingInnocenthandler), null,
						typeof(petrolPumpBlastHandler), typeof(PersonHitHandler), typeof(RoofTopFireHandler) }[n - 7];
					Component handler = level.AddComponent(intro);
					// delayTime is inherited from CutSceneHandler<T>, so GetField still finds it;
					// it is set to 3 seconds.
					intro.GetField("delayTime").SetValue(handler, 3f);
					levelScripts.Add(Fill(handler));
				}
				if (n == 1 || n == 2 || n == 4) { Spot<FinalSpotHandler>("finalSpot", level.transform, new Vector3(0, 0, -20)); }
				// Only the current level's scripts join the watched list, so the up list covers a
				// single level.
				if (n == GameConstants.currentLevel) { scene.shown.AddRange(levelScripts); }
			}
			// The manager is filled last, after the loop has set its level handlers, so only the
			// references still missing get blanks.
			Fill(manager);

			scene.shown.AddRange(new object[] { hud, manager, gun, objective, hint });
			// Each call stores the action by name, and a repeated name replaces the earlier
			// action.
			Action<string, Action> button = (name, tap) => scene.buttons[name] = tap;
			button("ok", objective.OkClicked);
			button("fly", hud.flyButtonPressed);
			// Press and release of the fire button pass true and false.
			button("fire", () => hud.fireButtonPressed(true));
			button("fireUp", () => hud.fireButtonPressed(false));
			button("equip", hud.equipWeaponButtonPressed);
			button("rocket", hud.rocketFireButtonPressed);
			button("shield", hud.shield_button_function);
			button("pickUp", hud.pickUpButtonPressed);
			button("robotToCar", hud.RobotToCar);
			button("carToRobot", hud.CarToRobot);
			button("robotToBike", hud.RobotToBike);
			button("bikeToRobot", hud.bikeToRobot);
			button("pause", pause.PauseClicked);
			button("resume", pause.ResumeClicked);
			button("pauseRestart", pause.RestartClicked);
			// Next exists only on the complete dialog, while restart is wired on the pause,
			// complete and fail dialogs.
			button("next", complete.NextClicked);
			button("completeRestart", complete.RestartClicked);
			button("failRestart", fail.RestartClicked);
			return scene;
		});
	}

	/// <summary>The main menu; each load is one visit.</summary>
	public static Scene Menu()
	{
		return Load(() =>
		{
			Scene scene = new Scene();
			MainMenuHandler menu = Fill(Add<MainMenuHandler>("MainMenu"));
			scene.shown.Add(menu);
			// Each load builds a new menu, so these actions belong to that visit's handler.
			scene.buttons["settings"] = menu.SettingsClicked;
			scene.buttons["aboutUs"] = menu.AboutUsClicked;
			scene.buttons["moreGames"] = menu.MoreGames;
			return scene;
		});
	}

	/// <summary>
	/// Builds TotalLevels + 1 = 5 cards, levels 0 to 4, each one a Button. They are made before
	/// Fill so that levelCards is kept.
	/// </summary>
	public static Scene Levels()
	{
		return Load(() =>
		{
			Scene scene = new Scene();
			LevelSelectionScript selection = scene.levelSelection = Add<LevelSelectionScript>("LevelSelection");
			selection.levelCards = new GameObject("levelCards").transform;
			for (int i = 0; i <= GameConstants.TotalLevels; i++) { Add<Button>("card" + i, selection.levelCards); }
			Fill(selection);
			// These two are blanks from Fill, switched on so that Screen lists them as up.
			selection.simpleLevels.SetActive(true);
			selection.unlockAllButton.SetActive(true);
			scene.shown.Add(selection);
			// A single contracts tap presses the button down and then up, in that order.
			scene.buttons["contracts"] = () => { selection.ContractsButtonDown(); selection.ContractsButtonUp(); };
			scene.buttons["simpleLevels"] = selection.BackToSimpleLevelsPressed;
			scene.buttons["back"] = selection.backButtonPressed;
			return scene;
		});
	}
}
