using UnityEngine;

/// <summary>
/// Achievements screen: one line per achievement, in the order of the Achievement ids, marked
/// unlocked or locked each time the screen is shown.
/// </summary>
public class AchievementsHUD : MonoBehaviour
{
	public MenuLogic _menuLogic					= null;

	/// <summary>
	/// Indexed by the Achievement ids, so the order must match them.
	/// </summary>
	private static string[] _achievementNames	= new string[]{"HIT THE COP","COLLECT 500 COINS","COLLECT 1000 COINS","COLLECT 2000 COINS",
																"FIRST BLOOD","DRIVE 100 MILES","DRIVE 300 MILES","TWO MILES WITHOUT HIT"};

	UITextInstance[]	_achievementTexts	= null;

	UIZoomButton		_backButton			= null;

	private float screen_size;

	public void init( ref UIText text, ref UIToolkit mainToolkit )
	{
		screen_size = _menuLogic.screen_size;

		_achievementTexts = new UITextInstance[Achievement.TOTAL_ACHIEVEMENTS];
		for ( int i = 0; i < _achievementTexts.Length; i++ )
		{
			_achievementTexts[i] = text.addTextInstance( _achievementNames[i] + " - LOCKED", 0, 0 );
			_achievementTexts[i].textScale = 0.6f * screen_size;
			_achievementTexts[i].alignMode = UITextAlignMode.Center;
			_achievementTexts[i].positionFromTop( 0.15f + i * 0.07f );
		}

		_backButton = UIZoomButton.create( mainToolkit, "btn_back.png", "btn_back.png", 0, 0 );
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
		for ( int i = 0; i < _achievementTexts.Length; i++ )
		{
			// Re-read on every showing, so achievements won in the last round appear.
			if ( visible )
			{
				_achievementTexts[i].text = _achievementNames[i] + ( ProgressManager.getAchievementStatus( i ) ? " - UNLOCKED" : " - LOCKED" );
			}
			_achievementTexts[i].hidden = !visible;
		}
		_backButton.hidden = !visible;
	} // setVisibility
}
