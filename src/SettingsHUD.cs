/*
 * Settings screen whose two buttons change ProgressManager's static sound and quality values
 * directly and then rewrite both labels through updateTexts. Sound also re-applies the music state
 * through AudioMusic, and quality is handed to Unity's QualitySettings at once. setVisibility
 * refreshes the labels whenever the layer is shown, so they match values changed elsewhere. Back
 * always returns to the main menu layer.
 */
using UnityEngine;

/// <summary>
/// Settings screen: sound on/off and a quality level stepping through low, medium and high, both
/// applied at once.
/// </summary>
public class SettingsHUD : MonoBehaviour
{
	/// <summary>
	/// Must be set before init, which reads its screen_size; backButtonClick uses its _menuUI.
	/// </summary>
	public MenuLogic _menuLogic					= null;

	/// <summary>
	/// Indexed by ProgressManager._quality, which runs 0..2.
	/// </summary>
	private static string[] _qualityNames		= new string[]{"LOW","MEDIUM","HIGH"};

	UITextInstance	_soundText		= null;
	UITextInstance	_qualityText	= null;

	UIZoomButton	_soundButton	= null;
	UIZoomButton	_qualityButton	= null;
	UIZoomButton	_backButton		= null;

	private float screen_size;

	public void init( ref UIText text, ref UIToolkit mainToolkit )
	{
		screen_size = _menuLogic.screen_size;

		// These starting texts are placeholders; updateTexts replaces both each time
		// setVisibility(true) runs.
		_soundText = text.addTextInstance( "SOUND: ON", 0, 0 );
		_soundText.textScale = 0.8f * screen_size;
		_soundText.alignMode = UITextAlignMode.Center;
		_soundText.positionFromCenter( -0.3f, 0 );

		_soundButton = UIZoomButton.create( mainToolkit, "btn_sound.png", "btn_sound.png", 0, 0 );
		_soundButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_soundButton.scale = new Vector3( screen_size, screen_size, 1 );
		_soundButton.positionFromCenter( -0.18f, 0f );
		_soundButton.onTouchUpInside += (UIButton sender) => soundButtonClick( sender );

		_qualityText = text.addTextInstance( "QUALITY: HIGH", 0, 0 );
		_qualityText.textScale = 0.8f * screen_size;
		_qualityText.alignMode = UITextAlignMode.Center;
		_qualityText.positionFromCenter( -0.02f, 0 );

		_qualityButton = UIZoomButton.create( mainToolkit, "btn_quality.png", "btn_quality.png", 0, 0 );
		_qualityButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_qualityButton.scale = new Vector3( screen_size, screen_size, 1 );
		_qualityButton.positionFromCenter( 0.1f, 0f );
		_qualityButton.onTouchUpInside += (UIButton sender) => qualityButtonClick( sender );

		_backButton = UIZoomButton.create( mainToolkit, "btn_back.png", "btn_back.png", 0, 0 );
		_backButton.initialScale = new Vector3( screen_size, screen_size, 1 );
		_backButton.scale = new Vector3( screen_size, screen_size, 1 );
		_backButton.positionFromCenter( 0.35f, 0f );
		_backButton.onTouchUpInside += (UIButton sender) => backButtonClick( sender );
	} // init

	void soundButtonClick(UIButton sender)
	{
		ProgressManager.soundEnabled = !ProgressManager.soundEnabled;
		// play() mutes or unmutes the music according to soundEnabled.
		AudioMusic.instance.play();
		updateTexts();
	} // soundButtonClick

	void qualityButtonClick(UIButton sender)
	{
		// Wraps around the three names: for example, 2 (HIGH) gives (2 + 1) % 3 = 0 (LOW); the
		// same index is passed to Unity as the quality level.
		ProgressManager._quality = ( ProgressManager._quality + 1 ) % _qualityNames.Length;
		QualitySettings.SetQualityLevel( ProgressManager._quality );
		updateTexts();
	} // qualityButtonClick

	void updateTexts()
	{
		_soundText.text = ProgressManager.soundEnabled ? "SOUND: ON" : "SOUND: OFF";
		// ProgressManager._quality must be 0..2 here or the array lookup throws.
		_qualityText.text = "QUALITY: " + _qualityNames[ProgressManager._quality];
	} // updateTexts

	void backButtonClick(UIButton sender)
	{
		_menuLogic._menuUI.setActiveLayer( MenuUI.LAYER_MAIN_MENU );
	} // backButtonClick

	public void setVisibility( bool visible )
	{
		if ( visible )
		{
			// Labels are refreshed before the elements are unhidden, so stale text is never shown.
			updateTexts();
		}
		_soundText.hidden = !visible;
		_qualityText.hidden = !visible;
		_soundButton.hidden = !visible;
		_qualityButton.hidden = !visible;
		_backButton.hidden = !visible;
	} // setVisibility
}
