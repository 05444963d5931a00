/*
 * Builds the main menu's buttons, scaled by MenuLogic's screen_size, and routes each press: most
 * switch layers through _menuLogic._menuUI, the leaderboard and achievements buttons open Unity's
 * Social views, and the two portal buttons open links through StoreManager. init must run before
 * setVisibility, showGKButtons or Update, since all of them use the buttons or _menuLogic. The
 * _visible flag, written only by setVisibility, decides both whether showGKButtons reveals its
 * buttons at once and whether Update may run the daily reward check. That check is gated by a
 * static flag on GameLogic, so it runs at most once however often the menu scene is loaded.
 */
using UnityEngine;

/// <summary>
/// Main menu: play, shop, achievements, settings and credits, the portal links, and the leaderboard
/// and achievements views once showGKButtons has been called. Opens the daily reward once a session.
/// </summary>
public class MainMenuHUD : MonoBehaviour
{
	/// <summary>
	/// Must be set before init, which reads its screen_size; every click handler also goes through
	/// its _menuUI.
	/// </summary>
	public MenuLogic _menuLogic					= null;

	UIZoomButton	_playButton					= null;
	UIZoomButton	_shopButton					= null;
	UIZoomButton	_achievementsButton			= null;
	UIZoomButton	_settingsButton				= null;
	UIZoomButton	_creditsButton				= null;
	UIZoomButton	_leaderboardButton			= null;
	UIZoomButton	_socialAchievementsButton	= null;
	UIZoomButton	_y8Button					= null;
	UIZoomButton	_idnetButton				= null;

	/// <summary>
	/// Last value given to setVisibility; Update only checks the daily reward while this is true,
	/// and showGKButtons uses it to decide whether its buttons appear immediately.
	/// </summary>
	bool			_visible					= false;
	/// <summary>
	/// Set only by showGKButtons and never cleared in this class, so once true the leaderboard and
	/// achievements buttons follow the menu's visibility from then on.
	/// </summary>
	bool			_gkButtonsShown				= false;

	private float screen_size;

	public void init( ref UIText text, ref UIToolkit mainToolkit, ref UIToolkit y8Toolkit )
	{
		screen_size = _menuLogic.screen_size;

		_playButton = UIZoomButton.create( mainToolkit, "btn_play.png", "btn_play.png", 0, 0 );
		_playButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_playButton.scale = new Vector3( screen_size, screen_size, 1 );
		_playButton.positionFromCenter( -0.25f, 0f );
		_playButton.onTouchUpInside += (UIButton sender) => playButtonClick( sender );

		_shopButton = UIZoomButton.create( mainToolkit, "btn_shop.png", "btn_shop.png", 0, 0 );
		_shopButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_shopButton.scale = new Vector3( screen_size, screen_size, 1 );
		_shopButton.positionFromCenter( -0.1f, 0f );
		_shopButton.onTouchUpInside += (UIButton sender) => shopButtonClick( sender );

		_achievementsButton = UIZoomButton.create( mainToolkit, "btn_achievements.png", "btn_achievements.png", 0, 0 );
		_achievementsButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_achievementsButton.scale = new Vector3( screen_size, screen_size, 1 );
		_achievementsButton.positionFromCenter( 0.05f, -0.25f );
		_achievementsButton.onTouchUpInside += (UIButton sender) => achievementsButtonClick( sender );

		_settingsButton = UIZoomButton.create( mainToolkit, "btn_settings.png", "btn_settings.png", 0, 0 );
		_settingsButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_settingsButton.scale = new Vector3( screen_size, screen_size, 1 );
		_settingsButton.positionFromCenter( 0.05f, 0f );
		_settingsButton.onTouchUpInside += (UIButton sender) => settingsButtonClick( sender );

		_creditsButton = UIZoomButton.create( mainToolkit, "btn_credits.png", "btn_credits.png", 0, 0 );
		_creditsButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_creditsButton.scale = new Vector3( screen_size, screen_size, 1 );
		_creditsButton.positionFromCenter( 0.05f, 0.25f );
		_creditsButton.onTouchUpInside += (UIButton sender) => creditsButtonClick( sender );

		// Stay hidden until showGKButtons; setVisibility keeps them hidden before that.
		_leaderboardButton = UIZoomButton.create( mainToolkit, "btn_leaderboard.png", "btn_leaderboard.png", 0, 0 );
		_leaderboardButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_leaderboardButton.scale = new Vector3( screen_size, screen_size, 1 );
		_leaderboardButton.positionFromCenter( 0.2f, -0.12f );
		_leaderboardButton.onTouchUpInside += (UIButton sender) => leaderboardButtonClick( sender );

		_socialAchievementsButton = UIZoomButton.create( mainToolkit, "btn_social_achievements.png", "btn_social_achievements.png", 0, 0 );
		_socialAchievementsButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_socialAchievementsButton.scale = new Vector3( screen_size, screen_size, 1 );
		_socialAchievementsButton.positionFromCenter( 0.2f, 0.12f );
		_socialAchievementsButton.onTouchUpInside += (UIButton sender) => socialAchievementsButtonClick( sender );

		// The two portal buttons are created on y8Toolkit rather than mainToolkit, so their
		// sprites come from that toolkit.
		_y8Button = UIZoomButton.create( y8Toolkit, "btn_y8.png", "btn_y8.png", 0, 0 );
		_y8Button.initialScale = new Vector3( screen_size, screen_size, 1 );
		_y8Button.scale = new Vector3( screen_size, screen_size, 1 );
		_y8Button.positionFromCenter( 0.4f, 0f );
		_y8Button.onTouchUpInside += (UIButton sender) => y8ButtonClick( sender );

		_idnetButton = UIZoomButton.create( y8Toolkit, "btn_idnet_w.png", "btn_idnet_w.png", 0, 0 );
		_idnetButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_idnetButton.scale = new Vector3( screen_size, screen_size, 1 );
		_idnetButton.positionFromCenter( 0.4f, -0.3f );
		_idnetButton.onTouchUpInside += (UIButton sender) => idnetButtonClick( sender );

		// As on the saves screen, the portal links are disabled on the portal's own domain.
		if ( StoreManager.instance.y8domain() )
		{
			// Disabled buttons are still shown by setVisibility, which sets only hidden; they
			// appear but do not respond.
			_y8Button.disabled = true;
			_idnetButton.disabled = true;
		}
	} // init

	/// <summary>
	/// Opens the daily reward once a session. Done here rather than in setVisibility, which runs
	/// inside setActiveLayer and would hide the reward screen again.
	/// </summary>
	void Update()
	{
		// The session flag is set before checkDailyReward runs, so the check happens once even
		// when its result opens no layer.
		if ( _visible && !GameLogic._checkedForDailyRewardThisSession )
		{
			GameLogic._checkedForDailyRewardThisSession = true;
			int reward = ProgressManager.checkDailyReward( _menuLogic );
			// Only results 0 and 1 open the reward layer; any other result leaves the main menu
			// showing, and because the flag is already set it is not asked again this session.
			if ( reward == 0 || reward == 1 )
			{
				_menuLogic._menuUI.setActiveLayer( MenuUI.LAYER_DAILY_REWARD );
			}
		}
	} // Update

	/// <summary>
	/// Chooses between two layers on ProgressManager.savesSelected, so a first press of play can
	/// land on the saves screen instead of environment select.
	/// </summary>
	void playButtonClick(UIButton sender)
	{
		// The saves screen comes first until local or online saving has been chosen.
		if ( !ProgressManager.savesSelected )
		{
			_menuLogic._menuUI.setActiveLayer( MenuUI.LAYER_SAVES );
		}
		else
		{
			_menuLogic._menuUI.setActiveLayer( MenuUI.LAYER_ENVIRONMENT_SELECT );
		}
	} // playButtonClick

	void shopButtonClick(UIButton sender)
	{
		_menuLogic._menuUI.setActiveLayer( MenuUI.LAYER_SHOP );
	} // shopButtonClick

	void achievementsButtonClick(UIButton sender)
	{
		_menuLogic._menuUI.setActiveLayer( MenuUI.LAYER_ACHIEVEMENTS );
	} // achievementsButtonClick

	void settingsButtonClick(UIButton sender)
	{
		_menuLogic._menuUI.setActiveLayer( MenuUI.LAYER_SETTINGS );
	} // settingsButtonClick

	void creditsButtonClick(UIButton sender)
	{
		_menuLogic._menuUI.setActiveLayer( MenuUI.LAYER_CREDITS );
	} // creditsButtonClick

	void leaderboardButtonClick(UIButton sender)
	{
		Social.ShowLeaderboardUI();
	} // leaderboardButtonClick

	void socialAchievementsButtonClick(UIButton sender)
	{
		Social.ShowAchievementsUI();
	} // socialAchievementsButtonClick

	void y8ButtonClick(UIButton sender)
	{
		// While the Idnet GUI is showing, the press does nothing and no link opens.
		if ( Idnet.I.IsShowingGui() ) { return; }
		StoreManager.instance.openLinkY8();
	} // y8ButtonClick

	void idnetButtonClick(UIButton sender)
	{
		if ( Idnet.I.IsShowingGui() ) { return; }
		StoreManager.instance.openLinkIDnet();
	} // idnetButtonClick

	/// <summary>
	/// From now on the leaderboard and achievements buttons show with the menu, at once if it is
	/// visible.
	/// </summary>
	public void showGKButtons()
	{
		// The flag is set first so a later setVisibility keeps these buttons in step; if the menu
		// is hidden now, they stay hidden until setVisibility(true).
		_gkButtonsShown = true;
		_leaderboardButton.hidden = !_visible;
		_socialAchievementsButton.hidden = !_visible;
	} // showGKButtons

	public void setVisibility( bool visible )
	{
		_visible = visible;

		_playButton.hidden = !visible;
		_shopButton.hidden = !visible;
		_achievementsButton.hidden = !visible;
		_settingsButton.hidden = !visible;
		_creditsButton.hidden = !visible;
		// Both conditions must hold: for example, setVisibility(true) before showGKButtons gives
		// hidden = !(true && false) = true.
		_leaderboardButton.hidden = !( visible && _gkButtonsShown );
		_socialAchievementsButton.hidden = !( visible && _gkButtonsShown );
		_y8Button.hidden = !visible;
		_idnetButton.hidden = !visible;
	} // setVisibility
}
