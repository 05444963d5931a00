/*
 * Defines the numeric achievement ids and a small record that pairs an id with its unlocked flag;
 * ProgressManager keeps one record per id and indexes the array by that id.
 */
using UnityEngine;

public class Achievement{
	
	/// <summary>
	/// Must equal the number of ids below, which run from 0 to 7, because it sizes the achievement
	/// array.
	/// </summary>
	public const int TOTAL_ACHIEVEMENTS = 8;
	
	public const int ACHIEVEMENT_HIT_THE_COP = 0;
	public const int ACHIEVEMENT_COLLECT_500_COINS = ACHIEVEMENT_HIT_THE_COP+1;
	public const int ACHIEVEMENT_COLLECT_1000_COINS = ACHIEVEMENT_COLLECT_500_COINS+1;
	public const int ACHIEVEMENT_COLLECT_2000_COINS = ACHIEVEMENT_COLLECT_1000_COINS+1;
	public const int ACHIEVEMENT_FIRST_BLOOD = ACHIEVEMENT_COLLECT_2000_COINS+1;
	public const int ACHIEVEMENT_DRIVE_100_MILES = ACHIEVEMENT_FIRST_BLOOD+1;
	public const int ACHIEVEMENT_DRIVE_300_MILES = ACHIEVEMENT_DRIVE_100_MILES+1;
	public const int ACHIEVEMENT_TWO_MILES_WITHOUT_HIT = ACHIEVEMENT_DRIVE_300_MILES+1;
	
	public int _type;
	public bool _unlocked;
	public Achievement(int type,bool unlocked){
		_type=type;
		_unlocked = unlocked;
	}
}
