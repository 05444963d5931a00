using UnityEngine;

/// <summary>
/// Kept across scene loads: the screen metrics that MenuLogic measures once, the portal links,
/// analytics events (only logged here), keeping the screen awake during a run, and the in-app
/// purchases, which go through the store and grant only on a paid answer.
/// </summary>
public class StoreManager : MonoBehaviour
{
	public const string PRODUCT_REMOVE_ADS = "remove_ads";
	public const string PRODUCT_COINS = "coins_";
	
	private const string Y8_DOMAIN = "y8.com";
	private const string Y8_URL = "http://www.y8.com";
	private const string IDNET_URL = "https://www.id.net";
	
	private static StoreManager _instance;
	
	public int screenW = 0;
	public int screenH = 0;
	public float screen_size;
	public float padding;
	
	public bool screenLocked = false;
	
	public static StoreManager instance
	{
		get
		{
			return _instance;
		}
	}
	
	private void Awake()
	{
		// One store object lives across scene loads; the copy in a reloaded menu scene destroys
		// itself.
		if(_instance != null && _instance != this)
		{
			GameObject.Destroy(this.gameObject);
			return;
		}
		
		_instance = this;
		
		DontDestroyOnLoad(this.gameObject);
	}
	
	/// <summary>
	/// Music from another player on the device; there is none here.
	/// </summary>
	public bool isMusicPlaying()
	{
		return false;
	}
	
	public bool y8domain()
	{
		string host = Application.absoluteURL;
		int start = host.IndexOf("://");
		if(start >= 0)
		{
			host = host.Substring(start + 3);
		}
		int end = host.IndexOfAny(new char[]{'/', ':', '?'});
		if(end >= 0)
		{
			host = host.Substring(0, end);
		}
		return host == Y8_DOMAIN || host.EndsWith("." + Y8_DOMAIN);
	}
	
	public void openLinkIDnet()
	{
		Application.OpenURL(IDNET_URL);
	}
	
	public void openLinkY8()
	{
		Application.OpenURL(Y8_URL);
	}
	
	public void flurryLogEvent(string eventName)
	{
		Debug.Log("Event: " + eventName);
	}
	
	public void flurryLogEventWithParams(string eventName, params string[] parameters)
	{
		Debug.Log("Event: " + eventName + " " + string.Join(" ", parameters));
	}
	
	public void lockScreen()
	{
		screenLocked = true;
	}
	
	public void unlockScreen()
	{
		screenLocked = false;
	}
	
	public bool buyRemoveAds()
	{
		if(Billing.Store.purchase(PRODUCT_REMOVE_ADS))
		{
			ProgressManager.inAppRemoveAds();
			return true;
		}
		return false;
	}
	
	public bool buyCoins(int coins)
	{
		if(Billing.Store.purchase(PRODUCT_COINS + coins))
		{
			ProgressManager.inAppCoinsPurchase(coins);
			return true;
		}
		return false;
	}
}
