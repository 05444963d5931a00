// The host's part, as Unity's scene files would be: builds the menu scene and the "Gameplay"
// scene with every object, component and inspector reference that the scripts read. Art, sound
// and meshes are blank placeholders.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public const string MENU = "Menu";
	public const string GAMEPLAY = "Gameplay";

	/// <summary>
	/// Only the builder methods are handed over here; nothing is built until EngineHost loads a
	/// scene by one of these names.
	/// </summary>
	public static void register()
	{
		EngineHost.addScene(MENU, buildMenu);
		EngineHost.addScene(GAMEPLAY, buildGameplay);
	}

	/// <summary>
	/// The parent is set before localPosition, so the position is relative to the parent; with a
	/// null parent the object sits at the root and the local position is its world position.
	/// </summary>
	static GameObject make(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject make(string name) { return make(name, null, 0, 0, 0); }

	/// <summary>
	/// A blank MeshFilter and MeshRenderer pair; enemy, powerUp and the cop flares read the
	/// MeshFilter back from the object this returns.
	/// </summary>
	static GameObject body(string name, Transform parent)
	{
		GameObject go = make(name, parent, 0, 0, 0);
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>
	/// The centre is raised by half the height, so the box stands on the object's local y of 0, and
	/// x shifts it sideways. For example, height 3 gives a centre y of 1.5 and a box spanning 0 to
	/// 3.
	/// </summary>
	static BoxCollider box(GameObject go, float x, float width, float height, float length, bool trigger)
	{
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.center = new Vector3(x, height / 2, 0);
		c.size = new Vector3(width, height, length);
		c.isTrigger = trigger;
		return c;
	}

	static Material material(string name)
	{
		Material m = new Material();
		m.name = name;
		return m;
	}

	// What the inspector does: sets a serialised field by its name.
	static T set<T>(T target, string field, object value)
	{
		// typeof(T) is the static type, so the field must be declared on T itself. A wrong name
		// makes GetField return null, and SetValue then throws a NullReferenceException. hud uses
		// this because T is only known to be a MonoBehaviour, so _menuLogic cannot be named
		// directly.
		typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		return target;
	}

	/// <summary>
	/// A new array on each call, so the menu's MenuLogic and the gameplay's GameLogic never share
	/// one.
	/// </summary>
	static Color[] sunlightColors()
	{
		return new Color[] { new Color(0.3f, 0.3f, 0.6f), new Color(1f, 0.9f, 0.7f), new Color(0.9f, 0.95f, 1f), new Color(1f, 1f, 0.9f), new Color(1f, 0.8f, 0.6f) };
	}

	static void buildMenu()
	{
		// AdsManager's Awake destroys a second copy of itself, so building the menu again keeps
		// the first AdsManager.
		new GameObject("StoreManager").AddComponent<StoreManager>();
		new GameObject("AdsManager").AddComponent<AdsManager>();
		GameObject music = new GameObject("Music");
		music.AddComponent<AudioSource>().clip = new AudioClip();
		AudioMusic audioMusic = music.AddComponent<AudioMusic>();
		new GameObject("UI").AddComponent<UI>();

		GameObject camera = make("Main Camera", null, 0, 2, -8);
		camera.AddComponent<Camera>();
		MenuLogic menuLogic = camera.AddComponent<MenuLogic>();
		MenuUI menuUI = new GameObject("MenuUI").AddComponent<MenuUI>();
		menuUI._menuLogic = menuLogic;
		menuUI._mainToolkit = new GameObject("MainToolkit").AddComponent<UIToolkit>();
		menuUI._additionalEnvironmentToolkit = new GameObject("EnvironmentToolkit").AddComponent<UIToolkit>();
		menuUI._additionalEnvironmentToolkit2 = new GameObject("EnvironmentToolkit2").AddComponent<UIToolkit>();
		menuUI._y8Toolkit = new GameObject("PortalToolkit").AddComponent<UIToolkit>();
		// Every HUD gets the same MenuLogic through hud, which also names its object after the
		// type.
		menuUI._mainMenuHUD = hud<MainMenuHUD>(menuLogic);
		menuUI._motorcycleSelectHUD = hud<MotorcycleSelectHUD>(menuLogic);
		menuUI._creditsHUD = hud<CreditsHUD>(menuLogic);
		menuUI._achievementsHUD = hud<AchievementsHUD>(menuLogic);
		menuUI._environmentSelectHUD = hud<EnvironmentSelectHUD>(menuLogic);
		menuUI._dailyRewardHUD = hud<DailyRewardHUD>(menuLogic);
		menuUI._shopHUD = hud<ShopHUD>(menuLogic);
		menuUI._messageHUD = hud<MessageHUD>(menuLogic);
		menuUI._settingsHUD = hud<SettingsHUD>(menuLogic);
		menuUI._savesHUD = hud<SavesHUD>(menuLogic);
		menuUI._fullBackground = new GameObject("FullBackground").AddComponent<GUITexture>();
		menuUI._topBackground = new GameObject("TopBackground").AddComponent<GUITexture>();
		menuUI._bottomBackground = new GameObject("BottomBackground").AddComponent<GUITexture>();
		menuUI._fullFadeBackground = new GameObject("FadeBackground").AddComponent<GUITexture>();
		// An alpha of 0 makes the fade background start fully transparent.
		menuUI._fullFadeBackground.color = new Color(0, 0, 0, 0);

		GameObject splashPre = body("SplashPre", null);
		GameObject splash = body("SplashScreen", null);
		SplashScreen splashScreen = splash.AddComponent<SplashScreen>();
		splashScreen.menuLogic = menuLogic;
		splashScreen.audioMusic = audioMusic;
		// The same SplshPre object is given to SplashScreen here and to MenuLogic below.
		splashScreen.SplshPre = splashPre;
		menuUI._splashScreen = splash;

		menuLogic._menuUI = menuUI;
		menuLogic.SplshPre = splashPre;
		menuLogic.audioMusic = audioMusic;
		menuLogic._motorcycles = new GameObject[5];
		GameObject[] bodies = new GameObject[5];
		// Five bikes at x -4.72, spaced 12 apart along z: i 0 gives z 5 and i 4 gives z -43. Each
		// gets a body child named car1 to car5, and these children become car1 to car5 on
		// MenuLogic.
		for (int i = 0; i < 5; i++)
		{
			menuLogic._motorcycles[i] = make("Moto" + (i + 1), null, -4.72f, 0, 5 - 12 * i);
			bodies[i] = body("car" + (i + 1), menuLogic._motorcycles[i].transform);
		}
		menuLogic.car1 = bodies[0];
		menuLogic.car2 = bodies[1];
		menuLogic.car3 = bodies[2];
		menuLogic.car4 = bodies[3];
		menuLogic.car5 = bodies[4];
		menuLogic._bypassCars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Three bypass cars in lanes 1 to 3 at z -20, 0 and 20; only the third gets a second
			// body.
			GameObject car = make("BypassCar" + (i + 1), null, CustomTerrain.getXPositionByLane(i + 1), 0, -20 + 20 * i);
			Enemy enemy = car.AddComponent<Enemy>();
			enemy.bodyMesh = body("Body", car.transform);
			if (i == 2) enemy.bodyMesh2 = body("Body2", car.transform);
			menuLogic._bypassCars[i] = car;
		}
		menuLogic._envSetups = new GameObject[5];
		// The environment setups are empty objects that exist only so MenuLogic has five
		// references.
		for (int i = 0; i < 5; i++) menuLogic._envSetups[i] = new GameObject("EnvironmentSetup" + (i + 1));
		menuLogic._sunLight = new GameObject("Sun").AddComponent<Light>();
		menuLogic._sunlightColors = sunlightColors();
		menuLogic.dayTex = new Texture();
		menuLogic.nightTex = new Texture();
		menuLogic.DaySkyBox = material("DaySky");
		menuLogic.NightSkyBox = material("NightSky");
	}

	static T hud<T>(MenuLogic menuLogic) where T : MonoBehaviour
	{
		return set(new GameObject(typeof(T).Name).AddComponent<T>(), "_menuLogic", menuLogic);
	}

	static void buildGameplay()
	{
		new GameObject("UI").AddComponent<UI>();
		// A root-level object at the origin that becomes Motorcycle._gizmo.
		GameObject gizmo = make("Gizmo");
		GameObject camera = make("Main Camera", null, 0, 7.1f, -5.2f);
		camera.AddComponent<Camera>();
		GameLogic gameLogic = camera.AddComponent<GameLogic>();

		GameObject moto = make("Motorcycle");
		moto.AddComponent<AudioSource>();
		Motorcycle motorcycle = moto.AddComponent<Motorcycle>();
		// The container is placed at Motorcycle.INITIAL_POSITION relative to the bike root, which
		// sits at the origin.
		GameObject container = make("Container", moto.transform, Motorcycle.INITIAL_POSITION.x, Motorcycle.INITIAL_POSITION.y, Motorcycle.INITIAL_POSITION.z);
		motorcycle._gizmo = gizmo.transform;
		motorcycle._container = container;
		// Nine bodies named car1 to car9, each with a kinematic Rigidbody; the first five are also
		// given to GameLogic as car1 to car5 below.
		motorcycle._motoBodies = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			motorcycle._motoBodies[i] = body("car" + (i + 1), container.transform);
			motorcycle._motoBodies[i].AddComponent<Rigidbody>().isKinematic = true;
		}
		motorcycle._shadow = make("Shadow", container.transform, 0, 0, 0);
		GameObject hitBox = make("Collider", container.transform, 0, 0, 0);
		// Unlike the prefab boxes, this box is not a trigger. It is 0.8 wide, 1.2 high and 2 long,
		// with its centre at y 0.6.
		box(hitBox, 0, 0.8f, 1.2f, 2f, false);
		hitBox.AddComponent<MotorcycleCollider>()._motorcycle = motorcycle;
		GameObject dust = make("Dust");
		// The dust object goes through EngineHost.makeAsset like the prefab roots below;
		// Motorcycle keeps only its ParticleSystem.
		motorcycle._dustParticlePrefab = dust.AddComponent<ParticleSystem>();
		EngineHost.makeAsset(dust);
		// The two nitro points mirror each other at x -0.2 and 0.2, and each light sits 0.2
		// further back than its nitro point.
		motorcycle._nitro_1 = make("Nitro1", container.transform, -0.2f, 0.3f, -1);
		motorcycle._nitro_2 = make("Nitro2", container.transform, 0.2f, 0.3f, -1);
		motorcycle._nitro_1.AddComponent<Nitro>();
		motorcycle._nitro_2.AddComponent<Nitro>();
		motorcycle._nitro_1_light = make("NitroLight1", container.transform, -0.2f, 0.3f, -1.2f);
		motorcycle._nitro_2_light = make("NitroLight2", container.transform, 0.2f, 0.3f, -1.2f);
		motorcycle._au_hitSound = new AudioClip();
		motorcycle._au_zanosSound = new AudioClip();
		motorcycle._au_revSound = new AudioClip();
		motorcycle._au_rev2Sound = new AudioClip();
		motorcycle._au_coinSound = new AudioClip();
		motorcycle._au_healthSound = new AudioClip();
		motorcycle.gameLo = gameLogic;

		GameplayUI gameplayUI = new GameObject("GameplayUI").AddComponent<GameplayUI>();
		gameplayUI._gameLogic = gameLogic;
		gameplayUI._motorcycle = motorcycle;
		gameplayUI._toolkit = new GameObject("GameplayToolkit").AddComponent<UIToolkit>();

		// Five terrains are built, one per e, but only the first is handed to GameLogic.
		for (int e = 1; e <= 5; e++)
		{
			CustomTerrain terrain = new GameObject("CustomTerrain" + e).AddComponent<CustomTerrain>();
			terrain._topPlanes = new GameObject[4];
			terrain._bottomPlanes = new GameObject[4];
			for (int k = 0; k < 4; k++)
			{
				terrain._topPlanes[k] = body("Road" + k, terrain.transform);
				// body first sets a local position of 0, and this world position then overrides
				// it. k 0 to 3 gives z -15, 15, 45 and 75, and each ground plane sits 0.1 below
				// its road plane.
				terrain._topPlanes[k].transform.position = new Vector3(0, 0, -15 + 30 * k);
				terrain._bottomPlanes[k] = body("Ground" + k, terrain.transform);
				terrain._bottomPlanes[k].transform.position = new Vector3(0, -0.1f, -15 + 30 * k);
			}
			if (e == 1) gameLogic._customTerrain = terrain;
		}

		// The particle template is added to Resources under the name SparksBurst, so it is reached
		// by that name and not through a GameLogic field.
		Resources.add("SparksBurst", asset(make("SparksBurst")).AddComponent<ParticleSystem>());

		gameLogic._gameplayUI = gameplayUI;
		gameLogic._motorcycle = motorcycle;
		gameLogic._sunLight = new GameObject("Sun").AddComponent<Light>();
		gameLogic._sunlightColors = sunlightColors();
		gameLogic.light_1 = new GameObject("StreetLight1");
		gameLogic.light_1.AddComponent<Light>();
		gameLogic.light_2 = new GameObject("StreetLight2");
		gameLogic.light_2.AddComponent<Light>();
		gameLogic.car1 = motorcycle._motoBodies[0];
		gameLogic.car2 = motorcycle._motoBodies[1];
		gameLogic.car3 = motorcycle._motoBodies[2];
		gameLogic.car4 = motorcycle._motoBodies[3];
		gameLogic.car5 = motorcycle._motoBodies[4];
		gameLogic.dayTex = new Texture();
		gameLogic.nightTex = new Texture();
		gameLogic._au_achievement = new AudioClip();

		// The arguments are width, height, length, mass, truck and cop. Only the two trucks are
		// taller, at 3, and the cop alone has its cop flag set.
		gameLogic._enemy1Prefab = enemy("Car1", 2f, 1.5f, 4f, 500f, false, false);
		gameLogic._enemy2Prefab = enemy("Car2", 2f, 1.5f, 4.5f, 550f, false, false);
		gameLogic._enemy3Prefab = enemy("Truck1", 2.4f, 3f, 8f, 900f, true, false);
		gameLogic._enemy4Prefab = enemy("Truck2", 2.4f, 3f, 9f, 950f, true, false);
		gameLogic._enemyCopPrefab = enemy("Cop", 2f, 1.5f, 4.5f, 600f, false, true);

		// A non-zero x of 7 gives two pillar boxes, at x -7 and 7, each 1 wide, 8 high and 3 long.
		gameLogic._bridgePrefab = environmentObject("Bridge", 7f, 1f, 8f, 3f, 2000f);
		gameLogic._bridgePrefab._isBridge = true;
		gameLogic._house1Prefab = house("House1", 1);
		gameLogic._house2Prefab = house("House2", 2);
		gameLogic._house3Prefab = house("House3", 3);
		// An x of 0 gives the pit a single box 3 wide, 0.3 high and 4 long.
		gameLogic._pitPrefab = environmentObject("Pit", 0f, 3f, 0.3f, 4f, 1000f);
		gameLogic._pitPrefab._isPit = true;
		gameLogic._brokenCarPrefab = environmentObject("BrokenCar", 0f, 2f, 1.5f, 4f, 800f);
		gameLogic._brokenCarPrefab._isBrokenCar = true;

		// Every tree and cactus is built by palm and differs only in its name.
		gameLogic._palm1Prefab = palm("Palm1");
		gameLogic._palm2Prefab = palm("Palm2");
		gameLogic._cactus1Prefab = palm("Cactus1");
		gameLogic._cactus2Prefab = palm("Cactus2");
		gameLogic._cactus3Prefab = palm("Cactus3");
		gameLogic._cactus4Prefab = palm("Cactus4");
		gameLogic._elka1Prefab = palm("FirTree1");
		gameLogic._elka2Prefab = palm("FirTree2");
		gameLogic._elka3Prefab = palm("FirTree3");
		gameLogic._elka4Prefab = palm("FirTree4");

		gameLogic._coinPrefab = powerUp("Coin");
		gameLogic._coinPrefab._isCoin = true;
		gameLogic._healthPackPrefab = powerUp("HealthPack");
		gameLogic._healthPackPrefab._isHealthPack = true;
	}

	static GameObject asset(GameObject root)
	{
		EngineHost.makeAsset(root);
		return root;
	}

	// A prefab: the script on a root that stays put, a gizmo for its directions, and a container
	// that carries the body and the colliders.
	static T prefab<T>(string name, out GameObject gizmo, out GameObject container) where T : MonoBehaviour
	{
		// The root, the gizmo and the container all start at the origin, and the gizmo and
		// container are children of the root; the script goes on the root.
		GameObject root = make(name);
		gizmo = make("Gizmo", root.transform, 0, 0, 0);
		container = make("Container", root.transform, 0, 0, 0);
		return root.AddComponent<T>();
	}

	static Enemy enemy(string name, float width, float height, float length, float mass, bool truck, bool cop)
	{
		GameObject gizmo, container;
		Enemy enemy = prefab<Enemy>(name, out gizmo, out container);
		enemy._gizmo = gizmo.transform;
		enemy._container = container;
		enemy._mass = mass;
		enemy._isTruck = truck;
		enemy._isCop = cop;
		enemy.bodyMesh = body("Body", container.transform);
		// The second body is chosen by name, so only Truck2 gets it.
		if (name == "Truck2") enemy.bodyMesh2 = body("Body2", container.transform);
		GameObject hitBox = make("Collider", container.transform, 0, 0, 0);
		// Every enemy box is a trigger, sized by the arguments and placed on one Collider child
		// whose EnemyCollider points back to the enemy.
		enemy._colliders = new Collider[] { box(hitBox, 0, width, height, length, true) };
		hitBox.AddComponent<EnemyCollider>()._enemy = enemy;
		// Cops get two flare meshes with four vertices each and no Rigidbody. Every other enemy
		// gets a Rigidbody on its container and is marked hittable.
		if (cop)
		{
			enemy._leftFlare = body("LeftFlare", container.transform).GetComponent<MeshFilter>();
			enemy._rightFlare = body("RightFlare", container.transform).GetComponent<MeshFilter>();
			enemy._leftFlare.sharedMesh.vertices = new Vector3[4];
			enemy._rightFlare.sharedMesh.vertices = new Vector3[4];
		}
		else
		{
			enemy.rigB = container.AddComponent<Rigidbody>();
			enemy.hittable = true;
		}
		// asset is called last, after all children and components are attached to the root.
		asset(enemy.gameObject);
		return enemy;
	}

	static OtherEnvironmentObject environmentObject(string name, float x, float width, float height, float length, float mass)
	{
		GameObject gizmo, container;
		OtherEnvironmentObject oeo = prefab<OtherEnvironmentObject>(name, out gizmo, out container);
		oeo._gizmo = gizmo.transform;
		oeo._container = container;
		oeo._mass = mass;
		body("Body", container.transform);
		GameObject hitBox = make("Collider", container.transform, 0, 0, 0);
		// A bridge stands on two pillars beside the road; everything else is one box.
		oeo._colliders = x == 0
			? new Collider[] { box(hitBox, 0, width, height, length, true) }
			: new Collider[] { box(hitBox, -x, width, height, length, true), box(hitBox, x, width, height, length, true) };
		hitBox.AddComponent<OtherEnvironmentObjectCollider>()._otherEnvironmentObject = oeo;
		asset(oeo.gameObject);
		return oeo;
	}

	static OtherEnvironmentObject house(string name, int type)
	{
		// Every house uses one 6 by 6 by 6 box with mass 5000; only the house type from 1 to 3
		// tells them apart.
		OtherEnvironmentObject house = environmentObject(name, 0f, 6f, 6f, 6f, 5000f);
		house._isHouse = true;
		house._internalHouseType = type;
		return house;
	}

	static Palm palm(string name)
	{
		GameObject gizmo, container;
		Palm palm = prefab<Palm>(name, out gizmo, out container);
		palm._gizmo = gizmo.transform;
		palm._container = container;
		body("Body", container.transform);
		GameObject hitBox = make("Collider", container.transform, 0, 0, 0);
		// A single trigger box 1 wide, 5 high and 1 long, standing on the ground.
		palm._colliders = new Collider[] { box(hitBox, 0, 1f, 5f, 1f, true) };
		hitBox.AddComponent<PalmCollider>()._palm = palm;
		asset(palm.gameObject);
		return palm;
	}

	static PowerUp powerUp(string name)
	{
		GameObject gizmo, container;
		PowerUp powerUp = prefab<PowerUp>(name, out gizmo, out container);
		powerUp._gizmo = gizmo.transform;
		powerUp._container = container;
		// The body's MeshFilter is kept on the power-up, and its box is a 1 by 1 by 1 trigger.
		powerUp._powerUpBody = body("Body", container.transform).GetComponent<MeshFilter>();
		GameObject hitBox = make("Collider", container.transform, 0, 0, 0);
		powerUp._colliders = new Collider[] { box(hitBox, 0, 1f, 1f, 1f, true) };
		hitBox.AddComponent<PowerUpCollider>()._powerUp = powerUp;
		asset(powerUp.gameObject);
		return powerUp;
	}
}
