/*
 * Points a collider at its palm, which MotorcycleCollider reads on contact.
 */
using UnityEngine;

public class PalmCollider : MonoBehaviour {

	public Palm _palm;
}
