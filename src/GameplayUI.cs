/*
 * Builds and switches the in-game widgets. init creates every text from one UIText on _toolkit,
 * along with the buttons and a LoseMenu, all scaled by StoreManager's screen_size. setActiveLayer
 * hides the four groups and shows one again, and ingameCustomUpdate rewrites the play texts and
 * the brake button's state. The buttons only change flags: pause and resume set
 * GameLogic.isPaused, brake sets Motorcycle.brake, and ok marks the help as viewed, saves and
 * resumes. The pause menu's menu button reuses LoseMenu's own handler.
 */
using UnityEngine;

/// <summary>
/// In-game screens: the play HUD, pause, first-run help and the lose menu. setActiveLayer shows
/// exactly one of them, and ingameCustomUpdate refreshes the play HUD every frame.
/// </summary>
public class GameplayUI : MonoBehaviour
{
	/// <summary>
	/// The layers are numbered from 1; setActiveLayer decides what any other value shows.
	/// </summary>
	public const int LAYER_PLAY		= 1;
	public const int LAYER_PAUSE	= 2;
	public const int LAYER_LOSE		= 3;
	public const int LAYER_HELP		= 4;
	
	public GameLogic	_gameLogic		= null;
	public Motorcycle	_motorcycle		= null;
	public UIToolkit	_toolkit		= null;
	
	/// <summary>
	/// init creates this with new, so any value set before init is replaced.
	/// </summary>
	public LoseMenu		_loseMenu		= null;
	
	UIText			_text				= null;
	
	//play
	UITextInstance	_healthText			= null;
	UITextInstance	_coinsText			= null;
	UITextInstance	_scoreText			= null;
	UITextInstance	_speedText			= null;
	
	UIZoomButton	_pauseButton		= null;
	UIZoomButton	_brakeButton		= null;
	
	//pause
	UITextInstance	_pausedText			= null;
	
	UIZoomButton	_resumeButton		= null;
	UIZoomButton	_pauseMenuButton	= null;
	
	//help
	UITextInstance	_helpSteerText		= null;
	UITextInstance	_helpNitroText		= null;
	UITextInstance	_helpBrakeText		= null;
	
	UIZoomButton	_okButton			= null;
	
	private float screen_size;
	
	/// <summary>
	/// Builds every widget once, so it must run before any setActiveLayer or ingameCustomUpdate
	/// call.
	/// </summary>
	public void init()
	{
		// StoreManager.instance must already be set when init runs; buildGameplay adds no
		// StoreManager of its own.
		screen_size = StoreManager.instance.screen_size;
		
		// A single UIText serves every text on these screens and is passed by ref to LoseMenu, so
		// the lose menu's texts share the font and toolkit.
		_text = new UIText( _toolkit, "moto_font", "moto_font.png" );
		
		_loseMenu = new LoseMenu();
		_loseMenu.init( ref _text, ref _toolkit );
		
		//play
		_healthText = _text.addTextInstance("HEALTH: 0", 0, 0);
		_healthText.textScale = 0.6f * screen_size;
		_healthText.positionFromTopLeft(0.02f, 0.03f);
		
		_coinsText = _text.addTextInstance("COINS: 0", 0, 0);
		_coinsText.textScale = 0.6f * screen_size;
		_coinsText.positionFromTopLeft(0.06f, 0.03f);
		
		_scoreText = _text.addTextInstance("SCORE: 0", 0, 0);
		_scoreText.textScale = 0.6f * screen_size;
		_scoreText.positionFromTopLeft(0.10f, 0.03f);
		
		_speedText = _text.addTextInstance("SPEED: 0", 0, 0);
		_speedText.textScale = 0.6f * screen_size;
		_speedText.positionFromTopLeft(0.14f, 0.03f);
		
		_pauseButton = UIZoomButton.create( _toolkit, "btn_pause.png", "btn_pause.png", 0, 0 );
		_pauseButton.initialScale = new Vector3(screen_size, screen_size, 1);
		_pauseButton.scale = new Vector3(screen_size, screen_size, 1);
		_pauseButton.positionFromTop( 0.02f, 0.4f );
		_pauseButton.onTouchUpInside += (UIButton sender) => pauseButtonClick( sender );
		
		_brakeButton = UIZoomButton.create( _toolkit, "btn_brake.png", "btn_brake.png", 0, 0 );
		_brakeButton.initialScale = new Vector3(screen_size, screen_size, 1);
		_brakeButton.scale = new Vector3(screen_size, screen_size, 1);
		_brakeButton.positionFromBottomRight( 0.03f, 0.03f );
		// The handler only sets the brake flag; this class never clears it.
		_brakeButton.onTouchUpInside += (UIButton sender) => brakeButtonClick( sender );
		
		//pause
		_pausedText = _text.addTextInstance("PAUSED", 0, 0);
		_pausedText.textScale = 1f * screen_size;
		_pausedText.alignMode = UITextAlignMode.Center;
		_pausedText.positionFromCenter(-0.2f, 0);
		
		_resumeButton = UIZoomButton.create( _toolkit, "btn_resume.png", "btn_resume.png", 0, 0 );
		_resumeButton.initialScale = new Vector3(screen_size, screen_size, 1);
		_resumeButton.scale = new Vector3(screen_size, screen_size, 1);
		_resumeButton.positionFromCenter( 0f, 0f );
		_resumeButton.onTouchUpInside += (UIButton sender) => resumeButtonClick( sender );
		
		_pauseMenuButton = UIZoomButton.create( _toolkit, "btn_menu.png", "btn_menu.png", 0, 0 );
		_pauseMenuButton.initialScale = new Vector3(screen_size, screen_size, 1);
		_pauseMenuButton.scale = new Vector3(screen_size, screen_size, 1);
		_pauseMenuButton.positionFromCenter( 0.15f, 0f );
		// Leaving from the pause screen runs the same handler as the lose menu's menu button.
		_pauseMenuButton.onTouchUpInside += (UIButton sender) => _loseMenu.menuButtonClick( sender );
		
		//help
		_helpSteerText = _text.addTextInstance("LEFT/RIGHT ARROWS TO STEER", 0, 0);
		_helpSteerText.textScale = 0.6f * screen_size;
		_helpSteerText.alignMode = UITextAlignMode.Center;
		_helpSteerText.positionFromCenter(-0.2f, 0);
		
		_helpNitroText = _text.addTextInstance("UP ARROW FOR NITRO", 0, 0);
		_helpNitroText.textScale = 0.6f * screen_size;
		_helpNitroText.alignMode = UITextAlignMode.Center;
		_helpNitroText.positionFromCenter(-0.12f, 0);
		
		_helpBrakeText = _text.addTextInstance("BRAKE BUTTON TO SLOW DOWN", 0, 0);
		_helpBrakeText.textScale = 0.6f * screen_size;
		_helpBrakeText.alignMode = UITextAlignMode.Center;
		_helpBrakeText.positionFromCenter(-0.04f, 0);
		
		_okButton = UIZoomButton.create( _toolkit, "btn_ok.png", "btn_ok.png", 0, 0 );
		_okButton.initialScale = new Vector3(screen_size, screen_size, 1);
		_okButton.scale = new Vector3(screen_size, screen_size, 1);
		_okButton.positionFromCenter( 0.15f, 0f );
		_okButton.onTouchUpInside += (UIButton sender) => okButtonClick( sender );
	} // init
	
	/// <summary>
	/// Called by GameLogic every frame while the game runs; health is already rounded up and the
	/// speed is shown multiplied by 100.
	/// </summary>
	public void ingameCustomUpdate( int health, int coins, int score, float speed, bool brakeEnabled )
	{
		_healthText.text	= "HEALTH: " + health;
		_coinsText.text		= "COINS: " + coins;
		_scoreText.text		= "SCORE: " + score;
		// The speed is scaled by 100 and rounded, so 0.456 shows as 46.
		_speedText.text		= "SPEED: " + Mathf.RoundToInt(speed * 100);
		
		// When braking is not allowed, the button stays visible but is disabled rather than
		// hidden.
		_brakeButton.disabled = !brakeEnabled;
	} // ingameCustomUpdate
	
	void pauseButtonClick(UIButton sender)
	{
		_gameLogic.isPaused = true;
	} // pauseButtonClick
	
	void brakeButtonClick(UIButton sender)
	{
		_motorcycle.brake = true;
	} // brakeButtonClick
	
	void resumeButtonClick(UIButton sender)
	{
		_gameLogic.isPaused = false;
	} // resumeButtonClick
	
	void okButtonClick(UIButton sender)
	{
		// The viewed flag is saved at once, before play resumes.
		ProgressManager._helpViewed = true;
		ProgressManager.save();
		// Play resumes the same way as with the resume button, by clearing isPaused.
		_gameLogic.isPaused = false;
	} // okButtonClick
	
	/// <summary>
	/// The four visibility helpers each set only their own group, so setActiveLayer has to clear
	/// the others itself.
	/// </summary>
	void setPlayVisibility( bool visible )
	{
		_healthText.hidden	= !visible;
		_coinsText.hidden	= !visible;
		_scoreText.hidden	= !visible;
		_speedText.hidden	= !visible;
		_pauseButton.hidden	= !visible;
		_brakeButton.hidden	= !visible;
	} // setPlayVisibility
	
	void setPauseVisibility( bool visible )
	{
		_pausedText.hidden		= !visible;
		_resumeButton.hidden	= !visible;
		_pauseMenuButton.hidden	= !visible;
	} // setPauseVisibility
	
	void setHelpVisibility( bool visible )
	{
		_helpSteerText.hidden	= !visible;
		_helpNitroText.hidden	= !visible;
		_helpBrakeText.hidden	= !visible;
		_okButton.hidden		= !visible;
	} // setHelpVisibility
	
	public void setActiveLayer( int layer )
	{
		// Everything is hidden first and only the requested layer is shown again, so an unknown
		// layer leaves nothing on screen.
		setPlayVisibility( false );
		setPauseVisibility( false );
		setHelpVisibility( false );
		_loseMenu.setVisibility( false );
		
		switch ( layer )
		{
			case LAYER_PLAY:
				setPlayVisibility( true );
			break;
			
			case LAYER_PAUSE:
				setPauseVisibility( true );
			break;
			
			case LAYER_LOSE:
				_loseMenu.setVisibility( true );
			break;
			
			case LAYER_HELP:
				setHelpVisibility( true );
			break;
		}
	} // setActiveLayer
}
