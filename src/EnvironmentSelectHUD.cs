using UnityEngine;

/// <summary>
/// Track selection screen: the picture and name of the selected environment, with prev/next,
/// buy/go and back controls; a locked one shows the padlock and its cost.
/// </summary>
public class EnvironmentSelectHUD : MonoBehaviour
{
	public MenuLogic _menuLogic					= null;

	private static string[] _environmentNames	= new string[]{"NIGHT CITY","DESERT","WINTER","SEASIDE","COUNTRYSIDE"};

	UISprite[]		_environmentSprites	= null;
	UISprite		_padlock			= null;

	UITextInstance	_nameText			= null;
	UITextInstance	_coinsText			= null;
	UITextInstance	_costText			= null;

	UIZoomButton	_prevButton			= null;
	UIZoomButton	_nextButton			= null;
	UIZoomButton	_backButton			= null;
	UIZoomButton	_goButton			= null;
	UIZoomButton	_buyButton			= null;

	int				_currentEnvironment	= 0;
	bool			_visible			= false;

	private float screen_size;

	/// <summary>
	/// The first three pictures go on additionalToolkit and the last two on additionalToolkit2;
	/// y8Toolkit is not used here.
	/// </summary>
	public void init( ref UIText text, ref UIToolkit mainToolkit, ref UIToolkit additionalToolkit, ref UIToolkit additionalToolkit2, ref UIToolkit y8Toolkit )
	{
		screen_size = _menuLogic.screen_size;

		_environmentSprites = new UISprite[_environmentNames.Length];
		for ( int i = 0; i < _environmentSprites.Length; i++ )
		{
			UIToolkit toolkit = ( i < 3 ) ? additionalToolkit : additionalToolkit2;
			_environmentSprites[i] = toolkit.addSprite( "env_" + ( i + 1 ) + ".png", 0, 0 );
			_environmentSprites[i].scale = new Vector3( screen_size, screen_size, 1 );
			_environmentSprites[i].positionFromCenter( -0.1f, 0f );
		}

		_padlock = mainToolkit.addSprite( "padlock.png", 0, 0 );
		_padlock.scale = new Vector3( screen_size, screen_size, 1 );
		_padlock.positionFromCenter( -0.1f, 0f );

		_nameText = text.addTextInstance( _environmentNames[0], 0, 0 );
		_nameText.textScale = 0.8f * screen_size;
		_nameText.alignMode = UITextAlignMode.Center;
		_nameText.positionFromTop( UIRelative.y100( _menuLogic.Top ) + 0.025f );

		_coinsText = text.addTextInstance( "COINS:", 0, 0 );
		_coinsText.textScale = 0.6f * screen_size;
		_coinsText.positionFromBottomLeft( UIRelative.y100( _menuLogic.Bottom ) + 0.25f, 0.025f );

		_costText = text.addTextInstance( "COST:", 0, 0 );
		_costText.textScale = 0.6f * screen_size;
		_costText.positionFromBottomRight( UIRelative.y100( _menuLogic.Bottom ) + 0.25f, 0.025f );

		_prevButton = UIZoomButton.create( mainToolkit, "btn_arrow_select_moto.png", "btn_arrow_select_moto.png", 0, 0 );
		_prevButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_prevButton.scale = new Vector3( screen_size, screen_size, 1 );
		_prevButton.positionFromBottomLeft( UIRelative.y100( _menuLogic.Bottom ) + 0.32f, 0.05f );
		_prevButton.eulerAngles = new Vector3( 0, 180, 0 );
		_prevButton.onTouchUpInside += (UIButton sender) => prevButtonClick( sender );

		_nextButton = UIZoomButton.create( mainToolkit, "btn_arrow_select_moto.png", "btn_arrow_select_moto.png", 0, 0 );
		_nextButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_nextButton.scale = new Vector3( screen_size, screen_size, 1 );
		_nextButton.positionFromBottomRight( UIRelative.y100( _menuLogic.Bottom ) + 0.32f, 0.05f );
		_nextButton.onTouchUpInside += (UIButton sender) => nextButtonClick( sender );

		_backButton = UIZoomButton.create( mainToolkit, "btn_back.png", "btn_back.png", 0, 0 );
		_backButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_backButton.scale = new Vector3( screen_size, screen_size, 1 );
		_backButton.positionFromBottomLeft( 0.01f, 0.01f );
		_backButton.onTouchUpInside += (UIButton sender) => backButtonClick( sender );

		// Go and buy share the bottom-right spot; setNewIndex shows one of them.
		_goButton = UIZoomButton.create( mainToolkit, "btn_go.png", "btn_go.png", 0, 0 );
		_goButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_goButton.scale = new Vector3( screen_size, screen_size, 1 );
		_goButton.positionFromBottomRight( 0.01f, 0.01f );
		_goButton.onTouchUpInside += (UIButton sender) => goButtonClick( sender );

		_buyButton = UIZoomButton.create( mainToolkit, "btn_buy.png", "btn_buy.png", 0, 0 );
		_buyButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_buyButton.scale = new Vector3( screen_size, screen_size, 1 );
		_buyButton.positionFromBottomRight( 0.01f, 0.01f );
		_buyButton.onTouchUpInside += (UIButton sender) => buyButtonClick( sender );
	} // init

	/// <summary>
	/// MenuLogic.Start calls this before init has run, so while hidden it only stores the index;
	/// setVisibility(true) lays it out.
	/// </summary>
	public void setNewIndex( int index )
	{
		_currentEnvironment = index;

		if ( _visible )
		{
			bool unlocked = ProgressManager.getEnvironmentUnlockedStatus( index );

			for ( int i = 0; i < _environmentSprites.Length; i++ )
			{
				_environmentSprites[i].hidden = ( i != index );
			}
			_nameText.text = _environmentNames[index];
			_coinsText.text = "COINS: " + ProgressManager._coins;
			_costText.text = "COST: " + ProgressManager.getEnvironmentCost( index );

			// Padlock, cost and buy appear only for a locked environment, go only for an unlocked one.
			_padlock.hidden = unlocked;
			_costText.hidden = unlocked;
			_buyButton.hidden = unlocked;
			_goButton.hidden = !unlocked;
		}
	} // setNewIndex

	// MenuLogic's setter ignores out-of-range values and calls setNewIndex itself.
	void prevButtonClick(UIButton sender)
	{
		_menuLogic.currentSelectedEnvironmentIndex--;
	} // prevButtonClick

	void nextButtonClick(UIButton sender)
	{
		_menuLogic.currentSelectedEnvironmentIndex++;
	} // nextButtonClick

	void buyButtonClick(UIButton sender)
	{
		if ( ProgressManager.buyEnvironment( _currentEnvironment ) )
		{
			setNewIndex( _currentEnvironment );
		}
		else
		{
			_menuLogic._menuUI.setActiveLayer( MenuUI.LAYER_MESSAGE );
		}
	} // buyButtonClick

	void goButtonClick(UIButton sender)
	{
		_menuLogic.isMainMenu = false;
		_menuLogic._menuUI.setActiveLayer( MenuUI.LAYER_MOTORCYCLE_SELECT );
	} // goButtonClick

	void backButtonClick(UIButton sender)
	{
		_menuLogic._menuUI.setActiveLayer( MenuUI.LAYER_MAIN_MENU );
	} // backButtonClick

	public void setVisibility( bool visible )
	{
		// Set first, so the setNewIndex call below lays out the current environment.
		_visible = visible;

		for ( int i = 0; i < _environmentSprites.Length; i++ )
		{
			_environmentSprites[i].hidden = !visible;
		}
		_padlock.hidden = !visible;
		_nameText.hidden = !visible;
		_coinsText.hidden = !visible;
		_costText.hidden = !visible;
		_prevButton.hidden = !visible;
		_nextButton.hidden = !visible;
		_backButton.hidden = !visible;
		_goButton.hidden = !visible;
		_buyButton.hidden = !visible;

		if ( visible )
		{
			setNewIndex( _currentEnvironment );
		}
	} // setVisibility
}
