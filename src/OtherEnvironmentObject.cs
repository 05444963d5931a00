/*
 * Roadside scenery piece (bridge, house, pit or broken car) that moves toward the player and
 * exposes the CollidingObject data read on impact. Setting lane puts the container on the left or
 * right of the road according to which kind flag is set, and keeps its y and z. customUpdate then
 * moves the container on each call by the motorcycle's speed, so the scenery comes toward the bike
 * at that speed.
 */
using UnityEngine;

public class OtherEnvironmentObject : MonoBehaviour,CollidingObject {
	public GameObject _container;
	/// <summary>
	/// Gives the axes for the per-call translation, so movement follows the gizmo's local z rather
	/// than world z.
	/// </summary>
	public Transform _gizmo;


	public Collider[] _colliders;

	/// <summary>
	/// The house branch of the lane setter handles only lanes 1 and 3; a house in any other lane
	/// keeps its position.
	/// </summary>
	public const int LEFT_LANE 										=1;
	public const int RIGHT_LANE										=3;

	public static Vector2 BRIDGE_INDEXES							=new Vector2 (0,0);
	public static Vector2 HOUSE_INDEXES								=new Vector2 (1,6);
	public static Vector2 PIT_INDEXES								=new Vector2 (7,8);
	public static Vector2 BROKEN_CAR_INDEXES						=new Vector2 (9,10);
	public const float BRIDGE_CREATION_CHANCE 						=.1f;
	public const float HOUSE_CREATION_CHANCE_ENV_1					=.6f;
	public const float HOUSE_CREATION_CHANCE_ENV_2					=.2f;
	public const float BROKEN_CAR_CREATION_CHANCE					=.5f;
	public const float PIT_CREATION_CHANCE							=.4f;
	
	public const float BRIDGE_APPEAR_INTERVAL						= 100;
	public const float HOUSE_APPEAR_INTERVAL						= 50;
	public const float BROKEN_CAR_APPEAR_INTERVAL					= 75;
	public const float PIT_APPEAR_INTERVAL							= 200;

	public const float PIT_CREATION_DISTANCE						= 200;
	public const float CREATION_DISTANCE 							=70;
	public const float DESTROYING_DISTANCE 							=-10;
	
	private const float HOUSE_01_X_OFFSET_L							=10;
	private const float HOUSE_02_X_OFFSET_L							=11;
	private const float HOUSE_03_X_OFFSET_L							=10;
	private const float HOUSE_01_X_OFFSET_R							= 13;
	private const float HOUSE_02_X_OFFSET_R							= 14;
	private const float HOUSE_03_X_OFFSET_R							= 13;
	private const float PIT_OFFSET									= 4.4f;
	private const float BROKEN_CAR_OFFSET							= 6.0f;
	/// <summary>
	/// Picks the house's x offset for values 1 to 3; any other value leaves the house where it is.
	/// </summary>
	public int _internalHouseType;
	
	public float _mass;
	
	/// <summary>
	/// The lane setter acts on the first true flag in the order house, broken car, pit; it does not
	/// move bridges or objects with no flag set.
	/// </summary>
	public bool _isBridge;
	public bool _isHouse;
	public bool _isBrokenCar;
	public bool _isPit;
	
	
	//Interface Methods and Properties
	public float speed{
		get{
			return 0;
		}
	}
	
	/// <summary>
	/// Mass comes from the serialized _mass field, while speed is fixed at 0.
	/// </summary>
	public float mass{
		get{
			return _mass;
		}
	}
	
	public GameObject container{
		get{
			return _container;
		}
	}
	
	public Collider[] colliders{
		get{
			return _colliders;
		}
	}
	
	
	private int _lane;
	public int lane{
		get{
			return _lane;
		}
		set{
			_lane=value;
			if(_isHouse)
			{
				// Example: a type 2 house in lane 1 goes to x = -11 and in lane 3 to x = 14; the
				// right-side offsets are larger than the left ones.
				if(_lane==LEFT_LANE)
				{
					switch(_internalHouseType)
					{
					case 1:
						_container.transform.position=new Vector3(-HOUSE_01_X_OFFSET_L,_container.transform.position.y,_container.transform.position.z);
						break;
					case 2:
						_container.transform.position=new Vector3(-HOUSE_02_X_OFFSET_L,_container.transform.position.y,_container.transform.position.z);
						break;
					case 3:
						_container.transform.position=new Vector3(-HOUSE_03_X_OFFSET_L,_container.transform.position.y,_container.transform.position.z);
						break;
					}	
				}
				else if(_lane==RIGHT_LANE)
				{
					switch(_internalHouseType)
					{
					case 1:
						_container.transform.position=new Vector3(HOUSE_01_X_OFFSET_R,_container.transform.position.y,_container.transform.position.z);
						break;
					case 2:
						_container.transform.position=new Vector3(HOUSE_02_X_OFFSET_R,_container.transform.position.y,_container.transform.position.z);
						break;
					case 3:
						_container.transform.position=new Vector3(HOUSE_03_X_OFFSET_R,_container.transform.position.y,_container.transform.position.z);
						break;
					}	
				}
			}
			else if(_isBrokenCar)
			{
				// There is no lane 3 check here: any lane other than 1 puts the broken car at x =
				// +6.
				if(lane==LEFT_LANE)
				{
					_container.transform.position=new Vector3(-BROKEN_CAR_OFFSET,_container.transform.position.y,_container.transform.position.z);
				}
				else
				{
					_container.transform.position=new Vector3(BROKEN_CAR_OFFSET,_container.transform.position.y,_container.transform.position.z);
				}
			}
			else if(_isPit)
			{
				if(lane==LEFT_LANE)
				{
					// A left pit sits at x = -4.4 with no rotation; any other lane mirrors it to x
					// = +4.4 and turns it 180 degrees about y.
					_container.transform.position=new Vector3(-PIT_OFFSET,_container.transform.position.y,_container.transform.position.z);
					_container.transform.rotation=Quaternion.Euler(0,0,0);
				}
				else
				{
					_container.transform.position=new Vector3(PIT_OFFSET,_container.transform.position.y,_container.transform.position.z);
					_container.transform.rotation=Quaternion.Euler(0,180,0);
				}
			}
		}
	}

	// Use this for initialization
	void Start () {
		
	}

	public void customUpdate(float deltaTime, float motorcycleSpeed){
		// Moves back along the gizmo's local z by speed times delta; for example, speed 20 and
		// delta 0.05 move it 1 unit. Nothing in this class calls it.
		_container.transform.Translate(0, 0, -motorcycleSpeed* deltaTime,_gizmo);
	}
}
