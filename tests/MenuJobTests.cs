/*
 * Drives the menu scene from end to end through text commands to the host. "frames" advances time,
 * "tap" presses a named button, "key" holds or releases a key, and "screen" prints the visible
 * texts and buttons one per line. Game.run keeps only the commands that print something. Each test
 * begins with Game.start, which puts every static back to its first value, so tests may set
 * ProgressManager fields directly. They read the outcome back from statics, scene objects and the
 * prefs file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuJobTests
{
	/// <summary>
	/// The main-menu buttons in the order the screen lists them; tests match them with StartsWith
	/// because other buttons, such as the social ones, can follow.
	/// </summary>
	const string MAIN_MENU = "button: btn_play.png\nbutton: btn_shop.png\nbutton: btn_achievements.png\nbutton: btn_settings.png\nbutton: btn_credits.png";

	/// <summary>
	/// Call this after Game.start: the reset sends Debug output to TextWriter.Null, so anything
	/// logged before the redirect is lost.
	/// </summary>
	static StringWriter log()
	{
		StringWriter log = new StringWriter();
		Debug.output = log;
		return log;
	}

	// A fresh start up to the main menu, the first day's reward collected.
	static void menu(params string[] options)
	{
		// On a fresh save, forty frames end on the day-1 reward dialog; the empty result only
		// proves that neither command printed anything.
		Game.start(false, options);
		Assert.Equal("", Game.run("frames 40", "tap btn_collect.png"));
	}

	static AudioSource music() { return Game.find<AudioMusic>().GetComponent<AudioSource>(); }

	static string[] prefs() { return File.ReadAllLines(Game.prefs); }

	[Fact]
	public void start_and_splash_end_in_the_main_menu_with_music()
	{
		Game.start();
		StringWriter output = log();
		// Sound is off before the splash ends, so the music must still be muted and silent once
		// the main menu is up.
		ProgressManager.soundEnabled = false;
		MenuLogic logic = Game.find<MenuLogic>();
		// After 20 frames the splash is still showing, and the screen lists no texts or buttons.
		Assert.Equal("", Game.run("frames 20", "screen"));
		Game.run("frames 40", "tap btn_collect.png");
		Assert.Equal(0f, logic.SplshPre.GetComponent<Renderer>().material.color.a);
		Assert.StartsWith(MAIN_MENU, Game.run("screen"));
		Assert.True(music().mute);
		Assert.False(music().isPlaying);

		ProgressManager.soundEnabled = true;
		// The splash is shown again, now with sound on. It is still up after 80 frames and gone
		// after 90, and this time the main menu also offers the social buttons.
		logic._menuUI.setActiveLayer(MenuUI.LAYER_SPLASH);
		Assert.Equal("", Game.run("frames 80", "screen"));
		Assert.True(logic._menuUI._splashScreen.activeSelf);
		string screen = Game.run("frames 10", "screen");
		Assert.StartsWith(MAIN_MENU, screen);
		Assert.Contains("button: btn_leaderboard.png\nbutton: btn_social_achievements.png", screen);
		Assert.False(logic._menuUI._splashScreen.activeSelf);
		Assert.False(logic.SplshPre.activeSelf);
		Assert.True(music().isPlaying && !music().mute);
		Assert.Contains("AdsManager: ad requested", output.ToString());
	}

	[Fact]
	public void main_menu_buttons_lead_to_their_screens_and_sites()
	{
		menu();
		StringWriter output = log();
		// The 25 coins are the day-1 reward that menu collected.
		Assert.StartsWith("text: COINS: 25\nbutton: btn_remove_ads.png", Game.run("tap btn_shop.png", "screen"));
		Assert.StartsWith("text: HIT THE COP", Game.run("tap btn_back.png", "tap btn_achievements.png", "screen"));
		Assert.StartsWith("text: SOUND: ON", Game.run("tap btn_back.png", "tap btn_settings.png", "screen"));
		Assert.StartsWith("text: DESIGN", Game.run("tap btn_back.png", "tap btn_credits.png", "screen"));
		// Right after the first start there is no leaderboard button; it appears only after the
		// splash is shown again below.
		Assert.DoesNotContain("btn_leaderboard.png", Game.run("tap btn_back.png", "screen"));
		Game.run("tap btn_y8.png", "tap btn_idnet_w.png");
		// The second address starts with "log: " because Debug.Log puts that prefix on every line.
		Assert.Contains("OpenURL: http://www.y8.com\nlog: OpenURL: https://www.id.net", output.ToString());
		// The first Play opens the save choice; once a mode is chosen, Play from the main menu
		// goes straight to the environment screen, NIGHT CITY.
		Assert.StartsWith("text: ONLINE SAVE", Game.run("tap btn_play.png", "screen"));
		Assert.StartsWith("text: NIGHT CITY", Game.run("tap btn_play.png 2", "tap btn_back.png", "tap btn_play.png", "screen"));

		Game.find<MenuUI>().setActiveLayer(MenuUI.LAYER_SPLASH);
		Assert.Equal("", Game.run("frames 90", "tap btn_leaderboard.png", "tap btn_social_achievements.png"));
		Assert.Contains("Social: leaderboard view\nlog: Social: achievements view", output.ToString());
	}

	[Fact]
	public void save_mode_goes_on_locally_or_loads_the_account()
	{
		menu();
		StringWriter output = log();
		Assert.Equal("", Game.run("tap btn_play.png", "tap btn_y8.png", "tap btn_idnet_w.png"));
		Assert.Contains("OpenURL: http://www.y8.com\nlog: OpenURL: https://www.id.net", output.ToString());
		// "btn_play.png 2" goes on locally: the 25 local coins show, the mode counts as chosen,
		// and no id.net user is logged in.
		Assert.StartsWith("text: NIGHT CITY\ntext: COINS: 25", Game.run("tap btn_play.png 2", "screen"));
		Assert.True(ProgressManager.savesSelected);
		Assert.False(Idnet.User.LoggedIn());

		// With a nickname, the plain Play button on the save screen logs that user in; the coins
		// stay 25 because the account holds no progress yet.
		menu("--nickname", "rider");
		Assert.StartsWith("text: NIGHT CITY\ntext: COINS: 25", Game.run("tap btn_play.png", "tap btn_play.png", "screen"));
		Assert.Equal("rider", Idnet.User.Current.Nickname);

		menu("--url", "https://www.y8.com/games/moto", "--nickname", "rider");
		// The account file is written after start and before Play. Here the first five flags own
		// bikes 0 and 1, and the last five fields are high score 100, coins 777, all-time coins
		// 900, 12 miles and help viewed.
		File.WriteAllText(Game.idnet, "rider/UserProgress\tTrue|True|False|False|False|True|False|False|False|False|100|777|900|12|True\n");
		string saves = Game.run("tap btn_play.png", "screen");
		Assert.EndsWith("button: btn_y8.png (disabled)\nbutton: btn_idnet_w.png (disabled)", saves);
		// Play loads the account, so its 777 coins replace the local 25.
		Assert.StartsWith("text: NIGHT CITY\ntext: COINS: 777", Game.run("tap btn_play.png", "screen"));
		Assert.Equal(Idnet.GameMode.OnlineSave, Idnet.I.CurrentMode);
		Assert.True(ProgressManager._motorcyclesStatus[1]);
	}

	[Fact]
	public void environment_select_browses_buys_and_goes_on()
	{
		menu();
		Game.run("tap btn_play.png", "tap btn_play.png 2");
		MenuLogic logic = Game.find<MenuLogic>();
		// The second arrow leads to environment 1, DESERT, at 500. Three frames in, the fade is
		// more than half opaque and environment 0 is still active.
		string screen = Game.run("tap btn_arrow_select_moto.png 2", "frames 3", "screen");
		Assert.StartsWith("text: DESERT\ntext: COINS: 25\ntext: COST: 500", screen);
		Assert.EndsWith("button: btn_buy.png", screen);
		Assert.True(logic._menuUI._fullFadeBackground.color.a > 0.5f);
		Assert.True(logic._envSetups[0].activeSelf);
		// Ten frames later the fade is clear, and only environment 1 is active, with its sunlight
		// colour, the day skybox and the day cube texture on the first bypass car.
		Game.run("frames 10");
		Assert.Equal(0f, logic._menuUI._fullFadeBackground.color.a);
		Assert.Equal(new bool[] { false, true, false, false, false }, logic._envSetups.Select(e => e.activeSelf));
		Assert.Equal(logic._sunlightColors[1], logic._sunLight.color);
		Assert.Same(logic.DaySkyBox, RenderSettings.skybox);
		Assert.Same(logic.dayTex, logic._bypassCars[0].GetComponent<Enemy>().bodyMesh.GetComponent<Renderer>().material.GetTexture("_Cube"));

		Assert.StartsWith("text: YOU DON'T HAVE", Game.run("tap btn_buy.png", "screen"));
		Game.run("tap btn_back.png");
		// At exactly 500 coins the purchase spends them all, saves the flag and swaps Buy for Go.
		ProgressManager._coins = 500;
		Assert.EndsWith("button: btn_go.png", Game.run("tap btn_buy.png", "screen"));
		Assert.Equal(0, ProgressManager._coins);
		Assert.Contains("environmentStatus1\tTrue", prefs());
		Assert.StartsWith(MAIN_MENU, Game.run("tap btn_back.png", "screen"));
		// Go on the environment screen opens the truck choice and sets the environment type to the
		// one on show.
		Assert.Contains("text: CHOOSE YOUR TRUCK", Game.run("tap btn_play.png", "tap btn_go.png", "screen"));
		Assert.Equal(1, CustomEnvironment._type);
	}

	[Fact]
	public void bike_select_browses_buys_and_starts_the_ride()
	{
		menu();
		MotorcycleSelectHUD hud = Game.find<MenuUI>()._motorcycleSelectHUD;
		// The bike HUD is shown directly and then hidden again before the real route through the
		// menus.
		hud.setVisibility(true);
		Assert.Contains("text: COINS: 25\nbutton: btn_arrow_select_moto.png\nbutton: btn_arrow_select_moto.png\nbutton: btn_back.png\nbutton: btn_go.png", Game.run("screen"));
		hud.setVisibility(false);
		Game.run("tap btn_play.png", "tap btn_play.png 2", "tap btn_go.png", "frames 30");
		MenuLogic logic = Game.find<MenuLogic>();
		Assert.Equal(5f, logic._motorcycles[0].transform.position.z);
		string screen = Game.run("tap btn_arrow_select_moto.png 2", "frames 30", "screen");
		Assert.Contains("text: COINS: 25\ntext: COST: 300", screen);
		Assert.EndsWith("button: btn_buy.png", screen);
		// After the second arrow every bike has moved 12 forward: bike 1 now stands at z 5, where
		// bike 0 stood, and bike 0 at 17.
		Assert.Equal(new float[] { 17, 5, -7, -19, -31 }, logic._motorcycles.Select(m => m.transform.position.z));
		// A container's centre is position.x plus half its width. With the 480-wide screen, bike
		// 1's lies at 240 and bike 0's at -240, one screen width to the left.
		UIVerticalLayout[] ratings = (UIVerticalLayout[])Game.field(logic._menuUI._motorcycleSelectHUD, "_characteristicsUniversalContainers");
		Assert.Equal(Screen.width / 2f, ratings[1].position.x + ratings[1].width / 2, 2);
		Assert.Equal(-Screen.width / 2f, ratings[0].position.x + ratings[0].width / 2, 2);

		ProgressManager._coins = 300;
		screen = Game.run("tap btn_buy.png", "screen");
		Assert.Contains("text: COINS: 0", screen);
		Assert.EndsWith("button: btn_go.png", screen);
		Assert.Contains("motorcycleStatus1\tTrue", prefs());
		Assert.StartsWith("text: NIGHT CITY", Game.run("tap btn_back.png", "screen"));
		// Go on the environment screen opens the bike screen; Go there loads Gameplay within one
		// frame, with the chosen bike type.
		Game.run("tap btn_go.png", "frames 30", "tap btn_go.png", "frames 1");
		Assert.Equal("Gameplay", EngineHost.loadedLevel);
		Assert.Equal(1, Motorcycle._type);
	}

	[Fact]
	public void message_back_returns_to_the_screen_before_it()
	{
		menu();
		Game.run("tap btn_play.png", "tap btn_play.png 2", "tap btn_go.png", "tap btn_arrow_select_moto.png 2");
		Assert.Equal("text: YOU DON'T HAVE ENOUGH COINS TO BUY.\nbutton: btn_back.png", Game.run("tap btn_buy.png", "screen"));
		// Back from the message returns to the bike screen, and nothing was spent or unlocked.
		string screen = Game.run("tap btn_back.png", "screen");
		Assert.Contains("text: CHOOSE YOUR TRUCK\ntext: COINS: 25\ntext: COST: 300", screen);
		Assert.DoesNotContain("YOU DON'T HAVE", screen);
		Assert.Equal(25, ProgressManager._coins);
		Assert.False(ProgressManager._motorcyclesStatus[1]);
	}

	[Fact]
	public void credits_screen_shows_the_credits_and_goes_back()
	{
		menu();
		Assert.Equal("text: DESIGN THE DESIGN TEAM  PROGRAMMING THE PROGRAMMING TEAM  ART THE ART TEAM  MUSIC THE MUSIC TEAM  THANKS FOR PLAYING\nbutton: btn_back.png", Game.run("tap btn_credits.png", "screen"));
		Assert.StartsWith(MAIN_MENU, Game.run("tap btn_back.png", "screen"));
	}

	[Fact]
	public void achievements_screen_marks_each_of_the_eight()
	{
		menu();
		ProgressManager._achievements[Achievement.ACHIEVEMENT_FIRST_BLOOD]._unlocked = true;
		string[] lines = Game.run("tap btn_achievements.png", "screen").Split('\n');
		// Nine lines: the eight achievements plus one more, with FIRST BLOOD fifth on screen.
		Assert.Equal(9, lines.Length);
		Assert.Equal("text: FIRST BLOOD - UNLOCKED", lines[4]);
		Assert.Equal(7, lines.Count(l => l.EndsWith(" - LOCKED")));
		Assert.Equal("text: TWO MILES WITHOUT HIT - LOCKED", lines[7]);
		Assert.StartsWith(MAIN_MENU, Game.run("tap btn_back.png", "screen"));
		Game.run("tap btn_shop.png");
		// Reaching the layer from the shop by setActiveLayer must give the same nine lines, not a
		// longer list.
		Game.find<MenuUI>().setActiveLayer(MenuUI.LAYER_ACHIEVEMENTS);
		Assert.Equal(9, Game.run("screen").Split('\n').Length);
	}

	[Fact]
	public void daily_reward_is_shown_once_collected_and_saved()
	{
		Game.start();
		Assert.Equal("text: DAY 1\ntext: 25 COINS\nbutton: btn_collect.png", Game.run("frames 40", "screen"));
		Assert.StartsWith(MAIN_MENU, Game.run("tap btn_collect.png", "screen"));
		Assert.Equal(25, ProgressManager._coins);
		Assert.Equal(25, ProgressManager._allTimeCoins);
		Assert.Equal(DateTime.Today, ProgressManager._lastRewardDate.Date);
		Assert.Contains("coins\t25", prefs());
		Assert.StartsWith(MAIN_MENU, Game.run("tap btn_credits.png", "tap btn_back.png", "frames 5", "screen"));

		// A restart on the kept save goes straight to the menu, and the log says once that today's
		// reward was already taken.
		Game.start(true);
		StringWriter output = log();
		Assert.StartsWith(MAIN_MENU, Game.run("frames 40", "screen"));
		Assert.Equal(25, ProgressManager._coins);
		Assert.Single(output.ToString().Split('\n'), l => l.Contains("ALREADY GOT AWARD TODAY"));
	}

	[Fact]
	public void shop_grants_paid_purchases()
	{
		menu();
		// Paid answers make each purchase succeed: 25 + 1000 + 5000 = 6025 coins, in the all-time
		// total too, and ads are removed.
		Billing.Store.answerPaid(true);
		string screen = Game.run("tap btn_shop.png", "tap btn_coins_1000.png", "tap btn_coins_5000.png", "tap btn_remove_ads.png", "screen");
		Assert.StartsWith("text: COINS: 6025", screen);
		Assert.Contains("text: THANK YOU!", screen);
		Assert.Equal(6025, ProgressManager._allTimeCoins);
		Assert.True(ProgressManager._adsRemoved);
		Assert.Contains("coins\t6025", prefs());
		Assert.Contains("adsRemoved\tTrue", prefs());
		Assert.StartsWith(MAIN_MENU, Game.run("tap btn_back.png", "screen"));
		Assert.False(AdsManager._bannerVisible);
	}

	[Fact]
	public void settings_switch_the_music_and_the_quality()
	{
		menu();
		Assert.StartsWith("text: SOUND: OFF", Game.run("tap btn_settings.png", "tap btn_sound.png", "screen"));
		Assert.True(music().mute);
		Assert.Equal(0f, music().volume);
		Assert.StartsWith("text: SOUND: ON", Game.run("tap btn_sound.png", "screen"));
		Assert.True(music().isPlaying && !music().mute && music().volume > 0);
		// Each tap steps the quality: LOW is level 0, then MEDIUM is level 1.
		Assert.Contains("text: QUALITY: LOW", Game.run("tap btn_quality.png", "screen"));
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Contains("text: QUALITY: MEDIUM", Game.run("tap btn_quality.png", "screen"));
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.StartsWith(MAIN_MENU, Game.run("tap btn_back.png", "screen"));
	}

	[Fact]
	public void progress_is_saved_and_loaded_locally_and_online()
	{
		// start(true) keeps both files, so an account file left by an earlier test is deleted here
		// by hand.
		File.Delete(Game.idnet);
		// Four old bike flags, owning 0, 1 and 3, load as bikes 0, 1 and 4.
		MenuRuleTests.writeSave("motorcycleStatus0\tTrue", "motorcycleStatus1\tTrue", "motorcycleStatus2\tFalse", "motorcycleStatus3\tTrue",
			"environmentStatus0\tTrue", "environmentStatus1\tFalse", "environmentStatus2\tFalse", "environmentStatus3\tFalse", "environmentStatus4\tFalse");
		Game.start(true);
		Assert.StartsWith(MAIN_MENU, Game.run("frames 40", "screen"));
		Assert.Equal(new bool[] { true, true, false, false, true }, ProgressManager._motorcyclesStatus);
		Assert.StartsWith("text: NIGHT CITY\ntext: COINS: 1500", Game.run("tap btn_play.png", "tap btn_play.png", "screen"));
		Assert.True(Idnet.User.LoggedIn());
		// Buying environment 1 for 500 leaves 1000 coins. The purchase is written to the account
		// line, flags first and then 900, 1000, 2000, 12 and True, and to the prefs file under the
		// five-bike keys.
		Game.run("tap btn_arrow_select_moto.png 2", "tap btn_buy.png");
		Assert.Contains("player/UserProgress\tTrue|True|False|False|True|True|True|False|False|False|900|1000|2000|12|True", File.ReadAllLines(Game.idnet));
		Assert.Contains("motorcycleStatus4\tTrue", prefs());

		Game.start(true);
		Assert.Equal(1000, ProgressManager._coins);
		Assert.Equal(new bool[] { true, true, false, false, true }, ProgressManager._motorcyclesStatus);
		Assert.Equal(new bool[] { true, true, false, false, false }, ProgressManager._environmentStatus);
		Assert.True(ProgressManager._achievements[2]._unlocked);

		// A date saved under German culture and loaded under US English must match to within a
		// second.
		DateTime date = ProgressManager._lastRewardDate;
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		ProgressManager.save();
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Game.start(true);
		CultureInfo.CurrentCulture = culture;
		Assert.Equal(date, ProgressManager._lastRewardDate, TimeSpan.FromSeconds(1));
	}

	[Fact]
	public void cars_loop_and_android_back_quits_from_the_main_menu()
	{
		Game.start(false, "--platform", "Android");
		// The seed is set after start so that the car's moves in the frames that follow are fixed.
		UnityEngine.Random.InitState(1);
		Transform car = Game.find<MenuLogic>()._bypassCars[0].transform;
		Game.run("frames 60");
		// After five more frames the car has been sent back behind, to between -61 and -28, on one
		// of the lanes at x -3, 0 or 3.
		Assert.Equal(28f, car.position.z, 2);
		Game.run("frames 5");
		Assert.InRange(car.position.z, -61f, -28f);
		Assert.Contains(car.position.x, new float[] { -3, 0, 3 });

		// Escape held while the reward dialog is up does not quit; on the main menu it asks to
		// quit within one frame.
		Game.run("key Escape down", "frames 5", "key Escape up");
		Assert.False(EngineHost.quitRequested);
		Game.run("tap btn_collect.png", "key Escape down", "frames 1");
		Assert.True(EngineHost.quitRequested);
	}
}
