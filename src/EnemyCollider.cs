/*
 * Switches the linked enemy to non-kinematic on any trigger or collision contact.
 */
using UnityEngine;

public class EnemyCollider : MonoBehaviour {

	public Enemy _enemy;

    private void OnTriggerEnter( Collider other )
	{
		_enemy.setNoKinematic();
	}
	
	private void OnCollisionEnter( Collision collision )
	{

		_enemy.setNoKinematic();


	}
}
