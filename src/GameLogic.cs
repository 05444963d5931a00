/*
 * Runs one round of an endless lane-based riding game as a Unity component whose own transform
 * also serves as the camera. Start picks the terrain, lighting and textures for
 * CustomEnvironment._type and fills fixed-size pools of enemies, roadside objects, palms, coins
 * and health packs, all created inactive. Each Update turns frame time into _deltaTime, raises the
 * difficulty level from the distance covered and adds score. It then updates the camera,
 * motorcycle, terrain and each pool in a fixed order before refreshing the UI. Pools are reused by
 * taking the front item, moving it to the back and re-enabling it at a creation distance; objects
 * are disabled again once they pass a z limit.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameLogic : MonoBehaviour 
{
	/// <summary>
	/// Converts covered distance to miles: 800 distance units make one mile (800 × 0.00125 = 1).
	/// </summary>
	public const float DISTANCE_MILE_MULTIPLIER = 0.00125f;
	/// <summary>
	/// Update multiplies Time.deltaTime by this, so _deltaTime is 1.0 for a frame at 30 fps and 0.5
	/// at 60 fps; per-frame movement scaled by _deltaTime is measured in 30 fps frames.
	/// </summary>
	public const float TARGET_FRAMERATE = 30;
	public const float SCALE_MULTIPLIER = 0.01f;
	
	/// <summary>
	/// Pool sizes; Start creates exactly this many of each. The enemy count also sets how many
	/// spawns pass between reshuffles in updateEnemies.
	/// </summary>
	private const int ENEMIES_POOL_LENGTH = 15;
	private const int OEO_POOL_LENGTH = 11;
	private const int COINS_POOL_LENGTH = 20;
	private const int PALMS_POOL_LENGTH = 16;
	
	private const int HEALTH_PACKS_POOL_LENGTH = 3;
		
	private bool slowDevice = true;
	
	public GameplayUI _gameplayUI;
	
	public Motorcycle _motorcycle;
	public CustomTerrain _customTerrain;
	
	public Light _sunLight;
	/// <summary>
	/// Indexed by CustomEnvironment._type in Start, so it needs one colour per environment type.
	/// </summary>
	public Color[] _sunlightColors;
	
	private int _difficultyLevel;
	
	/// <summary>
	/// Per-bike distance gaps between enemy spawn attempts, one entry per difficulty level. There
	/// are 20 entries to match the 20 checkpoints, and the gaps shrink as the level rises.
	/// </summary>
	private float[] _gameLogicVarsForScooter = new float[] {30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10, 10, 10, 10, 10, 10, 10};
	private float[] _gameLogicVarsForHarley = new float[] {40, 40, 40, 35, 35, 35, 30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10};
	private float[] _gameLogicVarsForHonda = new float[] {45, 45, 45, 40, 40, 40, 35, 35, 35, 30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15};
	private float[] _gameLogicVarsForMoped = new float[] {30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10, 10, 10, 10, 10, 10, 10};
	private float[] _gameLogicVarsForWood1 = new float[] {30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10, 10, 10, 10, 10, 10, 10};
	private float[] _gameLogicVarsForWood2 = new float[] {30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10, 10, 10, 10, 10, 10, 10};
	private float[] _gameLogicVarsForQuadro = new float[] {30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10, 10, 10, 10, 10, 10, 10};
	private float[] _gameLogicVarsForSnow1 = new float[] {30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10, 10, 10, 10, 10, 10, 10};
	private float[] _gameLogicVarsForSnow2 = new float[] {30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10, 10, 10, 10, 10, 10, 10};
	
	
	/// <summary>
	/// Built in Start and indexed as [Motorcycle._type][_difficultyLevel]. The outer array has five
	/// rows, so only bike types 0 to 4 have one. Example: type 1 waits 40 units at level 0 and only
	/// 10 at level 19.
	/// </summary>
	private float[][] _gameLogicVars;
	/// <summary>
	/// Distance thresholds; reaching entry i unlocks difficulty level i. Level 0 applies from the
	/// start, and level 3 applies from 300 units.
	/// </summary>
	private float[] _changeDifficultyDistanceCheckpoints = new float[] {0, 50, 150, 300, 500, 750, 1000, 1300, 1800, 2400, 3000, 3700, 4500, 5400, 6400, 7500, 8700, 10000, 11500, 14000};
	
	public static bool _iOS = false;
	
	public static bool _startSetupDone = false;
	public static bool _checkedForDailyRewardThisSession = false;
	
	public static bool _internetEnabled;
	
	public int _coinsCollected;
	
	public float _score;
	public float _milesDriven;
	
	public bool _hitTheCop;
	
	public float _milesWithoutHit;
	/// <summary>
	/// Update subtracts this from raw covered distance before the mile conversion, so it holds a
	/// distance value, not miles.
	/// </summary>
	public float _lastHitMile;
	
	public Enemy _enemy1Prefab;
	public Enemy _enemy2Prefab;
	public Enemy _enemy3Prefab;
	public Enemy _enemy4Prefab;
	public Enemy _enemyCopPrefab;
	
	/// <summary>
	/// Round-robin pool: spawning takes index 0 and moves it to the end, so the front is the least
	/// recently used entry.
	/// </summary>
	private List<Enemy> _enemiesPool;
	
	private float _lastEnemyMotorcycleDistance;
	private int _lastEnemyLane;
	
	/// <summary>
	/// Counts enemy spawns since the last shuffle of _enemiesPool.
	/// </summary>
	private int _enemySortCounter;
	
	/// <summary>
	/// Most recently spawned enemy, kept across frames. On every later frame it is still tested for
	/// overlap and hidden if it collides with another active enemy. It is null until the first
	/// spawn.
	/// </summary>
	private Enemy _tempEnemy;

	public OtherEnvironmentObject _bridgePrefab;
	public OtherEnvironmentObject _house1Prefab;
	public OtherEnvironmentObject _house2Prefab;
	public OtherEnvironmentObject _house3Prefab;
	public OtherEnvironmentObject _brokenCarPrefab;
	public OtherEnvironmentObject _pitPrefab;
	
	private List<OtherEnvironmentObject> _otherEnvironmentObjectsPool;
	
	/// <summary>
	/// Pool slot chosen for this frame's roadside object; _createCurrentOEO records that one of the
	/// timers fired.
	/// </summary>
	private int _oeoIndex;
	private bool _createCurrentOEO;
	
	/// <summary>
	/// Distance at the last attempt for each kind of roadside object; each kind runs its own
	/// interval timer.
	/// </summary>
	private float _lastOEOBridgeMotorcycleDistance;
	private float _lastOEOHouseMotorcycleDistance;
	private float _lastOEOPitMotorcycleDistance;
	private float _lastOEOBrokenCarMotorcycleDistance;
	
	/// <summary>
	/// Last roadside object placed; like _tempEnemy, it is tested for overlaps on every later
	/// frame.
	/// </summary>
	private OtherEnvironmentObject _tempOEO;
	
	public Palm _palm1Prefab;
	public Palm _palm2Prefab;
	
	public Palm _cactus1Prefab;
	public Palm _cactus2Prefab;
	public Palm _cactus3Prefab;
	public Palm _cactus4Prefab;
	
	public Palm _elka1Prefab;
	public Palm _elka2Prefab;
	public Palm _elka3Prefab;
	public Palm _elka4Prefab;
	
	private List<Palm> _palmsPool;
	
	/// <summary>
	/// Lane of the last palm attempt; new palms alternate between Palm.LEFT_LANE and
	/// Palm.RIGHT_LANE.
	/// </summary>
	private int _lastPalmLane;
	private float _lastPalmMotorcycleDistance;
	
	public PowerUp _coinPrefab;
	
	private List<PowerUp> _coinsPool;
	
	private float _lastCoinMotorcycleDistance;
	/// <summary>
	/// Distance at which the current row of coins was started or finished; the next row waits
	/// COIN_ARRAY_APPEAR_INTERVAL from here.
	/// </summary>
	private float _lastCoinArrayMotorcycleDistance;
	private int _lastCoinLane;
	
	/// <summary>
	/// Coins placed in the current row. A value of 0 means no row is being built, values from 1 to
	/// COIN_MAX_IN_A_ROW - 1 mean more coins follow, and reaching the maximum ends the row.
	/// </summary>
	private int _creatingCoinCounter;
	
	public PowerUp _healthPackPrefab;

	private List<PowerUp> _healthPacksPool;
	
	private float _lastHealthPackMotorcycleDistance;
	
	/// <summary>
	/// Frame time in 30 fps frames, set at the top of each Update. It is public and static, so any
	/// class can read it.
	/// </summary>
	public static float _deltaTime;
	
	private bool _isPaused;
	
	public bool isPaused
	{
		get
		{
			return _isPaused;
		}
		set
		{
			// Only swaps the UI layer and particle state, so time keeps running; Update skips the
			// game logic while paused.
			_isPaused = value;
			if(_isPaused) {
				_gameplayUI.setActiveLayer(GameplayUI.LAYER_PAUSE);
				_motorcycle.pauseParticles();
			} else {
				_gameplayUI.setActiveLayer(GameplayUI.LAYER_PLAY);
				_motorcycle.resumeParticles();
			}
		}
	}
	
	private bool _lose;
	
	public bool lose
	{
		get
		{
			return _lose;
		}
		set
		{
			// Losing saves progress, reports the round and shows the lose layer. It also freezes time
			// with timeScale 0, and setting lose to false brings time back.
			_lose = value;
			if(_lose) {
				_motorcycle.resumeKinematic();
				ProgressManager.endOfRoundUpdate((int)_score, _coinsCollected, _milesDriven);
				ProgressManager.save();
				StoreManager.instance.flurryLogEventWithParams("Game_Finished", "moto_" + Motorcycle._type, "score_" + (int)_score, "coins_" + _coinsCollected);
				StoreManager.instance.unlockScreen();
				// The lose menu gets the final integer score, the coins and whether a new bike is
				// now available.
				_gameplayUI._loseMenu.setParameters((int)_score, _coinsCollected, ProgressManager.newBikeAvailable());
				_gameplayUI.setActiveLayer(GameplayUI.LAYER_LOSE);
				Time.timeScale = 0;
			} else {
				_gameplayUI.setActiveLayer(GameplayUI.LAYER_PLAY);
				Time.timeScale = 1;
			}
		}
	}
	
	//cameraPosition
	private Vector3 _cameraPosition;
	
	private Vector3 _cameraRotation;
	
	/// <summary>
	/// At speed 0 the camera sits at the MIN values, and ease in cameraUpdate reaches the INIT
	/// values at speed 2, so y goes from 7.1 to 13.
	/// </summary>
	private static Vector3 CAMERA_INIT_POSITION = new Vector3(0,13,-6.5f);
	private static Vector3 CAMERA_MIN_POSITION = new Vector3(0,7.1f,-5.2f);
	
	private static Vector3 CAMERA_INIT_ANGLE = new Vector3(45,0,0);
	private static Vector3 CAMERA_MIN_ANGLE = new Vector3(40,0,0);

	/// <summary>
	/// Camera x range: motorcycle x from -Motorcycle.X_LIMIT to X_LIMIT maps onto -3 to 3.
	/// </summary>
	private const float CAMERA_X_LIMIT = 3.0f;
	
	private Vector3 _cameraNewPosition;
	private Vector3 _cameraNewRotation;
	
	public AudioClip _au_achievement;

    public GameObject light_1;
    public GameObject light_2;

	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	public GameObject car4;
	public GameObject car5;

	public Texture dayTex;
	public Texture nightTex;

	// Use this for initialization
	void Start () 
	{		
		GameObject.Find("UI").GetComponent<UI>().Init(StoreManager.instance.screenW, StoreManager.instance.screenH);
		ProgressManager.save();
		StoreManager.instance.flurryLogEvent("Game_Started");
		StoreManager.instance.lockScreen();
		
		AudioMusic.instance.play();
		
		_motorcycle.init();
		_gameplayUI.init();
		
		// Both setters call into _motorcycle and _gameplayUI, which are initialised above. Setting
		// lose to false also sets Time.timeScale back to 1 after a round that was lost.
		lose = false;
		isPaused = false;
		
		_gameplayUI.setActiveLayer(GameplayUI.LAYER_PLAY);

		// Only five rows exist; updateEnemies picks one by Motorcycle._type.
		_gameLogicVars = new float[][] {_gameLogicVarsForScooter, _gameLogicVarsForHarley, _gameLogicVarsForHonda, _gameLogicVarsForWood1, _gameLogicVarsForMoped};		
		
		_sunLight.color = _sunlightColors[CustomEnvironment._type];
		
		// Each branch keeps one of the five terrain objects, stores it in _customTerrain and
		// deactivates the other four. Only type 0 turns light_1 and light_2 on.
		if(CustomEnvironment._type == 0) 
		{
			_customTerrain = GameObject.Find("CustomTerrain1").GetComponent<CustomTerrain>();
			GameObject.Find("CustomTerrain2").SetActiveRecursively(false);
			GameObject.Find("CustomTerrain3").SetActiveRecursively(false);
			GameObject.Find("CustomTerrain4").SetActiveRecursively(false);
			GameObject.Find("CustomTerrain5").SetActiveRecursively(false);

            light_1.SetActiveRecursively(true);
            light_2.SetActiveRecursively(true);
		}
		if(CustomEnvironment._type == 1) 
		{
			GameObject.Find("CustomTerrain1").SetActiveRecursively(false);
			_customTerrain = GameObject.Find("CustomTerrain2").GetComponent<CustomTerrain>();
			GameObject.Find("CustomTerrain3").SetActiveRecursively(false);
			GameObject.Find("CustomTerrain4").SetActiveRecursively(false);
			GameObject.Find("CustomTerrain5").SetActiveRecursively(false);

            light_1.SetActiveRecursively(false);
            light_2.SetActiveRecursively(false);
		}
		if(CustomEnvironment._type == 2) 
		{
			GameObject.Find("CustomTerrain1").SetActiveRecursively(false);
			GameObject.Find("CustomTerrain2").SetActiveRecursively(false);
			_customTerrain = GameObject.Find("CustomTerrain3").GetComponent<CustomTerrain>();
			GameObject.Find("CustomTerrain4").SetActiveRecursively(false);
			GameObject.Find("CustomTerrain5").SetActiveRecursively(false);

            light_1.SetActiveRecursively(false);
            light_2.SetActiveRecursively(false);
		}
		if(CustomEnvironment._type == 3) 
		{
			GameObject.Find("CustomTerrain1").SetActiveRecursively(false);
			GameObject.Find("CustomTerrain2").SetActiveRecursively(false);
			GameObject.Find("CustomTerrain3").SetActiveRecursively(false);
			_customTerrain = GameObject.Find("CustomTerrain4").GetComponent<CustomTerrain>();
			GameObject.Find("CustomTerrain5").SetActiveRecursively(false);

            light_1.SetActiveRecursively(false);
            light_2.SetActiveRecursively(false);
		}
		if(CustomEnvironment._type == 4) 
		{
			GameObject.Find("CustomTerrain1").SetActiveRecursively(false);
			GameObject.Find("CustomTerrain2").SetActiveRecursively(false);
			GameObject.Find("CustomTerrain3").SetActiveRecursively(false);
			GameObject.Find("CustomTerrain4").SetActiveRecursively(false);
			_customTerrain = GameObject.Find("CustomTerrain5").GetComponent<CustomTerrain>();

            light_1.SetActiveRecursively(false);
            light_2.SetActiveRecursively(false);
		}

		    
		
		// Type 0 gets nightTex and every other type gets dayTex. The same texture goes into the
		// "_Cube" slot of the five scene cars and of every pooled enemy below.
		Texture targetTexture;

		if(CustomEnvironment._type == 0)
			targetTexture = nightTex;
		else
			targetTexture = dayTex;

		car1.GetComponent<Renderer>().material.SetTexture("_Cube", targetTexture);
		car2.GetComponent<Renderer>().material.SetTexture("_Cube", targetTexture);
		car3.GetComponent<Renderer>().material.SetTexture("_Cube", targetTexture);
		car4.GetComponent<Renderer>().material.SetTexture("_Cube", targetTexture);
		car5.GetComponent<Renderer>().material.SetTexture("_Cube", targetTexture);
		
		_customTerrain.setEnvironment();
		
		_enemiesPool = new List<Enemy>();
		// i % 5 picks the prefab, giving three of each: slots 0, 5 and 10 use enemy 1, and slots
		// 4, 9 and 14 use the cop. Enemy 4 has a second body mesh, which needs the texture too.
		for(int i = 0; i < ENEMIES_POOL_LENGTH; i++)
		{			
			Enemy temp = null;
			if(i%5 == 0) {
				temp = (Enemy)MonoBehaviour.Instantiate(_enemy1Prefab);

				temp.bodyMesh.GetComponent<Renderer>().material.SetTexture("_Cube", targetTexture);

			} else if(i%5 == 1) {
				temp = (Enemy)MonoBehaviour.Instantiate(_enemy2Prefab);

				temp.bodyMesh.GetComponent<Renderer>().material.SetTexture("_Cube", targetTexture);

			} else if(i%5 == 2) {
				temp = (Enemy)MonoBehaviour.Instantiate(_enemy3Prefab);

				temp.bodyMesh.GetComponent<Renderer>().material.SetTexture("_Cube", targetTexture);

			} else if(i%5 == 3) {
				temp = (Enemy)MonoBehaviour.Instantiate(_enemy4Prefab);

				temp.bodyMesh.GetComponent<Renderer>().material.SetTexture("_Cube", targetTexture);
				temp.bodyMesh2.GetComponent<Renderer>().material.SetTexture("_Cube", targetTexture);

			} else if(i%5 == 4) {
				temp = (Enemy)MonoBehaviour.Instantiate(_enemyCopPrefab);
				temp.bodyMesh.GetComponent<Renderer>().material.SetTexture("_Cube", targetTexture);
			}

			
			// Every pooled object starts inactive; the update methods treat gameObject.active as
			// meaning the object is in use.
			temp.gameObject.SetActiveRecursively(false);
			_enemiesPool.Add(temp);
		}
		
		// Shuffled so that spawns don't follow the creation order.
		_enemiesPool.Sort(new Comparison<Enemy>(randomSort));
		
		_otherEnvironmentObjectsPool = new List<OtherEnvironmentObject>();
		// The slot layout is fixed: 0 bridge, 1–2 house 1, 3–4 house 2, 5–6 house 3, 7–8 pit, 9–10
		// broken car. Spawning code reads slots through the OtherEnvironmentObject *_INDEXES
		// vectors, so this layout and those vectors must agree.
		for(int i = 0; i < OEO_POOL_LENGTH; i++) 
		{
			OtherEnvironmentObject temp = null;
			
			if(i == 0) {
				temp = (OtherEnvironmentObject)MonoBehaviour.Instantiate(_bridgePrefab);
			} else if(i >= 1 && i <= 2) {
				temp = (OtherEnvironmentObject)MonoBehaviour.Instantiate(_house1Prefab);
			} else if(i >= 3 && i <= 4) {
				temp = (OtherEnvironmentObject)MonoBehaviour.Instantiate(_house2Prefab);
			} else if(i >= 5 && i <= 6) {
				temp = (OtherEnvironmentObject)MonoBehaviour.Instantiate(_house3Prefab);
			} else if(i >= 7 && i <= 8) {
				temp = (OtherEnvironmentObject)MonoBehaviour.Instantiate(_pitPrefab);
			} else {
				temp = (OtherEnvironmentObject)MonoBehaviour.Instantiate(_brokenCarPrefab);
			}
			
			temp.gameObject.SetActiveRecursively(false);
			_otherEnvironmentObjectsPool.Add(temp);
		}
		
		_palmsPool = new List<Palm>();
		// Types 0, 3 and 4 get eight of each palm, and type 1 cycles four cacti by i % 4. Type 2
		// puts elka 4 in slot 0, then elka 1 where i % 3 == 0, elka 2 at 1 and elka 3 at 2. Any
		// other type leaves temp null.
		for(int i = 0; i < PALMS_POOL_LENGTH; i++) 
		{
			Palm temp = null;
			switch(CustomEnvironment._type)
			{
			
			case 0:
			if(i < 8) {
				temp = (Palm)MonoBehaviour.Instantiate(_palm1Prefab);
			} else {
				temp = (Palm)MonoBehaviour.Instantiate(_palm2Prefab);
			}
				break;
			case 1:
			if(i % 4 == 0) {
				temp = (Palm)MonoBehaviour.Instantiate(_cactus1Prefab);
			} else if(i % 4 == 1) {
				temp = (Palm)MonoBehaviour.Instantiate(_cactus2Prefab);
			} else if(i % 4 == 2) {
				temp = (Palm)MonoBehaviour.Instantiate(_cactus3Prefab);
			} else if(i % 4 == 3){
				temp = (Palm)MonoBehaviour.Instantiate(_cactus4Prefab);
			}
				break;
			case 2:
			//elka4
			if(i == 0) {
				temp = (Palm)MonoBehaviour.Instantiate(_elka4Prefab);
			} else if(i % 3 == 0) {
				temp = (Palm)MonoBehaviour.Instantiate(_elka1Prefab);
			} else if(i % 3 == 1) {
				temp = (Palm)MonoBehaviour.Instantiate(_elka2Prefab);
			} else if(i % 3 == 2){
				temp = (Palm)MonoBehaviour.Instantiate(_elka3Prefab);
			}
				break;
			case 3:
				if(i < 8) {
					temp = (Palm)MonoBehaviour.Instantiate(_palm1Prefab);
				} else {
					temp = (Palm)MonoBehaviour.Instantiate(_palm2Prefab);
				}
				break;
			case 4:
				if(i < 8) {
					temp = (Palm)MonoBehaviour.Instantiate(_palm1Prefab);
				} else {
					temp = (Palm)MonoBehaviour.Instantiate(_palm2Prefab);
				}
				break;
			
			}

			
			temp.gameObject.SetActiveRecursively(false);
			_palmsPool.Add(temp);
		}
		
		_palmsPool.Sort(new Comparison<Palm>(randomSort));
		
		_coinsPool = new List<PowerUp>();
		for(int i = 0; i < COINS_POOL_LENGTH; i++) {
			PowerUp temp = (PowerUp)MonoBehaviour.Instantiate(_coinPrefab);
			temp.gameObject.SetActiveRecursively(false);
			_coinsPool.Add(temp);
		}
		
		_healthPacksPool = new List<PowerUp>();
		for(int i = 0; i < HEALTH_PACKS_POOL_LENGTH; i++) {
			PowerUp temp = (PowerUp)MonoBehaviour.Instantiate(_healthPackPrefab);
			temp.gameObject.SetActiveRecursively(false);
			_healthPacksPool.Add(temp);
		}
		
		// The camera starts at the speed-0 pose, so cameraUpdate's 10% blend begins from there.
		_cameraPosition = CAMERA_MIN_POSITION;
		_cameraNewPosition = CAMERA_MIN_POSITION;
		
		_cameraRotation = CAMERA_MIN_ANGLE;
		_cameraNewRotation = CAMERA_MIN_ANGLE;
	}
	
	public void activateAchievement(int achievement)
	{
	}
	
	// Update is called once per frame
	void Update () 
	{		
		_deltaTime = Time.deltaTime * TARGET_FRAMERATE;
		
		// A round ends only when health is effectively zero, the bike reports dead and it has
		// rolled to a stop; the !lose test keeps this from running twice. Hittable active enemies
		// are then reset.
		if(!lose && _motorcycle.health <= 0.001f && _motorcycle.isDead && _motorcycle._speed <= 0.001f) {
			lose = true;
			
			for(int i = 0; i < _enemiesPool.Count; i++) {
				if(_enemiesPool[i].gameObject.active && _enemiesPool[i].hittable) {
					_enemiesPool[i].resetHittable();
				}
			}
			
		}
		
		if(!lose && !isPaused) 
		{
			// Scans from the highest checkpoint down and takes the first level above the current
			// one whose distance has been reached. The level therefore only rises and can jump
			// several steps at once. Example: at level 2 and distance 320, the checks fail for i =
			// 19 down to 4, and i = 3 matches because 320 ≥ 300.
			for(int i = _changeDifficultyDistanceCheckpoints.Length - 1; i >= 0; i--) {
				if(_difficultyLevel < i && _motorcycle._coveredDistance >= _changeDifficultyDistanceCheckpoints[i]) {
					_difficultyLevel = i;
					break;
				}
			}
			
			// Braking or riding without nitro adds the NO_NITRO_SCORE_MULTIPLIER factor. The bike
			// coefficient enters at the fourth power, so a coefficient of 1.2 scales score by
			// about 2.07.
			if(!_motorcycle.nitroEnabled || _motorcycle.brake) {
				_score += _motorcycle._speed * _motorcycle._scoreMultiplier * Motorcycle.NO_NITRO_SCORE_MULTIPLIER * _deltaTime * 100.0f * Mathf.Pow(CustomEnvironment.getMotoCoefficient(Motorcycle._type), 4);
			} else {
				_score += _motorcycle._speed * _motorcycle._scoreMultiplier * _deltaTime * 100.0f * Mathf.Pow(CustomEnvironment.getMotoCoefficient(Motorcycle._type), 4);
			}
			
			_milesDriven = _motorcycle._coveredDistance * GameLogic.DISTANCE_MILE_MULTIPLIER;
			_milesWithoutHit = (_motorcycle._coveredDistance - _lastHitMile) * GameLogic.DISTANCE_MILE_MULTIPLIER;
			ProgressManager.updateAchievements(_hitTheCop, _coinsCollected, _motorcycle.isDead, _milesDriven, _milesWithoutHit, this);
			// The order matters. The camera reads the motorcycle before its customUpdate, so it
			// uses last frame's state. Spawning and movement run before updateObjectsAlpha, which
			// tests overlaps at this frame's positions, and the UI reads the results last.
			cameraUpdate();
			_motorcycle.customUpdate(_deltaTime);
			_customTerrain.customUpdate(_deltaTime, _motorcycle._speed);
			
			updateEnemies();
			updateOtherEnvironmentObjects();			
			updatePalms();
			updateCoins();
			updateHealthPacks();
			
			updateObjectsAlpha();
			
			_gameplayUI.ingameCustomUpdate(Mathf.CeilToInt(_motorcycle.health), _coinsCollected, Mathf.FloorToInt(_score), _motorcycle._speed, _motorcycle.brakeEnabled);
			
			// The first run shows the help screen. Setting isPaused sets the pause layer, which is
			// then overridden here with the help layer.
			if(!isPaused && !lose && !ProgressManager._helpViewed) {
				isPaused = true;
				_gameplayUI.setActiveLayer(GameplayUI.LAYER_HELP);
			}
		}
				
		// On Android the Escape (back) key pauses a running round.
		if(Application.platform == RuntimePlatform.Android) {
			if(Input.GetKey(KeyCode.Escape) && !lose && !isPaused) {
				isPaused = true;
			}
		}
	}
	
	private void cameraUpdate() 
	{
		// x follows the bike's lateral position through ease, while y and z follow speed with a
		// maximum of 2. Example: at speed 1, y = 7.1 + 5.9 / 2 = 10.05.
		_cameraNewPosition = new Vector3(ease(_motorcycle._container.transform.position.x + Motorcycle.X_LIMIT, -CAMERA_X_LIMIT, CAMERA_X_LIMIT + CAMERA_X_LIMIT, Motorcycle.X_LIMIT + Motorcycle.X_LIMIT), 
											ease(_motorcycle._speed, CAMERA_MIN_POSITION.y, (CAMERA_INIT_POSITION.y - CAMERA_MIN_POSITION.y), 2),
											ease(_motorcycle._speed, CAMERA_MIN_POSITION.z, (CAMERA_INIT_POSITION.z - CAMERA_MIN_POSITION.z), 2));
		// y and z move 10% of the way to the target each frame while x snaps; the blend is per
		// frame and not scaled by _deltaTime.
		gameObject.transform.position = new Vector3(_cameraNewPosition.x, _cameraNewPosition.y * 0.1f + _cameraPosition.y * 0.9f, _cameraNewPosition.z * 0.1f + _cameraPosition.z * 0.9f);
		_cameraPosition = gameObject.transform.position;
		
		_cameraNewRotation.x = ease(_motorcycle._speed, CAMERA_MIN_ANGLE.x, (CAMERA_INIT_ANGLE.x - CAMERA_MIN_ANGLE.x), 2);
		// Pitch blends the same way between 40° at rest and 45° at speed 2.
		gameObject.transform.eulerAngles = new Vector3(_cameraNewRotation.x * 0.1f + _cameraRotation.x * 0.9f, 0, 0);
		_cameraRotation = gameObject.transform.eulerAngles;
	}
	
	private void updateHealthPacks()
	{
		// The timer restarts every interval even when no pack is placed, either because health is
		// full or because the front pack is still active.
		if(_lastHealthPackMotorcycleDistance + _motorcycle._healthPackAppearInterval < _motorcycle._coveredDistance) {
			_lastHealthPackMotorcycleDistance = _motorcycle._coveredDistance;
			
			if(_motorcycle.health < Motorcycle.INITIAL_HEALTH && !_healthPacksPool[0].gameObject.active) {
				PowerUp temp = _healthPacksPool[0];
				_healthPacksPool.RemoveAt(0);
				_healthPacksPool.Add(temp);
				
				temp.gameObject.SetActiveRecursively(true);
				temp.showWithAlpha();
				
				temp.lane = CustomTerrain.getRandomLane();
				
				temp._container.transform.position = new Vector3(temp._container.transform.position.x, temp._container.transform.position.y, PowerUp.HEALTH_PACK_CREATION_DISTANCE);
			
			
				// Moves the pack to the other lane if an active coin shares its lane; only the
				// first matching coin is considered.
				for(int i = 0; i < _coinsPool.Count; i++) {
					if(_coinsPool[i].gameObject.active && _coinsPool[i].lane == temp.lane) {
						temp.lane = CustomTerrain.getOtherLane(_coinsPool[i].lane);
						break;
					}
				}
			}
		}
		
		for(int i = 0; i < _healthPacksPool.Count; i++) {
			if(_healthPacksPool[i].gameObject.active) {
				// Health packs, palms and coins are disabled once their z drops below -5.
				if(_healthPacksPool[i]._container.transform.position.z < -5) {
					_healthPacksPool[i].gameObject.SetActiveRecursively(false);
					continue;
				}
				
				_healthPacksPool[i].customUpdate(_motorcycle._speed);
			}
		}
	}
	
	/// <summary>
	/// Hides an active coin or health pack while it overlaps any active enemy or roadside object,
	/// and shows it otherwise. Enemies are tested first, and the roadside loop runs only if no
	/// enemy matched.
	/// </summary>
	private void updateObjectsAlpha()
	{
		for(int i = 0; i < _coinsPool.Count; i++) {
			if(_coinsPool[i].gameObject.active) {
				bool hidden = false;
				
				for(int j = 0; j < _enemiesPool.Count; j++) {
					if(_enemiesPool[j].gameObject.active && IntersectionTest.testTwoObjects(_coinsPool[i]._colliders, _enemiesPool[j]._colliders)) {
						_coinsPool[i].startHidingWithAlpha();
						hidden = true;
						break;
					}
				}
				
				for(int j = 0; !hidden && j < _otherEnvironmentObjectsPool.Count; j++) {
					if(_otherEnvironmentObjectsPool[j].gameObject.active && IntersectionTest.testTwoObjects(_coinsPool[i]._colliders, _otherEnvironmentObjectsPool[j]._colliders)) {
						_coinsPool[i].startHidingWithAlpha();
						hidden = true;
						break;
					}
				}
				
				if(!hidden) {
					_coinsPool[i].startShowingWithAlpha();
				}
			}
		}
		
		for(int i = 0; i < _healthPacksPool.Count; i++) {
			if(_healthPacksPool[i].gameObject.active) {
				bool hidden = false;
				
				for(int j = 0; j < _enemiesPool.Count; j++) {
					if(_enemiesPool[j].gameObject.active && IntersectionTest.testTwoObjects(_healthPacksPool[i]._colliders, _enemiesPool[j]._colliders)) {
						_healthPacksPool[i].startHidingWithAlpha();
						hidden = true;
						break;
					}
				}
				
				for(int j = 0; !hidden && j < _otherEnvironmentObjectsPool.Count; j++) {
					if(_otherEnvironmentObjectsPool[j].gameObject.active && IntersectionTest.testTwoObjects(_healthPacksPool[i]._colliders, _otherEnvironmentObjectsPool[j]._colliders)) {
						_healthPacksPool[i].startHidingWithAlpha();
						hidden = true;
						break;
					}
				}
				
				if(!hidden) {
					_healthPacksPool[i].startShowingWithAlpha();
				}
			}
		}
	}
	
	private void updatePalms()
	{
		// A palm is attempted only when the front slot is free and the interval has passed. The
		// timer restarts whether or not the chance roll in enablePalm succeeds.
		if(!_palmsPool[0].gameObject.active && _lastPalmMotorcycleDistance + Palm.APPEAR_INTERVAL < _motorcycle._coveredDistance) {
			_lastPalmMotorcycleDistance = _motorcycle._coveredDistance;
			enablePalm(-1);
		}
		
		for(int i = 0; i < _palmsPool.Count; i++) {
			if(_palmsPool[i].gameObject.active) {
				if(_palmsPool[i]._container.transform.position.z < -5) {
					_palmsPool[i].gameObject.SetActiveRecursively(false);
					continue;
				}
				
				_palmsPool[i].customUpdate(_deltaTime, _motorcycle._speed);
			}
		}
	}
	
	/// <summary>
	/// certainZ == -1 means use Palm.CREATION_DISTANCE, so z = -1 itself cannot be requested. The
	/// palm gets a random yaw and the lane opposite the last one.
	/// </summary>
	private void enablePalm(float certainZ = -1)
	{
		if(UnityEngine.Random.value < Palm.CREATION_CHANCE) {
			Palm temp = _palmsPool[0];
			_palmsPool.RemoveAt(0);
			_palmsPool.Add(temp);

			temp.gameObject.SetActiveRecursively(true);
			temp._container.transform.rotation = Quaternion.Euler(0, UnityEngine.Random.value * 360, 0);
			
			if(certainZ == -1) {
				temp._container.transform.position = new Vector3(temp._container.transform.position.x, temp._container.transform.position.y, Palm.CREATION_DISTANCE);
			} else {
				temp._container.transform.position = new Vector3(temp._container.transform.position.x, temp._container.transform.position.y, certainZ);
			}
			
			if(_lastPalmLane == Palm.LEFT_LANE) {
				temp.lane = Palm.RIGHT_LANE;
			} else {
				temp.lane = Palm.LEFT_LANE;
			}
			
			// A palm that overlaps an active roadside object is hidden at once, but _lastPalmLane
			// is still updated, so the alternation continues.
			foreach(OtherEnvironmentObject otherEnvironmentObject in _otherEnvironmentObjectsPool) {
				if(otherEnvironmentObject.gameObject.active && IntersectionTest.testTwoObjects(temp.colliders, otherEnvironmentObject.colliders)) {
					temp.gameObject.SetActiveRecursively(false);
					break;
				}
			}
			
			_lastPalmLane = temp.lane;
		}
	}
	
	private void updateCoins()
	{
		// _creatingCoinCounter drives three states: start a row after COIN_ARRAY_APPEAR_INTERVAL
		// with a chance roll, add a coin in the same lane every COIN_APPEAR_INTERVAL, then reset
		// once the row is full. A row holds exactly COIN_MAX_IN_A_ROW coins: one from this branch
		// and the rest from the next. The front coin is reused without checking whether it is
		// still active.
		if(_lastCoinArrayMotorcycleDistance + PowerUp.COIN_ARRAY_APPEAR_INTERVAL < _motorcycle._coveredDistance && _creatingCoinCounter <= 0) {
			_lastCoinArrayMotorcycleDistance = _motorcycle._coveredDistance;
			
			if(UnityEngine.Random.value < PowerUp.COIN_ARRAY_CREATION_CHANCE) {
				int tempLane = CustomTerrain.getRandomLane();
				
				PowerUp temp = _coinsPool[0];
				_coinsPool.RemoveAt(0);
				_coinsPool.Add(temp);
				
				temp.gameObject.SetActiveRecursively(true);
				temp.showWithAlpha();
				
				// z adds one frame of travel (speed × _deltaTime) to the creation distance; x and
				// y are set to 0.
				temp._container.transform.position = new Vector3(0, 0, PowerUp.COIN_CREATION_DISTANCE + _motorcycle._speed * _deltaTime);
				
				temp.lane = tempLane;
				
				_lastCoinMotorcycleDistance = _motorcycle._coveredDistance;
				_lastCoinLane = tempLane;
				_creatingCoinCounter = 1;
			}
		} else if(_creatingCoinCounter > 0 && _creatingCoinCounter < PowerUp.COIN_MAX_IN_A_ROW) {
			if(_lastCoinMotorcycleDistance + PowerUp.COIN_APPEAR_INTERVAL < _motorcycle._coveredDistance) {
				
				PowerUp temp = _coinsPool[0];
				_coinsPool.RemoveAt(0);
				_coinsPool.Add(temp);
				
				temp.gameObject.SetActiveRecursively(true);
				temp.showWithAlpha();
				
				temp._container.transform.position = new Vector3(0, 0, PowerUp.COIN_CREATION_DISTANCE + _motorcycle._speed * _deltaTime);
				
				temp.lane = _lastCoinLane;
				
				_lastCoinMotorcycleDistance = _motorcycle._coveredDistance;
				_creatingCoinCounter++;
			}
		} else if(_creatingCoinCounter >= PowerUp.COIN_MAX_IN_A_ROW) {
			// Ending a row restarts the row timer, so the gap to the next row is measured from the
			// end of this one.
			_creatingCoinCounter = 0;
			_lastCoinArrayMotorcycleDistance = _motorcycle._coveredDistance;
		}
		
		for(int i = 0; i < _coinsPool.Count; i++) {
			if(_coinsPool[i].gameObject.active) {
				if(_coinsPool[i]._container.transform.position.z < -5) {
					_coinsPool[i].gameObject.SetActiveRecursively(false);
					continue;
				}
				
				_coinsPool[i].customUpdate(_motorcycle._speed);
			}
		}
	}
	
	private void updateOtherEnvironmentObjects()
	{
		_createCurrentOEO = false;
		
		// The checks form an else-if chain, so at most one environment object is requested per
		// frame, with earlier timers taking priority.
		if(_lastOEOBridgeMotorcycleDistance + OtherEnvironmentObject.BRIDGE_APPEAR_INTERVAL < _motorcycle._coveredDistance) {
			// Random.Range with ints excludes the maximum, so the + 1 makes the y index possible.
			_oeoIndex = UnityEngine.Random.Range((int)OtherEnvironmentObject.BRIDGE_INDEXES.x, (int)OtherEnvironmentObject.BRIDGE_INDEXES.y + 1);
			
			// The timer restarts even if the chance roll below fails or the chosen slot is busy,
			// so that attempt is spent.
			_lastOEOBridgeMotorcycleDistance = _motorcycle._coveredDistance;
			
			_createCurrentOEO = true;
		} else if(_lastOEOHouseMotorcycleDistance + OtherEnvironmentObject.HOUSE_APPEAR_INTERVAL < _motorcycle._coveredDistance) {
			_oeoIndex = UnityEngine.Random.Range((int)OtherEnvironmentObject.HOUSE_INDEXES.x, (int)OtherEnvironmentObject.HOUSE_INDEXES.y + 1);
			
			_lastOEOHouseMotorcycleDistance = _motorcycle._coveredDistance;
			
			_createCurrentOEO = true;
		} else if(_lastOEOPitMotorcycleDistance + OtherEnvironmentObject.PIT_APPEAR_INTERVAL < _motorcycle._coveredDistance) {
			_oeoIndex = UnityEngine.Random.Range((int)OtherEnvironmentObject.PIT_INDEXES.x, (int)OtherEnvironmentObject.PIT_INDEXES.y + 1);
			
			_lastOEOPitMotorcycleDistance = _motorcycle._coveredDistance;
			
			_createCurrentOEO = true;
		} else if(_lastOEOBrokenCarMotorcycleDistance + OtherEnvironmentObject.BROKEN_CAR_APPEAR_INTERVAL < _motorcycle._coveredDistance) {
			_oeoIndex = UnityEngine.Random.Range((int)OtherEnvironmentObject.BROKEN_CAR_INDEXES.x, (int)OtherEnvironmentObject.BROKEN_CAR_INDEXES.y + 1);
			
			_lastOEOBrokenCarMotorcycleDistance = _motorcycle._coveredDistance;
			
			_createCurrentOEO = true;
		}
		
		if(_createCurrentOEO) {
			float rand = UnityEngine.Random.value;
			
			// A slot is used only if it is inactive and its kind passes its chance roll. Houses
			// use 0.6, except in environment type 1, which uses 0.2.
			if(!_otherEnvironmentObjectsPool[_oeoIndex].gameObject.active
				&& ( 
						(_otherEnvironmentObjectsPool[_oeoIndex]._isBridge && rand < OtherEnvironmentObject.BRIDGE_CREATION_CHANCE) 
						
						|| (CustomEnvironment._type == 0 && _otherEnvironmentObjectsPool[_oeoIndex]._isHouse && rand < 0.6f) 
						
						|| (CustomEnvironment._type == 1 && _otherEnvironmentObjectsPool[_oeoIndex]._isHouse && rand < 0.2f)
						|| (CustomEnvironment._type == 2 && _otherEnvironmentObjectsPool[_oeoIndex]._isHouse && rand < 0.6f)
						|| (CustomEnvironment._type == 3 && _otherEnvironmentObjectsPool[_oeoIndex]._isHouse && rand < 0.6f)
						|| (CustomEnvironment._type == 4 && _otherEnvironmentObjectsPool[_oeoIndex]._isHouse && rand < 0.6f)
						
						|| (_otherEnvironmentObjectsPool[_oeoIndex]._isPit && rand < OtherEnvironmentObject.PIT_CREATION_CHANCE)
						
						|| (_otherEnvironmentObjectsPool[_oeoIndex]._isBrokenCar && rand < OtherEnvironmentObject.BROKEN_CAR_CREATION_CHANCE) 
				)) {
				
				_tempOEO = _otherEnvironmentObjectsPool[_oeoIndex];
				
				if(UnityEngine.Random.value < 0.5) {
					_tempOEO.lane = OtherEnvironmentObject.LEFT_LANE;
				} else {
					_tempOEO.lane = OtherEnvironmentObject.RIGHT_LANE;
				}
				
				if(_tempOEO._isPit) {
					_tempOEO._container.transform.position = new Vector3(_tempOEO._container.transform.position.x, _tempOEO._container.transform.position.y, OtherEnvironmentObject.PIT_CREATION_DISTANCE);
				} else {
					_tempOEO._container.transform.position = new Vector3(_tempOEO._container.transform.position.x, _tempOEO._container.transform.position.y, OtherEnvironmentObject.CREATION_DISTANCE);
				}

				if(_tempOEO._isBrokenCar) {
					_tempOEO._container.transform.rotation = Quaternion.Euler(0, UnityEngine.Random.Range(0.0f, 359.0f), 0);
				}
				
				_tempOEO.gameObject.SetActiveRecursively(true);
			}
		}
		
		for(int i = 0; i < _otherEnvironmentObjectsPool.Count; i++) {
			if(_otherEnvironmentObjectsPool[i].gameObject.active) {
				if(_otherEnvironmentObjectsPool[i]._container.transform.position.z < OtherEnvironmentObject.DESTROYING_DISTANCE) {
					_otherEnvironmentObjectsPool[i].gameObject.SetActiveRecursively(false);
				} else {
					_otherEnvironmentObjectsPool[i].customUpdate(_deltaTime, _motorcycle._speed);
				}
				
				// On every frame the last placed object is hidden if it overlaps another active
				// one, so the newer object gives way.
				if(_tempOEO && _otherEnvironmentObjectsPool[i] != _tempOEO && IntersectionTest.testTwoObjects(_tempOEO.colliders, _otherEnvironmentObjectsPool[i].colliders)) {
					_tempOEO.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	
	private void updateEnemies()
	{
		// The gap between spawn attempts comes from the bike's row at the current difficulty
		// level.
		if(_lastEnemyMotorcycleDistance + _gameLogicVars[Motorcycle._type][_difficultyLevel] < _motorcycle._coveredDistance) {
			_lastEnemyMotorcycleDistance = _motorcycle._coveredDistance;
			
			// Spawns only if the front enemy is free and the roll succeeds. If the front enemy is
			// still active, it is moved to the back so the next attempt sees a different slot.
			if(!_enemiesPool[0].gameObject.active && UnityEngine.Random.value < Enemy.CREATION_CHANCE) {
				_tempEnemy = _enemiesPool[0];
				_enemiesPool.RemoveAt(0);
				_enemiesPool.Add(_tempEnemy);
				
				_tempEnemy.gameObject.SetActiveRecursively(true);
				
				if(_tempEnemy.hittable) {
					_tempEnemy.resetHittable();
				}
				
				_tempEnemy._container.transform.rotation = Quaternion.Euler(_tempEnemy._container.transform.rotation.x, 0, _tempEnemy._container.transform.rotation.z);
				
				_tempEnemy._container.transform.position = new Vector3(_tempEnemy._container.transform.position.x, _tempEnemy._container.transform.position.y, Enemy.CREATION_DISTANCE);
				// Consecutive enemies take the lane other than the last one.
				_tempEnemy.lane = CustomTerrain.getOtherLane(_lastEnemyLane);
				
				if(_tempEnemy._isCop) {
					_tempEnemy.resetCopValues();
				}
				
				// An enemy placed in the lane of an active pit (the slots at PIT_INDEXES.x and .y)
				// is hidden again at once.
				if((_otherEnvironmentObjectsPool[(int)OtherEnvironmentObject.PIT_INDEXES.x].gameObject.active && _otherEnvironmentObjectsPool[(int)OtherEnvironmentObject.PIT_INDEXES.x].lane == _tempEnemy.lane)
					|| (_otherEnvironmentObjectsPool[(int)OtherEnvironmentObject.PIT_INDEXES.y].gameObject.active && _otherEnvironmentObjectsPool[(int)OtherEnvironmentObject.PIT_INDEXES.y].lane == _tempEnemy.lane)) {
					_tempEnemy.gameObject.SetActiveRecursively(false);
				} else {
					_tempEnemy.gameObject.SetActiveRecursively(true);
				}
				
				_lastEnemyLane = _tempEnemy.lane;
				
				_enemySortCounter++;
				// After every ENEMIES_POOL_LENGTH spawns, the pool order is reshuffled.
				if(_enemySortCounter >= ENEMIES_POOL_LENGTH) {
					_enemySortCounter = 0;
					_enemiesPool.Sort(new Comparison<Enemy>(randomSort));
				}
				
				
			} else if(_enemiesPool[0].gameObject.active) {
				Enemy temp = _enemiesPool[0];
				_enemiesPool.RemoveAt(0);
				_enemiesPool.Add(temp);
			}
		}
		
		for(int i = 0; i < _enemiesPool.Count; i++) {
			if(_enemiesPool[i].gameObject.active) {
				// Enemies are disabled once behind Enemy.DESTROYING_DISTANCE, and cops are also
				// disabled once they get COP_FORWARD_DESTROYING_DISTANCE ahead of the motorcycle.
				// The rest update with both pools passed in.
				if(_enemiesPool[i]._container.transform.position.z < Enemy.DESTROYING_DISTANCE || (_enemiesPool[i]._isCop && _enemiesPool[i]._container.transform.position.z > _motorcycle._container.transform.position.z + Enemy.COP_FORWARD_DESTROYING_DISTANCE)) {
					_enemiesPool[i].gameObject.SetActiveRecursively(false);
				} else {
					_enemiesPool[i].customUpdate(_deltaTime, _motorcycle._speed, _enemiesPool, _otherEnvironmentObjectsPool);
				}
				
				if(_tempEnemy && _enemiesPool[i] != _tempEnemy && IntersectionTest.testTwoObjects(_tempEnemy.colliders, _enemiesPool[i].colliders)) {
					_tempEnemy.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Quadratic ease-in-out: returns the initial value at speed 0, initial + difference / 2 at
	/// half of maxMotorcycleSpeed and initial + difference at maxMotorcycleSpeed. The parameter is
	/// reused as normalised progress, and the decrement shifts it into the second half. Example
	/// with max 2 and speed 0.5: 7.1 + 5.9 × 0.5 × 0.25 = 7.8375.
	/// </summary>
	private float ease(float currentMotorcycleSpeed, float initialCameraCoordinatePosition, float cameraCoordinateToMaxDifference, float maxMotorcycleSpeed)
	{
	    if ((currentMotorcycleSpeed = currentMotorcycleSpeed / (maxMotorcycleSpeed*.5f)) < 1) 
	    	return cameraCoordinateToMaxDifference*0.5f*currentMotorcycleSpeed*currentMotorcycleSpeed + initialCameraCoordinatePosition;
    	return -cameraCoordinateToMaxDifference*0.5f * ((--currentMotorcycleSpeed)*(currentMotorcycleSpeed-2) - 1) + initialCameraCoordinatePosition;
	}
	
	/// <summary>
	/// Returns -1, 0 or 1 at random, since Range excludes 3; List.Sort uses it as the comparison to
	/// shuffle pools.
	/// </summary>
	private int randomSort(object a, object b)
	{
		return UnityEngine.Random.Range(0, 3) - 1;
	}
}
