using UnityEngine;

// SKELETON: to be replaced.
public class MainMenuHUD : MonoBehaviour
{
	public MenuLogic _menuLogic = null;
	public void init( ref UIText text, ref UIToolkit mainToolkit, ref UIToolkit y8Toolkit ) { }
	public void setVisibility( bool visible ) { }
	public void showGKButtons() { }
}
