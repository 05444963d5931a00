/*
 * Turns the motorcycle's contacts with enemies, palms and other environment objects into damage
 * and knockback. OnTriggerEnter only plays the hit sound and a spark burst. OnTriggerStay applies
 * the physics on every step of overlap and marks hit statistics in GameLogic. OnCollisionStay
 * takes a flat 0.5 health per step, then passes the collider to OnTriggerStay, so solid contacts
 * get both. Nothing runs while GameLogic is paused, and health at or below 0 sets
 * _advancedHitPlay.
 */
using UnityEngine;



public class MotorcycleCollider : MonoBehaviour {

	public Motorcycle _motorcycle;

    /// <summary>
    /// Keeps the square-rooted collision terms small; see the worked numbers at the health update.
    /// </summary>
    public const float COLLISION_STRENGTH_MULTIPLIER = 0.00005f;
    public const float AFTER_COLLISION_MULTIPLIER = 75f;

    private ParticleSystem _sparksPrefab;
    private ParticleSystem _sparks;

    private GameLogic _gameLogic;

    private void Start()
    {
        // Looked up once, and every handler then reads isPaused from it.
        _gameLogic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
        // Sparks come from Resources/SparksBurst; each burst's GameObject is destroyed after 0.5 s.
        _sparksPrefab = Resources.Load("SparksBurst",typeof(ParticleSystem)) as ParticleSystem;
    }
	
	private void OnTriggerEnter( Collider other )
	{
        if (!_gameLogic.isPaused)
        {
            bool isEnterableObject = false;
            // Components are matched by type name, so only these three collider types count as
            // hits; power-ups and other colliders are ignored.
            if (other.GetComponent("EnemyCollider")||
                other.GetComponent("PalmCollider") ||
                other.GetComponent("OtherEnvironmentObjectCollider"))
            {
                isEnterableObject = true;
            }

            if (isEnterableObject)
            {
                _motorcycle.GetComponent<AudioSource>().PlayOneShot(_motorcycle._au_hitSound,0.5f);
				
				
				_sparks = Instantiate(_sparksPrefab) as ParticleSystem;
                _sparks.transform.position = _motorcycle._container.transform.position;
                Destroy(_sparks.gameObject,0.5f);
				
            }
        }
    }
	
	private void OnCollisionStay(Collision collision)
	{
		if (_gameLogic.isPaused) return;
		_motorcycle.health -= 0.5f;
		
		
		if(_motorcycle.health <= 0)
		{
			_motorcycle._advancedHitPlay = true;
		}
		
		
		// Passes the collider on so a solid contact also gets the full knockback and scaled damage
		// each step.
		OnTriggerStay(collision.collider);
	}
	
	private void OnTriggerStay( Collider other )
	{
		
        if (!_gameLogic.isPaused)
        {
            // Each branch takes the object that the collider component links to, whose speed, mass
            // and container feed the formulas below.
            CollidingObject _collidingObject = null;
            bool didHit = false;
            if (other.GetComponent("EnemyCollider"))
            {
                EnemyCollider _enemyCollider = other.GetComponent("EnemyCollider") as EnemyCollider;
                _collidingObject = _enemyCollider._enemy;
                didHit = true;
            }
            else if (other.GetComponent("OtherEnvironmentObjectCollider"))
            {
                OtherEnvironmentObjectCollider _otherEnvironmentObjectCollider = other.GetComponent("OtherEnvironmentObjectCollider") as OtherEnvironmentObjectCollider;
                _collidingObject = _otherEnvironmentObjectCollider._otherEnvironmentObject;
                didHit = true;
            }
            else if (other.GetComponent("PalmCollider"))
            {
                PalmCollider _palmCollider = other.GetComponent("PalmCollider") as PalmCollider;
                _collidingObject = _palmCollider._palm;
                didHit = true;
            }

            if (_collidingObject is Enemy)
            {
                ((Enemy)_collidingObject).setNoKinematic();
            }

            if (didHit)
            {
                // Any hit resets the hit-free distance and records the distance covered at this
                // hit.
                _gameLogic._milesWithoutHit = 0;
                _gameLogic._lastHitMile = _motorcycle._coveredDistance;

				if(_collidingObject is Enemy && ((Enemy)_collidingObject)._isCop)
				{
					_gameLogic._hitTheCop = true;
				}
				
				
				
				
                float _speedMultipler = _motorcycle._speed - _collidingObject.speed;
                float _massMultipler = _motorcycle._mass - _collidingObject.mass;


                // Equals 1 when both forward z components have the same magnitude. A difference of
                // 0.5 gives 1/1.5² ≈ 0.44, and dividing by it makes non-parallel hits stronger.
                float _parallelMultipler = Mathf.Pow(1/(Mathf.Abs(Mathf.Abs(_motorcycle._container.transform.forward.z) - Mathf.Abs(_collidingObject.container.transform.forward.z))+1),2);

                // Direction from the motorcycle to the other object in degrees in the x-z plane; a
                // magnitude of 90 or less means the object lies on the +x side.
                float _collisionAngle = 180 * (Mathf.Atan2(other.transform.position.z - _motorcycle._container.transform.position.z,
                    other.transform.position.x - _motorcycle._container.transform.position.x))
                    / Mathf.PI;
				
                // With a speed gap of 20, a mass gap of 100 and parallelism 1: √(20·100·0.00005) ≈
                // 0.316, so damage is 0.316·50 ≈ 15.8 times _hitRatio.
                float _collisionMultiplier = Mathf.Sqrt(Mathf.Abs(_speedMultipler) * Mathf.Abs(_massMultipler) / _parallelMultipler * COLLISION_STRENGTH_MULTIPLIER);
				// Same inputs with the speed term damped: √(√10·100·0.00005) ≈ 0.126, which gives
				// a yaw of about -9.4 degrees after the 75 multiplier.
				float _knockbackMultiplier = Mathf.Sqrt(Mathf.Sqrt(Mathf.Abs(_speedMultipler)*0.5f) * Mathf.Abs(_massMultipler) / _parallelMultipler * COLLISION_STRENGTH_MULTIPLIER);
				
				
				
                // Resets both rotations so each step's knockback replaces the previous one instead
                // of adding to it.
                _motorcycle._rotationY = 0.0f;
                _motorcycle._rotationZ = 0.0f;

                if (Mathf.Abs(_collisionAngle) <= 90 && Mathf.Abs(_collisionAngle) >= -90)
                {
                    _motorcycle._rotationY = -_knockbackMultiplier * AFTER_COLLISION_MULTIPLIER;
					
					// The quad and both snow bikes lean only half as much after a hit.
					if(Motorcycle._type != Motorcycle.TYPE_QUADRO && Motorcycle._type != Motorcycle.TYPE_SNOW1 && Motorcycle._type != Motorcycle.TYPE_SNOW2)
						_motorcycle._rotationZ = _knockbackMultiplier * AFTER_COLLISION_MULTIPLIER;
					else
						_motorcycle._rotationZ = _knockbackMultiplier * AFTER_COLLISION_MULTIPLIER * 0.5f;
						
                    // The push is measured in the _gizmo transform's space, moving the bike away
                    // from the object's side.
                    _motorcycle._container.transform.Translate(-_knockbackMultiplier, 0, 0, _motorcycle._gizmo);


                    
					
					
                }else{
                    _motorcycle._rotationY = _knockbackMultiplier * AFTER_COLLISION_MULTIPLIER;
					
					
					if(Motorcycle._type != Motorcycle.TYPE_QUADRO && Motorcycle._type != Motorcycle.TYPE_SNOW1 && Motorcycle._type != Motorcycle.TYPE_SNOW2)
						_motorcycle._rotationZ = -_knockbackMultiplier * AFTER_COLLISION_MULTIPLIER;
					else
	                    _motorcycle._rotationZ = -_knockbackMultiplier * AFTER_COLLISION_MULTIPLIER * 0.5f;
						
						
                    _motorcycle._container.transform.Translate(_knockbackMultiplier, 0, 0, _motorcycle._gizmo);


                }

                // Scaled damage comes on top of the flat 0.5 that OnCollisionStay takes for solid
                // contacts.
                _motorcycle.health -= _collisionMultiplier * 50 * _motorcycle._hitRatio;

                if (_motorcycle.health <= 0)
                {
                    _motorcycle._advancedHitPlay = true;
                }
            }
        }
    }
}
