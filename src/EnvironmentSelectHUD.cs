using UnityEngine;

// SKELETON: to be replaced.
public class EnvironmentSelectHUD : MonoBehaviour
{
	public MenuLogic _menuLogic = null;
	public void init( ref UIText text, ref UIToolkit mainToolkit, ref UIToolkit additionalToolkit, ref UIToolkit additionalToolkit2, ref UIToolkit y8Toolkit ) { }
	public void setVisibility( bool visible ) { }
	public void setNewIndex( int index ) { }
}
