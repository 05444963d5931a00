/*
 * Switches the menu scene between screens by showing one HUD, hiding the others, picking which
 * background pieces are active and toggling ads. init must run before any switching: it builds one
 * shared UIText on the main toolkit, hands it and the toolkits to every HUD, and saves the fade
 * overlay's colour. Update runs a two-phase full-screen fade that goes opaque, calls
 * _menuLogic.changeEnvironment while the screen is covered, then clears again. setActiveLayer
 * keeps the screen being left in the static _previousLayer so that dialog screens can return to
 * it.
 */
using UnityEngine;

public class MenuUI : MonoBehaviour 
{
	/// <summary>
	/// Layer ids are plain ints matched by the switch in setActiveLayer; a value with no case
	/// changes no visibility but is still stored as _activeLayer.
	/// </summary>
	public const int LAYER_MAIN_MENU			= 1;
	public const int LAYER_MOTORCYCLE_SELECT	= 2;
	public const int LAYER_CREDITS				= 3;
	public const int LAYER_ACHIEVEMENTS			= 4;
	public const int LAYER_ENVIRONMENT_SELECT	= 5;
	public const int LAYER_DAILY_REWARD			= 6;
	public const int LAYER_SHOP					= 7;
	public const int LAYER_MESSAGE				= 8;
	public const int LAYER_SPLASH				= 9;
	public const int LAYER_SETTINGS				= 10;
	public const int LAYER_SAVES				= 11;
	

	public MenuLogic	_menuLogic			= null;
	
	//toolkit
	public UIToolkit _mainToolkit	= null;
	/// <summary>
	/// Only the environment select HUD receives the two additional environment toolkits.
	/// </summary>
	public UIToolkit _additionalEnvironmentToolkit 	= null;
	public UIToolkit _additionalEnvironmentToolkit2 = null;
	/// <summary>
	/// Passed to the main menu, environment select and saves HUDs as well as the main toolkit.
	/// </summary>
	public UIToolkit _y8Toolkit 	= null;
	
	//text
	public UIText _text = null;
	
	//HIUD objects
	public MainMenuHUD	    	_mainMenuHUD			= null;
	public MotorcycleSelectHUD 	_motorcycleSelectHUD	= null;
	public CreditsHUD			_creditsHUD				= null;
	public AchievementsHUD		_achievementsHUD		= null;
	public EnvironmentSelectHUD	_environmentSelectHUD	= null;
	public DailyRewardHUD		_dailyRewardHUD			= null;
	public ShopHUD				_shopHUD				= null;
	public MessageHUD			_messageHUD				= null;
	public SettingsHUD			_settingsHUD			= null;
	public SavesHUD				_savesHUD				= null;
		
	//gui
	public GameObject _splashScreen 	= null;
	public GUITexture _fullBackground 	= null;
	public GUITexture _topBackground 	= null;
	public GUITexture _bottomBackground = null;

	//fade background
	public GUITexture	_fullFadeBackground			= null;
	/// <summary>
	/// Working copy of the overlay colour; Update changes its alpha here and then writes the whole
	/// struct back, because editing the color property's returned copy would not reach the
	/// GUITexture.
	/// </summary>
	Color				_fullFadeBackgroundColor;
	/// <summary>
	/// At most one of these two flags is set by the start methods; Update checks the black phase
	/// first.
	/// </summary>
	bool				_ffbFadeBlack;
	bool				_ffbFadeVisible;
	
	/// <summary>
	/// Static so other scripts can read them without a MenuUI reference, as MessageHUD does for its
	/// back button.
	/// </summary>
	public static int 	_previousLayer	= LAYER_MAIN_MENU;
	public static int 	_activeLayer	= LAYER_MAIN_MENU;

	
	
	public void init()
	{
		// Created first because every HUD init below receives this same text instance by ref.
		_text = new UIText( _mainToolkit, "moto_font", "moto_font.png" );
			
		_mainMenuHUD.init( ref _text, ref _mainToolkit, ref _y8Toolkit );
		_motorcycleSelectHUD.init( ref _text, ref _mainToolkit );
		_creditsHUD.init( ref _text, ref _mainToolkit );
		_achievementsHUD.init( ref _text, ref _mainToolkit );
		_environmentSelectHUD.init( ref _text, ref _mainToolkit, ref _additionalEnvironmentToolkit, ref _additionalEnvironmentToolkit2, ref _y8Toolkit );
		_dailyRewardHUD.init( ref _text, ref _mainToolkit );
		_shopHUD.init( ref _text, ref _mainToolkit );		
		_messageHUD.init( ref _text, ref _mainToolkit );
		_settingsHUD.init( ref _text, ref _mainToolkit );
		_savesHUD.init( ref _text, ref _mainToolkit, ref _y8Toolkit );
		
		// Keeps the overlay's inspector RGB and starting alpha, so fades only ever change alpha.
		_fullFadeBackgroundColor = _fullFadeBackground.color;
	} // init
	
	void Update()
	{
		if ( _ffbFadeBlack )
		{
			// Alpha moves 0.3 per frame, so fade speed depends on frame rate; from 0 it reads 0.3,
			// 0.6, 0.9, then 1.2, and the next frame clamps to 1 and switches phase.
			if ( _fullFadeBackgroundColor.a < 1f ) _fullFadeBackgroundColor.a += 0.3f;
			else 
			{
				_fullFadeBackgroundColor.a 	= 1.0f;
				_ffbFadeBlack				= false;
				// changeEnvironment runs once per fade, only while the overlay is fully opaque,
				// and the fade back to clear then starts without another call.
				_menuLogic.changeEnvironment();
				_ffbFadeVisible				= true;
			}
		}
		else
		if ( _ffbFadeVisible )
		{
			// Reverse of the black phase: from 1 it reads 0.7, 0.4, 0.1, -0.2, then the next frame
			// clamps to 0 and stops.
			if ( _fullFadeBackgroundColor.a > 0f ) _fullFadeBackgroundColor.a -= 0.3f;
			else
			{
				_fullFadeBackgroundColor.a 	= 0.0f;
				_ffbFadeVisible				= false;
			}
		}
		
		// Written every frame, even when no fade is running.
		_fullFadeBackground.color	= _fullFadeBackgroundColor;
	} // Update
	
	/// <summary>
	/// Clearing the visible flag stops a fade-in in progress; the fade to black continues from the
	/// current alpha rather than from 0.
	/// </summary>
	public void startFadingBlack()
	{
		_ffbFadeBlack	= true;
		_ffbFadeVisible	= false;
	} // startFadingBlack
	
	/// <summary>
	/// Fades the overlay out from its current alpha without calling changeEnvironment.
	/// </summary>
	public void startFadingVisible()
	{
		_ffbFadeBlack	= false;
		_ffbFadeVisible	= true;
	} // startFadingVisible
		
	public void setActiveLayer( int layer )
	{
		// Shop and message act as overlays: leaving them does not overwrite _previousLayer. For
		// main menu, then shop, then message, _previousLayer is set to main menu on the first call
		// and kept on the second, so the message back button returns to the main menu. Calling
		// with the current layer makes _previousLayer equal to it.
		if (_activeLayer != LAYER_SHOP && _activeLayer != LAYER_MESSAGE)
		{
			_previousLayer = _activeLayer;
		}
		// Each case sets all ten HUDs explicitly, so the result does not depend on which screen
		// was showing before.
		switch ( layer )
		{
			case LAYER_MAIN_MENU:
				Debug.Log("MenuUI:setActiveLayer LAYER_MAIN_MENU");
				_mainMenuHUD.setVisibility( true );
				_motorcycleSelectHUD.setVisibility( false );
				_creditsHUD.setVisibility( false );
				_achievementsHUD.setVisibility( false );
				_environmentSelectHUD.setVisibility( false );
				_dailyRewardHUD.setVisibility( false );
				_shopHUD.setVisibility(false);
				_messageHUD.setVisibility(false);
				
				_fullBackground.gameObject.SetActiveRecursively( true );
				_topBackground.gameObject.SetActiveRecursively( false );
				_bottomBackground.gameObject.SetActiveRecursively( false );
				_splashScreen.SetActiveRecursively( false );
				
				_savesHUD.setVisibility(false);
				_settingsHUD.setVisibility( false );

				// isMainMenu is false only for motorcycle select; the message and splash cases
				// leave it unchanged.
				_menuLogic.isMainMenu = true;
				// Ads are hidden on motorcycle select, credits, environment select and saves, and
				// left untouched by splash.
				AdsManager.show();
			break;
			
			case LAYER_MOTORCYCLE_SELECT:
				_mainMenuHUD.setVisibility( false );
				_motorcycleSelectHUD.setVisibility( true );
				_creditsHUD.setVisibility( false );
				_achievementsHUD.setVisibility( false );
				_environmentSelectHUD.setVisibility( false );
				_dailyRewardHUD.setVisibility( false );
				_shopHUD.setVisibility(false);
				_messageHUD.setVisibility(false);
				
				// Motorcycle and environment select use the top and bottom strips; the other menu
				// screens use the full background.
				_fullBackground.gameObject.SetActiveRecursively( false );
				_topBackground.gameObject.SetActiveRecursively( true );
				_bottomBackground.gameObject.SetActiveRecursively( true );
				_splashScreen.SetActiveRecursively( false );

				_savesHUD.setVisibility(false);
				_settingsHUD.setVisibility( false );

				_menuLogic.isMainMenu = false;
				AdsManager.hide();
			break;
			
			case LAYER_CREDITS:
				_mainMenuHUD.setVisibility( false );
				_motorcycleSelectHUD.setVisibility( false );
				_creditsHUD.setVisibility( true );
				_achievementsHUD.setVisibility( false );
				_environmentSelectHUD.setVisibility( false );
				_dailyRewardHUD.setVisibility( false );
				_shopHUD.setVisibility(false);
				_messageHUD.setVisibility(false);
				
				_fullBackground.gameObject.SetActiveRecursively( true );
				_topBackground.gameObject.SetActiveRecursively( false );
				_bottomBackground.gameObject.SetActiveRecursively( false );
				_splashScreen.SetActiveRecursively( false );

				_savesHUD.setVisibility(false);
				_settingsHUD.setVisibility( false );
				_menuLogic.isMainMenu = true;
				AdsManager.hide();
			break;
			
			case LAYER_ACHIEVEMENTS:
				_mainMenuHUD.setVisibility( false );
				_motorcycleSelectHUD.setVisibility( false );
				_creditsHUD.setVisibility( false );
				_achievementsHUD.setVisibility( true );
				_environmentSelectHUD.setVisibility( false );
				_dailyRewardHUD.setVisibility( false );
				_shopHUD.setVisibility(false);
				_messageHUD.setVisibility(false);
				
				_fullBackground.gameObject.SetActiveRecursively( true );
				_topBackground.gameObject.SetActiveRecursively( false );
				_bottomBackground.gameObject.SetActiveRecursively( false );
				_splashScreen.SetActiveRecursively( false );

				_savesHUD.setVisibility(false);
				_settingsHUD.setVisibility( false );
				_menuLogic.isMainMenu = true;
				AdsManager.show();
			break;

			case LAYER_ENVIRONMENT_SELECT:
				_mainMenuHUD.setVisibility( false );
				_motorcycleSelectHUD.setVisibility( false );
				_creditsHUD.setVisibility( false );
				_achievementsHUD.setVisibility( false );
				_environmentSelectHUD.setVisibility( true );
				_dailyRewardHUD.setVisibility( false );
				_shopHUD.setVisibility(false);
				_messageHUD.setVisibility(false);

				_fullBackground.gameObject.SetActiveRecursively( false );
				_topBackground.gameObject.SetActiveRecursively( true );
				_bottomBackground.gameObject.SetActiveRecursively( true );
				_splashScreen.SetActiveRecursively( false );

				_savesHUD.setVisibility(false);
				_settingsHUD.setVisibility( false );
				_menuLogic.isMainMenu = true;
				AdsManager.hide();
			break;
			
			case LAYER_DAILY_REWARD:
				_mainMenuHUD.setVisibility( false );
				_motorcycleSelectHUD.setVisibility( false );
				_creditsHUD.setVisibility( false );
				_achievementsHUD.setVisibility( false );
				_environmentSelectHUD.setVisibility( false );
				_dailyRewardHUD.setVisibility( true );
				_shopHUD.setVisibility(false);
				_messageHUD.setVisibility(false);
				
				_fullBackground.gameObject.SetActiveRecursively( true );
				_topBackground.gameObject.SetActiveRecursively( false );
				_bottomBackground.gameObject.SetActiveRecursively( false );
				_splashScreen.SetActiveRecursively( false );
				
				_savesHUD.setVisibility(false);
				_settingsHUD.setVisibility( false );
				_menuLogic.isMainMenu = true;
				AdsManager.show();
			break;
			
			case LAYER_SHOP:
				_mainMenuHUD.setVisibility( false );
				_motorcycleSelectHUD.setVisibility( false );
				_creditsHUD.setVisibility( false );
				_achievementsHUD.setVisibility( false );
				_environmentSelectHUD.setVisibility( false );
				_dailyRewardHUD.setVisibility( false );
				_shopHUD.setVisibility(true);
				_messageHUD.setVisibility(false);
				
				_fullBackground.gameObject.SetActiveRecursively( true );
				_topBackground.gameObject.SetActiveRecursively( false );
				_bottomBackground.gameObject.SetActiveRecursively( false );
				_splashScreen.SetActiveRecursively( false );
				
				_savesHUD.setVisibility(false);
				_settingsHUD.setVisibility( false );
				_menuLogic.isMainMenu = true;
				AdsManager.show();
			break;

			case LAYER_SETTINGS:
				_mainMenuHUD.setVisibility( false );
				_motorcycleSelectHUD.setVisibility( false );
				_creditsHUD.setVisibility( false );
				_achievementsHUD.setVisibility( false );
				_environmentSelectHUD.setVisibility( false );
				_dailyRewardHUD.setVisibility( false );
				_shopHUD.setVisibility( false );
				_messageHUD.setVisibility(false);
				
				_fullBackground.gameObject.SetActiveRecursively( true );
				_topBackground.gameObject.SetActiveRecursively( false );
				_bottomBackground.gameObject.SetActiveRecursively( false );
				_splashScreen.SetActiveRecursively( false );
				
				_settingsHUD.setVisibility( true );
								_savesHUD.setVisibility(false);

				_menuLogic.isMainMenu = true;
				AdsManager.show();
			break;			
			
			// No isMainMenu write here, so the value set by the screen underneath stays in effect.
			case LAYER_MESSAGE:
				_mainMenuHUD.setVisibility( false );
				_motorcycleSelectHUD.setVisibility( false );
				_creditsHUD.setVisibility( false );
				_achievementsHUD.setVisibility( false );
				_environmentSelectHUD.setVisibility( false );
				_dailyRewardHUD.setVisibility( false );
				_shopHUD.setVisibility(false);
				_messageHUD.setVisibility(true);
				
				_fullBackground.gameObject.SetActiveRecursively( true );
				_topBackground.gameObject.SetActiveRecursively( false );
				_bottomBackground.gameObject.SetActiveRecursively( false );
				_splashScreen.SetActiveRecursively( false );
				
				_settingsHUD.setVisibility( false );
				_savesHUD.setVisibility( false );

				AdsManager.show();
			break;
			
			// Splash turns off all three backgrounds and activates only the splash object.
			case LAYER_SPLASH:
				_mainMenuHUD.setVisibility( false );
				_motorcycleSelectHUD.setVisibility( false );
				_creditsHUD.setVisibility( false );
				_achievementsHUD.setVisibility( false );
				_environmentSelectHUD.setVisibility( false );
				_dailyRewardHUD.setVisibility( false );
				_shopHUD.setVisibility(false);
				_messageHUD.setVisibility(false);
				
				_fullBackground.gameObject.SetActiveRecursively( false );
				_topBackground.gameObject.SetActiveRecursively( false );
				_bottomBackground.gameObject.SetActiveRecursively( false );
				_splashScreen.SetActiveRecursively( true );

				_savesHUD.setVisibility(false);
				_settingsHUD.setVisibility( false );


				// Needs a SplashScreen component on _splashScreen; fade is started every time this
				// layer is chosen.
				_splashScreen.GetComponent<SplashScreen>().fade();
			break;
			
			case LAYER_SAVES:
				_mainMenuHUD.setVisibility( false );
				_motorcycleSelectHUD.setVisibility( false );
				_creditsHUD.setVisibility( false );
				_achievementsHUD.setVisibility( false );
				_environmentSelectHUD.setVisibility( false );
				_dailyRewardHUD.setVisibility( false );
				_shopHUD.setVisibility(false);
				_messageHUD.setVisibility(false);
				
				_fullBackground.gameObject.SetActiveRecursively( true );
				_topBackground.gameObject.SetActiveRecursively( false );
				_bottomBackground.gameObject.SetActiveRecursively( false );
				_splashScreen.SetActiveRecursively( false );
				
				_settingsHUD.setVisibility( false );
				_savesHUD.setVisibility(true);
				
				_menuLogic.isMainMenu = true;
				AdsManager.hide();
			break;					
		}

		// Set after the switch, even for ids that matched no case.
		_activeLayer = layer;
	} // setActiveLayer	
}
