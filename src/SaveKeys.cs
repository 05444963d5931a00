/*
 * PlayerPrefs key names used by ProgressManager; each prefix tells how the value is stored, and
 * BOOL and DATE values are kept as strings.
 */
using UnityEngine;

public class SaveKeys {
	public const string INT_HIGH_SCORE 					= "highScore";
	public const string INT_COINS 						= "coins";
	public const string INT_ALL_TIME_COINS 				= "allTimeCoins";
	public const string FLOAT_MILES_DRIVEN 				= "milesDriven";
	public const string BOOL_HELP_VIEWED 				= "helpViewed";
	/// <summary>
	/// NA_ keys are prefixes with an index appended, as in motorcycleStatus0.
	/// </summary>
	public const string NA_MOTORCYCLE_STATUS 			= "motorcycleStatus";
	public const string NA_ENVIRONMENT_STATUS 			= "environmentStatus";
	public const string NA_ACHIEVEMENT 					= "achievement";
	public const string DATE_LAST_REWARD_DATE 			= "lastRewardDate";
	public const string INT_REWARD_COUNTER 				= "rewardCounter";
	public const string BOOL_ADS_REMOVED 				= "adsRemoved";
}
