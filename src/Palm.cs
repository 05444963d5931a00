/*
 * Roadside palm tree that scrolls toward the player like the other scenery and reports a fixed
 * mass of 1250 for collisions. Assigning a lane puts it at a random distance beyond a fixed offset
 * on the left or right side, with a wider spread in environment type 1.
 */
using UnityEngine;

public class Palm : MonoBehaviour,CollidingObject {

	public Collider[] _colliders;
	public GameObject _container;
	public Transform _gizmo;
	
	public const float CREATION_CHANCE 							=.8f;
	public const float APPEAR_INTERVAL 							=5.5f;
	public const float CREATION_DISTANCE 						=60;
	public const float DESTROYING_DISTANCE 						=5;
	public const float X_OFFSET 								= 8.5f;
	public const float RANDOM_X_OFFSET_MULTIPLIER 				= 5;
	public const int LEFT_LANE 									=1;
	public const int RIGHT_LANE 								=3;
	
	
	//Interface Methods and Properties
	public float speed{
		get{
			return 0;
		}
	}

	public float mass{
		get{
			return 1250;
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
			// Random.value lies in 0..1, so lane 1 gives x from -13.5 to -8.5 and lane 3 from 8.5
			// to 13.5; in environment 1 the spread grows to 7.5, reaching -16 on the left. Each
			// assignment draws a new value, and lanes other than 1 and 3 leave x unchanged.
			if(CustomEnvironment._type!=1)
			{
				if(_lane==LEFT_LANE)
				{
					_container.transform.position=new Vector3(-X_OFFSET-(Random.value*RANDOM_X_OFFSET_MULTIPLIER),_container.transform.position.y,_container.transform.position.z);
				}
				else if(_lane==RIGHT_LANE)
				{
					_container.transform.position=new Vector3(X_OFFSET+(Random.value*RANDOM_X_OFFSET_MULTIPLIER),_container.transform.position.y,_container.transform.position.z);
				}	
			}
			else
			{
				if(_lane==LEFT_LANE)
				{
					_container.transform.position=new Vector3(-X_OFFSET-(Random.value*RANDOM_X_OFFSET_MULTIPLIER*1.5f),_container.transform.position.y,_container.transform.position.z);
				}
				else if(_lane==RIGHT_LANE)
				{
					_container.transform.position=new Vector3(X_OFFSET+(Random.value*RANDOM_X_OFFSET_MULTIPLIER*1.5f),_container.transform.position.y,_container.transform.position.z);
				}	
			}
			
		}
	}

	// Use this for initialization
	void Start () {
		
	}

	public void customUpdate(float deltaTime, float motorcycleSpeed){
		_container.transform.Translate(0, 0, -motorcycleSpeed* deltaTime,_gizmo);
	}
}
