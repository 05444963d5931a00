/*
 * Drives the menu scene. Awake starts the login library and progress data. Start then sets the
 * screen metrics, environment, splash fade and optional instant bike layout. Each frame, Update
 * scrolls the motorcycle carousel along z and cycles passing cars. The selection properties write
 * the chosen indices into the static Motorcycle._type and CustomEnvironment._type, which later
 * scenes read. Scrolling is a small state machine: _scrollAway, _scrollIn and _movingDirection
 * pick which branch of updateMotorcycleScroll runs, and alignMotos snaps the row when a move ends.
 */
using UnityEngine;
using System.Collections;
using System;
using Idnet;

public class MenuLogic : MonoBehaviour {

	/// <summary>
	/// Rest point of the selected bike; alignMotos spaces the others by z + 7, which is 12 units.
	/// </summary>
	private static Vector3 MOTORCYCLE_POSITION = new Vector3(-4.72f,0.0f,5f);
	private static float SWITCH_MOTORCYCLE_SPEED = 0.6f;
	private const string DIRECTION_RIGHT = "right";
	private const string DIRECTION_LEFT = "left";
	private const string DIRECTION_IDLE = "idle";
	/// <summary>
	/// Passing cars respawn once beyond this z, and they re-enter between -30 and -60.
	/// </summary>
	private static float RANDOM_Z_BASE_BYPASS_CAR = 30.0f;

	private static Vector3 CAMERA_DEFAULT_ROTATION = new Vector3(2.0f,134.3f,0.0f);
	private static Color TRANSPARENT_COLOR = new Color(0.1f,0.1f,0.1f,0.4f);
	private static Color NORMAL_COLOR = new Color(0.1f,0.1f,0.1f,1.0f);

	public MenuUI _menuUI;
	public GameObject[] _motorcycles;
	public GameObject[] _bypassCars;
	public GameObject[] _envSetups;
	public Light _sunLight;
	public Color[] _sunlightColors;

	/// <summary>
	/// Indexes both _motorcycles and Motorcycle._type, so the array needs at least
	/// Motorcycle.TOTAL_TYPES entries.
	/// </summary>
	private int _currentSelectedMotorcycleIndex;
	private int _currentSelectedEnvironmentIndex;
	private string _movingDirection;
	private bool _scrollAway = false;
	private bool _scrollIn = false;
	private bool _isMainMenu = true;
	private float padding = -80f;


	private float _deltaTime;
    public static bool isMainMenuSync = true;



	public int ScreenW;
	public int ScreenH;
	public float screen_size;
	// Space kept free above and below the menu screens, in pixels.
	public float Top = 0f;
	public float Bottom = 0f;
	public GameObject SplshPre;
	/// <summary>
	/// One-shot request for Start to lay the bikes out in a row at once; it is cleared as soon as
	/// it is used.
	/// </summary>
	public static bool immediateMotoSet = false;
	/// <summary>
	/// Static, so it survives scene reloads and the splash delay runs only on the first menu load.
	/// </summary>
	private static bool _splashScreenShown = false;
	private static bool _chartBoostShown = false;
	public AudioMusic audioMusic;
	/// <summary>
	/// Counts frames since the scene began; the Back key is honoured only from 20 on.
	/// </summary>
	private int backTimer = 0;

    public Texture dayTex;
    public Texture nightTex;
    public GameObject car1;
    public GameObject car2;
    public GameObject car3;
    public GameObject car4;
    public GameObject car5;

    //Skybox
    public Material DaySkyBox;
    public Material NightSkyBox;


	public int currentSelectedMotorcycleIndex
	{
		get
		{
			return _currentSelectedMotorcycleIndex;
		}

		set
		{
			// Out-of-range values are ignored. A valid value cancels any scroll away or in, and
			// the direction is set so the row moves until the chosen bike reaches
			// MOTORCYCLE_POSITION.z.
			if (value >= 0 && value < Motorcycle.TOTAL_TYPES)
			{
                
				if (MOTORCYCLE_POSITION.z > _motorcycles[value].transform.position.z)
				{
					_movingDirection = DIRECTION_RIGHT;
				}
				else if (MOTORCYCLE_POSITION.z < _motorcycles[value].transform.position.z)
				{
					_movingDirection = DIRECTION_LEFT;
				}
				else
				{
					_movingDirection = DIRECTION_IDLE;
				}
				_scrollAway = false;
				_scrollIn = false;
				_currentSelectedMotorcycleIndex = value;
				Motorcycle._type = _currentSelectedMotorcycleIndex;
				_menuUI._motorcycleSelectHUD.setNewIndex(_currentSelectedMotorcycleIndex);
			}
		}
	}

	public int currentSelectedEnvironmentIndex
	{
		get
		{
			return _currentSelectedEnvironmentIndex;
		}

		set
		{
			// Setting the current value again does nothing, so Start calls changeEnvironment and
			// updateEnvMaps itself for the first load. This setter only fades and swaps cubemaps;
			// it does not switch scene setups.
			if (value >= 0 && value < CustomEnvironment.TOTAL_TYPES && value != _currentSelectedEnvironmentIndex)
			{
				_currentSelectedEnvironmentIndex = value;
				CustomEnvironment._type= _currentSelectedEnvironmentIndex;
				_menuUI._environmentSelectHUD.setNewIndex(_currentSelectedEnvironmentIndex);
				
				_menuUI.startFadingBlack();
				
				switch(_currentSelectedEnvironmentIndex)
				{
				case CustomEnvironment.ENVIRONMENT_A:
					break;
				case CustomEnvironment.ENVIRONMENT_B:
					break;
				case CustomEnvironment.ENVIRONMENT_C:
					break;
				case CustomEnvironment.ENVIRONMENT_D:
					break;
				case CustomEnvironment.ENVIRONMENT_E:
					break;
				}

                updateEnvMaps();
			}
		}
	}

	public bool isMainMenu
	{
		get
		{
			return _isMainMenu;
		}
		set
		{
            
			// True sends the row away toward -z. False reselects Motorcycle._type to set a
			// direction, then scrolls the row back in.
			if(value == true)
			{
				_scrollAway = true;
				_scrollIn = false;
			}
			else
			{
				currentSelectedMotorcycleIndex = Motorcycle._type;
				_scrollAway = false;
				_scrollIn = true;
			}
			_isMainMenu = value;
		}
	}

	void Awake()
	{
		Idnet.I.Initialize("YOUR_IDNET_APP_ID", false);
        ProgressManager.initialize();
	}
	// Use this for initialization
	void Start () {

		// A screen width below 1 in StoreManager means this is the first menu load of the run. The
		// shorter side is stored as width and the longer as height whatever the orientation, so
		// 1080×1920 gives screen_size 1080/800 = 1.35.
		if(StoreManager.instance.screenW < 1)
		{
			Debug.Log("Init Screen");
			ScreenW = (Screen.width>Screen.height)? Screen.height : Screen.width;
			ScreenH = (Screen.width>Screen.height)? Screen.width : Screen.height;

			Debug.Log("Original Screen H: "+ScreenH);
			screen_size = (float)ScreenW / 800;
			
			
			StoreManager.instance.screenW = ScreenW;
			StoreManager.instance.screenH = ScreenH;
			StoreManager.instance.screen_size = screen_size;
			StoreManager.instance.padding = padding;
			
			GameObject UI_p =  GameObject.Find("UI");
			UI_p.GetComponent<UI>().Init(ScreenW,ScreenH);
		}
		else
		{

			Debug.Log("Load Screen");
			ScreenW = StoreManager.instance.screenW;
			ScreenH = StoreManager.instance.screenH;
			screen_size = StoreManager.instance.screen_size;
			
			GameObject UI_p =  GameObject.Find("UI");
			UI_p.GetComponent<UI>().Init(ScreenW,ScreenH);
		}
		
		
		
		
		
		// Runs once per run; both iPhone and Android set GameLogic._iOS to true, and the frame
		// rate is capped at 30.
		if(!GameLogic._startSetupDone)
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			{
				GameLogic._iOS = true;
				GameLogic._startSetupDone = true;
			}
			else
			{
				GameLogic._iOS = false;
				GameLogic._startSetupDone = true;
			}
	
			Application.targetFrameRate = 30;
		}
		
		Screen.orientation = ScreenOrientation.Portrait;
		
		// The environment must be set before changeEnvironment, which reads
		// _currentSelectedEnvironmentIndex to pick the scene setup.
		currentSelectedEnvironmentIndex = CustomEnvironment._type;
		changeEnvironment();
		isMainMenu = true;

		// On later loads the menu appears at once and the splash turns transparent white after a 1
		// s delay. The first load instead waits for the coroutine.
		if(_splashScreenShown)
		{
			_menuUI.init();
            if (isMainMenuSync) 
            {
				_menuUI.setActiveLayer(MenuUI.LAYER_MAIN_MENU);
                Debug.Log("MenuLogic:Start show LAYER_MAIN_MENU");
            }
            else 
            {
				_menuUI.setActiveLayer(MenuUI.LAYER_ENVIRONMENT_SELECT);
                Debug.Log("MenuLogic:Start show LAYER_ENVIRONMENT_SELECT");
            }
			Holoville.HOTween.HOTween.To(SplshPre.GetComponent<Renderer>().material,0.03f,new Holoville.HOTween.TweenParms().
			                    Prop("color",new Holoville.HOTween.Plugins.Core.PlugColor(new Color(1,1,1,0))).Delay(1));
			
		}
		else
		{
			StartCoroutine(showMainMenuAfterSplash());
		}
		
		updateBikesVisibility();

        updateEnvMaps();

		if(immediateMotoSet)
		{
			immediateMotoSet = false;
			for (int a=0;a<_motorcycles.Length;a++ )
			{
				// Places bikes 5 units apart with the selected one at z = -7; for example, with
				// type 2, bike 3 goes to -12.
				_motorcycles[a].transform.position = new Vector3(_motorcycles[a].transform.position.x ,_motorcycles[a].transform.position.y,(-7-5*(-Motorcycle._type+a)));
			}
		}
		
		autoLogin();
	}

	void autoLogin()
	{
        // The callback only logs the outcome and changes no menu state.
        Idnet.I.AutoLogin((user, autoLoginException) =>
        {
            if (autoLoginException != null)
            {
                Debug.LogError("Autologin failed,probably user not logged-in to https://www.id.net");
                Debug.Log("Autologin failed,probably user not logged-in to https://www.id.net or In Editor");
            }
            else if (Idnet.User.LoggedIn())
            {
                Debug.Log("Auto login success. Nickname " + Idnet.User.Current.Nickname);
            }
        });
	}
	
	IEnumerator showMainMenuAfterSplash() 
	{
		// Keeps the splash visible for 0.8 s before the menu is built and music starts.
		yield return new WaitForSeconds(0.8f);


		_menuUI.init();
		_menuUI.setActiveLayer(MenuUI.LAYER_MAIN_MENU);
		isMainMenu = true;

		audioMusic.play();
		Holoville.HOTween.HOTween.To(SplshPre.GetComponent<Renderer>().material,0.5f,new Holoville.HOTween.TweenParms().
		                    Prop("color",new Holoville.HOTween.Plugins.Core.PlugColor(new Color(0,0,0,0))).Delay(0.3f));

		_splashScreenShown = true;
	}

    void updateEnvMaps()
    {
        Texture targetTexture;

        // Environment A takes the night cubemap and every other environment the day one, on both
        // menu cars and passing cars. bodyMesh2 is optional on a car.
        if (CustomEnvironment._type == CustomEnvironment.ENVIRONMENT_A)
        {
            targetTexture = nightTex;
        }
        else
        {
            targetTexture = dayTex;
        }


        foreach (GameObject bypassCar in _bypassCars)
        {
            bypassCar.GetComponent<Enemy>().bodyMesh.GetComponent<Renderer>().material.SetTexture("_Cube", targetTexture);
            if (bypassCar.GetComponent<Enemy>().bodyMesh2) 
            {
                bypassCar.GetComponent<Enemy>().bodyMesh2.GetComponent<Renderer>().material.SetTexture("_Cube", targetTexture);
            }
           


        }

        car1.GetComponent<Renderer>().material.SetTexture("_Cube",targetTexture);
        car2.GetComponent<Renderer>().material.SetTexture("_Cube",targetTexture);
        car3.GetComponent<Renderer>().material.SetTexture("_Cube",targetTexture);
        car4.GetComponent<Renderer>().material.SetTexture("_Cube",targetTexture);
        car5.GetComponent<Renderer>().material.SetTexture("_Cube",targetTexture);

    }
	
	// Update is called once per frame
	void Update () {
		
		
		// Converts seconds to frames at GameLogic.TARGET_FRAMERATE, so a frame at that rate gives
		// 1 and bikes move 0.6 units per frame.
		_deltaTime = Time.deltaTime * GameLogic.TARGET_FRAMERATE;

        updateMotorcycleScroll();

        bypassCarsUpdate();

		// On Android, Back quits only from the main menu and only after 20 frames. Setting -50 after a
		// quit stops repeated triggers while the key is held.
		backTimer+=1;
		
		// Everything above runs on every platform; only the Back-key handling below is limited to
		// Android.
		if(Application.platform != RuntimePlatform.Android )
			return;
		
		if(Input.GetKey(KeyCode.Escape) && backTimer>=20)
		{
			if(MenuUI._activeLayer == MenuUI.LAYER_MAIN_MENU)
			{
				backTimer = -50;
				Application.Quit();
			}
		}

        
		
	}

	private void inputAndCameraUpdate()
	{
		Vector3 additionalRotation = new Vector3(0.0f,0.0f,0.0f);
		
		if(Screen.orientation == ScreenOrientation.Portrait)
		{
			// Tilt is clamped to ±0.4 and scaled by 15, so it adds at most ±6 degrees of yaw.
			additionalRotation.y = Mathf.Clamp(Input.acceleration.y,-0.4f,0.4f) * 15;
		}
		else if(Screen.orientation == ScreenOrientation.PortraitUpsideDown)
		{
			additionalRotation.y = -(Mathf.Clamp(Input.acceleration.y,-0.4f,0.4f) * 15);
		}
		
		// Each call moves the yaw 20% of the way to the target. At 134.3 with full tilt the target
		// is 140.3, giving 134.3·0.8 + 140.3·0.2 = 135.5.
		Vector3 rotation = new Vector3(
			CAMERA_DEFAULT_ROTATION.x,
			transform.eulerAngles.y * 0.8f + (CAMERA_DEFAULT_ROTATION.y + additionalRotation.y) * 0.2f,
			0.0f
			);
		transform.eulerAngles = rotation;
	}

	private void updateMotorcycleScroll()
	{
		if(_scrollAway)
		{
			// The threshold works out to -MOTORCYCLE_POSITION.z + 0.6 = -4.4, so the row moves
			// toward -z until bike 0 passes that point.
			if(_motorcycles[0].transform.position.z > (MOTORCYCLE_POSITION.z - MOTORCYCLE_POSITION.z*2) + SWITCH_MOTORCYCLE_SPEED)
			{
				for (int a=0;a<Motorcycle.TOTAL_TYPES;a++)
				{
					_motorcycles[a].transform.Translate(0.0f,0.0f,-SWITCH_MOTORCYCLE_SPEED * _deltaTime);
				}
			}
			else
			{
				_scrollAway = false;
			}
		}
		else if(_scrollIn)
		{
			// Moves the row toward +z until the selected bike is within 0.6 of its rest z (4.4).
			// The stop is never exact, so alignMotos snaps every bike into place.
			if(_motorcycles[currentSelectedMotorcycleIndex].transform.position.z < MOTORCYCLE_POSITION.z - SWITCH_MOTORCYCLE_SPEED)
			{
				for (int a=0;a<Motorcycle.TOTAL_TYPES;a++)
				{
					_motorcycles[a].transform.Translate(0.0f,0.0f,SWITCH_MOTORCYCLE_SPEED * _deltaTime);
				}
			}
			else
			{
				alignMotos();
				_scrollIn = false;
			}
		}
		else
		{
			if(_movingDirection == DIRECTION_LEFT)
			{
				// The stop margin equals one step at a delta of 1, so the bike halts within a step
				// of its rest point and alignMotos removes the remainder.
				if(_motorcycles[_currentSelectedMotorcycleIndex].transform.position.z > MOTORCYCLE_POSITION.z + SWITCH_MOTORCYCLE_SPEED)
				{
					foreach(GameObject motorcycle in _motorcycles)
					{
						motorcycle.transform.Translate(0.0f,0.0f,-SWITCH_MOTORCYCLE_SPEED * _deltaTime);
					}
				}
				else if(_motorcycles[_currentSelectedMotorcycleIndex].transform.position.z <= MOTORCYCLE_POSITION.z + SWITCH_MOTORCYCLE_SPEED)
				{
					_movingDirection = DIRECTION_IDLE;
					alignMotos();
				}
			}
			
			if(_movingDirection == DIRECTION_RIGHT)
			{
				if(_motorcycles[_currentSelectedMotorcycleIndex].transform.position.z < MOTORCYCLE_POSITION.z - SWITCH_MOTORCYCLE_SPEED)
				{
					foreach(GameObject motorcycle in _motorcycles)
					{
						motorcycle.transform.Translate(0.0f,0.0f,SWITCH_MOTORCYCLE_SPEED * _deltaTime);
					}
				}
				else if(_motorcycles[_currentSelectedMotorcycleIndex].transform.position.z >= MOTORCYCLE_POSITION.z - SWITCH_MOTORCYCLE_SPEED)
				{
					_movingDirection = DIRECTION_IDLE;
					alignMotos();
				}
			}
		}
	}

	private void alignMotos()
	{
		for (int a=0;a<_motorcycles.Length;a++)
		{
			// With selection 2, bike 0 goes to z = 5 + 2·12 = 29 and bike 2 rests at 5.
			_motorcycles[a].transform.position = new Vector3(
				MOTORCYCLE_POSITION.x,
				MOTORCYCLE_POSITION.y,
				MOTORCYCLE_POSITION.z + (_currentSelectedMotorcycleIndex - a)*(MOTORCYCLE_POSITION.z + 7)
				);
			
		}
	}

	private void bypassCarsUpdate()
	{
		foreach (GameObject bypassCar in _bypassCars)
		{
			// Cars drive toward +z at 0.8 per frame unit; past z = 30 each respawns in lane 2 or 3
			// between z = -30 and -60.
			if(bypassCar.transform.position.z > RANDOM_Z_BASE_BYPASS_CAR)
			{
				bypassCar.SetActiveRecursively(true);
				bypassCar.transform.position = new Vector3(CustomTerrain.getXPositionByLane(CustomTerrain.getRandomLaneInMenu()),
					0.0f,
					-RANDOM_Z_BASE_BYPASS_CAR - UnityEngine.Random.value * RANDOM_Z_BASE_BYPASS_CAR
				);

				// A respawned car within 12 units of another car in the same lane is deactivated.
				// It still moves and respawns, and it is reactivated at its next respawn.
				for(int a = 0;a < _bypassCars.Length;a++)
				{
					if(_bypassCars[a] != bypassCar)
					{
						if(bypassCar.transform.position.x == _bypassCars[a].transform.position.x)
						{
							if(Mathf.Abs(bypassCar.transform.position.z - _bypassCars[a].transform.position.z) < 12)
							{
								bypassCar.SetActiveRecursively(false);
								break;
							}
						}
					}
				}

			}
			else
			{
				bypassCar.transform.Translate(0.0f,0.0f,0.8f * _deltaTime);
			}
		}
	}

	public void updateBikesVisibility()
	{
	}

	public void changeEnvironment()
	{
		// Every setup is hidden before the chosen one is shown, so exactly one stays active.
		foreach(GameObject envSetup in _envSetups)
		{
			envSetup.SetActiveRecursively(false);
		}
		_envSetups[_currentSelectedEnvironmentIndex].SetActiveRecursively(true);
		// Indexed by CustomEnvironment._type, so _sunlightColors needs an entry for each
		// environment type.
		_sunLight.color = _sunlightColors[CustomEnvironment._type];
		
		switch(_currentSelectedEnvironmentIndex)
		{
		case CustomEnvironment.ENVIRONMENT_A:
			RenderSettings.skybox= NightSkyBox;
			break;
		case CustomEnvironment.ENVIRONMENT_B:
			RenderSettings.skybox= DaySkyBox;
			break;
		case CustomEnvironment.ENVIRONMENT_C:
			RenderSettings.skybox= DaySkyBox;
			break;
		case CustomEnvironment.ENVIRONMENT_D:
			RenderSettings.skybox= DaySkyBox;
			break;
		case CustomEnvironment.ENVIRONMENT_E:
			RenderSettings.skybox= DaySkyBox;
			break;
		}
	}
}
