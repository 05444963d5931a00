using UnityEngine;

/// <summary>
/// Banner state per menu screen. There is no ad network here, so a request or a banner is only
/// reported; once ads are removed nothing is shown.
/// </summary>
public class AdsManager : MonoBehaviour
{
	private static AdsManager _instance;
	
	public static bool _bannerVisible = false;
	
	public static AdsManager instance
	{
		get
		{
			return _instance;
		}
	}
	
	private void Awake()
	{
		if(_instance != null && _instance != this)
		{
			GameObject.Destroy(this.gameObject);
			return;
		}
		
		_instance = this;
		
		DontDestroyOnLoad(this.gameObject);
	}
	
	public void requestAd()
	{
		if(!ProgressManager._adsRemoved)
		{
			Debug.Log("AdsManager: ad requested");
		}
	} // requestAd
	
	public static void show()
	{
		_bannerVisible = !ProgressManager._adsRemoved;
		if(_bannerVisible)
		{
			Debug.Log("AdsManager: banner shown");
		}
	} // show
	
	public static void hide()
	{
		_bannerVisible = false;
	} // hide
}
