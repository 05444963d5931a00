/*
 * Drives one player vehicle per run. First init reads the static _type and sets up the vehicle's
 * body, stats and dust emitters. After that the caller runs customUpdate once per step with a
 * delta time. Each step adds speed to _coveredDistance, checks for death and reads the arrow keys.
 * It then runs the one per-type update, which moves speed through its acceleration, nitro and
 * brake bands and turns yaw and roll into container rotation and sideways movement. Finally it
 * re-arms braking after its delay and clamps the position inside ±X_LIMIT. State such as _speed,
 * the angles, health and the brake flags carries from step to step, and property setters play
 * sounds or toggle effects only when a value changes.
 */
using System;
using UnityEngine;

/// <summary>
/// Public fields are assigned in the scene. init must run before customUpdate, resumeKinematic,
/// pauseParticles or resumeParticles, because those use the dust array and body mesh that init
/// builds.
/// </summary>
public class Motorcycle: MonoBehaviour
{
	public const int TOTAL_TYPES = 5;
	
	/// <summary>
	/// Type ids index _motoBodies in init and pick the per-type update in customUpdate, so the body
	/// array needs an entry for every id that is used.
	/// </summary>
	public const int TYPE_SCOOTER = 0;
	public const int TYPE_HARLEY = 1;
	public const int TYPE_HONDA = 2;
	public const int TYPE_WOOD1 = 3;
	public const int TYPE_MOPED = 4;
	public const int TYPE_QUADRO = 5;
	public const int TYPE_WOOD2 = 6;
	public const int TYPE_SNOW1 = 7;
	public const int TYPE_SNOW2 = 8;
	
	/// <summary>
	/// Static, so it must be set before init runs, and every instance shares it. init and
	/// customUpdate both switch on it, and init also builds the child name "car" + (_type + 1) from
	/// it.
	/// </summary>
	public static int _type;
	
	/// <summary>
	/// Reference frame for the sideways Translate in every per-type update. The container moves
	/// along this transform's local x axis, not along its own rotated axis.
	/// </summary>
	public Transform _gizmo;
	/// <summary>
	/// Parent of all moving parts. It takes yaw and scaled roll as its rotation, and its x position
	/// decides off-road state, ride height and the ±X_LIMIT clamp. init parents the dust emitters
	/// under it and finds the body mesh among its children.
	/// </summary>
	public GameObject _container;
	
	/// <summary>
	/// One body per type id, indexed by _type. init activates only that one.
	/// </summary>
	public GameObject[] _motoBodies;
	/// <summary>
	/// Flat shadow. Each step it turns to match yaw only, so it stays level. init widens it for the
	/// four-contact types, and it is hidden on death.
	/// </summary>
	public GameObject _shadow;
	
	/// <summary>
	/// Template that init clones once for two-wheel types and twice for QUADRO, SNOW1 and SNOW2.
	/// </summary>
	public ParticleSystem _dustParticlePrefab;
	/// <summary>
	/// Built by init: one emitter, or two placed at local x = -0.3 and 0.3. The offRoad setter, the
	/// isDead setter and the pause and resume methods all loop over it.
	/// </summary>
	private ParticleSystem[] _dustParticles;
	
	/// <summary>
	/// Child named "car" + (_type + 1) under the container. Its Rigidbody is made non-kinematic on
	/// death and kinematic again by resumeKinematic.
	/// </summary>
	private Transform _motoBodyMesh;
	/// <summary>
	/// Upper bound enforced by the health setter, and the value init starts from.
	/// </summary>
	public static float INITIAL_HEALTH = 100.0f;
	
	public static Vector3 INITIAL_POSITION = new Vector3 (0.0f, 0.0f, 0.75f);
	
	/// <summary>
	/// Half-width of the drivable band. otherUpdate pins the container's x to [-5.625, 5.625] and
	/// zeroes yaw and roll whenever either edge is reached.
	/// </summary>
	public static float X_LIMIT = 5.625f;
	
	//Vector
	public float _speed;
	/// <summary>
	/// _speed divided by the type's plain MAX_SPEED, so it goes above 1 under nitro. For example, a
	/// scooter at 1.1 gives about 1.22, which makes yaw steps and idle straightening that much
	/// faster.
	/// </summary>
	public float _speedToMaxSpeed;
	/// <summary>
	/// Yaw in degrees, passed to Quaternion.Euler. It also sets sideways speed, because each update
	/// translates the container by _rotationY times the type's translate coefficient.
	/// </summary>
	public float _rotationY;
	/// <summary>
	/// Unscaled roll in degrees, limited to ± the type's MAX_ROTATION_Z. The container shows only
	/// part of it: 0.15 for the wood types and moped, 0.4 scooter, 0.2 Harley, 0.01 Honda, and the
	/// full value for snow and quadro.
	/// </summary>
	public float _rotationZ;
	/// <summary>
	/// Roll increment per unit of deltaTime, recomputed every update as TURN_Z_STEP * _speed * 0.5.
	/// A stopped vehicle therefore does not roll from key turns.
	/// </summary>
	public float _rotationZBasedOnSpeed;
	/// <summary>
	/// Speed-scaled roll limit for key turns, MAX_ROTATION_Z * _speed * 0.5. For example, a Honda
	/// at speed 1.0 gets 20, half its hard cap of 40.
	/// </summary>
	public float _maxRotationZBasedOnSpeed;
	
	//Input
	private bool _turnLeft;
	/// <summary>
	/// Set from the arrow keys by inputUpdate each step. When both are false, the updates
	/// straighten yaw and roll back toward zero.
	/// </summary>
	private bool _turnRight;
	
	//Nitro
	private bool _nitroEnabled;
	/// <summary>
	/// The setter acts only on changes. Off to on plays one of two rev clips and shows both flames
	/// and lights; on to off plays the skid clip and hides them. inputUpdate assigns this every
	/// step, so comparing with the old value stops the clips replaying every frame.
	/// </summary>
	public bool nitroEnabled
	{
		get
		{
			return _nitroEnabled;
		}
		set
		{
			if (value && !_nitroEnabled)
			{
				// Random.value lies in [0, 1], so each rev clip is picked about half the time.
				if (UnityEngine.Random.value < 0.5f)
				{
					this.GetComponent <AudioSource>().PlayOneShot(_au_revSound);
				}
				else
				{
					this.GetComponent <AudioSource>().PlayOneShot(_au_rev2Sound);
				}
				
				_nitro_1.SetActive(true);
				_nitro_2.SetActive(true);
				
				_nitro_1_light.SetActive(true);
				_nitro_2_light.SetActive(true);
			}
			else if (!value && _nitroEnabled)
			{
				this.GetComponent <AudioSource>().PlayOneShot(_au_zanosSound);
				
				_nitro_1.SetActive(false);
				_nitro_2.SetActive(false);
				
				_nitro_1_light.SetActive(false);
				_nitro_2_light.SetActive(false);
			}
			// Stored after the side effects, so the tests above compare against the previous
			// value.
			_nitroEnabled = value;
		}
	}
	
	/// <summary>
	/// Flame objects and their lights. The nitroEnabled setter shows and hides them together, and
	/// both init and every dead step force them off.
	/// </summary>
	public GameObject _nitro_1;
	public GameObject _nitro_2;
	public GameObject _nitro_1_light;
	public GameObject _nitro_2_light;
	
	//Brake
	private bool _brake;
	/// <summary>
	/// The setter is ignored unless braking is enabled and _speed is above MIN_SPEED_TO_BREAK, so a
	/// request during the cooldown or at low speed leaves _brake unchanged.
	/// </summary>
	public bool brake 
	{
		get
		{
			return _brake;
		}
		set
		{
			if (_brakeEnabled && _speed > MIN_SPEED_TO_BREAK)
			{
				// This only ever raises _speedWhenBrakeStarted, so it holds the highest speed at
				// which a brake was requested. Half of it becomes the braking floor.
				if (value && _speed > _speedWhenBrakeStarted)
				{
					_speedWhenBrakeStarted = _speed;
				}
				
				// The skid clip plays only when braking turns on, not on repeated true
				// assignments.
				if (value && !_brake)
				{
					this.GetComponent <AudioSource>().PlayOneShot(_au_zanosSound);
				}
				
				_brake = value;
			}
		}
	}
	
	/// <summary>
	/// Cleared by a per-type update as soon as a brake runs, and set again by updateBrakeTimer
	/// BRAKE_DELAY seconds after the brake ends. init starts it as true.
	/// </summary>
	private bool _brakeEnabled;
	public bool brakeEnabled
	{
		get
		{
			// True only when the cooldown is over and the vehicle is fast enough, the same test
			// the brake setter uses.
			return _brakeEnabled && _speed > MIN_SPEED_TO_BREAK;
		}
	}
	
	private bool _brakeLock;
	
	/// <summary>
	/// Lowest speed a brake reduces to. A brake that takes _speed to or below this value snaps it
	/// to exactly this value, unless the floor check fires first.
	/// </summary>
	private const float MIN_SPEED_TO_BREAK = 0.59999996f;
	
	/// <summary>
	/// Cooldown in seconds, compared against Time.time in updateBrakeTimer.
	/// </summary>
	private const int BRAKE_DELAY = 5;
	
	
	//Other
	private const float OFFROAD_HEALTH_VANISHER = 0.1f;
	
	public const float NO_NITRO_SCORE_MULTIPLIER = 0.2f;
	
	/// <summary>
	/// Halves the speed-based roll. Both _rotationZBasedOnSpeed and _maxRotationZBasedOnSpeed
	/// include it.
	/// </summary>
	private const float Z_ROTATION_MULTIPLIER = 0.5f;
	
	
	
	
	
	
	//OFFROAD
	private const float MAX_SPEED_OFFROAD = 0.9f;
	/// <summary>
	/// Deceleration per unit of deltaTime, used off-road and after death. Off-road it applies only
	/// above MAX_SPEED_OFFROAD (0.9), so slower vehicles keep their speed on the verge.
	/// </summary>
	private const float OFFROAD_SPEED_STEP = 0.02f;
	
	
	
	
	
	
	//WOOD1
	
	private const float WOOD1_MAX_SPEED = 0.84999996f;
	/// <summary>
	/// Each type block follows the same pattern. MAX_SPEED is the normal top speed, MAX_NITRO the
	/// headroom above it, SPEED_STEP and NITRO_STEP rates per unit of deltaTime, and the ROTATION
	/// and TURN values degree limits and steps. init copies MASS, HIT_RATIO, SCORE_MULTIPLIER and
	/// HEALTH_PACK_APPEAR_INTERVAL into the public fields.
	/// </summary>
	private const float WOOD1_SPEED_STEP = 0.004f;
	private const float WOOD1_MAX_NITRO = 0.19999999f;
	private const float WOOD1_NITRO_STEP = 0.01f;
	
	private const float WOOD1_MAX_ROTATION_Y = 14.0f;
	private const float WOOD1_TURN_Y_STEP = 1.5f;
	private const float WOOD1_TURN_IDLE_Y_STRAIGHTENING = 1.5f;
	private const float WOOD1_MAX_ROTATION_Z = 35.0f;
	private const float WOOD1_TURN_Z_STEP = 2.5f;
	private const float WOOD1_TURN_IDLE_Z_STRAIGHTENING = 2.0f;
	
	private const float WOOD1_OFFROAD_TURN_MULTIPLIER = 9.5f;
	
	private const float WOOD1_MASS = 250.0f;
	private const float WOOD1_HIT_RATIO = 1.2f;
	private const float WOOD1_SCORE_MULTIPLIER = 0.001f;
	private const float WOOD1_HEALTH_PACK_APPEAR_INTERVAL = 200.0f;
	
	/// <summary>
	/// Turns yaw into sideways movement: each step moves the container by _rotationY * 0.019 *
	/// deltaTime along _gizmo's x axis. For example, 10 degrees of yaw with deltaTime 1 moves it
	/// 0.19.
	/// </summary>
	private const float WOOD1_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.019f;
	
	
	//WOOD2
	
	private const float WOOD2_MAX_SPEED = 0.7f;
	private const float WOOD2_SPEED_STEP = 0.003f;
	private const float WOOD2_MAX_NITRO = 0.19999999f;
	private const float WOOD2_NITRO_STEP = 0.0069999998f;
	
	private const float WOOD2_MAX_ROTATION_Y = 12.0f;
	private const float WOOD2_TURN_Y_STEP = 1.75f;
	private const float WOOD2_TURN_IDLE_Y_STRAIGHTENING = 1.75f;
	private const float WOOD2_MAX_ROTATION_Z = 40.0f;
	private const float WOOD2_TURN_Z_STEP = 3.0f;
	private const float WOOD2_TURN_IDLE_Z_STRAIGHTENING = 2.5f;
	
	private const float WOOD2_OFFROAD_TURN_MULTIPLIER = 9.5f;
	
	private const float WOOD2_MASS = 225.0f;
	private const float WOOD2_HIT_RATIO = 1.0f;
	private const float WOOD2_SCORE_MULTIPLIER = 0.001f;
	private const float WOOD2_HEALTH_PACK_APPEAR_INTERVAL = 200.0f;
	
	private const float WOOD2_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.019f;
	
	//MOPED
	private const float MOPED_MAX_SPEED = 1.3f;
	private const float MOPED_SPEED_STEP = 0.0045f;
	private const float MOPED_MAX_NITRO = 0.29999998f;
	private const float MOPED_NITRO_STEP = 0.01f;
	
	private const float MOPED_MAX_ROTATION_Y = 16.5f;
	private const float MOPED_TURN_Y_STEP = 2.0f;
	private const float MOPED_TURN_IDLE_Y_STRAIGHTENING = 2.0f;
	private const float MOPED_MAX_ROTATION_Z = 40.0f;
	private const float MOPED_TURN_Z_STEP = 3.0f;
	private const float MOPED_TURN_IDLE_Z_STRAIGHTENING = 2.5f;
	
	private const float MOPED_OFFROAD_TURN_MULTIPLIER = 9.0f;
	
	private const float MOPED_MASS = 300.0f;
	private const float MOPED_HIT_RATIO = 1.5f;
	private const float MOPED_SCORE_MULTIPLIER = 0.001f;
	private const float MOPED_HEALTH_PACK_APPEAR_INTERVAL = 200.0f;
	
	private const float MOPED_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.019f;
	
	//QUADRO
	private const float QUADRO_MAX_SPEED = 1.1f;
	private const float QUADRO_SPEED_STEP = 0.0034999999f;
	private const float QUADRO_MAX_NITRO = 0.39999998f;
	private const float QUADRO_NITRO_STEP = 0.008f;
	
	private const float QUADRO_MAX_ROTATION_Y = 16.0f;
	private const float QUADRO_TURN_Y_STEP = 1.38f;
	private const float QUADRO_TURN_IDLE_Y_STRAIGHTENING = 1.0f;
	/// <summary>
	/// A roll cap of 1 degree with the full roll applied means QUADRO, SNOW1 and SNOW2 bodies lean
	/// at most one degree, because the clamp runs before the rotation is set each step.
	/// </summary>
	private const float QUADRO_MAX_ROTATION_Z = 1.0f;
	private const float QUADRO_TURN_Z_STEP = 0.05f;
	private const float QUADRO_TURN_IDLE_Z_STRAIGHTENING = 2.0f;
	
	private const float QUADRO_OFFROAD_TURN_MULTIPLIER = 7.0f;
	
	private const float QUADRO_MASS = 600.0f;
	private const float QUADRO_HIT_RATIO = 0.4f;
	private const float QUADRO_SCORE_MULTIPLIER = 0.001f;
	private const float QUADRO_HEALTH_PACK_APPEAR_INTERVAL = 200.0f;
	
	private const float QUADRO_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.017f;
	
	
	//SNOW1
	private const float SNOW1_MAX_SPEED = 1.0f;
	private const float SNOW1_SPEED_STEP = 0.003f;
	private const float SNOW1_MAX_NITRO = 0.35f;
	private const float SNOW1_NITRO_STEP = 0.01f;
	
	private const float SNOW1_MAX_ROTATION_Y = 15.0f;
	private const float SNOW1_TURN_Y_STEP = 1.2f;
	private const float SNOW1_TURN_IDLE_Y_STRAIGHTENING = 0.8f;
	private const float SNOW1_MAX_ROTATION_Z = 1.0f;
	private const float SNOW1_TURN_Z_STEP = 0.05f;
	private const float SNOW1_TURN_IDLE_Z_STRAIGHTENING = 2.0f;
	
	private const float SNOW1_OFFROAD_TURN_MULTIPLIER = 7.0f;
	
	private const float SNOW1_MASS = 625.0f;
	private const float SNOW1_HIT_RATIO = 0.37f;
	private const float SNOW1_SCORE_MULTIPLIER = 0.001f;
	private const float SNOW1_HEALTH_PACK_APPEAR_INTERVAL = 200.0f;
	
	private const float SNOW1_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.017f;
	
	//SNOW2
	private const float SNOW2_MAX_SPEED = 1.25f;
	private const float SNOW2_SPEED_STEP = 0.004f;
	private const float SNOW2_MAX_NITRO = 0.35f;
	private const float SNOW2_NITRO_STEP = 0.012f;
	
	private const float SNOW2_MAX_ROTATION_Y = 20.0f;
	private const float SNOW2_TURN_Y_STEP = 1.45f;
	private const float SNOW2_TURN_IDLE_Y_STRAIGHTENING = 1.25f;
	private const float SNOW2_MAX_ROTATION_Z = 1.0f;
	private const float SNOW2_TURN_Z_STEP = 0.05f;
	private const float SNOW2_TURN_IDLE_Z_STRAIGHTENING = 2.0f;
	
	private const float SNOW2_OFFROAD_TURN_MULTIPLIER = 7.0f;
	
	private const float SNOW2_MASS = 575.0f;
	private const float SNOW2_HIT_RATIO = 0.5f;
	private const float SNOW2_SCORE_MULTIPLIER = 0.001f;
	private const float SNOW2_HEALTH_PACK_APPEAR_INTERVAL = 200.0f;
	
	private const float SNOW2_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.018f;
	
	
	
	
	//HONDA
	private const float HONDA_MAX_SPEED = 1.1f;
	private const float HONDA_SPEED_STEP = 0.005f;
	private const float HONDA_MAX_NITRO = 0.39999998f;
	private const float HONDA_NITRO_STEP = 0.02f;
	
	private const float HONDA_MAX_ROTATION_Y = 20.0f;
	private const float HONDA_TURN_Y_STEP = 1.3125f;
	private const float HONDA_TURN_IDLE_Y_STRAIGHTENING = 1.75f;
	private const float HONDA_MAX_ROTATION_Z = 40.0f;
	private const float HONDA_TURN_Z_STEP = 2.5f;
	private const float HONDA_TURN_IDLE_Z_STRAIGHTENING = 2.5f;
	
	private const float HONDA_OFFROAD_TURN_MULTIPLIER = 1.6f;
	
	private const float HONDA_MASS = 350.0f;
	private const float HONDA_HIT_RATIO = 0.68f;
	private const float HONDA_SCORE_MULTIPLIER = 0.01f;
	private const float HONDA_HEALTH_PACK_APPEAR_INTERVAL = 400.0f;
	
	private const float HONDA_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.018f;
	
	
	
	//HARLEY
	private const float HARLEY_MAX_SPEED = 1.0f;
	private const float HARLEY_SPEED_STEP = 0.0025f;
	private const float HARLEY_MAX_NITRO = 0.29999998f;
	private const float HARLEY_NITRO_STEP = 0.015f;
	
	private const float HARLEY_MAX_ROTATION_Y = 20.0f;
	private const float HARLEY_TURN_Y_STEP = 0.65250003f;
	private const float HARLEY_TURN_IDLE_Y_STRAIGHTENING = 0.75f;
	private const float HARLEY_MAX_ROTATION_Z = 25.0f;
	private const float HARLEY_TURN_Z_STEP = 1.3f;
	private const float HARLEY_TURN_IDLE_Z_STRAIGHTENING = 1.3f;
	
	private const float HARLEY_OFFROAD_TURN_MULTIPLIER = 1.4f;
	
	private const float HARLEY_MASS = 350.0f;
	private const float HARLEY_HIT_RATIO = 0.375f;
	private const float HARLEY_SCORE_MULTIPLIER = 0.005f;
	private const float HARLEY_HEALTH_PACK_APPEAR_INTERVAL = 600.0f;
	
	private const float HARLEY_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.015f;
	
	//SCOOTER
	private const float SCOOTER_MAX_SPEED = 0.9f;
	private const float SCOOTER_SPEED_STEP = 0.004f;
	private const float SCOOTER_MAX_NITRO = 0.19999999f;
	private const float SCOOTER_NITRO_STEP = 0.01f;
	
	private const float SCOOTER_MAX_ROTATION_Y = 18.0f;
	private const float SCOOTER_TURN_Y_STEP = 0.9375f;
	private const float SCOOTER_TURN_IDLE_Y_STRAIGHTENING = 1.25f;
	private const float SCOOTER_MAX_ROTATION_Z = 20.0f;
	private const float SCOOTER_TURN_Z_STEP = 1.0f;
	private const float SCOOTER_TURN_IDLE_Z_STRAIGHTENING = 1.5f;
	
	private const float SCOOTER_OFFROAD_TURN_MULTIPLIER = 1.8000001f;
	
	private const float SCOOTER_MASS = 350.0f;
	private const float SCOOTER_HIT_RATIO = 1.3f;
	private const float SCOOTER_SCORE_MULTIPLIER = 0.001f;
	private const float SCOOTER_HEALTH_PACK_APPEAR_INTERVAL = 200.0f;
	
	private const float SCOOTER_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.016f;
	
	
	
	//Distance
	
	public float _coveredDistance;
	
	
	
	/// <summary>
	/// Written by otherUpdate from the container's x after the per-type update has run. Each
	/// per-type update therefore sees the value from the previous step.
	/// </summary>
	private bool _offRoad;
	public bool offRoad
	{
		get
		{
			return _offRoad;
		}
		set
		{
			_offRoad = value;
			
			// Dust changes only in environment type 0, and only when the first emitter's active
			// state differs from the new value, so assigning the same value each step does
			// nothing.
			if (CustomEnvironment._type == 0 && _dustParticles[0].gameObject.active != value)
			{
				for (int p = 0; p < _dustParticles.Length; p++)
				{
					_dustParticles[p].gameObject.SetActiveRecursively(value);
				}
			}
		}
	}
	
	/// <summary>
	/// Set by init from the chosen type's constants.
	/// </summary>
	public float _mass;
	public float _hitRatio;
	public float _scoreMultiplier;
	private float _health;
	/// <summary>
	/// Clamps to [0, INITIAL_HEALTH]: assigning 120 stores 100 and assigning -3 stores 0, so
	/// callers can add or subtract freely. customUpdate treats a stored 0 as death.
	/// </summary>
	public float health
	{
		get
		{
			return _health;
		}
		set
		{
			if (value <= 0.0f)
			{
				_health = 0.0f;
			}
			else if (value >= INITIAL_HEALTH)
			{
				_health = INITIAL_HEALTH;
			}
			else
			{
				_health = value;
			}
		}
	}
	public float _healthPackAppearInterval;
	
	private bool _isDead;
	/// <summary>
	/// Setting true shuts the vehicle down. It hides dust and shadow, and clears the nitro flag
	/// directly rather than through its setter, so that setter's skid clip does not play. It then
	/// disables braking, stops the audio source and plays the crash clips. Setting false only
	/// stores the flag.
	/// </summary>
	public bool isDead
	{
		get
		{
			return _isDead;
		}
		set
		{
			_isDead = value;
			
			if (value)
			{
				for (int p = 0; p < _dustParticles.Length; p++)
				{
					_dustParticles[p].gameObject.SetActiveRecursively(false);
				}
				_nitroEnabled = false;
				_brakeEnabled = false;
				
				brake = false;
				
				_shadow.SetActiveRecursively(false);
				
				// Stops the audio source before the crash clips are played.
				this.GetComponent <AudioSource>().Stop();
				
				// The hit clip plays at half volume only when _advancedHitPlay is set. The skid
				// clip plays either way.
				if (_advancedHitPlay)
				{
					this.GetComponent <AudioSource>().PlayOneShot(_au_hitSound, 0.5f);
				}
				this.GetComponent <AudioSource>().PlayOneShot(_au_zanosSound);
			}
		}
	}
	
	/// <summary>
	/// Sets up the vehicle for a run from the static _type: shows the matching body, copies that
	/// type's stats and builds its dust emitters. It then fills health, enables braking, colours
	/// the dust, finds the body mesh and hides the nitro effects. _type and the scene references
	/// must be set first.
	/// </summary>
	public void init()
	{
		Debug.Log ("MOTO X_LIMIT: " + X_LIMIT);
		
		// Off iOS the acceleration factor is fixed at 1, so keyboard turn steps are not scaled.
		if (!GameLogic ._iOS)
		{
			_deviceAcceleration = 1.0f;
		}
		
		// Deactivates every body first, so only the chosen one is visible even if several were
		// active in the scene.
		for (int m = 0; m < _motoBodies.Length; m++)
		{
			_motoBodies[m].SetActiveRecursively(false);
		}
		// A _type outside the array's range throws here, before any stats are set.
		_motoBodies [_type].SetActiveRecursively(true);
		
		switch (_type)
		{
			case TYPE_SCOOTER:
				_mass = SCOOTER_MASS;
				_hitRatio = SCOOTER_HIT_RATIO;
				_scoreMultiplier = SCOOTER_SCORE_MULTIPLIER;
				_healthPackAppearInterval = SCOOTER_HEALTH_PACK_APPEAR_INTERVAL;
				
				_dustParticles = new ParticleSystem[1];
				_dustParticles[0] = (ParticleSystem)Instantiate(_dustParticlePrefab);
				
				_dustParticles[0].transform.parent = _container.transform;
			break;
			case TYPE_HARLEY:
				_mass = HARLEY_MASS;
				_hitRatio = HARLEY_HIT_RATIO;
				_scoreMultiplier = HARLEY_SCORE_MULTIPLIER;
				_healthPackAppearInterval = HARLEY_HEALTH_PACK_APPEAR_INTERVAL;
				
				_dustParticles = new ParticleSystem[1];
				_dustParticles[0] = (ParticleSystem)Instantiate(_dustParticlePrefab);
				
				_dustParticles[0].transform.parent = _container.transform;
			break;
			case TYPE_HONDA:
				_mass = HONDA_MASS;
				_hitRatio = HONDA_HIT_RATIO;
				_scoreMultiplier = HONDA_SCORE_MULTIPLIER;
				_healthPackAppearInterval = HONDA_HEALTH_PACK_APPEAR_INTERVAL;
				
				_dustParticles = new ParticleSystem[1];
				_dustParticles[0] = (ParticleSystem)Instantiate(_dustParticlePrefab);
				
				_dustParticles[0].transform.parent = _container.transform;
			break;
			case TYPE_MOPED:
				_mass = MOPED_MASS;
				_hitRatio = MOPED_HIT_RATIO;
				_scoreMultiplier = MOPED_SCORE_MULTIPLIER;
				_healthPackAppearInterval = MOPED_HEALTH_PACK_APPEAR_INTERVAL;
				
				_dustParticles = new ParticleSystem[1];
				_dustParticles[0] = (ParticleSystem)Instantiate(_dustParticlePrefab);
				
				_dustParticles[0].transform.parent = _container.transform;
			break;
			case TYPE_WOOD1:
				_mass = WOOD1_MASS;
				_hitRatio = WOOD1_HIT_RATIO;
				_scoreMultiplier = WOOD1_SCORE_MULTIPLIER;
				_healthPackAppearInterval = WOOD1_HEALTH_PACK_APPEAR_INTERVAL;
				
				_dustParticles = new ParticleSystem[1];
				_dustParticles[0] = (ParticleSystem)Instantiate(_dustParticlePrefab);
				
				_dustParticles[0].transform.parent = _container.transform;
			break;
			case TYPE_WOOD2:
				_mass = WOOD2_MASS;
				_hitRatio = WOOD2_HIT_RATIO;
				_scoreMultiplier = WOOD2_SCORE_MULTIPLIER;
				_healthPackAppearInterval = WOOD2_HEALTH_PACK_APPEAR_INTERVAL;
				
				_dustParticles = new ParticleSystem[1];
				_dustParticles[0] = (ParticleSystem)Instantiate(_dustParticlePrefab);
				
				_dustParticles[0].transform.parent = _container.transform;
			break;
			case TYPE_QUADRO:
				_mass = QUADRO_MASS;
				_hitRatio = QUADRO_HIT_RATIO;
				_scoreMultiplier = QUADRO_SCORE_MULTIPLIER;
				_healthPackAppearInterval = QUADRO_HEALTH_PACK_APPEAR_INTERVAL;
				
				// Four-contact types get a wider shadow and two dust emitters 0.3 to each side of
				// the container's centre. Their local y and z keep the prefab's values. SNOW1 and
				// SNOW2 below repeat this setup.
				_shadow.transform.localScale = new Vector3(0.18f, 1.0f, 0.311f);
				
				_dustParticles = new ParticleSystem[2];
				
				_dustParticles[0] = (ParticleSystem)Instantiate(_dustParticlePrefab);
				_dustParticles[1] = (ParticleSystem)Instantiate(_dustParticlePrefab);
				
				_dustParticles[0].transform.parent = _container.transform;
				_dustParticles[0].transform.localPosition = new Vector3(
					-0.3f, 
					_dustParticles[0].transform.localPosition.y, 
					_dustParticles[0].transform.localPosition.z
				);
				
				_dustParticles[1].transform.parent = _container.transform;
				_dustParticles[1].transform.localPosition = new Vector3(
					0.3f, 
					_dustParticles[1].transform.localPosition.y, 
					_dustParticles[1].transform.localPosition.z
				);
			break;
			case TYPE_SNOW1:
				_mass = SNOW1_MASS;
				_hitRatio = SNOW1_HIT_RATIO;
				_scoreMultiplier = SNOW1_SCORE_MULTIPLIER;
				_healthPackAppearInterval = SNOW1_HEALTH_PACK_APPEAR_INTERVAL;
				
				_shadow.transform.localScale = new Vector3(0.18f, 1.0f, 0.311f);
				
				_dustParticles = new ParticleSystem[2];
				
				_dustParticles[0] = (ParticleSystem)Instantiate(_dustParticlePrefab);
				_dustParticles[1] = (ParticleSystem)Instantiate(_dustParticlePrefab);
				
				_dustParticles[0].transform.parent = _container.transform;
				_dustParticles[0].transform.localPosition = new Vector3(
					-0.3f, 
					_dustParticles[0].transform.localPosition.y, 
					_dustParticles[0].transform.localPosition.z
				);
				
				_dustParticles[1].transform.parent = _container.transform;
				_dustParticles[1].transform.localPosition = new Vector3(
					0.3f, 
					_dustParticles[1].transform.localPosition.y, 
					_dustParticles[1].transform.localPosition.z
				);
			break;
			case TYPE_SNOW2:
				_mass = SNOW2_MASS;
				_hitRatio = SNOW2_HIT_RATIO;
				_scoreMultiplier = SNOW2_SCORE_MULTIPLIER;
				_healthPackAppearInterval = SNOW2_HEALTH_PACK_APPEAR_INTERVAL;
				
				_shadow.transform.localScale = new Vector3(0.18f, 1.0f, 0.311f);
				
				_dustParticles = new ParticleSystem[2];
				
				_dustParticles[0] = (ParticleSystem)Instantiate(_dustParticlePrefab);
				_dustParticles[1] = (ParticleSystem)Instantiate(_dustParticlePrefab);
				
				_dustParticles[0].transform.parent = _container.transform;
				_dustParticles[0].transform.localPosition = new Vector3(
					-0.3f, 
					_dustParticles[0].transform.localPosition.y, 
					_dustParticles[0].transform.localPosition.z
				);
				
				_dustParticles[1].transform.parent = _container.transform;
				_dustParticles[1].transform.localPosition = new Vector3(
					0.3f, 
					_dustParticles[1].transform.localPosition.y, 
					_dustParticles[1].transform.localPosition.z
				);
			break;
			default:
			break;
		}
		
		// Goes through the setter, so health lands exactly on INITIAL_HEALTH.
		health = INITIAL_HEALTH;
		
		_brakeEnabled = true;
		
		// Environment types 0, 1 and 2 all get the same mid-grey start colour. Any other
		// environment keeps the prefab colour.
		for (int p = 0; p < _dustParticles.Length; p++)
		{
			switch (CustomEnvironment._type)
			{
			case 0:
				_dustParticles[p].startColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
				break;
			case 1:
				_dustParticles[p].startColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
				break;
			case 2:
				_dustParticles[p].startColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
				break;
			default:
				break;
			}
		}
		
		// Child names are 1-based: _type 0 looks up "car1" and _type 8 "car9". The container needs
		// a child with that name for each type in use, because customUpdate and resumeKinematic
		// read its Rigidbody.
		_motoBodyMesh = _container.transform.FindChild("car" + (_type + 1));
		
		// Starts with flames and lights hidden while _nitroEnabled is still false, so the setter's
		// change tests match what is on screen.
		_nitro_1.SetActive(false);
		_nitro_2.SetActive(false);
		
		_nitro_1_light.SetActive(false);
		_nitro_2_light.SetActive(false);
	}
	
	/// <summary>
	/// Returns the body to script control after a death made it physics-driven. It relies on init
	/// having found _motoBodyMesh.
	/// </summary>
	public void resumeKinematic()
	{
		_motoBodyMesh.GetComponent <Rigidbody>().isKinematic = true;
	}
	
	/// <summary>
	/// One simulation step, and the order matters. Distance uses the speed left by the previous
	/// step, death is checked before any driving, and otherUpdate runs last so the off-road flag
	/// and x clamp are ready for the next step.
	/// </summary>
	public void customUpdate(float deltaTime)
	{
		distanceUpdate(deltaTime);
		
		// The !isDead test makes death fire once, so the setter's sounds play a single time. The
		// body's Rigidbody is then handed to physics.
		if (health <= 0.0f && !isDead)
		{
			isDead = true;
			_motoBodyMesh.GetComponent <Rigidbody>().isKinematic = false;
		}
		
		// Reads _isDead again, so a vehicle that died just above already takes the coasting branch
		// in this step.
		if (!_isDead)
		{
			// Input is read before the per-type update, so this step's keys steer it.
			inputUpdate();
			switch (_type)
			{
				case TYPE_SCOOTER:
					scooterUpdate(deltaTime);
				break;
				case TYPE_HARLEY:
					harleyUpdate(deltaTime);
				break;
				case TYPE_HONDA:
					hondaUpdate(deltaTime);
				break;
				case TYPE_MOPED:
					mopedUpdate(deltaTime);
				break;
				case TYPE_QUADRO:
					quadroUpdate(deltaTime);
				break;
				case TYPE_SNOW1:
					snow1Update(deltaTime);
				break;
				case TYPE_SNOW2:
					snow2Update(deltaTime);
				break;
				case TYPE_WOOD1:
					wood1Update(deltaTime);
				break;
				case TYPE_WOOD2:
					wood2Update(deltaTime);
				break;
				default:
				break;
			}
			// Re-enables braking once BRAKE_DELAY seconds have passed since the last brake ended.
			// It runs on every live step.
			updateBrakeTimer();
			
			// Runs after movement, so off-road state and the edge clamp reflect where the
			// container has just moved.
			otherUpdate();
		}
		else
		{
			// Flames are forced off on every dead step. The nitro flag was already cleared by the
			// isDead setter.
			_nitro_1.SetActive(false);
			_nitro_2.SetActive(false);
			
			_nitro_1_light.SetActive(false);
			_nitro_2_light.SetActive(false);
			
			// A dead vehicle coasts down at OFFROAD_SPEED_STEP per unit of deltaTime. The last
			// decrement can leave _speed slightly below zero, and the next step sets it to 0. For
			// example, 0.01 minus 0.02 gives -0.01, then 0.
			if (_speed > 0.0f)
			{
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
				// gameLo must be assigned. Its two lights are switched off on each dead step while
				// speed is still positive.
				gameLo.light_1.SetActiveRecursively(false);
				gameLo.light_2.SetActiveRecursively(false);
			}
			else
			{
				_speed = 0.0f;
			}
		}
	}
	
	/// <summary>
	/// Plain integration: speed 0.9 with deltaTime 2 adds 1.8.
	/// </summary>
	private void distanceUpdate(float deltaTime)
	{
		_coveredDistance += _speed * deltaTime;
	}
	
	/// <summary>
	/// The tilt term is a low-pass filter: 20% of the new y acceleration clamped to ±0.4, plus 80%
	/// of the previous filtered value. A steady tilt of 0.4 from rest gives 0.08, then 0.144. The
	/// per-type updates read the values this method ends with: turn flags from the Left and Right
	/// arrows, nitro from Up, and _deviceAcceleration of 1.
	/// </summary>
	private void inputUpdate()
	{
		_deviceAcceleration =
			Mathf.Clamp (Input.acceleration.y, -0.4f, 0.4f) * 0.2f
			+ _oldInputAcceleration * 0.8f
		;
		
		// Stored before the negation below, so the filter state keeps the raw sign.
		_oldInputAcceleration = _deviceAcceleration;
		
		_deviceAcceleration = -_deviceAcceleration;
		
		_turnRight = Input.acceleration.y > 0.001;
		_turnLeft = Input.acceleration.y < -0.001;
		
		// Holding Up keeps nitro on. Releasing it triggers the setter's off change and its skid
		// clip.
		nitroEnabled = Input.GetKey(KeyCode.UpArrow);
		
		_turnLeft = Input.GetKey(KeyCode.LeftArrow);
		_turnRight = Input.GetKey(KeyCode.RightArrow);
		
		_deviceAcceleration = 1.0f;
	}
	
	/// <summary>
	/// Per-step driving for WOOD2, in the layout the other per-type updates share. It first changes
	/// speed by its band or by braking, then steps yaw and roll from the keys and applies off-road
	/// penalties. Last it sets the container's rotation, sideways movement and height, and the
	/// shadow's yaw.
	/// </summary>
	private void wood2Update(float deltaTime)
	{
		if (!brake)
		{
			// Band one: above the nitro cap (MAX_SPEED + MAX_NITRO, scaled by the environment
			// coefficient), speed is clamped to the cap. Without nitro it then drops one
			// NITRO_STEP below the cap.
			if (_speed > (WOOD2_MAX_SPEED + WOOD2_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed = (WOOD2_MAX_SPEED + WOOD2_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled)
				{
					_speed -= WOOD2_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed >= WOOD2_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				// Band two, between the normal top speed and the cap. Nitro pushes speed up by
				// NITRO_STEP; otherwise it decays by the same step back toward the normal top.
				if (_nitroEnabled)
				{
					_speed += WOOD2_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
				else
				{
					_speed -= WOOD2_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed < WOOD2_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				// Band three, below top speed: the gain shrinks in a straight line as speed nears
				// MAX_SPEED. If the coefficient is 1 and deltaTime is 1, WOOD2 at 0.35 gains 0.003
				// * (0.35 / 0.7) = 0.0015, and at 0.63 only 0.0003.
				_speed +=
					WOOD2_SPEED_STEP * ((WOOD2_MAX_SPEED - _speed) / WOOD2_MAX_SPEED) * deltaTime
					* CustomEnvironment.getMotoCoefficient(_type)
				;
				
				// Nitro adds on top of normal acceleration in this band.
				if (_nitroEnabled)
				{
					_speed += WOOD2_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		}
		else if (brake)
		{
			// Clearing _brakeEnabled blocks new brake requests until updateBrakeTimer re-arms it.
			_brakeEnabled = false;
			
			// Braking continues while speed is above both the floor (half the recorded brake
			// speed) and MIN_SPEED_TO_BREAK. For example, a recorded speed of 0.8 gives a floor of
			// 0.4. Speed falls by 0.021 per unit of deltaTime until it first drops past about 0.6,
			// is set to MIN_SPEED_TO_BREAK, and the brake ends.
			if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted < _speed && MIN_SPEED_TO_BREAK < _speed)
			{
				_speed -= 0.021f * deltaTime;
			}
			else
			{
				// The floor check comes first. If one step overshoots both bounds, speed is set to
				// the floor, even when the floor is below MIN_SPEED_TO_BREAK.
				if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted >= _speed)
				{
					_speed = _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted;
				}
				else if (MIN_SPEED_TO_BREAK >= _speed)
				{
					_speed = MIN_SPEED_TO_BREAK;
				}
				
				// Writes the field, not the property, because the setter now ignores changes with
				// braking disabled. Ending the brake then starts the cooldown timer.
				_brake = false;
				startBrakeTimer();
			}
		}
		
		// Divides by the unscaled MAX_SPEED, so both nitro and the environment coefficient can
		// push the ratio above 1.
		_speedToMaxSpeed = _speed / WOOD2_MAX_SPEED;
		
		// On iOS, yaw is set outright each step from the acceleration value, the speed ratio and a
		// factor of 2.5, instead of being stepped.
		if (GameLogic._iOS)
		{
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * (1.0f / 0.4f) * WOOD2_MAX_ROTATION_Y;
		}
		else
		{
			// Limits are checked before the step, so yaw can pass ±MAX_ROTATION_Y by at most one
			// step before further turning stops.
			if (_turnLeft && _rotationY > -WOOD2_MAX_ROTATION_Y)
			{
				_rotationY -= WOOD2_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (_turnRight && _rotationY < WOOD2_MAX_ROTATION_Y)
			{
				_rotationY += WOOD2_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (!_turnRight && !_turnLeft)
			{
				// With no key held, yaw eases back by IDLE_Y_STRAIGHTENING scaled by the speed
				// ratio. Within one step size of zero it snaps straight to 0: WOOD2 at 1.5
				// degrees, under 1.75, becomes 0 at once. At standstill the ratio is 0, so a
				// larger yaw stays where it is.
				if (_rotationY < -WOOD2_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY += WOOD2_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else if (_rotationY > WOOD2_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY -= WOOD2_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else
				{
					_rotationY = 0.0f;
				}
			}
		}
		
		// Both roll values are recomputed from current speed, so the key-turn roll limit grows
		// with speed. WOOD2 at 0.7 gets a step of 1.05 and a limit of 14.
		_rotationZBasedOnSpeed = WOOD2_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = WOOD2_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;
		
		if (GameLogic._iOS)
		{
			// Tilt-driven roll uses the negated acceleration value, so its sign is opposite to the
			// tilt-driven yaw.
			_rotationZ = -_deviceAcceleration * (1.0f / 0.4f) * _maxRotationZBasedOnSpeed;
		}
		else
		{
			// Left pushes roll toward the positive limit. While roll is still zero or on the other
			// side, the step is doubled so the body swings over faster. Right below mirrors this.
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed)
			{
				if (_rotationZ > 0.0f)
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed)
			{
				if (_rotationZ < 0.0f)
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (!_turnRight && !_turnLeft)
			{
				// Idle roll return is not scaled by speed, unlike idle yaw, and snaps to 0 within
				// ±IDLE_Z_STRAIGHTENING.
				if (_rotationZ < -WOOD2_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ += WOOD2_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else if (_rotationZ > WOOD2_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ -= WOOD2_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else
				{
					_rotationZ = 0.0f;
				}
			}
		}
		
		// Hard roll cap that does not depend on speed, applied after both the iOS and keyboard
		// paths.
		if (_rotationZ > WOOD2_MAX_ROTATION_Z)
		{
			_rotationZ = WOOD2_MAX_ROTATION_Z;
		}
		else if (_rotationZ < -WOOD2_MAX_ROTATION_Z)
		{
			_rotationZ = -WOOD2_MAX_ROTATION_Z;
		}
		
		// Uses the off-road flag from the previous step. Off-road drains health by 0.1 * speed *
		// deltaTime * 1.2; WOOD2 at 0.7 with deltaTime 1 loses 0.084. It also adds random yaw and
		// roll jitter and can slow the vehicle.
		if (offRoad)
		{
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime * 1.2f;
			
			// Random.Range with float bounds returns a value in [-0.5, 0.5], so WOOD2 jitters by
			// at most 4.75 degrees per unit of deltaTime on each axis.
			_rotationY += UnityEngine.Random.Range(-0.5f, 0.5f) * WOOD2_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-0.5f, 0.5f) * WOOD2_OFFROAD_TURN_MULTIPLIER * deltaTime;
			
			// Slowdown applies only above 0.9 and above the latest braking floor, and stops once
			// speed is at or below either bound.
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted)
			{
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}
		
		// Only 15% of the roll reaches the container, while yaw is applied in full. The rotation
		// is rebuilt from the stored angles each step, not added to.
		_container.transform.rotation =
			Quaternion.Euler(
				0.0f,
				_rotationY,
				_rotationZ * 0.15f
			);
		
		// Sideways motion follows yaw but is measured along _gizmo's x axis, so the container's
		// own rotation does not bend the direction of travel.
		_container.transform.Translate(_rotationY * WOOD2_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo);
		
		// Beyond OFFROAD_BEGIN_X on either side the container rides 0.06 higher; on the road it
		// returns to height 0.
		if (_container.transform.position.x < -CustomTerrain.OFFROAD_BEGIN_X || _container.transform.position.x > CustomTerrain.OFFROAD_BEGIN_X)
		{
			_container.transform.position = new Vector3(_container.transform.position.x, 0.06f, _container.transform.position.z);
		}
		else
		{
			_container.transform.position = new Vector3(_container.transform.position.x, 0.0f, _container.transform.position.z);
		}
		
		// The shadow follows yaw only, so it stays flat on the ground.
		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	
	/// <summary>
	/// Same steps as wood2Update with the WOOD1 constants. Braking removes 0.028 per unit of
	/// deltaTime.
	/// </summary>
	private void wood1Update(float deltaTime)
	{
		if (!brake)
		{
			if (_speed > (WOOD1_MAX_SPEED + WOOD1_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed = (WOOD1_MAX_SPEED + WOOD1_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled)
				{
					_speed -= WOOD1_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed >= WOOD1_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				if (_nitroEnabled)
				{
					_speed += WOOD1_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
				else
				{
					_speed -= WOOD1_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed < WOOD1_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed +=
					WOOD1_SPEED_STEP * ((WOOD1_MAX_SPEED - _speed) / WOOD1_MAX_SPEED) * deltaTime
					* CustomEnvironment.getMotoCoefficient(_type)
				;
				
				if (_nitroEnabled)
				{
					_speed += WOOD1_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		}
		else if (brake)
		{
			_brakeEnabled = false;
			
			if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted < _speed && MIN_SPEED_TO_BREAK < _speed)
			{
				_speed -= 0.028f * deltaTime;
			}
			else
			{
				if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted >= _speed)
				{
					_speed = _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted;
				}
				else if (MIN_SPEED_TO_BREAK >= _speed)
				{
					_speed = MIN_SPEED_TO_BREAK;
				}
				
				_brake = false;
				startBrakeTimer();
			}
		}
		
		_speedToMaxSpeed = _speed / WOOD1_MAX_SPEED;
		
		if (GameLogic._iOS)
		{
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * (1.0f / 0.4f) * WOOD1_MAX_ROTATION_Y;
		}
		else
		{
			if (_turnLeft && _rotationY > -WOOD1_MAX_ROTATION_Y)
			{
				_rotationY -= WOOD1_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (_turnRight && _rotationY < WOOD1_MAX_ROTATION_Y)
			{
				_rotationY += WOOD1_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationY < -WOOD1_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY += WOOD1_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else if (_rotationY > WOOD1_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY -= WOOD1_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else
				{
					_rotationY = 0.0f;
				}
			}
		}
		
		_rotationZBasedOnSpeed = WOOD1_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = WOOD1_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;
		
		if (GameLogic._iOS)
		{
			_rotationZ = -_deviceAcceleration * (1.0f / 0.4f) * _maxRotationZBasedOnSpeed;
		}
		else
		{
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed)
			{
				if (_rotationZ > 0.0f)
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed)
			{
				if (_rotationZ < 0.0f)
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationZ < -WOOD1_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ += WOOD1_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else if (_rotationZ > WOOD1_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ -= WOOD1_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else
				{
					_rotationZ = 0.0f;
				}
			}
		}
		
		if (_rotationZ > WOOD1_MAX_ROTATION_Z)
		{
			_rotationZ = WOOD1_MAX_ROTATION_Z;
		}
		else if (_rotationZ < -WOOD1_MAX_ROTATION_Z)
		{
			_rotationZ = -WOOD1_MAX_ROTATION_Z;
		}
		
		if (offRoad)
		{
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime * 1.2f;
			
			_rotationY += UnityEngine.Random.Range(-0.5f, 0.5f) * WOOD1_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-0.5f, 0.5f) * WOOD1_OFFROAD_TURN_MULTIPLIER * deltaTime;
			
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted)
			{
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}
		
		_container.transform.rotation =
			Quaternion.Euler(
				0.0f,
				_rotationY,
				_rotationZ * 0.15f
			);
		
		// For example, 14 degrees of yaw with deltaTime 1 moves the container 0.266 sideways.
		_container.transform.Translate(_rotationY * WOOD1_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo);
		
		if (_container.transform.position.x < -CustomTerrain.OFFROAD_BEGIN_X || _container.transform.position.x > CustomTerrain.OFFROAD_BEGIN_X)
		{
			_container.transform.position = new Vector3(_container.transform.position.x, 0.06f, _container.transform.position.z);
		}
		else
		{
			_container.transform.position = new Vector3(_container.transform.position.x, 0.0f, _container.transform.position.z);
		}
		
		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	
	/// <summary>
	/// Same steps as wood2Update with the MOPED constants and braking at 0.0315 per unit of
	/// deltaTime. MOPED has the highest MAX_SPEED in this class: 1.3, plus 0.3 of nitro.
	/// </summary>
	private void mopedUpdate(float deltaTime)
	{
		if (!brake)
		{
			if (_speed > (MOPED_MAX_SPEED + MOPED_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed = (MOPED_MAX_SPEED + MOPED_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled)
				{
					_speed -= MOPED_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed >= MOPED_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				if (_nitroEnabled)
				{
					_speed += MOPED_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
				else
				{
					_speed -= MOPED_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed < MOPED_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed +=
					MOPED_SPEED_STEP * ((MOPED_MAX_SPEED - _speed) / MOPED_MAX_SPEED) * deltaTime
					* CustomEnvironment.getMotoCoefficient(_type)
				;
				
				if (_nitroEnabled)
				{
					_speed += MOPED_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		}
		else if (brake)
		{
			_brakeEnabled = false;
			
			if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted < _speed && MIN_SPEED_TO_BREAK < _speed)
			{
				_speed -= 0.031499997f * deltaTime;
			}
			else
			{
				if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted >= _speed)
				{
					_speed = _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted;
				}
				else if (MIN_SPEED_TO_BREAK >= _speed)
				{
					_speed = MIN_SPEED_TO_BREAK;
				}
				
				_brake = false;
				startBrakeTimer();
			}
		}
		
		// At the full nitro cap of 1.6 the ratio is about 1.23, so yaw steps run 23% faster than
		// at top speed.
		_speedToMaxSpeed = _speed / MOPED_MAX_SPEED;
		
		if (GameLogic._iOS)
		{
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * (1.0f / 0.4f) * MOPED_MAX_ROTATION_Y;
		}
		else
		{
			if (_turnLeft && _rotationY > -MOPED_MAX_ROTATION_Y)
			{
				_rotationY -= MOPED_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (_turnRight && _rotationY < MOPED_MAX_ROTATION_Y)
			{
				_rotationY += MOPED_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationY < -MOPED_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY += MOPED_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else if (_rotationY > MOPED_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY -= MOPED_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else
				{
					_rotationY = 0.0f;
				}
			}
		}
		
		_rotationZBasedOnSpeed = MOPED_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = MOPED_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;
		
		if (GameLogic._iOS)
		{
			_rotationZ = -_deviceAcceleration * (1.0f / 0.4f) * _maxRotationZBasedOnSpeed;
		}
		else
		{
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed)
			{
				if (_rotationZ > 0.0f)
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed)
			{
				if (_rotationZ < 0.0f)
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationZ < -MOPED_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ += MOPED_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else if (_rotationZ > MOPED_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ -= MOPED_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else
				{
					_rotationZ = 0.0f;
				}
			}
		}
		
		if (_rotationZ > MOPED_MAX_ROTATION_Z)
		{
			_rotationZ = MOPED_MAX_ROTATION_Z;
		}
		else if (_rotationZ < -MOPED_MAX_ROTATION_Z)
		{
			_rotationZ = -MOPED_MAX_ROTATION_Z;
		}
		
		if (offRoad)
		{
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime * 1.2f;
			
			_rotationY += UnityEngine.Random.Range(-0.5f, 0.5f) * MOPED_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-0.5f, 0.5f) * MOPED_OFFROAD_TURN_MULTIPLIER * deltaTime;
			
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted)
			{
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}
		
		_container.transform.rotation =
			Quaternion.Euler(
				0.0f,
				_rotationY,
				_rotationZ * 0.15f
			);
		
		_container.transform.Translate(_rotationY * MOPED_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo);
		
		if (_container.transform.position.x < -CustomTerrain.OFFROAD_BEGIN_X || _container.transform.position.x > CustomTerrain.OFFROAD_BEGIN_X)
		{
			_container.transform.position = new Vector3(_container.transform.position.x, 0.06f, _container.transform.position.z);
		}
		else
		{
			_container.transform.position = new Vector3(_container.transform.position.x, 0.0f, _container.transform.position.z);
		}
		
		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	
	/// <summary>
	/// Differs from wood2Update in several ways. The speed cap is MAX_SPEED * 1.35 instead of
	/// MAX_SPEED + MAX_NITRO, and roll is applied in full. The transform is set before the off-road
	/// block, so this step's jitter first shows next step. Health also drains on the road in
	/// environment type 0, and there is no height adjustment.
	/// </summary>
	private void snow1Update(float deltaTime)
	{
		if (!brake)
		{
			// With a coefficient of 1 the cap is 1.35, letting nitro add up to 0.35 above the 1.0
			// top speed.
			if (_speed > SNOW1_MAX_SPEED * 1.35f * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed = SNOW1_MAX_SPEED * 1.35f * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled)
				{
					_speed -= SNOW1_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed >= SNOW1_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				if (_nitroEnabled)
				{
					_speed += SNOW1_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
				else
				{
					_speed -= SNOW1_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed < SNOW1_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed +=
					SNOW1_SPEED_STEP * ((SNOW1_MAX_SPEED - _speed) / SNOW1_MAX_SPEED) * deltaTime
					* CustomEnvironment.getMotoCoefficient(_type)
				;
				
				if (_nitroEnabled)
				{
					_speed += SNOW1_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		}
		else if (brake)
		{
			_brakeEnabled = false;
			
			if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted < _speed && MIN_SPEED_TO_BREAK < _speed)
			{
				_speed -= 0.021f * deltaTime;
			}
			else
			{
				if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted >= _speed)
				{
					_speed = _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted;
				}
				else if (MIN_SPEED_TO_BREAK >= _speed)
				{
					_speed = MIN_SPEED_TO_BREAK;
				}
				
				_brake = false;
				startBrakeTimer();
			}
		}
		
		_speedToMaxSpeed = _speed / SNOW1_MAX_SPEED;
		
		if (GameLogic._iOS)
		{
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * (1.0f / 0.4f) * SNOW1_MAX_ROTATION_Y;
		}
		else
		{
			if (_turnLeft && _rotationY > -SNOW1_MAX_ROTATION_Y)
			{
				_rotationY -= SNOW1_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (_turnRight && _rotationY < SNOW1_MAX_ROTATION_Y)
			{
				_rotationY += SNOW1_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationY < -SNOW1_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY += SNOW1_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else if (_rotationY > SNOW1_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY -= SNOW1_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else
				{
					_rotationY = 0.0f;
				}
			}
		}
		
		_rotationZBasedOnSpeed = SNOW1_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = SNOW1_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;
		
		if (GameLogic._iOS)
		{
			_rotationZ = -_deviceAcceleration * (1.0f / 0.4f) * _maxRotationZBasedOnSpeed;
		}
		else
		{
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed)
			{
				if (_rotationZ > 0.0f)
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed)
			{
				if (_rotationZ < 0.0f)
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationZ < -SNOW1_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ += SNOW1_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else if (_rotationZ > SNOW1_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ -= SNOW1_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else
				{
					_rotationZ = 0.0f;
				}
			}
		}
		
		if (_rotationZ > SNOW1_MAX_ROTATION_Z)
		{
			_rotationZ = SNOW1_MAX_ROTATION_Z;
		}
		else if (_rotationZ < -SNOW1_MAX_ROTATION_Z)
		{
			_rotationZ = -SNOW1_MAX_ROTATION_Z;
		}
		
		// Full roll, but the 1 degree cap keeps the visible lean to at most one degree.
		_container.transform.rotation =
			Quaternion.Euler(
				0.0f,
				_rotationY,
				_rotationZ * 1.0f
			);
		
		// Runs before the off-road block below, so that block's jitter affects the next step's
		// transform, not this one.
		_container.transform.Translate(_rotationY * SNOW1_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo);
		
		if (offRoad)
		{
			// No 1.2 factor here, so the drain is 0.1 * speed * deltaTime.
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime;
			
			_rotationY += UnityEngine.Random.Range(-0.5f, 0.5f) * SNOW1_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-0.5f, 0.5f) * SNOW1_OFFROAD_TURN_MULTIPLIER * deltaTime;
			
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted)
			{
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}
		else if (CustomEnvironment._type == 0)
		{
			// In environment type 0 the drain continues on the road at the same rate, so this
			// vehicle loses health whenever it moves there.
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime;
		}
		
		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	
	/// <summary>
	/// Like snow1Update, but with the usual MAX_SPEED + MAX_NITRO cap (1.6 with a coefficient of
	/// 1), braking at 0.028, and no health drain on the road.
	/// </summary>
	private void snow2Update(float deltaTime)
	{
		if (!brake)
		{
			if (_speed > (SNOW2_MAX_SPEED + SNOW2_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed = (SNOW2_MAX_SPEED + SNOW2_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled)
				{
					_speed -= SNOW2_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed >= SNOW2_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				if (_nitroEnabled)
				{
					_speed += SNOW2_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
				else
				{
					_speed -= SNOW2_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed < SNOW2_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed +=
					SNOW2_SPEED_STEP * ((SNOW2_MAX_SPEED - _speed) / SNOW2_MAX_SPEED) * deltaTime
					* CustomEnvironment.getMotoCoefficient(_type)
				;
				
				if (_nitroEnabled)
				{
					_speed += SNOW2_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		}
		else if (brake)
		{
			_brakeEnabled = false;
			
			if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted < _speed && MIN_SPEED_TO_BREAK < _speed)
			{
				_speed -= 0.028f * deltaTime;
			}
			else
			{
				if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted >= _speed)
				{
					_speed = _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted;
				}
				else if (MIN_SPEED_TO_BREAK >= _speed)
				{
					_speed = MIN_SPEED_TO_BREAK;
				}
				
				_brake = false;
				startBrakeTimer();
			}
		}
		
		_speedToMaxSpeed = _speed / SNOW2_MAX_SPEED;
		
		if (GameLogic._iOS)
		{
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * (1.0f / 0.4f) * SNOW2_MAX_ROTATION_Y;
		}
		else
		{
			if (_turnLeft && _rotationY > -SNOW2_MAX_ROTATION_Y)
			{
				_rotationY -= SNOW2_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (_turnRight && _rotationY < SNOW2_MAX_ROTATION_Y)
			{
				_rotationY += SNOW2_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationY < -SNOW2_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY += SNOW2_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else if (_rotationY > SNOW2_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY -= SNOW2_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else
				{
					_rotationY = 0.0f;
				}
			}
		}
		
		_rotationZBasedOnSpeed = SNOW2_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = SNOW2_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;
		
		if (GameLogic._iOS)
		{
			_rotationZ = -_deviceAcceleration * (1.0f / 0.4f) * _maxRotationZBasedOnSpeed;
		}
		else
		{
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed)
			{
				if (_rotationZ > 0.0f)
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed)
			{
				if (_rotationZ < 0.0f)
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationZ < -SNOW2_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ += SNOW2_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else if (_rotationZ > SNOW2_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ -= SNOW2_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else
				{
					_rotationZ = 0.0f;
				}
			}
		}
		
		if (_rotationZ > SNOW2_MAX_ROTATION_Z)
		{
			_rotationZ = SNOW2_MAX_ROTATION_Z;
		}
		else if (_rotationZ < -SNOW2_MAX_ROTATION_Z)
		{
			_rotationZ = -SNOW2_MAX_ROTATION_Z;
		}
		
		_container.transform.rotation =
			Quaternion.Euler(
				0.0f,
				_rotationY,
				_rotationZ * 1.0f
			);
		
		_container.transform.Translate(_rotationY * SNOW2_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo);
		
		if (offRoad)
		{
			// Off-road drain without the 1.2 factor, as for the other snow type and quadro.
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime;
			
			_rotationY += UnityEngine.Random.Range(-0.5f, 0.5f) * SNOW2_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-0.5f, 0.5f) * SNOW2_OFFROAD_TURN_MULTIPLIER * deltaTime;
			
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted)
			{
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}
		
		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	
	/// <summary>
	/// Like snow2Update, except the key-turn roll step is never doubled when reversing and roll
	/// goes to Euler without a multiplier. Braking removes 0.0245 per unit of deltaTime.
	/// </summary>
	private void quadroUpdate(float deltaTime)
	{
		if (!brake)
		{
			if (_speed > (QUADRO_MAX_SPEED + QUADRO_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed = (QUADRO_MAX_SPEED + QUADRO_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled)
				{
					_speed -= QUADRO_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed >= QUADRO_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				if (_nitroEnabled)
				{
					_speed += QUADRO_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
				else
				{
					_speed -= QUADRO_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed < QUADRO_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed +=
					QUADRO_SPEED_STEP * ((QUADRO_MAX_SPEED - _speed) / QUADRO_MAX_SPEED) * deltaTime
					* CustomEnvironment.getMotoCoefficient(_type)
				;
				
				if (_nitroEnabled)
				{
					_speed += QUADRO_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		}
		else if (brake)
		{
			_brakeEnabled = false;
			
			if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted < _speed && MIN_SPEED_TO_BREAK < _speed)
			{
				_speed -= 0.0245f * deltaTime;
			}
			else
			{
				if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted >= _speed)
				{
					_speed = _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted;
				}
				else if (MIN_SPEED_TO_BREAK >= _speed)
				{
					_speed = MIN_SPEED_TO_BREAK;
				}
				
				_brake = false;
				startBrakeTimer();
			}
		}
		
		_speedToMaxSpeed = _speed / QUADRO_MAX_SPEED;
		
		if (GameLogic._iOS)
		{
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * (1.0f / 0.4f) * QUADRO_MAX_ROTATION_Y;
		}
		else
		{
			if (_turnLeft && _rotationY > -QUADRO_MAX_ROTATION_Y)
			{
				_rotationY -= QUADRO_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (_turnRight && _rotationY < QUADRO_MAX_ROTATION_Y)
			{
				_rotationY += QUADRO_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationY < -QUADRO_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY += QUADRO_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else if (_rotationY > QUADRO_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY -= QUADRO_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else
				{
					_rotationY = 0.0f;
				}
			}
		}
		
		_rotationZBasedOnSpeed = QUADRO_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = QUADRO_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;
		
		if (GameLogic._iOS)
		{
			_rotationZ = -_deviceAcceleration * (1.0f / 0.4f) * _maxRotationZBasedOnSpeed;
		}
		else
		{
			// Single-rate roll in both directions. At speed 1.1 the step is 0.05 * 1.1 * 0.5 =
			// 0.0275 per unit of deltaTime.
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed)
			{
				_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
			}
			else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed)
			{
				_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationZ < -QUADRO_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ += QUADRO_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else if (_rotationZ > QUADRO_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ -= QUADRO_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else
				{
					_rotationZ = 0.0f;
				}
			}
		}
		
		if (_rotationZ > QUADRO_MAX_ROTATION_Z)
		{
			_rotationZ = QUADRO_MAX_ROTATION_Z;
		}
		else if (_rotationZ < -QUADRO_MAX_ROTATION_Z)
		{
			_rotationZ = -QUADRO_MAX_ROTATION_Z;
		}
		
		// Roll is applied unscaled, and the clamp above keeps it within one degree.
		_container.transform.rotation =
			Quaternion.Euler(
				0.0f,
				_rotationY,
				_rotationZ
			);
		
		_container.transform.Translate(_rotationY * QUADRO_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo);
		
		if (offRoad)
		{
			// Drain without the 1.2 factor, as for the snow types.
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime;
			
			_rotationY += UnityEngine.Random.Range(-0.5f, 0.5f) * QUADRO_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-0.5f, 0.5f) * QUADRO_OFFROAD_TURN_MULTIPLIER * deltaTime;
			
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted)
			{
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}
		
		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	
	/// <summary>
	/// Same steps as wood2Update with the SCOOTER constants, braking at 0.028 per unit of
	/// deltaTime, and 40% of the roll shown.
	/// </summary>
	private void scooterUpdate(float deltaTime)
	{
		if (!brake)
		{
			// With a coefficient of 1 the scooter tops out at 0.9, and nitro can take it to 1.1.
			if (_speed > (SCOOTER_MAX_SPEED + SCOOTER_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed = (SCOOTER_MAX_SPEED + SCOOTER_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled)
				{
					_speed -= SCOOTER_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed >= SCOOTER_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				if (_nitroEnabled)
				{
					_speed += SCOOTER_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
				else
				{
					_speed -= SCOOTER_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed < SCOOTER_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed +=
					SCOOTER_SPEED_STEP * ((SCOOTER_MAX_SPEED - _speed) / SCOOTER_MAX_SPEED) * deltaTime
					* CustomEnvironment.getMotoCoefficient(_type)
				;
				
				if (_nitroEnabled)
				{
					_speed += SCOOTER_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		}
		else if (brake)
		{
			_brakeEnabled = false;
			
			if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted < _speed && MIN_SPEED_TO_BREAK < _speed)
			{
				_speed -= 0.028f * deltaTime;
			}
			else
			{
				if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted >= _speed)
				{
					_speed = _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted;
				}
				else if (MIN_SPEED_TO_BREAK >= _speed)
				{
					_speed = MIN_SPEED_TO_BREAK;
				}
				
				_brake = false;
				startBrakeTimer();
			}
		}
		
		_speedToMaxSpeed = _speed / SCOOTER_MAX_SPEED;
		
		if (GameLogic._iOS)
		{
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * (1.0f / 0.4f) * SCOOTER_MAX_ROTATION_Y;
		}
		else
		{
			if (_turnLeft && _rotationY > -SCOOTER_MAX_ROTATION_Y)
			{
				_rotationY -= SCOOTER_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (_turnRight && _rotationY < SCOOTER_MAX_ROTATION_Y)
			{
				_rotationY += SCOOTER_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationY < -SCOOTER_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY += SCOOTER_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else if (_rotationY > SCOOTER_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY -= SCOOTER_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else
				{
					_rotationY = 0.0f;
				}
			}
		}
		
		_rotationZBasedOnSpeed = SCOOTER_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = SCOOTER_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;
		
		if (GameLogic._iOS)
		{
			_rotationZ = -_deviceAcceleration * (1.0f / 0.4f) * _maxRotationZBasedOnSpeed;
		}
		else
		{
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed)
			{
				if (_rotationZ > 0.0f)
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed)
			{
				if (_rotationZ < 0.0f)
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationZ < -SCOOTER_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ += SCOOTER_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else if (_rotationZ > SCOOTER_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ -= SCOOTER_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else
				{
					_rotationZ = 0.0f;
				}
			}
		}
		
		if (_rotationZ > SCOOTER_MAX_ROTATION_Z)
		{
			_rotationZ = SCOOTER_MAX_ROTATION_Z;
		}
		else if (_rotationZ < -SCOOTER_MAX_ROTATION_Z)
		{
			_rotationZ = -SCOOTER_MAX_ROTATION_Z;
		}
		
		if (offRoad)
		{
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime * 1.2f;
			
			_rotationY +=
				UnityEngine.Random.Range(-0.5f, 0.5f) * SCOOTER_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ +=
				UnityEngine.Random.Range(-0.5f, 0.5f) * SCOOTER_OFFROAD_TURN_MULTIPLIER * deltaTime;
			
			// With a coefficient of 1 the 0.9 threshold equals the scooter's top speed, so
			// off-road it only loses speed while nitro holds it above that.
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted)
			{
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}
		
		// The scooter shows 40% of its roll.
		_container.transform.rotation =
			Quaternion.Euler(
				0.0f,
				_rotationY,
				_rotationZ * 0.4f
			);
		
		// Sideways movement is 0.016 per degree of yaw per unit of deltaTime.
		_container.transform.Translate(
			_rotationY * SCOOTER_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo
		);
		
		if (_container.transform.position.x < -CustomTerrain.OFFROAD_BEGIN_X || _container.transform.position.x > CustomTerrain.OFFROAD_BEGIN_X)
		{
			_container.transform.position = new Vector3(
				_container.transform.position.x,
				0.06f,
				_container.transform.position.z
			);
		}
		else
		{
			_container.transform.position = new Vector3(
				_container.transform.position.x,
				0.0f,
				_container.transform.position.z
			);
		}
		
		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	
	/// <summary>
	/// Same steps as wood2Update, except the speed cap is MAX_SPEED * 1.3 and 20% of the roll is
	/// shown. Its braking is the gentlest of the types, at 0.0175 per unit of deltaTime.
	/// </summary>
	private void harleyUpdate(float deltaTime)
	{
		if (!brake)
		{
			// With a coefficient of 1 the cap is 1.3, which is 0.3 above top speed.
			if (_speed > HARLEY_MAX_SPEED * 1.3f * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed = HARLEY_MAX_SPEED * 1.3f * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled)
				{
					_speed -= HARLEY_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed >= HARLEY_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				if (_nitroEnabled)
				{
					_speed += HARLEY_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
				else
				{
					_speed -= HARLEY_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed < HARLEY_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed +=
					HARLEY_SPEED_STEP * ((HARLEY_MAX_SPEED - _speed) / HARLEY_MAX_SPEED) * deltaTime
					* CustomEnvironment.getMotoCoefficient(_type)
				;
				
				if (_nitroEnabled)
				{
					_speed += HARLEY_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		}
		else if (brake)
		{
			_brakeEnabled = false;
			
			if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted < _speed && MIN_SPEED_TO_BREAK < _speed)
			{
				_speed -= 0.0175f * deltaTime;
			}
			else
			{
				if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted >= _speed)
				{
					_speed = _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted;
				}
				else if (MIN_SPEED_TO_BREAK >= _speed)
				{
					_speed = MIN_SPEED_TO_BREAK;
				}
				
				_brake = false;
				startBrakeTimer();
			}
		}
		
		_speedToMaxSpeed = _speed / HARLEY_MAX_SPEED;
		
		if (GameLogic._iOS)
		{
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * (1.0f / 0.4f) * HARLEY_MAX_ROTATION_Y;
		}
		else
		{
			if (_turnLeft && _rotationY > -HARLEY_MAX_ROTATION_Y)
			{
				// HARLEY_TURN_Y_STEP is the smallest yaw step of the types. At top speed with
				// deltaTime 1, reaching the 20 degree limit takes about 31 steps.
				_rotationY -= HARLEY_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (_turnRight && _rotationY < HARLEY_MAX_ROTATION_Y)
			{
				_rotationY += HARLEY_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationY < -HARLEY_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY += HARLEY_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else if (_rotationY > HARLEY_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY -= HARLEY_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else
				{
					_rotationY = 0.0f;
				}
			}
		}
		
		_rotationZBasedOnSpeed = HARLEY_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = HARLEY_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;
		
		if (GameLogic._iOS)
		{
			_rotationZ = -_deviceAcceleration * (1.0f / 0.4f) * _maxRotationZBasedOnSpeed;
		}
		else
		{
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed)
			{
				if (_rotationZ > 0.0f)
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed)
			{
				if (_rotationZ < 0.0f)
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationZ < -HARLEY_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ += HARLEY_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else if (_rotationZ > HARLEY_TURN_IDLE_Z_STRAIGHTENING) 
				{
					_rotationZ -= HARLEY_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else
				{
					_rotationZ = 0.0f;
				}
			}
		}
		
		if (_rotationZ > HARLEY_MAX_ROTATION_Z)
		{
			_rotationZ = HARLEY_MAX_ROTATION_Z;
		}
		else if (_rotationZ < -HARLEY_MAX_ROTATION_Z)
		{
			_rotationZ = -HARLEY_MAX_ROTATION_Z;
		}
		
		if (offRoad)
		{
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime * 1.2f;
			
			_rotationY += UnityEngine.Random.Range(-0.5f, 0.5f) * HARLEY_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-0.5f, 0.5f) * HARLEY_OFFROAD_TURN_MULTIPLIER * deltaTime;
			
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted)
			{
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}
		
		// The Harley shows 20% of its roll.
		_container.transform.rotation =
			Quaternion.Euler(
				0.0f,
				_rotationY,
				_rotationZ * 0.2f
			);
		
		// Uses the lowest translate coefficient, 0.015, so the same yaw moves the Harley sideways
		// less than the others.
		_container.transform.Translate(
			_rotationY * HARLEY_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo
		);
		
		if (_container.transform.position.x < -CustomTerrain.OFFROAD_BEGIN_X || _container.transform.position.x > CustomTerrain.OFFROAD_BEGIN_X)
		{
			_container.transform.position = new Vector3(
				_container.transform.position.x,
				0.06f,
				_container.transform.position.z
			);
		}
		else
		{
			_container.transform.position = new Vector3(
				_container.transform.position.x,
				0.0f,
				_container.transform.position.z
			);
		}
		
		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	
	/// <summary>
	/// Same steps as wood2Update with the HONDA constants. On iOS its yaw eases toward its target
	/// instead of jumping, and only 1% of roll reaches the body. Its braking is the strongest, at
	/// 0.035 per unit of deltaTime.
	/// </summary>
	private void hondaUpdate(float deltaTime)
	{
		if (!brake)
		{
			if (_speed > (HONDA_MAX_SPEED + HONDA_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type))
			{
				_speed = (HONDA_MAX_SPEED + HONDA_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled)
				{
					_speed -= HONDA_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed >= HONDA_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type))
			{
				if (_nitroEnabled)
				{
					_speed += HONDA_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
				else
				{
					_speed -= HONDA_NITRO_STEP * deltaTime;
				}
			}
			else if (_speed < HONDA_MAX_SPEED)
			{
				_speed +=
					HONDA_SPEED_STEP * ((HONDA_MAX_SPEED - _speed) / HONDA_MAX_SPEED) * deltaTime
					* CustomEnvironment.getMotoCoefficient(_type)
				;
				
				
				if (_nitroEnabled)
				{
					_speed += HONDA_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		}
		else if (brake)
		{
			_brakeEnabled = false;
			
			if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted < _speed && MIN_SPEED_TO_BREAK < _speed)
			{
				_speed -= 0.035f * deltaTime;
			}
			else
			{
				if (_speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted >= _speed)
				{
					_speed = _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted;
				}
				else if (MIN_SPEED_TO_BREAK >= _speed)
				{
					_speed = MIN_SPEED_TO_BREAK;
				}
				
				_brake = false;
				startBrakeTimer();
			}
		}
		
		_speedToMaxSpeed = _speed / HONDA_MAX_SPEED;
		
		if (GameLogic._iOS)
		{
			// The target yaw is computed the same way as for the other types. The next statement
			// then closes 20% of the gap per step: from 0 toward a target of 10, yaw goes to 2,
			// then 3.6.
			float iOSRotationY =
				_deviceAcceleration * _speedToMaxSpeed * (1.0f / 0.4f) * HONDA_MAX_ROTATION_Y
			;
			_rotationY +=
				(_rotationY - iOSRotationY) * -0.2f
			;
		}
		else
		{
			if (_turnLeft && _rotationY > -HONDA_MAX_ROTATION_Y)
			{
				_rotationY -= HONDA_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (_turnRight && _rotationY < HONDA_MAX_ROTATION_Y)
			{
				_rotationY += HONDA_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationY < -HONDA_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY += HONDA_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else if (_rotationY > HONDA_TURN_IDLE_Y_STRAIGHTENING)
				{
					_rotationY -= HONDA_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				}
				else
				{
					_rotationY = 0.0f;
				}
			}
		}
		
		_rotationZBasedOnSpeed = HONDA_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = HONDA_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;
		
		if (GameLogic._iOS)
		{
			_rotationZ = -_deviceAcceleration * (1.0f / 0.4f) * _maxRotationZBasedOnSpeed;
		}
		else
		{
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed)
			{
				if (_rotationZ > 0.0f)
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed)
			{
				if (_rotationZ < 0.0f)
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				}
				else
				{
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			}
			else if (!_turnRight && !_turnLeft)
			{
				if (_rotationZ < -HONDA_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ += HONDA_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else if (_rotationZ > HONDA_TURN_IDLE_Z_STRAIGHTENING)
				{
					_rotationZ -= HONDA_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				}
				else
				{
					_rotationZ = 0.0f;
				}
			}
		}
		
		if (_rotationZ > HONDA_MAX_ROTATION_Z)
		{
			_rotationZ = HONDA_MAX_ROTATION_Z;
		}
		else if (_rotationZ < -HONDA_MAX_ROTATION_Z)
		{
			_rotationZ = -HONDA_MAX_ROTATION_Z;
		}
		
		if (offRoad)
		{
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime * 1.2f;
			
			// HONDA_OFFROAD_TURN_MULTIPLIER is 1.6, so off-road jitter stays within 0.8 degrees
			// per unit of deltaTime, far less than the wood types.
			_rotationY += UnityEngine.Random.Range(-0.5f, 0.5f) * HONDA_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-0.5f, 0.5f) * HONDA_OFFROAD_TURN_MULTIPLIER * deltaTime;
			
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - 1.0f / 2.0f * _speedWhenBrakeStarted)
			{
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}
		
		// Only 1% of the roll reaches the body.
		_container.transform.rotation =
			Quaternion.Euler(
				0.0f,
				_rotationY,
				_rotationZ * 0.01f
			);
		
		// Yaw still drives sideways movement in full even though roll is nearly hidden, at 0.018
		// per degree per unit of deltaTime.
		_container.transform.Translate(
			_rotationY * HONDA_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo
		);
		
		if (_container.transform.position.x < -CustomTerrain.OFFROAD_BEGIN_X || _container.transform.position.x > CustomTerrain.OFFROAD_BEGIN_X)
		{
			_container.transform.position = new Vector3(
				_container.transform.position.x,
				0.06f,
				_container.transform.position.z
			);
		}
		else
		{
			_container.transform.position = new Vector3(
				_container.transform.position.x,
				0.0f,
				_container.transform.position.z
			);
		}
		
		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	
	/// <summary>
	/// Runs after the per-type update. It sets off-road state from this step's x, then pins the
	/// container inside ±X_LIMIT.
	/// </summary>
	private void otherUpdate()
	{
		// Same x test as the ride-height adjustment. Assigning offRoad every step costs little
		// because its setter changes dust only when the state changes.
		if (_container.transform.position.x < -CustomTerrain.OFFROAD_BEGIN_X || _container.transform.position.x > CustomTerrain.OFFROAD_BEGIN_X)
		{
			offRoad = true;
		}
		else
		{
			offRoad = false;
		}
		
		// Keeps the container's y and z and replaces only x with the limit.
		if (_container.transform.position.x < -X_LIMIT)
		{
			_container.transform.position = new Vector3(
				-X_LIMIT,
				_container.transform.position.y,
				_container.transform.position.z
			);
			// Reaching an edge zeroes yaw and roll, so the next step starts straight and the
			// yaw-driven sideways movement stops pushing outward.
			_rotationY = 0.0f;
			_rotationZ = 0.0f;
		}
		
		if (_container.transform.position.x > X_LIMIT)
		{
			_container.transform.position = new Vector3(
				X_LIMIT,
				_container.transform.position.y,
				_container.transform.position.z
			);
			_rotationY = 0.0f;
			_rotationZ = 0.0f;
		}
	}
	
	/// <summary>
	/// Factor the per-type updates multiply turn steps by. It is 1 off iOS and at the end of every
	/// inputUpdate.
	/// </summary>
	private float _deviceAcceleration;
	/// <summary>
	/// Filter state for inputUpdate, holding the previous filtered tilt before it was negated.
	/// </summary>
	private float _oldInputAcceleration;
	
	/// <summary>
	/// Records the start time only once. Further calls while the timer runs keep the first time, so
	/// repeated brake endings do not push back the re-enable.
	/// </summary>
	private void startBrakeTimer()
	{
		if (!_brakeTimerStarted)
		{
			_brakeStartedTime = Time.time;
			_brakeTimerStarted = true;
		}
	}
	
	private void updateBrakeTimer()
	{
		// For example, a brake ending at Time.time 12.0 re-enables braking on the first step at or
		// after 17.0. It uses game time, not deltaTime.
		if (_brakeTimerStarted && Time.time - _brakeStartedTime >= BRAKE_DELAY)
		{
			_brakeEnabled = true;
			_brakeTimerStarted = false;
		}
	}
	
	/// <summary>
	/// Pauses every dust emitter in place, and resumeParticles plays them again. Both need the
	/// array that init builds.
	/// </summary>
	public void pauseParticles()
	{
		for (int p = 0; p < _dustParticles.Length; p++)
		{
			_dustParticles[p].Pause();
		}
	}
	
	public void resumeParticles()
	{
		for (int p = 0; p < _dustParticles.Length; p++)
		{
			_dustParticles[p].Play();
		}
	}
	
	
	/// <summary>
	/// Highest speed at which a brake was requested; the brake setter only raises it. Half of it is
	/// the floor for braking and for the off-road slowdown.
	/// </summary>
	private float _speedWhenBrakeStarted;
	private float _maxSpeedBraked;
	/// <summary>
	/// Time.time when the last brake ended. It matters only while _brakeTimerStarted is true.
	/// </summary>
	private float _brakeStartedTime;
	private bool _brakeTimerStarted;
	
	/// <summary>
	/// Set from outside. It decides whether death also plays the hit clip.
	/// </summary>
	public bool _advancedHitPlay;
	
	public AudioClip _au_hitSound;
	/// <summary>
	/// Skid clip, played when nitro switches off, when a brake begins and on death.
	/// </summary>
	public AudioClip _au_zanosSound;
	/// <summary>
	/// The two rev clips are chosen at random each time nitro switches on.
	/// </summary>
	public AudioClip _au_revSound;
	public AudioClip _au_rev2Sound;
	public AudioClip _au_coinSound;
	public AudioClip _au_healthSound;
	
	/// <summary>
	/// Scene object whose light_1 and light_2 are switched off while a dead vehicle is still
	/// moving.
	/// </summary>
	public GameLogic gameLo;
}
