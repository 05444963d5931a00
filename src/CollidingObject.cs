using UnityEngine;

/// <summary>
/// What MotorcycleCollider reads of anything the bike can hit: its own speed and mass, the
/// container that carries it and its colliders.
/// </summary>
public interface CollidingObject
{
	float speed { get; }
	float mass { get; }
	GameObject container { get; }
	Collider[] colliders { get; }
}
