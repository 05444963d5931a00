using UnityEngine;

/// <summary>Anything the bike can hit: MotorcycleCollider reads its speed, mass and container, GameLogic's overlap tests its colliders.</summary>
public interface CollidingObject
{
	float speed { get; }
	float mass { get; }
	GameObject container { get; }
	Collider[] colliders { get; }
}
