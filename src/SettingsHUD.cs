using UnityEngine;

// SKELETON: to be replaced.
public class SettingsHUD : MonoBehaviour
{
	public MenuLogic _menuLogic = null;
	public void init( ref UIText text, ref UIToolkit mainToolkit ) { }
	public void setVisibility( bool visible ) { }
}
