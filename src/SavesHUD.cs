/*
 * Builds the save-mode choice screen: an online column on the left and a local column on the
 * right, each with a title, a play button and a hint, plus two link buttons on a separate toolkit.
 * The local button sets the Idnet mode to local saves and moves on to environment selection. The
 * online button first sends a logged-out player through Idnet's login dialog, then sets online
 * mode and loads progress from the server. Every click handler returns early while Idnet's own GUI
 * is showing, so taps do not act behind that overlay.
 */
using UnityEngine;
using Idnet;

public class SavesHUD:MonoBehaviour
{
    public MenuLogic _menuLogic;


    private UITextInstance _localText;

    private UITextInstance _localTextHint;
    private UITextInstance _onlineText;
    private UITextInstance _onlineTextHint;


    private UIZoomButton _playOnlineButton;
    private UIZoomButton _playLocalButton;

    private UIZoomButton _y8Button;
    private UIZoomButton _idnetButton;


    float screen_size;

    /// <summary>
    /// _menuLogic must be assigned first, because screen_size is read from it. The link buttons go
    /// on y8Toolkit, the other widgets on mainToolkit.
    /// </summary>
    public void init(ref UIText text, ref UIToolkit mainToolkit, ref UIToolkit y8Toolkit)
    {
        screen_size = _menuLogic.screen_size;

        _onlineText = text.addTextInstance("ONLINE SAVE", 0, 0);
        _onlineText.textScale = 0.9f * screen_size;
        _onlineText.alignMode = UITextAlignMode.Center;

        _onlineText.positionFromCenter(-0.25f, -0.25f);

        _playOnlineButton = UIZoomButton.create(mainToolkit, "btn_play.png", "btn_play.png", 0, 0);
        _playOnlineButton.initialScale = new Vector3(screen_size, screen_size, 1f);
        _playOnlineButton.scale = new Vector3(screen_size, screen_size, 1f);
        _playOnlineButton.positionFromCenter(-0.15f, -0.25f);
        _playOnlineButton.onTouchUpInside += this.onlineButtonClick;

        _onlineTextHint = text.addTextInstance("LOGIN TO USE\nONLINE SAVES", 0, 0);
        _onlineTextHint.textScale = 0.6f * screen_size;
        _onlineTextHint.alignMode = UITextAlignMode.Center;

        _onlineTextHint.positionFromCenter(-0.05f , -0.25f);

        // Checked once, when init runs: a logged-in player sees a welcome line with their nickname
        // instead of the login prompt.
        if (Idnet.User.LoggedIn())
        {
            _onlineTextHint.text = "WELCOME\n" + Idnet.User.Current.Nickname;
        }
        else
        {
            _onlineTextHint.text = "LOGIN TO USE\nONLINE SAVES";
        }


        _localText = text.addTextInstance("LOCAL SAVE", 0, 0);
        _localText.textScale = 0.9f * screen_size;
        _localText.alignMode = UITextAlignMode.Center;
        _localText.positionFromCenter(-0.25f , 0.25f);

        _playLocalButton = UIZoomButton.create(mainToolkit, "btn_play.png", "btn_play.png", 0, 0);
        _playLocalButton.initialScale = new Vector3(screen_size, screen_size, 1f);
        _playLocalButton.scale = new Vector3(screen_size, screen_size, 1f);
        _playLocalButton.positionFromCenter(-0.15f, 0.25f);
        _playLocalButton.onTouchUpInside += this.localButtonClick;


        _localTextHint = text.addTextInstance("DATA WILL BE\nSAVED ON YOUR\nCOMPUTER", 0, 0);
        _localTextHint.textScale = 0.6f * screen_size;
        _localTextHint.alignMode = UITextAlignMode.Center;

        _localTextHint.positionFromCenter(-0.05f, 0.25f);



        _y8Button = UIZoomButton.create(y8Toolkit, "btn_y8.png", "btn_y8.png", 0, 0);
        _y8Button.initialScale = new Vector3(screen_size, screen_size, 1f);
        _y8Button.scale = new Vector3(screen_size, screen_size, 1f);
        _y8Button.positionFromCenter(0.4f, 0f);
        _y8Button.onTouchUpInside += this.y8ButtonClick;

        _idnetButton = UIZoomButton.create(y8Toolkit, "btn_idnet_w.png", "btn_idnet_w.png", 0, 0);
        _idnetButton.initialScale = new Vector3(screen_size, screen_size, 1f);
        _idnetButton.scale = new Vector3(screen_size, screen_size, 1f);
        _idnetButton.positionFromCenter(0.0501f, -0.25f);
        _idnetButton.onTouchUpInside += this.idNetButtonClick;

        // On that domain both link buttons stay visible but cannot be pressed.
        if (StoreManager.instance.y8domain())
        {
            _y8Button.disabled = true;
            _idnetButton.disabled = true;
        }
    }

    private void localButtonClick(UIButton sender)
    {
        // Ignores the tap while Idnet's dialog is open.
        if (Idnet.I.IsShowingGui()) { return; }
        Idnet.I.CurrentMode = Idnet.GameMode.LocalSave;
        // Marks that a save mode has been chosen before the layer switch.
        ProgressManager.savesSelected = true;
        _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_ENVIRONMENT_SELECT);
    }

    private void onlineButtonClick(UIButton sender)
    {
        if (Idnet.I.IsShowingGui()) { return; }
        // Set before any login attempt, so it stays true even if the player closes the login
        // dialog without logging in.
        ProgressManager.savesSelected = true;
        if (!Idnet.User.LoggedIn())
        {
            // The callback re-checks LoggedIn instead of reading the exception, so a failed or
            // cancelled login simply leaves the mode unchanged.
            Idnet.I.LoginRegister(delegate(System.Exception loginRegisterException) {
                if (Idnet.User.LoggedIn())
                {
                    Debug.Log("User logged in: Nickname " + Idnet.User.Current.Nickname);
                    Idnet.I.CurrentMode = Idnet.GameMode.OnlineSave;
                    // Unlike the local path, no layer switch happens here.
                    ProgressManager.loadOnline();
                }
            });
        }
        else
        {
            Debug.Log("User logged in: Nickname " + Idnet.User.Current.Nickname);
            Idnet.I.CurrentMode = Idnet.GameMode.OnlineSave;
            ProgressManager.loadOnline();
        }
    }

    private void idNetButtonClick(UIButton sender)
    {
        if (Idnet.I.IsShowingGui()) { return; }
        // Same overlay guard, then opens the link through StoreManager.
        StoreManager.instance.openLinkIDnet();
    }

    private void loginButtonClick(UIButton sender)
    {
    }

    private void y8ButtonClick(UIButton sender)
    {
        if (Idnet.I.IsShowingGui()) { return; }
        // Same overlay guard, then opens the other link through StoreManager.
        StoreManager.instance.openLinkY8();
    }

    private void leaderboardButtonClick(UIButton sender)
    {
    }

    private void arrowButtonClick(UIButton sender)
    {
    }

    public void idnetLoggedIn()
    {
        reinit();
    }

    public void reinit()
    {
    }


    /// <summary>
    /// Toggles all eight widgets together; showing the screen also calls reinit.
    /// </summary>
    public void setVisibility(bool visible)
    {
        _onlineText.hidden = !visible;
        _localText.hidden = !visible;
        _localTextHint.hidden = !visible;
        _onlineTextHint.hidden = !visible;

        _y8Button.hidden = !visible;
        _idnetButton.hidden = !visible;

        _playOnlineButton.hidden = !visible;
        _playLocalButton.hidden = !visible;

        if (visible)
        {
            reinit();
        }
    }


}
