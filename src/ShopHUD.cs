/*
 * Shop screen whose purchase buttons each call StoreManager, which asks the billing store and
 * grants the item only on a paid answer, returning whether it did. purchaseDone turns that answer
 * into the status line and re-reads ProgressManager._coins so granted coins show at once.
 * setVisibility refreshes the coin count and hides the status line on every call, so each visit
 * starts without an old message. Back returns to whichever layer MenuUI._previousLayer holds
 * rather than a fixed one.
 */
using UnityEngine;

/// <summary>
/// Shop screen: remove ads and two coin packs, with a status line for the last purchase; back
/// returns to MenuUI._previousLayer.
/// </summary>
public class ShopHUD : MonoBehaviour
{
	/// <summary>
	/// Must be set before init, which reads its screen_size; backButtonClick uses its _menuUI.
	/// </summary>
	public MenuLogic _menuLogic					= null;

	UITextInstance	_coinsText			= null;
	UITextInstance	_statusText			= null;

	UIZoomButton	_removeAdsButton	= null;
	UIZoomButton	_coins1000Button	= null;
	UIZoomButton	_coins5000Button	= null;
	UIZoomButton	_backButton			= null;

	private float screen_size;

	public void init( ref UIText text, ref UIToolkit mainToolkit )
	{
		screen_size = _menuLogic.screen_size;

		_coinsText = text.addTextInstance( "COINS:", 0, 0 );
		_coinsText.textScale = 0.8f * screen_size;
		_coinsText.alignMode = UITextAlignMode.Center;
		_coinsText.positionFromCenter( -0.35f, 0 );

		_removeAdsButton = UIZoomButton.create( mainToolkit, "btn_remove_ads.png", "btn_remove_ads.png", 0, 0 );
		_removeAdsButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_removeAdsButton.scale = new Vector3( screen_size, screen_size, 1 );
		_removeAdsButton.positionFromCenter( -0.2f, 0f );
		_removeAdsButton.onTouchUpInside += (UIButton sender) => removeAdsButtonClick( sender );

		_coins1000Button = UIZoomButton.create( mainToolkit, "btn_coins_1000.png", "btn_coins_1000.png", 0, 0 );
		_coins1000Button.initialScale = new Vector3( screen_size, screen_size, 1 );
		_coins1000Button.scale = new Vector3( screen_size, screen_size, 1 );
		_coins1000Button.positionFromCenter( -0.05f, 0f );
		_coins1000Button.onTouchUpInside += (UIButton sender) => coins1000ButtonClick( sender );

		_coins5000Button = UIZoomButton.create( mainToolkit, "btn_coins_5000.png", "btn_coins_5000.png", 0, 0 );
		_coins5000Button.initialScale = new Vector3( screen_size, screen_size, 1 );
		_coins5000Button.scale = new Vector3( screen_size, screen_size, 1 );
		_coins5000Button.positionFromCenter( 0.1f, 0f );
		_coins5000Button.onTouchUpInside += (UIButton sender) => coins5000ButtonClick( sender );

		// The starting text is never seen as is, since setVisibility hides this line and
		// purchaseDone rewrites it before showing it.
		_statusText = text.addTextInstance( "PURCHASE NOT COMPLETED", 0, 0 );
		_statusText.textScale = 0.6f * screen_size;
		_statusText.alignMode = UITextAlignMode.Center;
		_statusText.positionFromCenter( 0.22f, 0 );

		_backButton = UIZoomButton.create( mainToolkit, "btn_back.png", "btn_back.png", 0, 0 );
		_backButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_backButton.scale = new Vector3( screen_size, screen_size, 1 );
		_backButton.positionFromCenter( 0.35f, 0f );
		_backButton.onTouchUpInside += (UIButton sender) => backButtonClick( sender );
	} // init

	void removeAdsButtonClick(UIButton sender)
	{
		// true only when the store answered paid and ads were removed; any other answer reaches
		// purchaseDone as false.
		purchaseDone( StoreManager.instance.buyRemoveAds() );
	} // removeAdsButtonClick

	void coins1000ButtonClick(UIButton sender)
	{
		// StoreManager builds the product id from PRODUCT_COINS plus the amount, here
		// "coins_1000", and grants 1000 coins only on a paid answer.
		purchaseDone( StoreManager.instance.buyCoins( 1000 ) );
	} // coins1000ButtonClick

	void coins5000ButtonClick(UIButton sender)
	{
		purchaseDone( StoreManager.instance.buyCoins( 5000 ) );
	} // coins5000ButtonClick

	void purchaseDone( bool completed )
	{
		_statusText.text = completed ? "THANK YOU!" : "PURCHASE NOT COMPLETED";
		// Stays visible until the next setVisibility call hides it, even across further purchases.
		_statusText.hidden = false;
		// Re-read after every attempt; on an unpaid answer the number simply stays the same.
		_coinsText.text = "COINS: " + ProgressManager._coins;
	} // purchaseDone

	void backButtonClick(UIButton sender)
	{
		// Goes back to the layer held in MenuUI._previousLayer, so the shop returns to wherever it
		// was opened from.
		_menuLogic._menuUI.setActiveLayer( MenuUI._previousLayer );
	} // backButtonClick

	public void setVisibility( bool visible )
	{
		if ( visible )
		{
			_coinsText.text = "COINS: " + ProgressManager._coins;
		}
		_coinsText.hidden = !visible;
		// The status line appears only after a purchase attempt.
		_statusText.hidden = true;
		_removeAdsButton.hidden = !visible;
		_coins1000Button.hidden = !visible;
		_coins5000Button.hidden = !visible;
		_backButton.hidden = !visible;
	} // setVisibility
}
