/*
 * Calls the menu code directly to check single rules. The ProgressManager tests cover buying, the
 * daily streak, achievements, and old and online saves; the others cover the return target kept by
 * MenuUI.setActiveLayer and unpaid purchases. Most tests start fresh; the ones that load a
 * prepared save write it with writeSave and then start on kept saves.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuRuleTests
{
	// A save with every key but the bike and environment flags, which the caller gives.
	public static void writeSave(params string[] keys)
	{
		// The date is now, in invariant culture, so today's reward counts as already taken; the
		// streak counter stands at 3.
		string[] common = {
			"highScore\t900", "coins\t1500", "allTimeCoins\t2000", "milesDriven\t12", "helpViewed\tTrue",
			"achievement0\tFalse", "achievement1\tFalse", "achievement2\tTrue", "achievement3\tFalse",
			"achievement4\tFalse", "achievement5\tFalse", "achievement6\tFalse", "achievement7\tFalse",
			"lastRewardDate\t" + DateTime.Now.ToString(CultureInfo.InvariantCulture), "rewardCounter\t3", "adsRemoved\tFalse" };
		File.WriteAllLines(Game.prefs, common.Concat(keys));
	}

	static void toMenu()
	{
		Game.start();
		Game.run("frames 40", "tap btn_collect.png");
	}

	public class ProgressManagerRules
	{
		[Fact]
		public void buying_takes_the_exact_price_once_and_saves()
		{
			Game.start();
			ProgressManager._coins = 300;
			// Bike 1 costs 300 and environment 1 costs 500; at the exact price each purchase
			// succeeds, leaves 0 and is saved at once.
			Assert.True(ProgressManager.buyMotorcycle(1));
			Assert.Equal(0, ProgressManager._coins);
			ProgressManager._coins = 500;
			Assert.True(ProgressManager.buyEnvironment(1));
			Assert.Equal(0, ProgressManager._coins);
			string[] saved = File.ReadAllLines(Game.prefs);
			Assert.Contains("coins\t0", saved);
			Assert.Contains("motorcycleStatus1\tTrue", saved);
			Assert.Contains("environmentStatus1\tTrue", saved);

			// Owned items cannot be bought again: even with 5000 coins both calls fail, and no
			// coins are taken.
			ProgressManager._coins = 5000;
			Assert.False(ProgressManager.buyMotorcycle(1));
			Assert.False(ProgressManager.buyEnvironment(1));
			Assert.Equal(5000, ProgressManager._coins);
		}

		[Fact]
		public void buying_one_coin_short_takes_nothing()
		{
			Game.start();
			ProgressManager._coins = 299;
			Assert.False(ProgressManager.buyMotorcycle(1));
			ProgressManager._coins = 499;
			Assert.False(ProgressManager.buyEnvironment(1));
			Assert.Equal(499, ProgressManager._coins);
			Assert.False(ProgressManager._motorcyclesStatus[1]);
			Assert.False(ProgressManager._environmentStatus[1]);
		}

		/// <summary>
		/// Days count by calendar date. At 00:00 today: -1, and the counter stays at 3. At 23:59
		/// yesterday: 1, and 3 becomes 4, or 7 wraps to 0. At 23:59 two days ago: 0, and the
		/// counter is reset.
		/// </summary>
		[Theory]
		[InlineData(0, 3, -1, 3)]
		[InlineData(-1, 3, 1, 4)]
		[InlineData(-1, 7, 1, 0)]
		[InlineData(-24 * 60 - 1, 3, 0, 0)]
		public void daily_streak_counts_calendar_days(int minutesFromToday, int counter, int answer, int counterAfter)
		{
			Game.start();
			ProgressManager._lastRewardDate = DateTime.Today.AddMinutes(minutesFromToday);
			ProgressManager._rewardCounter = counter;
			Assert.Equal(answer, ProgressManager.checkDailyReward(Game.find<MenuLogic>()));
			Assert.Equal(counterAfter, ProgressManager._rewardCounter);
		}

		[Fact]
		public void applied_reward_pays_the_streak_day_and_dates_it_today()
		{
			Game.start();
			ProgressManager._coins = 10;
			ProgressManager._allTimeCoins = 20;
			ProgressManager._rewardCounter = 3;
			ProgressManager._lastRewardDate = DateTime.Today.AddDays(-1);
			// At counter 3 the reward pays 200: 10 becomes 210 and 20 becomes 220. It is dated
			// today, so a check right after answers -1.
			ProgressManager.applyDailyReward();
			Assert.Equal(210, ProgressManager._coins);
			Assert.Equal(220, ProgressManager._allTimeCoins);
			Assert.Equal(-1, ProgressManager.checkDailyReward(Game.find<MenuLogic>()));
		}

		[Fact]
		public void achievements_unlock_once_counting_the_round_on_top_of_the_totals()
		{
			Game.start();
			StringWriter log = new StringWriter();
			Debug.output = log;
			Idnet.I.LoginRegister(e => { });
			GameLogic gameLogic = new GameObject("Gameplay").AddComponent<GameLogic>();
			ProgressManager._allTimeCoins = 400;
			ProgressManager._milesDriven = 99;
			// The same round is counted twice: achievements 0, 1 and 5 unlock, and only three
			// id.net lines appear.
			ProgressManager.updateAchievements(true, 100, false, 1, 0, gameLogic);
			ProgressManager.updateAchievements(true, 100, false, 1, 0, gameLogic);
			Assert.Equal(new bool[] { true, true, false, false, false, true, false, false }, ProgressManager._achievements.Select(a => a._unlocked));
			Assert.Equal(3, log.ToString().Split('\n').Count(l => l.StartsWith("log: id.net: achievement")));
		}

		[Fact]
		public void older_save_maps_four_bikes_and_locks_missing_environments()
		{
			writeSave("motorcycleStatus0\tTrue", "motorcycleStatus1\tFalse", "motorcycleStatus2\tTrue", "motorcycleStatus3\tTrue");
			Game.start(true);
			// The old fourth flag moves to slot 4 and slot 3 starts locked; absent environment
			// flags leave environments 1 to 4 locked.
			Assert.Equal(new bool[] { true, false, true, false, true }, ProgressManager._motorcyclesStatus);
			Assert.Equal(new bool[4], ProgressManager._environmentStatus.Skip(1));
			Assert.Equal(1500, ProgressManager._coins);
			Assert.Equal(2000, ProgressManager._allTimeCoins);
			Assert.Equal(12f, ProgressManager._milesDriven);
			Assert.True(ProgressManager._helpViewed);
			Assert.Equal(DateTime.Today, ProgressManager._lastRewardDate.Date);
			Assert.Equal(3, ProgressManager._rewardCounter);
		}

		[Fact]
		public void online_progress_reads_the_totals_from_the_end_of_the_list()
		{
			toMenu();
			// Twelve flags: the first five are bikes and the next five environments. The totals
			// are read from the end, so the two extra flags are skipped.
			File.WriteAllText(Game.idnet, "player/UserProgress\tTrue|False|True|False|False|True|True|False|False|False|True|True|900|1500|2000|12.5|True\n");
			Idnet.I.LoginRegister(e => { });
			ProgressManager.loadOnline();
			Assert.Equal(new bool[] { true, false, true, false, false }, ProgressManager._motorcyclesStatus);
			Assert.Equal(new bool[] { true, true, false, false, false }, ProgressManager._environmentStatus);
			Assert.Equal(new object[] { 900, 1500, 2000, 12.5f, true },
				new object[] { ProgressManager._highScore, ProgressManager._coins, ProgressManager._allTimeCoins, ProgressManager._milesDriven, ProgressManager._helpViewed });
			Assert.Equal(MenuUI.LAYER_ENVIRONMENT_SELECT, MenuUI._activeLayer);
		}
	}

	public class SetActiveLayerRules
	{
		[Fact]
		public void shop_and_message_keep_the_screen_before_them_as_the_return_target()
		{
			toMenu();
			// Shop and message, opened in either order, leave the environment screen as the
			// previous layer that back returns to.
			Game.run("tap btn_play.png", "tap btn_play.png 2");
			MenuUI menuUI = Game.find<MenuUI>();
			menuUI.setActiveLayer(MenuUI.LAYER_SHOP);
			menuUI.setActiveLayer(MenuUI.LAYER_MESSAGE);
			Assert.StartsWith("text: NIGHT CITY", Game.run("tap btn_back.png", "screen"));
			menuUI.setActiveLayer(MenuUI.LAYER_MESSAGE);
			menuUI.setActiveLayer(MenuUI.LAYER_SHOP);
			Assert.StartsWith("text: NIGHT CITY", Game.run("tap btn_back.png", "screen"));
			Assert.Equal(MenuUI.LAYER_ENVIRONMENT_SELECT, MenuUI._previousLayer);
		}
	}

	public class BillingRules
	{
		[Theory]
		[InlineData("btn_remove_ads.png")]
		[InlineData("btn_coins_5000.png")]
		public void unpaid_purchase_grants_nothing_and_says_so(string button)
		{
			toMenu();
			// Keeping the prefs text shows that a failed purchase writes nothing.
			string saved = File.ReadAllText(Game.prefs);
			Assert.DoesNotContain("PURCHASE NOT COMPLETED", Game.run("tap btn_shop.png", "screen"));
			string screen = Game.run("tap " + button, "screen");
			Assert.Contains("text: PURCHASE NOT COMPLETED", screen);
			Assert.StartsWith("text: COINS: 25", screen);
			Assert.Equal(25, ProgressManager._allTimeCoins);
			Assert.False(ProgressManager._adsRemoved);
			Assert.Equal(saved, File.ReadAllText(Game.prefs));
		}
	}
}
