/*
 * Builds and drives the vehicle selection screen. init creates every sprite, text and button once.
 * It also builds one stat panel per vehicle slot, with speed, steering and health bars read from
 * the rating charts. setNewIndex refreshes the lock, cost, coin and availability widgets for the
 * chosen slot, then slides the panels so the chosen one is centred. setVisibility shows or hides
 * everything and, when showing, calls setNewIndex so only the widgets that apply stay visible. The
 * arrow buttons change MenuLogic's selected index. Buy, Go and Back either buy the vehicle, load
 * the gameplay scene or return to environment selection.
 */
using UnityEngine;
using Idnet;

public class MotorcycleSelectHUD : MonoBehaviour
{
    /// <summary>
    /// init and setVisibility both loop to motorcyclesCount - 4, which is 5 stat panels.
    /// </summary>
    private const int motorcyclesCount = 9;
    /// <summary>
    /// Segment count of every rating bar, and the bound of the inner loop in init that creates the
    /// segments.
    /// </summary>
    private const int _maxRating = 10;

    private UIToolkit _mainToolkit;
    /// <summary>
    /// Must be assigned before init runs, because init reads screen_size, Top and Bottom from it
    /// and the click handlers route navigation through it.
    /// </summary>
    public MenuLogic _menuLogic;

    private UITextInstance _coinsText;

    private UITextInstance _costText;

    private UITextInstance _chooseYourBikeText;
    
    private UITextInstance _notAvailableText;

    /// <summary>
    /// Each chart is {speed, steering, health}, each rating out of _maxRating segments; a value
    /// above 10 would just fill every segment.
    /// </summary>
    private static int[] _scooterChart = {3,4,3};
    private static int[] _harleyChart = {6,3,8};
    private static int[] _hondaChart = {10,8,6};
    private static int[] _wood1Chart = {2,10,3};
    private static int[] _mopedChart = {7,10,4};
    private static int[] _quadroChart = {5,5,9};
    private static int[] _wood2Chart = {3,9,2};
    private static int[] _snow1Chart = {4,4,10};
    private static int[] _snow2Chart = {7,6,8};

    /// <summary>
    /// Indexed first by vehicle slot, then by stat. init fills slots 0 to 4 in order, and the
    /// bar-building loop reads them by those same slot numbers.
    /// </summary>
    private static int[][] _motoCharts;

    private UIZoomButton _prevButton;
    private UIZoomButton _nextButton;
    private UIZoomButton _backButton;
    private UIZoomButton _goButton;
    private UIZoomButton _buyButton;
    private UISprite _motoLock;
    private UISprite _lines1;
    private UISprite _lines2;

    /// <summary>
    /// One vertical panel per slot, stacking that slot's speed, steering and health rows;
    /// scrollCharacteristics slides these sideways.
    /// </summary>
    private UIVerticalLayout[] _characteristicsUniversalContainers;
      
    private UISprite[] _charSpeedContainers;
    private UIHorizontalLayout[] _characteristicsMotoSpeedBracketsLayouts;
    private UITextInstance[] _characteristicsMotoSpeedTexts;


    private UISprite[] _charSteeringContainers;
    private UIHorizontalLayout[] _characteristicsMotoSteeringBracketsLayouts;
    private UITextInstance[] _characteristicsMotoSteeringTexts;

    private UISprite[] _charHealthContainers;
    private UIHorizontalLayout[] _characteristicsMotoHealthBracketsLayouts;
    private UITextInstance[] _characteristicsMotoHealthTexts;

    /// <summary>
    /// Slot currently shown. It starts at 0 and is changed only by setNewIndex.
    /// </summary>
    private int _currentMotorcycle;

    /// <summary>
    /// While false, setNewIndex only stores the index and leaves every widget untouched.
    /// </summary>
    public bool _visible = false;
    /// <summary>
    /// Scale factor copied from MenuLogic in init; sizes, text scales and button scales are all
    /// multiplied by it.
    /// </summary>
    float screen_size;

    public void init(ref UIText text, ref UIToolkit mainToolkit)
	{
        screen_size = _menuLogic.screen_size;
        Vector3 offset = new Vector3(0, 0, 0);
        // Vertical offset from StoreManager's padding, scaled by screen_size. Only the title text
        // uses it.
        offset.y =  StoreManager.instance.padding * screen_size;
        _motoCharts = new int[5][];
        _motoCharts[0] = _scooterChart;
        _motoCharts[1] = _harleyChart;
        _motoCharts[2] = _hondaChart;
        _motoCharts[3] = _wood1Chart;
        _motoCharts[4] = _mopedChart;
        
        _characteristicsUniversalContainers = new  UIVerticalLayout[5];
        
        _charSpeedContainers = new UISprite[5];
        _characteristicsMotoSpeedBracketsLayouts = new UIHorizontalLayout[5];
        _characteristicsMotoSpeedTexts = new UITextInstance[5];

        _charSteeringContainers = new UISprite[5];
        _characteristicsMotoSteeringBracketsLayouts = new UIHorizontalLayout[5];
        _characteristicsMotoSteeringTexts = new UITextInstance[5];

        _charHealthContainers = new UISprite[5];
        _characteristicsMotoHealthBracketsLayouts = new UIHorizontalLayout[5];
        _characteristicsMotoHealthTexts = new UITextInstance[5];
        
        // Builds 5 panels (9 - 4). This matches the 5-element arrays above and the 5 entries of
        // _motoCharts, so raising motorcyclesCount alone would index past their ends.
        for (int counterMoto = 0; counterMoto < motorcyclesCount - 4; counterMoto++)
        {
            _characteristicsUniversalContainers[counterMoto] = new UIVerticalLayout(-12);
        

        // Empty sprite used as a fixed 300x50 (scaled) row frame; the row's label and bar layout
        // are parented to it below.
        _charSpeedContainers[counterMoto] = new UISprite();
        mainToolkit.addSprite(_charSpeedContainers[counterMoto]);
        _charSpeedContainers[counterMoto].setSize(300f * screen_size, 50f * screen_size);


        _charSteeringContainers[counterMoto] = new UISprite();
        mainToolkit.addSprite(_charSteeringContainers[counterMoto]);
        _charSteeringContainers[counterMoto].setSize(300f * screen_size, 50f * screen_size);
        _charHealthContainers[counterMoto] = new UISprite();
        mainToolkit.addSprite(_charHealthContainers[counterMoto]);
        _charHealthContainers[counterMoto].setSize(300 * screen_size, 50 * screen_size);



        // Segment spacing is 4 scaled and truncated to an int; for example, screen_size 1.5 gives
        // 6 and 0.8 gives 3.
        _characteristicsMotoSpeedBracketsLayouts[counterMoto] = new UIHorizontalLayout((int)(4 * screen_size));
        _characteristicsMotoSpeedBracketsLayouts[counterMoto].scale = new Vector3(screen_size, screen_size, 1);
        _characteristicsMotoSteeringBracketsLayouts[counterMoto] = new UIHorizontalLayout((int)(4 * screen_size));
        _characteristicsMotoSteeringBracketsLayouts[counterMoto].scale = new Vector3(screen_size, screen_size, 1);
        _characteristicsMotoHealthBracketsLayouts[counterMoto] = new UIHorizontalLayout((int)(4 * screen_size));
        _characteristicsMotoHealthBracketsLayouts[counterMoto].scale = new Vector3(screen_size, screen_size, 1);

        // Each bar always gets _maxRating segments: the filled image while counter is below the
        // rating, the empty one after. For example, honda {10,8,6} gives speed 10 filled; steering
        // 8 filled and 2 empty; health 6 filled and 4 empty.
        for (int counter = 0; counter < _maxRating; counter++)
		{
			UISprite motosSpeed = null;
			if(counter < _motoCharts[counterMoto][0])
			{
                          
				motosSpeed = mainToolkit.addSprite("menu_part_2.png", 0, 0);
			}
			else
			{
				motosSpeed = mainToolkit.addSprite("menu_part_1.png", 0, 0);
			}
            motosSpeed.scale = new Vector3(screen_size * 0.8f, screen_size * 0.8f, 1f);
            _characteristicsMotoSpeedBracketsLayouts[counterMoto].addChild(motosSpeed);

			UISprite motosSteering = null;
			if(counter < _motoCharts[counterMoto][1])
			{
                          
				motosSteering = mainToolkit.addSprite("menu_part_2.png", 0, 0);
			}
			else
			{
				motosSteering = mainToolkit.addSprite("menu_part_1.png", 0, 0);
			}
            motosSteering.scale = new Vector3(screen_size * 0.8f, screen_size * 0.8f, 1f);
            _characteristicsMotoSteeringBracketsLayouts[counterMoto].addChild(motosSteering);
			UISprite motosHealth = null;
			if(counter < _motoCharts[counterMoto][2])
			{
                          
				motosHealth = mainToolkit.addSprite("menu_part_2.png", 0, 0);
			}
			else
			{
				motosHealth = mainToolkit.addSprite("menu_part_1.png", 0, 0);
			}
            motosHealth.scale = new Vector3(screen_size * 0.8f, screen_size * 0.8f, 1f);
            _characteristicsMotoHealthBracketsLayouts[counterMoto].addChild(motosHealth);
		}
        
        // Parenting the label to its row frame makes positionFromLeft relative to that row rather
        // than to the screen.
        _characteristicsMotoSpeedTexts[counterMoto] = text.addTextInstance("SPEED:", 0, 0);
        _characteristicsMotoSpeedTexts[counterMoto].textScale = 0.5f * screen_size;
        _characteristicsMotoSpeedTexts[counterMoto].parentUIObject = _charSpeedContainers[counterMoto];

        _characteristicsMotoSpeedTexts[counterMoto].positionFromLeft(-0.3f, -0.3f);
        _characteristicsMotoSteeringTexts[counterMoto] = text.addTextInstance("STEERING:", 0, 0);
        _characteristicsMotoSteeringTexts[counterMoto].textScale = 0.5f * screen_size;
        _characteristicsMotoSteeringTexts[counterMoto].parentUIObject = _charSteeringContainers[counterMoto];
        _characteristicsMotoSteeringTexts[counterMoto].positionFromLeft(-0.3f, -0.3f);
        _characteristicsMotoHealthTexts[counterMoto] = text.addTextInstance("HEALTH:", 0, 0);
        _characteristicsMotoHealthTexts[counterMoto].textScale = 0.5f * screen_size;
        _characteristicsMotoHealthTexts[counterMoto].parentUIObject = _charHealthContainers[counterMoto];
        _characteristicsMotoHealthTexts[counterMoto].positionFromLeft(-0.3f, -0.3f);

        // Scale is set again, to the value it already had, then the bar is parented to the row so
        // it sits beside the label.
        _characteristicsMotoSpeedBracketsLayouts[counterMoto].scale = new Vector3(screen_size, screen_size, 1f);
        _characteristicsMotoSpeedBracketsLayouts[counterMoto].parentUIObject = _charSpeedContainers[counterMoto];
        _characteristicsMotoSpeedBracketsLayouts[counterMoto].positionFromTopLeft(
            0,
          0.3f);

        _characteristicsMotoSteeringBracketsLayouts[counterMoto].scale = new Vector3(screen_size, screen_size, 1f);
        _characteristicsMotoSteeringBracketsLayouts[counterMoto].parentUIObject = _charSteeringContainers[counterMoto];
        _characteristicsMotoSteeringBracketsLayouts[counterMoto].positionFromTopLeft(
            0,
            0.3f);

        _characteristicsMotoHealthBracketsLayouts[counterMoto].scale = new Vector3(screen_size, screen_size, 1f);
        _characteristicsMotoHealthBracketsLayouts[counterMoto].parentUIObject = _charHealthContainers[counterMoto];
        _characteristicsMotoHealthBracketsLayouts[counterMoto].positionFromTopLeft(
            0,
          0.3f);

        // The order of addChild sets the top-to-bottom order: speed, steering, health.
        _characteristicsUniversalContainers[counterMoto].addChild(_charSpeedContainers[counterMoto]);
        _characteristicsUniversalContainers[counterMoto].addChild(_charSteeringContainers[counterMoto]);
        _characteristicsUniversalContainers[counterMoto].addChild(_charHealthContainers[counterMoto]);

        // Sized to its three rows before being positioned, because scrollCharacteristics centres
        // each panel using its width.
        _characteristicsUniversalContainers[counterMoto].matchSizeToContentSize();

        // Starts 8% from the bottom; the second argument grows by one per slot, the same
        // one-step-per-slot spacing that scrollCharacteristics later animates to.
        _characteristicsUniversalContainers[counterMoto].positionFromBottom(
           0.08f,
            0 +1 * counterMoto);
        }


        _lines1 = mainToolkit.addSprite("menu_line.png", 0, 0);
        _lines1.positionFromTop(UIRelative.y100(_menuLogic.Top) + 0.1f);
        _lines2 = mainToolkit.addSprite("menu_line.png", 0, 0);
        // Flipped about the x axis so the bottom line mirrors the top one.
        _lines2.eulerAngles = new Vector3(180, 0, 0);
        _lines2.positionFromBottom(UIRelative.y100(_menuLogic.Bottom) + 0.24f);
        _chooseYourBikeText = text.addTextInstance("CHOOSE YOUR TRUCK", 0, 0);
        _chooseYourBikeText.textScale = 0.8f * screen_size;
        _chooseYourBikeText.positionFromTop(UIRelative.y100(_menuLogic.Top) + 0.025f);
        _chooseYourBikeText.position += offset;




        // setNewIndex shows this only when the chosen vehicle is not available in the current
        // environment.
        _notAvailableText= text.addTextInstance("NOT AVAILABLE\nFOR THIS ENVIRONMENT", 0, 0);
        _notAvailableText.textScale = 0.65f * screen_size;
        _notAvailableText.alignMode = UITextAlignMode.Center;
        _notAvailableText.positionFromTop(UIRelative.y100(_menuLogic.Top) + 0.15f);




        _coinsText = text.addTextInstance("COINS:", 0, 0);
        _coinsText.textScale = 0.6f * screen_size;
        _coinsText.positionFromBottomLeft(UIRelative.y100(_menuLogic.Bottom) + 0.25f, 0.025f);

        _costText = text.addTextInstance("COST:", 0, 0);
        _costText.textScale = 0.6f * screen_size;
        _costText.positionFromBottomRight(UIRelative.y100(_menuLogic.Bottom) + 0.25f, 0.025f);


        // Padlock centred on screen; setNewIndex shows it only for a locked vehicle.
        _motoLock = mainToolkit.addSprite("padlock.png", 0, 0);
        _motoLock.scale = new Vector3(screen_size, screen_size, 1);
        _motoLock.positionCenter();
        _prevButton = UIZoomButton.create(mainToolkit, "btn_arrow_select_moto.png", "btn_arrow_select_moto.png", 0, 0);
        _prevButton.initialScale = new Vector3(screen_size, screen_size, 1f);
        _prevButton.scale = new Vector3(screen_size, screen_size, 1f);

        _prevButton.positionFromBottomLeft(UIRelative.y100(_menuLogic.Bottom) + 0.32f, 0.05f);
        // Rotated 180 degrees about y to mirror the arrow image it shares with the next button.
        _prevButton.eulerAngles = new Vector3(0, 180, 0);
        _prevButton.onTouchUpInside += this.prevButtonClick;
        _nextButton = UIZoomButton.create(mainToolkit, "btn_arrow_select_moto.png", "btn_arrow_select_moto.png", 0, 0);
        _nextButton.initialScale = new Vector3(screen_size, screen_size, 1f);
        _nextButton.scale = new Vector3(screen_size, screen_size, 1f);
        _nextButton.positionFromBottomRight(UIRelative.y100(_menuLogic.Bottom) + 0.32f, 0.05f);
        _nextButton.onTouchUpInside += this.nextButtonClick;
        _backButton = UIZoomButton.create(mainToolkit, "btn_back.png", "btn_back.png", 0, 0);
        _backButton.initialScale = new Vector3(screen_size, screen_size, 1f);
        _backButton.scale = new Vector3(screen_size, screen_size, 1f);
        _backButton.positionFromBottomLeft(0.01f, 0.01f);
        _backButton.onTouchUpInside += this.backButtonClick;
        // Go and Buy sit on the same bottom-right spot; setNewIndex shows exactly one of them,
        // based on the unlock status.
        _goButton = UIZoomButton.create(mainToolkit, "btn_go.png", "btn_go.png", 0, 0);
        _goButton.initialScale = new Vector3(screen_size, screen_size, 1f);
        _goButton.scale = new Vector3(screen_size, screen_size, 1f);
        _goButton.positionFromBottomRight(0.01f, 0.01f);
        _goButton.onTouchUpInside += this.goButtonClick;
        _buyButton = UIZoomButton.create(mainToolkit, "btn_buy.png", "btn_buy.png", 0, 0);
        _buyButton.initialScale = new Vector3(screen_size, screen_size, 1f);
        _buyButton.scale = new Vector3(screen_size, screen_size, 1f);
        _buyButton.positionFromBottomRight(0.01f, 0.01f);
        _buyButton.onTouchUpInside += this.buyButtonClick;

        // Since _visible is false unless it was set earlier, this call normally just stores the
        // index.
        setNewIndex(_currentMotorcycle);
	}

    /// <summary>
    /// Always stores the index; the widgets are refreshed only while visible. The index is not
    /// range-checked here, and scrollCharacteristics uses it directly as the slot to centre.
    /// </summary>
    public void setNewIndex(int index)
    {
        _currentMotorcycle = index;

        if (_visible)
        {
            bool unlocked = ProgressManager.getMotorcycleUnlockedStatus(index);
            bool availableInEnv = CustomEnvironment.getMotoAvailableInEnvironment(index);
            if (unlocked)
            {
                _buyButton.hidden = true;
                _goButton.hidden = false;
            }
            else
            {
                _buyButton.hidden = false;
                _goButton.hidden = true;
            }

            _costText.text = "COST: " + ProgressManager.getMotorcycleCost(_currentMotorcycle);
            _costText.hidden = unlocked;
            _motoLock.hidden = unlocked;
            // Coins are re-read from ProgressManager on each call, so a purchase shows up after
            // buyButtonClick calls this again.
            _coinsText.text = "COINS: " + ProgressManager._coins;
            _notAvailableText.hidden = availableInEnv;
            // Fades both buttons back to full opacity and re-enables them each time the index
            // changes; Go stays disabled for a vehicle not available in this environment.
            _goButton.alphaTo(0.1f, 1.0f, Easing.Linear.easeInOut);
            _goButton.disabled = !availableInEnv;
            _buyButton.alphaTo(0.1f, 1.0f, Easing.Linear.easeInOut);
            _buyButton.disabled = false;

            scrollCharacteristics();
        }

    }


    /// <summary>
    /// Panel i is placed at 0.5 + (i - current) screen widths, minus half its width. For example,
    /// with current = 1, panel 1 is centred at 0.5, panel 2 lies one screen width right at 1.5, and
    /// panel 0 sits at -0.5, off the left edge. All panels animate for 0.36 s.
    /// </summary>
    void scrollCharacteristics()
    {
        for (int counter = 0; counter < _characteristicsUniversalContainers.Length; counter++)
            _characteristicsUniversalContainers[counter].positionTo(0.36f,
              new Vector3(UIRelative.xPercentFrom(UIxAnchor.Left, Screen.width, 0.5f + 1 * (counter - _currentMotorcycle) ) - _characteristicsUniversalContainers[counter].width / 2, _characteristicsUniversalContainers[counter].position.y, _characteristicsUniversalContainers[counter].position.z),
              Easing.Sinusoidal.easeInOut);
    }

    /// <summary>
    /// Marks MenuLogic as back in the main menu and switches to the environment selection layer.
    /// </summary>
    private void backButtonClick(UIButton sender)
    {
        _menuLogic.isMainMenu = true;
        _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_ENVIRONMENT_SELECT);
    }

    /// <summary>
    /// After a successful purchase the 3D vehicles and this screen are refreshed to show the
    /// unlock; if the purchase fails, the message layer is opened instead.
    /// </summary>
    private void buyButtonClick(UIButton sender)
    {
        // updateBikesVisibility runs first, then setNewIndex re-reads the unlock status, so Buy,
        // padlock and cost give way to Go.
        if (ProgressManager.buyMotorcycle(_currentMotorcycle))
        {
            _menuLogic.updateBikesVisibility();
            setNewIndex(_currentMotorcycle);
        }
        else
        {
            _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_MESSAGE);
        }
    }

    /// <summary>
    /// Only MenuLogic's index is decremented here, with no bounds check; this HUD's own
    /// _currentMotorcycle changes only through setNewIndex.
    /// </summary>
    private void prevButtonClick(UIButton sender)
    {
        _menuLogic.currentSelectedMotorcycleIndex--;
    }

    private void nextButtonClick(UIButton sender)
    {
        // Same as prevButtonClick, but increments MenuLogic's index.
        _menuLogic.currentSelectedMotorcycleIndex++;
    }

    private void goButtonClick(UIButton sender)
    {
        // Loads the scene by name; no vehicle index is passed from here.
        Application.LoadLevel("Gameplay");
    }

    public void setVisibility(bool visible)
    {
        // Bars and labels of all 5 panels follow the visibility flag.
        for (int counterMoto = 0; counterMoto < motorcyclesCount - 4; counterMoto++)
        {
            _characteristicsMotoSpeedBracketsLayouts[counterMoto].hidden = !visible;
            _characteristicsMotoSteeringBracketsLayouts[counterMoto].hidden = !visible;
            _characteristicsMotoHealthBracketsLayouts[counterMoto].hidden = !visible;
            _characteristicsMotoSpeedTexts[counterMoto].hidden = !visible;
            _characteristicsMotoSteeringTexts[counterMoto].hidden = !visible;
            _characteristicsMotoHealthTexts[counterMoto].hidden = !visible;
        }
        _lines1.hidden = !visible;
        _lines2.hidden = !visible;
        _motoLock.hidden = !visible;
        _coinsText.hidden = !visible;
        _costText.hidden = !visible;
        _prevButton.hidden = !visible;
        _nextButton.hidden = !visible;
        _goButton.hidden = !visible;
        _backButton.hidden = !visible;
        _buyButton.hidden = !visible;
        _chooseYourBikeText.hidden = !visible;
        _notAvailableText.hidden = !visible;

        // Set before the refresh below, so setNewIndex hides whichever widgets do not apply.
        _visible = visible;
        // Showing the screen also refreshes the 3D vehicles, before setNewIndex hides the widgets
        // that do not apply.
        if (visible)
        {
            
            
            _menuLogic.updateBikesVisibility();
            setNewIndex(_currentMotorcycle);
        }
    }
}
