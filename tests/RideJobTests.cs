/*
 * Plays the game end to end through scripted taps, key presses and frame steps, then checks game
 * objects, HUD text and saved preferences. Every test starts from ride, which seeds the random
 * generator, walks through the menus, can buy an environment or bike, dismisses the help screen
 * and returns the live GameLogic. pool reads a pooled list out of a named GameLogic field. place
 * switches on a pooled object and moves its container, so the next frame's logic finds it at that
 * spot. Tests then advance frames and compare speed, health, score, screen output and PlayerPrefs
 * against fixed values.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RideJobTests
{
	/// <summary>
	/// environment and bike count the arrow taps on each selection screen, so ride(1, 4) picks the
	/// second environment and the fifth bike; online only changes the second play tap.
	/// </summary>
	internal static GameLogic ride(int environment = 0, int bike = 0, bool online = false, params string[] options)
	{
		Game.start(false, options);
		// Seeding after start makes spawns and lane picks repeat from run to run, which the fixed
		// frame counts in the tests rely on.
		UnityEngine.Random.InitState(3);
		Game.run("frames 30", "tap btn_collect.png", "tap btn_play.png", "frames 1", online ? "tap btn_play.png" : "tap btn_play.png 2", "frames 10");
		// Coins are granted only when a non-default choice is made, so the buy taps below have
		// funds behind them.
		if (environment + bike > 0) ProgressManager._coins = 5000;
		for (int i = 0; i < environment; i++) Game.run("tap btn_arrow_select_moto.png 2", "frames 30");
		// The buy tap is issued only when an environment other than the first was chosen; go then
		// moves on to the bike screen.
		Game.run(environment > 0 ? "tap btn_buy.png" : "", "tap btn_go.png", "frames 30");
		for (int i = 0; i < bike; i++) Game.run("tap btn_arrow_select_moto.png 2", "frames 30");
		string help = Game.run(bike > 0 ? "tap btn_buy.png" : "", "tap btn_go.png", "frames 3", "screen");
		// The help text must be the last thing on screen, which proves the ride has reached
		// gameplay before the test takes over.
		Assert.EndsWith("text: BRAKE BUTTON TO SLOW DOWN\nbutton: btn_ok.png", help);
		// An empty result means the tap on OK was accepted.
		Assert.Equal("", Game.run("tap btn_ok.png"));
		return Game.find<GameLogic>();
	}

	/// <summary>
	/// Casts the named field to List&lt;T&gt;, so an element type that does not match throws
	/// InvalidCastException.
	/// </summary>
	internal static List<T> pool<T>(GameLogic g, string name) { return (List<T>)Game.field(g, name); }

	/// <summary>
	/// Activates the object and all its children, then moves the container rather than the object,
	/// with y always 0; nothing takes effect until the next frame is run.
	/// </summary>
	internal static void place(Component o, GameObject container, float x, float z)
	{
		o.gameObject.SetActiveRecursively(true);
		container.transform.position = new Vector3(x, 0, z);
	}

	[Fact]
	public void the_chosen_bike_speeds_up_takes_nitro_brakes_and_steers_off_road_up_to_the_limit()
	{
		// The chosen bike must show the fifth body only, weigh 300 and ride on the second terrain,
		// with the first terrain absent.
		GameLogic g = ride(1, 4);
		Motorcycle m = g._motorcycle;
		GameObject firstRoad = g._customTerrain._topPlanes[0];
		Assert.Equal(300f, m._mass);
		Assert.True(m._motoBodies[4].activeSelf && !m._motoBodies[0].activeSelf);
		Assert.Equal("CustomTerrain2", g._customTerrain.gameObject.name);
		Assert.Null(GameObject.Find("CustomTerrain1"));
		Assert.False(g.light_1.activeSelf);
		Assert.Same(g.dayTex, g.car5.GetComponent<Renderer>().material.GetTexture("_Cube"));
		// Sixty frames let the bike reach cruising speed before it is sampled.
		Game.run("frames 60");
		float cruising = m._speed;
		// Holding UpArrow must light the nitro, play one of the rev sounds and add more than 0.3
		// speed within 60 frames.
		Game.run("key UpArrow down", "frames 60");
		Assert.True(m._nitro_1.activeSelf && m._nitro_2_light.activeSelf);
		Assert.Contains(m.GetComponent<AudioSource>().oneShots, c => c == m._au_revSound || c == m._au_rev2Sound);
		Assert.True(m._speed > cruising + 0.3f);
		float fast = m._speed;
		// The brake tap must be accepted and take at least 0.2 off the speed within 10 frames.
		Assert.Equal("", Game.run("tap btn_brake.png", "frames 10"));
		Assert.True(m._speed < fast - 0.2f);
		// Steering right must give a positive yaw, a negative lean and move the container to
		// positive x.
		Game.run("key UpArrow up", "key RightArrow down", "frames 10");
		Assert.True(m._rotationY > 0 && m._rotationZ < 0 && m._container.transform.position.x > 0);
		// After 150 frames of steering the bike is off road; health is sampled so that 30 more
		// frames can show it draining.
		Game.run("frames 150");
		float health = m.health;
		Game.run("frames 30");
		// Steering further right must keep x between 5 and X_LIMIT.
		Assert.InRange(m._container.transform.position.x, 5f, Motorcycle.X_LIMIT);
		Assert.True(m.offRoad && m.health < health && m._speed < 0.95f);
		Assert.InRange(g.transform.position.x, 2.5f, 3f);
		// Compares the plane captured at the start with whatever is now first in _topPlanes, so
		// the terrain must have moved on during the ride.
		Assert.True(firstRoad.transform.position.z > g._customTerrain._topPlanes[0].transform.position.z);
		Assert.True((int)Game.field(g, "_difficultyLevel") > 0 && g._score > 0);
		// On the second environment the palm pool must show cactus objects.
		Assert.Contains(pool<Palm>(g, "_palmsPool"), p => p.gameObject.active && p.gameObject.name.StartsWith("Cactus"));
	}

	[Fact]
	public void traffic_scenery_and_pickups_spawn_in_lanes_and_their_pools_are_reused()
	{
		GameLogic g = ride();
		Motorcycle m = g._motorcycle;
		List<Enemy> enemies = pool<Enemy>(g, "_enemiesPool");
		List<OtherEnvironmentObject> scenery = pool<OtherEnvironmentObject>(g, "_otherEnvironmentObjectsPool");
		HashSet<Enemy> shown = new HashSet<Enemy>();
		HashSet<string> kinds = new HashSet<string>();
		int spawns = 0;
		Game.run("key UpArrow down");
		// Runs for up to 1500 frames, stopping once all seven kinds have appeared and there have
		// been more enemy spawns than the pool holds.
		for (int f = 0; f < 1500 && (kinds.Count < 7 || spawns <= enemies.Count); f++)
		{
			// Health is topped up every frame so collisions cannot end the ride, and distance is
			// pushed on by 2 each frame to make spawning faster.
			m.health = 60;
			m._coveredDistance += 2;
			Game.run("frames 1");
			// Only enemies that became active since the last frame count as a spawn; each must lie
			// within 0.2 of its lane's x and between 60 and 65 in z.
			foreach (Enemy e in enemies.Where(e => e.gameObject.active && !shown.Contains(e)))
			{
				spawns++;
				Assert.InRange(e._container.transform.position.x - CustomTerrain.getXPositionByLane(e.lane), -0.2f, 0.2f);
				Assert.InRange(e._container.transform.position.z, 60f, 65f);
			}
			// shown is rebuilt from every active enemy, so an enemy that is deactivated and later
			// reactivated counts again.
			shown = new HashSet<Enemy>(enemies.Where(e => e.gameObject.active));
			foreach (OtherEnvironmentObject o in scenery.Where(o => o.gameObject.active))
			{
				// The flags are tested in the order bridge, house, pit, and an object with none of
				// them set counts as a broken car.
				kinds.Add(o._isBridge ? "bridge" : o._isHouse ? "house" : o._isPit ? "pit" : "broken car");
			}
			if (pool<Palm>(g, "_palmsPool").Any(p => p.gameObject.active)) kinds.Add("palm");
			if (pool<PowerUp>(g, "_coinsPool").Any(p => p.gameObject.active)) kinds.Add("coin");
			if (pool<PowerUp>(g, "_healthPacksPool").Any(p => p.gameObject.active)) kinds.Add("health pack");
		}
		Assert.Equal(new[] { "bridge", "broken car", "coin", "health pack", "house", "palm", "pit" }, kinds.OrderBy(k => k));
		// More spawns than pool entries means at least one enemy object was reused.
		Assert.True(spawns > enemies.Count);
	}

	[Fact]
	public void hitting_a_car_costs_health_and_throws_the_bike_aside_and_pickups_pay()
	{
		GameLogic g = ride();
		Motorcycle m = g._motorcycle;
		Game.run("frames 60");
		// An inactive car that is not a cop is placed 0.5 to the right of the bike and 2.5 ahead
		// of it, so the next frames bring a collision.
		Enemy car = pool<Enemy>(g, "_enemiesPool").First(e => !e._isCop && !e.gameObject.active);
		Vector3 bike = m._container.transform.position;
		place(car, car._container, bike.x + 0.5f, bike.z + 2.5f);
		Game.run("frames 3");
		Assert.True(m.health < 99);
		// A hit from the right must throw the bike left and turn it with a negative yaw.
		Assert.True(m._container.transform.position.x < bike.x && m._rotationY < 0);
		Assert.Contains(m._au_hitSound, m.GetComponent<AudioSource>().oneShots);
		Assert.NotNull(GameObject.Find("SparksBurst(Clone)"));
		Assert.False(car.rigB.isKinematic);
		// The car must stop being kinematic and be pushed forward.
		Assert.True(car.rigB.force.z > 0);
		float health = m.health;
		// Fifteen paused frames must leave health unchanged and clear the sparks.
		Game.run("tap btn_pause.png", "frames 15");
		Assert.Equal(health, m.health);
		Assert.Null(GameObject.Find("SparksBurst(Clone)"));
		Game.run("tap btn_resume.png");
		// The car is switched off so it cannot hit the bike again while pickups are checked.
		car.gameObject.SetActiveRecursively(false);
		PowerUp coin = pool<PowerUp>(g, "_coinsPool").First(c => !c.gameObject.active);
		float score = g._score;
		place(coin, coin._container, m._container.transform.position.x, m._container.transform.position.z);
		Game.run("frames 1");
		Assert.Equal(1, g._coinsCollected);
		// One coin adds 1 to the counter and 10 to the score; the 0.1 of slack covers score earned
		// from distance in the same frame.
		Assert.InRange(g._score - score, 10f, 10.1f);
		Assert.False(coin.gameObject.active);
		Assert.Contains("text: COINS: 1", Game.run("screen"));
		PowerUp pack = pool<PowerUp>(g, "_healthPacksPool").First(p => !p.gameObject.active);
		m.health = 50;
		place(pack, pack._container, m._container.transform.position.x, m._container.transform.position.z);
		Game.run("frames 1");
		// A pack taken at 50 health must leave 70, checked to one decimal place.
		Assert.Equal(70, m.health, 1);
		Assert.False(pack.gameObject.active);
	}

	[Fact]
	public void the_hud_follows_the_ride_pauses_on_its_button_and_android_back_and_helps_once()
	{
		// The Android platform option is what makes Escape act as the back key below.
		GameLogic g = ride(0, 0, false, "--platform", "Android");
		Motorcycle m = g._motorcycle;
		Game.run("key UpArrow down", "frames 90");
		string hud = Game.run("screen");
		// HUD numbers are rounded differently: health is rounded up, score down, and speed is
		// scaled by 100 and rounded, so a speed of 0.873 shows as 87.
		Assert.Contains("text: HEALTH: " + Mathf.CeilToInt(m.health) + "\ntext: COINS: " + g._coinsCollected + "\ntext: SCORE: " + Mathf.FloorToInt(g._score) + "\ntext: SPEED: " + Mathf.RoundToInt(m._speed * 100), hud);
		Assert.EndsWith("button: btn_brake.png", hud);
		// Once used, the brake button must be listed as disabled.
		Assert.EndsWith("button: btn_brake.png (disabled)", Game.run("tap btn_brake.png", "frames 1", "screen"));
		Assert.Equal("text: PAUSED\nbutton: btn_resume.png\nbutton: btn_menu.png", Game.run("tap btn_pause.png", "screen"));
		// Distance must not change while paused.
		float distance = m._coveredDistance;
		Game.run("frames 30");
		Assert.Equal(distance, m._coveredDistance);
		Assert.Contains("text: HEALTH:", Game.run("tap btn_resume.png", "frames 1", "screen"));
		Assert.True(m._coveredDistance > distance);
		Assert.StartsWith("text: PAUSED", Game.run("key Escape down", "frames 1", "screen"));
		// A second ride needs only the two go taps and no OK tap, because the help screen is not
		// shown again once it has been viewed.
		Game.run("key Escape up", "tap btn_menu.png", "frames 2", "tap btn_play.png", "frames 10", "tap btn_go.png", "frames 30", "tap btn_go.png", "frames 3");
		// The new ride must start at full health with no coins.
		Assert.StartsWith("text: HEALTH: 100\ntext: COINS: 0", Game.run("screen"));
		Assert.Equal("True", PlayerPrefs.GetString(SaveKeys.BOOL_HELP_VIEWED));
	}

	[Fact]
	public void health_at_zero_crashes_the_bike_and_the_lose_screen_saves_and_leads_on()
	{
		GameLogic g = ride();
		Motorcycle m = g._motorcycle;
		Game.run("key RightArrow down", "key UpArrow down");
		// Throttle plus right steering keeps the bike off road so health drains; the loop stops on
		// death or after 2000 frames.
		for (int f = 0; f < 2000 && !m.isDead; f += 10) Game.run("frames 10");
		Game.run("key RightArrow up", "key UpArrow up");
		// Coins are set after the ride so that the saved total can be checked as 300 plus the
		// coins collected.
		ProgressManager._coins = 300;
		// At the moment of death the bike is still moving and lose is not yet set; 60 frames later
		// the lose screen is up and the bike has stopped.
		Assert.True(m.health == 0 && m._speed > 0 && !g.lose);
		Game.run("frames 60");
		Assert.True(g.lose && m._speed <= 0.001f);
		// The lose screen stops game time.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("text: SCORE: " + (int)g._score + "\ntext: COINS: " + g._coinsCollected + "\ntext: NEW BIKE AVAILABLE!\nbutton: btn_restart.png\nbutton: btn_menu.png\nbutton: btn_bikes.png", Game.run("screen"));
		Assert.Equal((int)g._score, PlayerPrefs.GetInt(SaveKeys.INT_HIGH_SCORE));
		Assert.Equal(300 + g._coinsCollected, PlayerPrefs.GetInt(SaveKeys.INT_COINS));
		Assert.Equal(25 + g._coinsCollected, PlayerPrefs.GetInt(SaveKeys.INT_ALL_TIME_COINS));
		Assert.Equal(g._milesDriven, PlayerPrefs.GetFloat(SaveKeys.FLOAT_MILES_DRIVEN, 0));
		// Each exit path (restart, bikes, menu) is tested after a fresh loss, and each must set
		// timeScale back to 1.
		Game.run("tap btn_restart.png");
		Assert.Equal(1, Time.timeScale);
		Game.run("frames 2");
		Assert.Equal("Gameplay", EngineHost.loadedLevel);
		loseAgain();
		Game.run("tap btn_bikes.png");
		Assert.Equal(1, Time.timeScale);
		// The bikes button leads to the menu scene without the main play button.
		Assert.DoesNotContain("btn_play.png", Game.run("frames 2", "screen"));
		Assert.Equal("Menu", EngineHost.loadedLevel);
		Assert.Contains("CHOOSE YOUR TRUCK", Game.run("tap btn_go.png", "frames 30", "screen"));
		Game.run("tap btn_go.png", "frames 3");
		loseAgain();
		Game.run("tap btn_menu.png");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("button: btn_play.png", Game.run("frames 2", "screen"));
		Assert.Equal("Menu", EngineHost.loadedLevel);
	}

	/// <summary>
	/// Setting health to zero and then running 60 frames must be enough to reach the lose state.
	/// </summary>
	static void loseAgain()
	{
		GameLogic g = Game.find<GameLogic>();
		g._motorcycle.health = 0;
		Game.run("frames 60");
		Assert.True(g.lose);
	}

	[Fact]
	public void achievements_unlock_once_during_a_run_and_are_saved()
	{
		GameLogic g = ride(0, 0, true);
		Motorcycle m = g._motorcycle;
		StringWriter log = new StringWriter();
		// Debug output is captured so the achievement log lines can be read back at the end.
		Debug.output = log;
		// The counters are set one below their thresholds, so one coin takes all-time coins from
		// 499 to 500.
		ProgressManager._allTimeCoins = 499;
		ProgressManager._milesDriven = 99;
		PowerUp coin = pool<PowerUp>(g, "_coinsPool").First(c => !c.gameObject.active);
		place(coin, coin._container, m._container.transform.position.x, m._container.transform.position.z);
		m._coveredDistance += 1700;
		Game.run("frames 2");
		bool[] unlocked = ProgressManager._achievements.Select(a => a._unlocked).ToArray();
		// Flags are listed in achievement index order.
		Assert.Equal(new[] { false, true, false, false, false, true, false, true }, unlocked);
		Enemy cop = pool<Enemy>(g, "_enemiesPool").First(e => e._isCop && !e.gameObject.active);
		// A cop is placed where the car was placed in the collision test, to unlock the cop
		// achievement.
		place(cop, cop._container, m._container.transform.position.x + 0.5f, m._container.transform.position.z + 2.5f);
		Game.run("frames 3");
		Assert.True(g._hitTheCop && ProgressManager._achievements[Achievement.ACHIEVEMENT_HIT_THE_COP]._unlocked);
		m.health = 0;
		Game.run("frames 90");
		Assert.True(g.lose);
		// After the loss, every index except the two higher coin tiers and the 300-mile drive must
		// be saved as "True", and those three as "False".
		for (int i = 0; i < Achievement.TOTAL_ACHIEVEMENTS; i++)
		{
			bool expected = i != Achievement.ACHIEVEMENT_COLLECT_1000_COINS && i != Achievement.ACHIEVEMENT_COLLECT_2000_COINS && i != Achievement.ACHIEVEMENT_DRIVE_300_MILES;
			Assert.Equal(expected.ToString(), PlayerPrefs.GetString(SaveKeys.NA_ACHIEVEMENT + i));
		}
		string[] names = log.ToString().Split('\n').Where(l => l.StartsWith("log: id.net: achievement")).ToArray();
		// Substring(25) removes the 24-character log prefix plus one separator character; the
		// names are compared in sorted order.
		Assert.Equal(new[] { "Collect 500 Coins", "Drive 100 Miles", "First Blood", "Hit the Cop", "Two Miles Without Hit" }, names.Select(l => l.Substring(25).Trim()).OrderBy(n => n));
	}
}
