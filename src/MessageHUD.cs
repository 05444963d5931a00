/*
 * Shows a fixed "not enough coins" message with a back button that returns to the screen recorded
 * in MenuUI._previousLayer. init must run after _menuLogic is assigned, because it reads
 * screen_size to scale the text and button; MenuUI.setActiveLayer then toggles visibility.
 */
using UnityEngine;

public class MessageHUD : MonoBehaviour
{
	public MenuLogic _menuLogic					= null;

	UITextInstance	_messageText  	= null;
	
	UIZoomButton 	_backButton		= null;
	UIZoomButton 	_buyButton		= null;
	
	private float screen_size;
	
	public void init( ref UIText text, ref UIToolkit mainToolkit )
	{
		screen_size = _menuLogic.screen_size;

		
		_messageText = text.addTextInstance("YOU DON'T HAVE\n ENOUGH COINS\n TO BUY.", 0, 0);
		_messageText.textScale = 1f* screen_size;
		_messageText.alignMode = UITextAlignMode.Center;
		_messageText.positionFromCenter(-0.2f, 0);
		
		_backButton	= UIZoomButton.create( mainToolkit, "btn_back.png", "btn_back.png", 0, 0 );
		_backButton.initialScale = new Vector3(screen_size,screen_size,1);
		_backButton.scale = new Vector3(screen_size, screen_size, 1);
		_backButton.positionFromCenter( 0.30f, 0f );
		_backButton.onTouchUpInside += (UIButton sender) => backButtonClick( sender ); 
	} // init
		
	void backButtonClick(UIButton sender)
	{
		// Because the shop and message screens never overwrite _previousLayer, this returns to the
		// screen that was open before either of them.
		_menuLogic._menuUI.setActiveLayer( MenuUI._previousLayer );
	} // backButtonClick
	
	void buyButtonClick(UIButton sender)
	{
		_menuLogic._menuUI.setActiveLayer( MenuUI.LAYER_SHOP );
	} // buyButtonClick
	
	public void setVisibility( bool visible )
	{		
		_backButton.hidden	= !visible;
		_messageText.hidden = !visible;
	} // setVisibility
}
