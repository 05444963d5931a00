/*
 * Points a collider at its environment object, which MotorcycleCollider reads on contact.
 */
using UnityEngine;

public class OtherEnvironmentObjectCollider : MonoBehaviour {

	public OtherEnvironmentObject _otherEnvironmentObject;
}
