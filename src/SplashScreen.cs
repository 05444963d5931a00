/*
 * Fades the splash images to black, then hands control to the main menu and starts music, platform
 * sign-in and an ad request.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins.Core;

public class SplashScreen : MonoBehaviour {
	public MenuLogic menuLogic;
	public AudioMusic audioMusic;
	public GameObject SplshPre;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void fade(){
		HOTween.To(SplshPre.GetComponent<Renderer>().material, .5f, new TweenParms().Prop("color", new PlugColor(new Color(0,0,0,1))).Delay(2.3f));
		// Both tweens take 0.5 s after a 2.3 s delay; only this one has the completion callback,
		// so splashComplete runs once, about 2.8 s after fade is called.
		HOTween.To(GetComponent<Renderer>().material, .5f, new TweenParms().Prop("color", new PlugColor(new Color(0,0,0,1))).Delay(2.3f).OnComplete(splashComplete));
	}

	void splashComplete(){
		if(SplshPre){
			SplshPre.SetActiveRecursively(false);
		}
		
		gameObject.SetActiveRecursively(false);
		menuLogic.isMainMenu=true;
		menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_MAIN_MENU);

		audioMusic.play();

		// authenticate user:
		Social.localUser.Authenticate((bool success) => {
			// The sign-in result is ignored; the buttons appear only if the main menu is still
			// showing when the callback arrives.
			if (MenuUI._activeLayer == MenuUI.LAYER_MAIN_MENU) {
				menuLogic._menuUI._mainMenuHUD.showGKButtons();
			}

		});

		AdsManager.instance.requestAd();
	}
}
