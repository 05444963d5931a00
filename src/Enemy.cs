/*
 * Moves one traffic vehicle each frame relative to the motorcycle. customUpdate receives the
 * frame's deltaTime, the motorcycle speed, the enemy list and the environment objects, and shifts
 * the container along z by its own speed minus the motorcycle speed. Cops also pulse two flare
 * meshes in turn and slow down when a car or pit sits ahead in their lane. Below a z threshold
 * they pick a neighbouring lane, check that it is clear, then steer across while yawing out and
 * back. Hittable vehicles switch between a kinematic trigger and a physics body through
 * setNoKinematic and the reset methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy : MonoBehaviour, CollidingObject {

	public const float CREATION_CHANCE = 0.8f;
	public const float CREATION_DISTANCE = 65.0f;	
	public const float APPEAR_INTERVAL = 20.0f;	
	public const float DESTROYING_DISTANCE = -10.0f;

	public const float COP_FORWARD_DESTROYING_DISTANCE = 65.0f;
	public const float COP_START_TURNING_POSITION = 40.0f;

	private const float FLARE_MAX_SCALE = 2.0f;
	/// <summary>
	/// A same-lane vehicle closer than this in z counts as ahead; trucks use twice this, so 9 for
	/// cars and 18 for trucks.
	/// </summary>
	private static float SAFE_INTERVAL = 9.0f;
	/// <summary>
	/// Extra z margin for the target lane, giving 12 for cars and 21 for trucks.
	/// </summary>
	private static float OUTRUN_OFFSET = 3.0f;
	
	public static float FORWARD_DESTROYING_DISTANCE = 75.0f;
	/// <summary>
	/// Countdown in deltaTime units after a lane change before another may be considered.
	/// </summary>
	private static int INITIAL_TURN_INTERVAL = 30;
	private static float SPEED_STEP = 0.02f;
	/// <summary>
	/// Cops move between MIN_SPEED and MAX_SPEED; at SPEED_STEP 0.02, going from 0.4 to 0.6 takes
	/// 10 units of deltaTime.
	/// </summary>
	private static float MAX_SPEED = 0.59999996f;
	private static float MIN_SPEED = 0.39999998f;
	/// <summary>
	/// Yaw in degrees per deltaTime unit, so reaching MAX_ROTATION of 30 takes 20 units.
	/// </summary>
	private static float ROTATION_STEP = 1.5f;
	private static float MAX_ROTATION = 30.0f;

	//COP:
	private bool _accelerate;
	private float _speed;	
	private bool _ableToChangeLane;
	private bool _calculatedLaneChangePossibility;
	private bool _changingLane;
	private int _newLane;
	private bool _anotherCarApproaching = false;

	private float _rotationY;	
	private float _turnInterval;
	////////////
	public Collider[] _colliders;
	public GameObject _container;
	public Transform _gizmo;
	public float _mass;
	private int _lane;
	
	public bool _isCop;
	public MeshFilter _leftFlare;
	private Mesh _leftFlareMesh;
	public MeshFilter _rightFlare;
	private Mesh _rightFlareMesh;
	private bool _leftFlareUp;
	private Color[] _leftFlareVerticesColors;
	private Color _leftFlareColor;
	private Vector3 _leftFlareScale;
	private Vector3 _rightFlareScale;
	private Color _rightFlareColor;
	private Color[] _rightFlareVerticesColors;

	public bool _isTruck;
	public GameObject bodyMesh,bodyMesh2;
	public Rigidbody rigB;
	public bool hittable = false;

	/// <summary>
	/// Setting the lane snaps the container to that lane's x plus a random jitter of up to 0.2
	/// either side, keeping y and z.
	/// </summary>
	public int lane{
		get{return _lane;}
		set{
			_lane = value;
			_container.transform.position = new Vector3(CustomTerrain.getXPositionByLane(_lane) + Random.Range(-0.2f, +0.2f), _container.transform.position.y, _container.transform.position.z);
		}
	}

	/// <summary>
	/// Cops start with the left flare invisible at scale 0 and the right flare full at scale 2, so
	/// the pulse begins by growing the left one.
	/// </summary>
	void Start () {
		if(_isCop){
			_leftFlareMesh = _leftFlare.mesh;
			_rightFlareMesh = _rightFlare.mesh;
			resetCopValues();	
			_leftFlareColor = new Color(0.0f, 0.0f, 1.0f, 0.0f);
			_leftFlareScale = new Vector3(0.0f, 1.0f, 0.0f);			
			_rightFlareColor = new Color(1.0f, 0.0f, 0.0f, 1.0f);
			_rightFlareScale = new Vector3(FLARE_MAX_SCALE, 1.0f, FLARE_MAX_SCALE);
		}else{			
			resetEnemyValues();
		}

		if (rigB) {
			rigB.isKinematic = true;
		}
	}

	/// <summary>
	/// Runs only while hittable and still kinematic, so the push of (100, 0, 200) is applied once
	/// until a reset makes the body kinematic again.
	/// </summary>
	public void setNoKinematic(){
		if (hittable && rigB.isKinematic) {
			rigB.isKinematic = false;
			rigB.useGravity = true;
			colliders [0].isTrigger = false;

			rigB.AddForce(100, 0, 200);
		}
	}

	public void customUpdate (float deltaTime, float motorcycleSpeed, List<Enemy> enemies, List<OtherEnvironmentObject> oeos) {
		if(_isCop){
			//COP:
			
			//Scale animation:
			if(_leftFlareUp && _leftFlareScale.x >= FLARE_MAX_SCALE){
				_leftFlareUp = false;						
			}
			
			if(!_leftFlareUp && _rightFlareScale.x >= FLARE_MAX_SCALE){
				_leftFlareUp = true;						
			}
		
			if(_leftFlareUp){
				_leftFlareColor.a += 0.1f  * GameLogic._deltaTime;
				_leftFlareScale.x += 0.2f  * GameLogic._deltaTime;
				_leftFlareScale.z += 0.2f  * GameLogic._deltaTime;
				
				_rightFlareColor.a -= 0.1f * GameLogic._deltaTime;
				_rightFlareScale.x -= 0.2f  * GameLogic._deltaTime;
				_rightFlareScale.z -= 0.2f  * GameLogic._deltaTime;
			}else{
				_leftFlareColor.a -= 0.1f  * GameLogic._deltaTime;
				_leftFlareScale.x -= 0.2f  * GameLogic._deltaTime;
				_leftFlareScale.z -= 0.2f  * GameLogic._deltaTime;
				
				_rightFlareColor.a += 0.1f  * GameLogic._deltaTime;
				_rightFlareScale.x += 0.2f  * GameLogic._deltaTime;
				_rightFlareScale.z += 0.2f  * GameLogic._deltaTime;
			}
				
			//Colors animation:
			if(_leftFlareMesh && _rightFlareMesh){
				// Every vertex gets the same colour, so each flare fades as a whole; both arrays
				// are rebuilt every frame and sized by the left mesh's vertex count.
				int verticesAmount = _leftFlareMesh.vertices.Length;						
				_leftFlareVerticesColors = new Color[verticesAmount];
				_rightFlareVerticesColors = new Color[verticesAmount];			

				for (int i = 0; i < verticesAmount; i++) {
					_leftFlareVerticesColors [i] = _leftFlareColor;
					_rightFlareVerticesColors [i] = _rightFlareColor;
				}

				_leftFlareMesh.colors = _leftFlareVerticesColors;
				_rightFlareMesh.colors = _rightFlareVerticesColors;
			}	
			
			//Scale anim assignment: 
			_leftFlare.transform.localScale = _leftFlareScale;
			_rightFlare.transform.localScale = _rightFlareScale;					
			
			//Move:
			OtherEnvironmentObject pitObject0 = oeos[(int)OtherEnvironmentObject.PIT_INDEXES.x];
			OtherEnvironmentObject pitObject1 = oeos[(int)OtherEnvironmentObject.PIT_INDEXES.y];						

			// Clamping at zero lets the lane-change check below compare against exactly 0.
			if (_turnInterval > 0) {
				_turnInterval -= 1 * deltaTime;
			}else{
				_turnInterval = 0;
			}

			if (_accelerate) {
				// Speed may pass MAX_SPEED or MIN_SPEED by one step; the next frame clamps it.
				if(_speed < MAX_SPEED){
					_speed += SPEED_STEP * deltaTime;
				}else{
					_speed = MAX_SPEED;
				}
			}else{
				if(_speed > MIN_SPEED){
					_speed -= SPEED_STEP * deltaTime;
				}else{
					_speed = MIN_SPEED;
				}
			}
			
			//Checking if some enemy car is just in front (and within a safe range): 
			if(!_anotherCarApproaching){

				if(
					(pitObject0.gameObject.active && pitObject0.lane == this.lane) ||
						(pitObject1.gameObject.active && pitObject1.lane == this.lane)
						){
					_anotherCarApproaching = true;
				} 
				
				for(int i = 0; i < enemies.Count; i++){
					if(enemies[i].gameObject.active && enemies[i] != this){
						if( enemies[i].lane == this.lane && ( (!enemies[i]._isTruck && Mathf.Abs(enemies[i]._container.transform.position.z - _container.transform.position.z) <= SAFE_INTERVAL) ||
							( enemies[i]._isTruck && Mathf.Abs(enemies[i]._container.transform.position.z - _container.transform.position.z) <= SAFE_INTERVAL * 2.0f) )
							){
							_anotherCarApproaching = true;
							break;							
						}
					}
				}				
			}
			 
			if(!_anotherCarApproaching){
				_accelerate = true;
			}else{
				if(_anotherCarApproaching){
					_accelerate = false;
				}
			}


			//Checking if it's time to change lane:						
			if(container.transform.position.z < COP_START_TURNING_POSITION){
				if(_turnInterval == 0){
					// A blocked cop always tries to change lane; an unblocked one tries with a 40%
					// chance on each such frame.
					if(_anotherCarApproaching || Random.value <= 0.4f){							
						if(!_changingLane && !_calculatedLaneChangePossibility){
							_newLane = CustomTerrain.getOtherNearestLane(this.lane);
							_ableToChangeLane = true;
														
							//1) Checking some environment objects:
							if(
								(pitObject0.gameObject.active && pitObject0.lane == _newLane) || 
								(pitObject1.gameObject.active && pitObject1.lane == _newLane) 
								){
								_ableToChangeLane = false;
							}
							
							//2) Checking enemies:
							for(int i = 0; i < enemies.Count; i++){
								if(enemies[i].gameObject.active && enemies[i] != this){												
									if(
										enemies[i].lane == _newLane && 
											( 
												(!enemies[i]._isTruck && Mathf.Abs(enemies[i]._container.transform.position.z - _container.transform.position.z) <= SAFE_INTERVAL + OUTRUN_OFFSET) || 
												(enemies[i]._isTruck && Mathf.Abs(enemies[i]._container.transform.position.z - _container.transform.position.z) <= SAFE_INTERVAL * 2.0f + OUTRUN_OFFSET)
											) || 										
										(enemies[i]._isCop && enemies[i]._newLane == _newLane)
									){											
										_ableToChangeLane = false;
										break;											
									}
								}
							}
																			
							_calculatedLaneChangePossibility = true;
						}
					}
				}
			}
			
			// A refused check clears the calculated flag, so the check can run again on a later
			// frame instead of waiting for a change that never starts.
			if(!_changingLane){
				if(_ableToChangeLane && _calculatedLaneChangePossibility){
					_changingLane = true;
				}else{
					if(!_ableToChangeLane && _calculatedLaneChangePossibility){
						_changingLane = false;
						_calculatedLaneChangePossibility = false;					
					}
				}
			}
			
			//Moving towards the new lane:
			if(_changingLane && _newLane > lane){
				if(CustomTerrain.getXPositionByLane(_newLane) != _container.transform.position.x){			
					// Before the midpoint between the old and new lane x the yaw grows towards
					// MAX_ROTATION; past it the yaw falls back to 0, and only then does the change
					// complete.
					if((CustomTerrain.getXPositionByLane(lane) + CustomTerrain.getXPositionByLane(_newLane)) * 0.5f > _container.transform.position.x){
						if(_rotationY < MAX_ROTATION){
							_rotationY += ROTATION_STEP * deltaTime;
						}else{
							_rotationY = MAX_ROTATION;
						}					
					}else{
						if(_rotationY > 0.0f){
							_rotationY -= ROTATION_STEP * deltaTime;
						}else{
							completeLaneChange();
						}
					}	
					// The lateral step is MAX_SPEED * 0.025 = 0.015 per deltaTime unit, measured
					// in the gizmo's space.
					_container.transform.Translate(MAX_SPEED * 0.025f * deltaTime, 0.0f, 0.0f, _gizmo);
				}
			}
			
			// Mirror of the branch above for moving to a lower lane, with negative yaw and a
			// negative step.
			if(_changingLane && _newLane < lane){
				if(CustomTerrain.getXPositionByLane(_newLane) != _container.transform.position.x){			
					if((CustomTerrain.getXPositionByLane(lane) + CustomTerrain.getXPositionByLane(_newLane)) * 0.5f < _container.transform.position.x){
						if(_rotationY > -MAX_ROTATION){
							_rotationY -= ROTATION_STEP * deltaTime;
						}else{
							_rotationY = -MAX_ROTATION;
						}					
					}else{
						if(_rotationY < 0.0f){
							_rotationY += ROTATION_STEP * deltaTime;
						}else{
							completeLaneChange();
						}
					}	
					_container.transform.Translate(-MAX_SPEED * 0.025f * deltaTime, 0.0f, 0.0f, _gizmo);
				}
			}	

			// Yaw is set absolutely each frame from _rotationY; z motion uses the cop's speed
			// minus the motorcycle speed, as in the normal branch.
			_container.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);			
			_container.transform.Translate(Mathf.Sin(_container.transform.rotation.y) * _speed * 2.5f * deltaTime, 0.0f, (-motorcycleSpeed + _speed) * deltaTime, _gizmo);
		}else{
			//Normal enemies:
			_container.transform.Translate(0.0f, 0.0f, (-motorcycleSpeed + _speed) * deltaTime);
		}
	}

	/// <summary>
	/// Writing _lane directly, not through the lane property, leaves the container at the x the
	/// steering reached instead of snapping it with new jitter.
	/// </summary>
	private void completeLaneChange(){		
		_lane = _newLane;
		_newLane = -1;
		_anotherCarApproaching = false;
		 _changingLane = false;
		 _ableToChangeLane = false;
		 _calculatedLaneChangePossibility = false;
		_rotationY = 0.0f;
		_turnInterval = INITIAL_TURN_INTERVAL;
	}
	
	/// <summary>
	/// Clears movement and lane-change state and restarts the turn countdown; flare colours and
	/// scales keep their current values.
	/// </summary>
	public void resetCopValues(){
		_accelerate = true;
		_speed = MAX_SPEED;
		_ableToChangeLane = false;
		_calculatedLaneChangePossibility = false;
		_changingLane = false;
		_newLane = -1;
		_anotherCarApproaching = false;		
		_rotationY = 0.0f;
		_turnInterval = INITIAL_TURN_INTERVAL;
		_leftFlareUp = true;
	}
	
	public void resetEnemyValues(){
		_speed = MIN_SPEED;		
		resetHittable();
	}
	
	/// <summary>
	/// Returns a hittable vehicle to a kinematic trigger with no gravity and clears the rotation
	/// left by physics.
	/// </summary>
	public void resetHittable(){
		if (hittable) {
			_container.transform.rotation  = Quaternion.Euler (0.0f, 0.0f, 0.0f);		
			rigB.isKinematic = true;
			rigB.useGravity = false;
			colliders [0].isTrigger = true;
		}
	}

	/// <summary>
	/// Same as resetHittable but keeps the container's current rotation.
	/// </summary>
	public void resetHittableGO(){		
		if (hittable) {		
			rigB.isKinematic = true;
			rigB.useGravity = false;
			colliders [0].isTrigger = true;
		}
	}

	//Interface implementation:	
	public float speed{
		get{
			return _speed;
		}
	}
	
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
}
