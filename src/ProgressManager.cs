/*
 * Holds the player's persistent progress in static fields: score, coins, distance, unlocked bikes
 * and environments, achievements, daily reward state and the ads flag. initialize must run first;
 * it loads from PlayerPrefs when the core keys exist and otherwise fills in defaults, and the
 * other methods rely on the arrays it allocates. Purchases, in-app rewards and save write
 * everything back to PlayerPrefs and, for a logged-in user, post a pipe-separated subset online
 * that loadOnline reads back. Round results, daily rewards and achievements change only memory
 * until the next save.
 */
using UnityEngine;
using System;
using System.Globalization;
using Idnet;


public class ProgressManager : MonoBehaviour {

	public static int _highScore;
	public static int _coins;
	public static int _allTimeCoins;
	public static float _milesDriven;
	
	public static bool _helpViewed;
	public static bool[] _motorcyclesStatus;
	public static bool[] _environmentStatus;
	/// <summary>
	/// Indexed by motorcycle type; type 0 costs nothing and is the one unlocked by default.
	/// </summary>
	private static int[] _motorcyclesCost 						= new int[]{0,300,600,900,1200,1400,1600, 1600,2000};
	private static int[] _environmentCost 						= new int[]{0,500,1000,1300,1600};
	public static Achievement[] _achievements;
	
	public static DateTime _lastRewardDate;
	/// <summary>
	/// Coins paid for each consecutive day, indexed by _rewardCounter; after the eighth day the
	/// counter wraps back to 0.
	/// </summary>
	public static int[] _dailyRewards							= new int[]{25,50,100,200,400,800,1600,3200};
	/// <summary>
	/// Index into _dailyRewards; -1 means no reward has been counted yet.
	/// </summary>
	public static int _rewardCounter;
	
	public static bool _adsRemoved;
	
	//settings
	public static int _quality 									=2;
	public static bool soundEnabled 							= true;
	public static bool savesSelected								=false;

	public static void initialize(){
		// Only these three keys decide between loading and defaults; loadValues reads the other
		// keys without checking them first.
		bool keysAreClear=PlayerPrefs.HasKey(SaveKeys.INT_HIGH_SCORE) && PlayerPrefs.HasKey(SaveKeys.INT_COINS) && PlayerPrefs.HasKey(SaveKeys.INT_ALL_TIME_COINS);
		
		if(keysAreClear){
			loadValues();
		}
		else{
			initValues();
		}
	}

	/// <summary>
	/// Defaults are not written to PlayerPrefs here; they are stored only at the next save.
	/// </summary>
	private static void initValues(){
		Debug.Log ("Init Defaults");
		_highScore = 0;
		_coins = 0;
		_allTimeCoins = 0;
		_milesDriven = 0;
		_helpViewed=false;
		
		// Only the first bike and the first environment start unlocked.
		_motorcyclesStatus=new bool[Motorcycle.TOTAL_TYPES];
		for(int i=0; i<Motorcycle.TOTAL_TYPES; i++) {
			if (i==0)
			{
				_motorcyclesStatus[i]=true;
			}
			else{
				_motorcyclesStatus[i]=false;	
			}
		}	
		
		_environmentStatus=new bool[CustomEnvironment.TOTAL_TYPES];
		for(int i=0; i<CustomEnvironment.TOTAL_TYPES; i++) {
			if (i==0)
			{
				_environmentStatus[i]=true;
			}
			else{
				_environmentStatus[i]=false;	
			}
		}	
		
		_achievements=new Achievement[Achievement.TOTAL_ACHIEVEMENTS];
		for(int i=0;i<_achievements.Length;i++){
			_achievements[i]=new Achievement(i,false);
		}
		
		// Setting the last reward to yesterday with counter -1 makes the first daily check treat
		// today as a consecutive day and raise the counter to 0, which pays the 25-coin first
		// reward.
		_lastRewardDate = DateTime.Now.AddDays(-1);
		_rewardCounter=-1;
		
		_adsRemoved=false;
	}

	private static void loadValues(){
		_highScore = PlayerPrefs.GetInt(SaveKeys.INT_HIGH_SCORE,0);
		_coins = PlayerPrefs.GetInt(SaveKeys.INT_COINS,0);
		_allTimeCoins = PlayerPrefs.GetInt(SaveKeys.INT_ALL_TIME_COINS,0);
		_milesDriven = PlayerPrefs.GetFloat(SaveKeys.FLOAT_MILES_DRIVEN,0);
		// Booleans are stored as their ToString text and read back with Convert.ToBoolean.
		_helpViewed=Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.BOOL_HELP_VIEWED));
		
		
		_motorcyclesStatus=new bool[Motorcycle.TOTAL_TYPES];
		
		
		// If the key for the last motorcycle index exists, the flags map one to one. Otherwise
		// stored slots 0-2 go to types 0-2, slots 3-4 to types 4-5 and slots 5 onward to types 7
		// onward, while types 3 and 6 start locked.
		if(PlayerPrefs.HasKey(SaveKeys.NA_MOTORCYCLE_STATUS+(Motorcycle.TOTAL_TYPES-1))){
			for(int i=0; i<Motorcycle.TOTAL_TYPES; i++) {
				_motorcyclesStatus[i]=Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.NA_MOTORCYCLE_STATUS+i));	
			}
		}
		else{
			for(int i=0; i<Motorcycle.TOTAL_TYPES; i++) {
				if(i<3){
					_motorcyclesStatus[i]=Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.NA_MOTORCYCLE_STATUS+i));	
				}
				else if(i==3){
					_motorcyclesStatus[i]=false;	
				}
				else if(i>3 && i<6){
					_motorcyclesStatus[i]=Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.NA_MOTORCYCLE_STATUS+(i-1)));	
				}
				else if(i==6){
					_motorcyclesStatus[i]=false;	
				}
				else if(i>6){
					_motorcyclesStatus[i]=Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.NA_MOTORCYCLE_STATUS+(i-2)));	
				}
			}	
		}
		_environmentStatus=new bool[CustomEnvironment.TOTAL_TYPES]; 
		for(int i=0; i<CustomEnvironment.TOTAL_TYPES; i++) {
			// Each environment key is checked because an absent key reads as an empty string,
			// which Convert.ToBoolean rejects; a missing environment counts as locked.
			if(PlayerPrefs.HasKey(SaveKeys.NA_ENVIRONMENT_STATUS+i)){
				_environmentStatus[i]=Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.NA_ENVIRONMENT_STATUS+i));	
			}
			else{
				_environmentStatus[i]=false;
			}
		}		
		_achievements=new Achievement[Achievement.TOTAL_ACHIEVEMENTS];
		
		for(int i=0;i<_achievements.Length;i++){
			_achievements[i]=new Achievement(i,Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.NA_ACHIEVEMENT+i)));
		}
		
		// The date is written and read in the invariant culture, so a change of the device's
		// culture does not break the save.
		_lastRewardDate=DateTime.Parse(PlayerPrefs.GetString(SaveKeys.DATE_LAST_REWARD_DATE), CultureInfo.InvariantCulture);
		_rewardCounter=PlayerPrefs.GetInt(SaveKeys.INT_REWARD_COUNTER);
		
		_adsRemoved=Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.BOOL_ADS_REMOVED));
		
		Debug.Log ("Game Loaded");
	}
	#region restore
	//saving
	public static void save(){
		
		PlayerPrefs.SetInt(SaveKeys.INT_HIGH_SCORE, _highScore);
		PlayerPrefs.SetInt(SaveKeys.INT_COINS, _coins);	
		PlayerPrefs.SetInt(SaveKeys.INT_ALL_TIME_COINS, _allTimeCoins);
		PlayerPrefs.SetFloat(SaveKeys.FLOAT_MILES_DRIVEN, _milesDriven);
		PlayerPrefs.SetString(SaveKeys.BOOL_HELP_VIEWED, _helpViewed.ToString());
		
		for(int i=0; i<Motorcycle.TOTAL_TYPES; i++) {
			// Indexed keys are the prefix plus the number, for example motorcycleStatus0, matching
			// what loadValues reads.
			PlayerPrefs.SetString(SaveKeys.NA_MOTORCYCLE_STATUS+i, _motorcyclesStatus[i].ToString());
		}
		for(int i=0; i<CustomEnvironment.TOTAL_TYPES; i++) {
			PlayerPrefs.SetString(SaveKeys.NA_ENVIRONMENT_STATUS+i, _environmentStatus[i].ToString());
		}
			
		for(int i=0;i<_achievements.Length;i++){
			PlayerPrefs.SetString(SaveKeys.NA_ACHIEVEMENT+i,_achievements[i]._unlocked.ToString());
		}
		
		
		PlayerPrefs.SetString(SaveKeys.DATE_LAST_REWARD_DATE,_lastRewardDate.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.SetInt(SaveKeys.INT_REWARD_COUNTER,_rewardCounter);
		PlayerPrefs.SetString(SaveKeys.BOOL_ADS_REMOVED,_adsRemoved.ToString());
		Debug.Log("Game Saved");

		// After the local write, a logged-in user's progress is also posted online.
		if (User.LoggedIn())
		{
			saveOnline();
		}
	}

	public static void saveOnline()
	{
		Debug.Log("Save Online");

		// Layout: one flag per motorcycle, one per environment, then high score, coins, all-time
		// coins, miles and the help flag, all joined by '|'. Achievements, the reward date and the
		// ads flag are not sent. Example with two bikes and one environment:
		// True|False|True|120|40|900|3.5|True.
		string dataToSave = string.Empty;				
		               
		for(int i=0; i<Motorcycle.TOTAL_TYPES; i++) {
			dataToSave += _motorcyclesStatus[i].ToString(); 
			dataToSave += "|"; 
		}

		for(int i=0; i<CustomEnvironment.TOTAL_TYPES; i++) {
			dataToSave += _environmentStatus[i].ToString(); 
			dataToSave += "|";  
		}
		
		// Miles use the invariant culture, so the decimal point is '.' and loadOnline parses it
		// the same way.
		dataToSave += _highScore.ToString() + "|" + _coins.ToString() + "|" +  _allTimeCoins.ToString() + "|" + _milesDriven.ToString(CultureInfo.InvariantCulture) + "|" + _helpViewed.ToString();
		
		Debug.Log("DATA TO SAVE: " + dataToSave);
		
		Idnet.I.Post<string>("UserProgress", dataToSave, null);


		
	}

	public static void loadOnline()
	{
		Debug.Log("Load Online");
		
		// The callback runs when the request finishes; in every case except an empty key, it
		// switches the menu to environment selection.
		Idnet.I.Get<string>("UserProgress", (keyValuePair, getException) =>
			{
			if (getException != null)
			{
				Debug.Log("Get failed for '" + keyValuePair.Key + "'");
				
				Debug.Log("Probably no data on server,so load the game level here");
				MenuLogic menuLogic = Camera.main.GetComponent<MenuLogic>();
				menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_ENVIRONMENT_SELECT);
			}
			else
			{
				if (string.IsNullOrEmpty(keyValuePair.Key)) {
					// Not found on the server
					return;
				}
				
				Debug.Log("Retrieved '" + keyValuePair.Key + "' with value '" + keyValuePair.Value);
					
				string value = keyValuePair.Value;
				// Flags are read from the front by position and the five numbers from the end, so
				// the token count must match the current motorcycle and environment totals; in the
				// example above, a length of 8 puts the high score at index 3. Loaded values
				// change only memory and are not saved here.
				string[] dataTemp = value.Split('|');
				
				for(int i=0; i<Motorcycle.TOTAL_TYPES; i++) {
					// Assumes initialize has already allocated the status arrays.
					_motorcyclesStatus[i]=Boolean.Parse(dataTemp[i]); 
				}
					
				for(int i=0; i<CustomEnvironment.TOTAL_TYPES; i++) {
					_environmentStatus[i]=Boolean.Parse(dataTemp[Motorcycle.TOTAL_TYPES+i]); 
				}
					
				_highScore = Int32.Parse(dataTemp[dataTemp.Length-5]);
				_coins = Int32.Parse(dataTemp[dataTemp.Length-4]);
				_allTimeCoins = Int32.Parse(dataTemp[dataTemp.Length-3]);
				_milesDriven = Single.Parse(dataTemp[dataTemp.Length-2], CultureInfo.InvariantCulture);
				_helpViewed=Boolean.Parse(dataTemp[dataTemp.Length-1]);

				MenuLogic menuLogic = Camera.main.GetComponent<MenuLogic>();
				menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_ENVIRONMENT_SELECT);
			}

			});

	}
	#endregion	

	#region fields
	public static bool getAchievementStatus(int type){
		// type must be a valid index; none of these getters checks the range.
		return _achievements[type]._unlocked;
	}
	
	public static int getMotorcycleCost(int type){
		return _motorcyclesCost[type];
	}
	
	public static bool buyMotorcycle(int type){
		// Fails if the bike is unaffordable or already owned; on success it deducts the cost and
		// saves at once. Example: with 700 coins, type 1 costing 300 leaves 400.
		if(ableToBuyMotorcycle(type)&&!_motorcyclesStatus[type]){
			_motorcyclesStatus[type]=true;
			_coins -= getMotorcycleCost(type);
			save();
			return true;	
		}
		return false;
	}
	
	public static bool ableToBuyMotorcycle(int type){
		// Having exactly the cost is enough: 300 coins buy a 300-coin item.
		return (_coins-getMotorcycleCost(type))>=0;
	}
	
	public static bool getMotorcycleUnlockedStatus(int type){
		return _motorcyclesStatus[type];
	}
	
	public static bool newBikeAvailable(){
		// Returns true as soon as one locked bike is affordable.
		for(int i=0;i<Motorcycle.TOTAL_TYPES;i++){
			if(!getMotorcycleUnlockedStatus(i)&&ableToBuyMotorcycle(i)){
				return true;
			}
		}
		return false;
	}
	
	
	
	public static int getEnvironmentCost(int type){
		return _environmentCost[type];
	}
	
	public static bool buyEnvironment(int type){
		if(ableToBuyEnvironment(type)&&!_environmentStatus[type]){
			_environmentStatus[type]=true;
			_coins -= getEnvironmentCost(type);
			save();
			return true;	
		}
		return false;
	}
	
	public static bool ableToBuyEnvironment(int type){
		return (_coins-getEnvironmentCost(type))>=0;
	}
	
	public static bool getEnvironmentUnlockedStatus(int type){
		return _environmentStatus[type];
	}
	
	
	public static int checkDailyReward(MenuLogic menuLogic){
		// Dates are compared as long date strings, so only the calendar day counts, not the time.
		// Returns -1 if the reward was already claimed today, 1 if the last claim was yesterday
		// (the counter advances), and 0 after a gap (the counter goes back to 0).
		if(_lastRewardDate.ToLongDateString()==DateTime.Now.ToLongDateString()){
			Debug.Log("ALREADY GOT AWARD TODAY");
			return -1;
		}
		else if(_lastRewardDate.AddDays(1).ToLongDateString()==DateTime.Now.ToLongDateString()){

			Debug.Log("COUNTER INCREASED! COME AGAIN");
			// Example: counter 7, the 3200-coin day, wraps to 0 instead of indexing past the
			// table.
			if(_rewardCounter<_dailyRewards.Length-1){
				_rewardCounter++;
			}
			else{
				_rewardCounter=0;
			}
			
			return 1;
		}
		else if(_lastRewardDate.AddDays(1).ToLongDateString()!=DateTime.Now.ToLongDateString()){
			Debug.Log("COUNTER RESETED. COME EVERYDAY TO GET BONUSES");
			_rewardCounter=0;
			return 0;
		}
		else{
			return -1;
		}
	}
	
	public static void applyDailyReward(){
		
		// Pays the reward at _rewardCounter and stamps the current time, so checkDailyReward must
		// have returned 0 or 1 first to leave a valid index; nothing is saved here.
		_allTimeCoins+=_dailyRewards[_rewardCounter];
		_coins+=_dailyRewards[_rewardCounter];
		_lastRewardDate=DateTime.Now;
	}
	
	public static void endOfRoundUpdate(int score,int coinsCollected,float milesDriven){
		// Only raises the high score. Coins and miles are added to the totals in memory, and the
		// posted score is the stored best, not this round's score.
		if(_highScore<score)
		{
			_highScore=score;
		}
		_coins+=coinsCollected;
		_allTimeCoins+=coinsCollected;
		_milesDriven+=milesDriven;

		if (User.LoggedIn())
		{
			Idnet.I.PostHighscore(_highScore, null);
		}

	}
	
	public static void updateAchievements(bool hitTheCop
	                                      ,int currentCoinsCollected
	                                      ,bool motorcycleIsDead
	                                      ,float currentMilesDriven
	                                      ,float milesWithoutHit
	                                      ,GameLogic gameLogic){
		
		// Every check skips achievements that are already unlocked, so each one fires once. The
		// coin and mile checks add this round's values to the stored totals, so they assume
		// endOfRoundUpdate has not yet added this round. Example: 480 all-time coins plus 30 this
		// round pass the 500 mark.
		if(!_achievements[Achievement.ACHIEVEMENT_HIT_THE_COP]._unlocked && hitTheCop)
		{
			_achievements[Achievement.ACHIEVEMENT_HIT_THE_COP]._unlocked=true;
			gameLogic.activateAchievement(Achievement.ACHIEVEMENT_HIT_THE_COP);
			if (User.LoggedIn()){
				Idnet.I.UnlockAchievement(new AchievementUnlocker ("Hit the Cop", "YOUR_ACHIEVEMENT1_ID"),null);
			}
		}
		if(!_achievements[Achievement.ACHIEVEMENT_COLLECT_500_COINS]._unlocked && (currentCoinsCollected+_allTimeCoins>=500))
		{
			_achievements[Achievement.ACHIEVEMENT_COLLECT_500_COINS]._unlocked=true;
			gameLogic.activateAchievement(Achievement.ACHIEVEMENT_COLLECT_500_COINS);
			if (User.LoggedIn())
			{
				Idnet.I.UnlockAchievement(new AchievementUnlocker ("Collect 500 Coins", "YOUR_ACHIEVEMENT2_ID"),null);
			}	
		}
		if(!_achievements[Achievement.ACHIEVEMENT_COLLECT_1000_COINS]._unlocked && (currentCoinsCollected+_allTimeCoins>=1000))
		{
			_achievements[Achievement.ACHIEVEMENT_COLLECT_1000_COINS]._unlocked=true;
			gameLogic.activateAchievement(Achievement.ACHIEVEMENT_COLLECT_1000_COINS);
			if (User.LoggedIn())
			{
				Idnet.I.UnlockAchievement(new AchievementUnlocker ("Collect 1000 Coins", "YOUR_ACHIEVEMENT3_ID"),null);
			}
			
		}
		if(!_achievements[Achievement.ACHIEVEMENT_COLLECT_2000_COINS]._unlocked && (currentCoinsCollected+_allTimeCoins>=2000))
		{
			_achievements[Achievement.ACHIEVEMENT_COLLECT_2000_COINS]._unlocked=true;
			gameLogic.activateAchievement(Achievement.ACHIEVEMENT_COLLECT_2000_COINS);
			if (User.LoggedIn())
			{
				Idnet.I.UnlockAchievement(new AchievementUnlocker ("Collect 2000 Coins", "YOUR_ACHIEVEMENT4_ID"),null);
			}
			
		}
		if(!_achievements[Achievement.ACHIEVEMENT_FIRST_BLOOD]._unlocked && motorcycleIsDead)
		{
			_achievements[Achievement.ACHIEVEMENT_FIRST_BLOOD]._unlocked=true;
			gameLogic.activateAchievement(Achievement.ACHIEVEMENT_FIRST_BLOOD);
			if (User.LoggedIn())
			{
				Idnet.I.UnlockAchievement(new AchievementUnlocker ("First Blood", "YOUR_ACHIEVEMENT5_ID"),null);
			}	
		}
		if(!_achievements[Achievement.ACHIEVEMENT_DRIVE_100_MILES]._unlocked && (_milesDriven+currentMilesDriven)>=100)
		{
			_achievements[Achievement.ACHIEVEMENT_DRIVE_100_MILES]._unlocked=true;
			gameLogic.activateAchievement(Achievement.ACHIEVEMENT_DRIVE_100_MILES);
			if (User.LoggedIn())
			{
				Idnet.I.UnlockAchievement(new AchievementUnlocker ("Drive 100 Miles", "YOUR_ACHIEVEMENT6_ID"),null);
			}	
		}
		if(!_achievements[Achievement.ACHIEVEMENT_DRIVE_300_MILES]._unlocked && (_milesDriven+currentMilesDriven)>=300)
		{
			_achievements[Achievement.ACHIEVEMENT_DRIVE_300_MILES]._unlocked=true;
			gameLogic.activateAchievement(Achievement.ACHIEVEMENT_DRIVE_300_MILES);
			if (User.LoggedIn())
			{
				Idnet.I.UnlockAchievement(new AchievementUnlocker ("Drive 300 Miles", "YOUR_ACHIEVEMENT7_ID"),null);
			}	
		}
		// Uses only the streak passed in, not any stored total.
		if(!_achievements[Achievement.ACHIEVEMENT_TWO_MILES_WITHOUT_HIT]._unlocked && (milesWithoutHit>=2f))
		{
			_achievements[Achievement.ACHIEVEMENT_TWO_MILES_WITHOUT_HIT]._unlocked=true;
			gameLogic.activateAchievement(Achievement.ACHIEVEMENT_TWO_MILES_WITHOUT_HIT);
			if (User.LoggedIn())
			{
				Idnet.I.UnlockAchievement(new AchievementUnlocker ("Two Miles Without Hit", "YOUR_ACHIEVEMENT8_ID"),null);
			}	
		}
	}
	
	public static void inAppRemoveAds(){
		StoreManager.instance.flurryLogEvent("RemoveAds_Purchased");
		_adsRemoved=true;
		save();
	}
	
	public static void inAppCoinsPurchase(int coins){
		StoreManager.instance.flurryLogEvent(coins+"Coins_Purchased");
		// Purchased coins count toward both the spendable and the all-time totals, and the result
		// is saved immediately.
		_coins+=coins;
		_allTimeCoins+=coins;
		save();
	}
	#endregion
}
