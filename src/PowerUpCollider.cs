/*
 * Applies a power-up when a collider carrying MotorcycleCollider enters it. A coin adds score and
 * a coin count; a health pack adds health. Either way the pickup is hidden. Any collider staying
 * inside starts the alpha fade.
 */
using UnityEngine;

public class PowerUpCollider : MonoBehaviour {

	public PowerUp _powerUp;

    private Motorcycle _motorcycle;

    private GameLogic _gameLogic;

    private void Start()
    {
        _gameLogic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
    }

	
	private void OnTriggerEnter( Collider other )
	{
       
		
        // The motorcycle is found through the entering collider, so only bodies carrying
        // MotorcycleCollider collect.
        if (other.GetComponent("MotorcycleCollider"))
        {
            MotorcycleCollider _motorcycleCollider = other.GetComponent("MotorcycleCollider") as MotorcycleCollider;
            _motorcycle = _motorcycleCollider._motorcycle;
            if(_powerUp._isCoin)
            {
                _powerUp.gameObject.SetActiveRecursively(false);
                _gameLogic._score += PowerUp.COIN_POINTS;
                _gameLogic._coinsCollected += 1;
                _motorcycle.GetComponent<AudioSource>().PlayOneShot(_motorcycle._au_coinSound,0.3f);
            }else if(_powerUp._isHealthPack)
            {
                _powerUp.gameObject.SetActiveRecursively(false);
                // The pack is hidden even when health is below 0.0010001, and in that case it adds
                // no health and plays no sound.
                if (_motorcycle.health >= 0.0010001f)
                {
                    _motorcycle.health += PowerUp.HEALTH_PACK_POINTS;
                    _motorcycle.GetComponent<AudioSource>().PlayOneShot(_motorcycle._au_healthSound,1.5f);
                }
            }
			
			
        }
    }
	
	private void OnTriggerStay( Collider other )
	{
        // Runs for any overlapping collider, not only the motorcycle, and on every physics step of
        // the overlap.
        _powerUp.startHidingWithAlpha();
	}
}
