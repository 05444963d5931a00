/*
 * Builds the menu's credits screen and switches it on and off. init makes one centred multi-line
 * text and a back button, both sized by MenuLogic's screen_size. setVisibility shows or hides the
 * two together, and the back button hands control to MenuUI's main-menu layer.
 */
using UnityEngine;

/// <summary>
/// Credits screen: a block of credits text and a back button to the main menu.
/// </summary>
public class CreditsHUD : MonoBehaviour
{
	public MenuLogic _menuLogic					= null;

	UITextInstance	_creditsText	= null;

	UIZoomButton	_backButton		= null;

	private float screen_size;

	public void init( ref UIText text, ref UIToolkit mainToolkit )
	{
		// screen_size is read from _menuLogic, so _menuLogic must be set before init runs;
		// Scenes.hud sets it when the menu scene is built.
		screen_size = _menuLogic.screen_size;

		_creditsText = text.addTextInstance( "DESIGN\nTHE DESIGN TEAM\n\nPROGRAMMING\nTHE PROGRAMMING TEAM\n\nART\nTHE ART TEAM\n\nMUSIC\nTHE MUSIC TEAM\n\nTHANKS FOR PLAYING", 0, 0 );
		_creditsText.textScale = 0.7f * screen_size;
		_creditsText.alignMode = UITextAlignMode.Center;
		_creditsText.positionFromCenter( -0.1f, 0 );

		_backButton = UIZoomButton.create( mainToolkit, "btn_back.png", "btn_back.png", 0, 0 );
		// initialScale and scale are both set to the same screen-sized value, as on the other menu
		// buttons.
		_backButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_backButton.scale = new Vector3( screen_size, screen_size, 1 );
		_backButton.positionFromCenter( 0.35f, 0f );
		_backButton.onTouchUpInside += (UIButton sender) => backButtonClick( sender );
	} // init

	void backButtonClick(UIButton sender)
	{
		_menuLogic._menuUI.setActiveLayer( MenuUI.LAYER_MAIN_MENU );
	} // backButtonClick

	public void setVisibility( bool visible )
	{
		_creditsText.hidden = !visible;
		_backButton.hidden = !visible;
	} // setVisibility
}
