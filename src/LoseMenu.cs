using UnityEngine;

/// <summary>
/// End-of-round screen owned by GameplayUI: the round's score and coins, a note when a new bike can
/// be bought, and buttons to restart, go to the main menu or go to bike select.
/// </summary>
public class LoseMenu
{
	UITextInstance	_scoreText		= null;
	UITextInstance	_coinsText		= null;
	UITextInstance	_newBikeText	= null;
	
	UIZoomButton	_restartButton	= null;
	UIZoomButton	_menuButton		= null;
	UIZoomButton	_bikesButton	= null;
	
	private bool _newBikeAvailable;
	
	private float screen_size;
	
	public void init( ref UIText text, ref UIToolkit mainToolkit )
	{
		screen_size = StoreManager.instance.screen_size;
		
		_scoreText = text.addTextInstance("SCORE: 0", 0, 0);
		_scoreText.textScale = 1f * screen_size;
		_scoreText.alignMode = UITextAlignMode.Center;
		_scoreText.positionFromCenter(-0.25f, 0);
		
		_coinsText = text.addTextInstance("COINS: 0", 0, 0);
		_coinsText.textScale = 1f * screen_size;
		_coinsText.alignMode = UITextAlignMode.Center;
		_coinsText.positionFromCenter(-0.17f, 0);
		
		_newBikeText = text.addTextInstance("NEW BIKE AVAILABLE!", 0, 0);
		_newBikeText.textScale = 0.7f * screen_size;
		_newBikeText.alignMode = UITextAlignMode.Center;
		_newBikeText.positionFromCenter(-0.09f, 0);
		
		_restartButton = UIZoomButton.create( mainToolkit, "btn_restart.png", "btn_restart.png", 0, 0 );
		_restartButton.initialScale = new Vector3(screen_size, screen_size, 1);
		_restartButton.scale = new Vector3(screen_size, screen_size, 1);
		_restartButton.positionFromCenter( 0.05f, 0f );
		_restartButton.onTouchUpInside += (UIButton sender) => restartButtonClick( sender );
		
		_menuButton = UIZoomButton.create( mainToolkit, "btn_menu.png", "btn_menu.png", 0, 0 );
		_menuButton.initialScale = new Vector3(screen_size, screen_size, 1);
		_menuButton.scale = new Vector3(screen_size, screen_size, 1);
		_menuButton.positionFromCenter( 0.2f, -0.2f );
		_menuButton.onTouchUpInside += (UIButton sender) => menuButtonClick( sender );
		
		_bikesButton = UIZoomButton.create( mainToolkit, "btn_bikes.png", "btn_bikes.png", 0, 0 );
		_bikesButton.initialScale = new Vector3(screen_size, screen_size, 1);
		_bikesButton.scale = new Vector3(screen_size, screen_size, 1);
		_bikesButton.positionFromCenter( 0.2f, 0.2f );
		_bikesButton.onTouchUpInside += (UIButton sender) => bikesButtonClick( sender );
	} // init
	
	/// <summary>
	/// Called by GameLogic before the lose layer is shown; the new bike line follows the last
	/// value given here.
	/// </summary>
	public void setParameters( int score, int coins, bool newBikeAvailable )
	{
		_scoreText.text = "SCORE: " + score;
		_scoreText.positionFromCenter(-0.25f, 0);
		
		_coinsText.text = "COINS: " + coins;
		_coinsText.positionFromCenter(-0.17f, 0);
		
		_newBikeAvailable = newBikeAvailable;
	} // setParameters
	
	// Each way out sets timeScale back to 1 first, since the lose setter in GameLogic froze time.
	void restartButtonClick(UIButton sender)
	{
		Time.timeScale = 1;
		Application.LoadLevel("Gameplay");
	} // restartButtonClick
	
	/// <summary>
	/// Public, because the pause screen's menu button uses this handler too.
	/// </summary>
	public void menuButtonClick(UIButton sender)
	{
		Time.timeScale = 1;
		MenuLogic.isMainMenuSync = true;
		Application.LoadLevel("Menu");
	} // menuButtonClick
	
	void bikesButtonClick(UIButton sender)
	{
		// MenuLogic.Start reads both flags: once the splash has played, the menu opens on layer 5
		// instead of the main menu, with the bike row already placed at the current bike.
		Time.timeScale = 1;
		MenuLogic.isMainMenuSync = false;
		MenuLogic.immediateMotoSet = true;
		Application.LoadLevel("Menu");
	} // bikesButtonClick
	
	public void setVisibility( bool visible )
	{
		_scoreText.hidden		= !visible;
		_coinsText.hidden		= !visible;
		_newBikeText.hidden		= !(visible && _newBikeAvailable);
		_restartButton.hidden	= !visible;
		_menuButton.hidden		= !visible;
		_bikesButton.hidden		= !visible;
	} // setVisibility
}
