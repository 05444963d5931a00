using UnityEngine;

/// <summary>
/// Daily reward screen: the streak day and its coins, and a collect button that pays them out and
/// returns to the main menu.
/// </summary>
public class DailyRewardHUD : MonoBehaviour
{
	public MenuLogic _menuLogic					= null;

	UITextInstance	_dayText		= null;
	UITextInstance	_coinsText		= null;

	UIZoomButton	_collectButton	= null;

	private float screen_size;

	public void init( ref UIText text, ref UIToolkit mainToolkit )
	{
		screen_size = _menuLogic.screen_size;

		_dayText = text.addTextInstance( "DAY", 0, 0 );
		_dayText.textScale = 1f * screen_size;
		_dayText.alignMode = UITextAlignMode.Center;
		_dayText.positionFromCenter( -0.2f, 0 );

		_coinsText = text.addTextInstance( "COINS", 0, 0 );
		_coinsText.textScale = 0.8f * screen_size;
		_coinsText.alignMode = UITextAlignMode.Center;
		_coinsText.positionFromCenter( -0.05f, 0 );

		_collectButton = UIZoomButton.create( mainToolkit, "btn_collect.png", "btn_collect.png", 0, 0 );
		_collectButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_collectButton.scale = new Vector3( screen_size, screen_size, 1 );
		_collectButton.positionFromCenter( 0.2f, 0f );
		_collectButton.onTouchUpInside += (UIButton sender) => collectButtonClick( sender );
	} // init

	void collectButtonClick(UIButton sender)
	{
		ProgressManager.applyDailyReward();
		ProgressManager.save();
		_menuLogic._menuUI.setActiveLayer( MenuUI.LAYER_MAIN_MENU );
	} // collectButtonClick

	public void setVisibility( bool visible )
	{
		// Read only when shown: while hidden _rewardCounter may still be -1.
		if ( visible )
		{
			_dayText.text = "DAY " + ( ProgressManager._rewardCounter + 1 );
			_coinsText.text = ProgressManager._dailyRewards[ProgressManager._rewardCounter] + " COINS";
		}
		_dayText.hidden = !visible;
		_coinsText.hidden = !visible;
		_collectButton.hidden = !visible;
	} // setVisibility
}
