/*
 * Coin or health pack pickup that spins, fades in or out through its material's alpha and scrolls
 * toward the player each time customUpdate is called. The fade methods change only the stored
 * color, and customUpdate pushes that color to the renderer, so a fade becomes visible at the next
 * update.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour,CollidingObject {
	public Transform _gizmo;
	public GameObject _container;
	public MeshFilter _powerUpBody;
	private Mesh _powerUpMesh;
	public Collider[] _colliders;
	
	
	private const float ROTATION_STEP 						=2;

	public const float COIN_ARRAY_CREATION_CHANCE 			= .5f;
	public const float COIN_ARRAY_APPEAR_INTERVAL 			= 20;
	public const float COIN_APPEAR_INTERVAL 				= 2;
	public const float COIN_CREATION_DISTANCE 				= 55;
	public const float COIN_DESTROYING_DISTANCE 			= 5;
	public const int COIN_MAX_IN_A_ROW 						= 5;
	
	public const int COIN_POINTS 							= 10;
	
	public const float HEALTH_PACK_CREATION_CHANCE 			= .25f;
	public const float HEALTH_PACK_CREATION_DISTANCE 		= 55;
	public const float HEALTH_PACK_DESTROYING_DISTANCE 		= 5;
	
	public const float HEALTH_PACK_POINTS 					= 20;
	
	public bool _isCoin;
	public bool _isHealthPack;
	
	private int _lane;
	private Color _alphaColor;
	private Color[] _verticesColors;
	
	

	//Interface Methods and Properties
	public float speed{
		get{
			return 0;
		}
	}
	
	public float mass{
		get{
			return 0;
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
	
	
	public int lane{
		get{
			return _lane;
		}
		set{
			_lane=value;
			// The x position comes from CustomTerrain's lane mapping, so pickups line up with the
			// driving lanes; y and z are kept.
			_container.transform.position=new Vector3(CustomTerrain.getXPositionByLane(value),_container.transform.position.y,_container.transform.position.z);
		}
	}
	
	// Use this for initialization
	void Start () {
		// Until Start runs, the color is all zeros and fully transparent; after it, the pickup is
		// opaque grey.
		_alphaColor = new Color(.5f,.5f,.5f, 1);
	}
	
	public void startHidingWithAlpha(){
		if(_alphaColor.a>0){
			// Each call changes alpha by 0.3 times the frame delta, so calling it every frame
			// fades from 1 to 0 in about 3.3 seconds if the delta is in seconds; the check lets
			// one last step pass the bound.
			_alphaColor.a-=.3f*GameLogic._deltaTime;
		}
	}
	
	public void startShowingWithAlpha(){
		if(_alphaColor.a<1){
			_alphaColor.a+=.3f*GameLogic._deltaTime;
		}
	}
	
	public void showWithAlpha(){
		_alphaColor.a=1;
	}
	
	public void customUpdate(float motorcycleSpeed){
		if(_isCoin)
		{
			// Coins turn at twice the health-pack rate; a pickup with neither flag does not turn.
			_container.transform.Rotate(0,ROTATION_STEP*2*GameLogic._deltaTime,0);
		}
		else if(_isHealthPack)
		{
			_container.transform.Rotate(0,ROTATION_STEP*GameLogic._deltaTime,0);
		}
		
		
		
		// Renderer.material gives this object its own material instance, so fading one pickup
		// leaves the others unchanged.
		_powerUpBody.GetComponent<Renderer>().material.color = _alphaColor;
		_container.transform.Translate(0, 0, -motorcycleSpeed* GameLogic._deltaTime,_gizmo);
	}
}
