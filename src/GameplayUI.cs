using UnityEngine;

// SKELETON: to be replaced.
public class GameplayUI : MonoBehaviour
{
	public LoseMenu _loseMenu;
	public void init() { }
	public void setActiveLayer( int layer ) { }
	public void ingameCustomUpdate( int health, int coins, int score, float speed, bool brakeEnabled ) { }
}
public class LoseMenu
{
	public void setParameters( int score, int coins, bool newBikeAvailable ) { }
}
