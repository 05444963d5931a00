/*
 * Checks single game rules one at a time: lane math through static calls, collision damage by
 * calling the collider's trigger handler directly, and riding, spawning and cop behaviour on a
 * live ride from RideJobTests.ride. set writes a private field by reflection, and hit places a
 * target next to the bike, fires one trigger call and returns the health lost. Nested classes
 * group the tests by topic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RideRuleTests
{
	static void set(object target, string name, object value)
	{
		// Only fields declared on the runtime type, or public inherited fields, are found; a
		// missing name makes GetField return null, so SetValue throws.
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static List<T> pool<T>(GameLogic g, string name) { return RideJobTests.pool<T>(g, name); }

	// Health lost when the bike touches the target put just ahead of it, dx to its side, at this speed.
	static float hit(GameLogic g, CollidingObject target, float speed, float dx, float health = 100)
	{
		// Health and speed are set first, so the result is the damage from this single call alone.
		Motorcycle m = g._motorcycle;
		m.health = health;
		m._speed = speed;
		Vector3 bike = m._container.transform.position;
		RideJobTests.place((Component)target, target.container, bike.x + dx, bike.z + 1);
		// The trigger handler is invoked directly with the target's first collider, so no frame
		// runs and only collision logic acts.
		typeof(MotorcycleCollider).GetMethod("OnTriggerStay", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Game.find<MotorcycleCollider>(), new object[] { target.colliders[0] });
		return health - m.health;
	}

	public class Lanes
	{
		[Fact]
		public void lanes_lie_at_x_minus_3_0_and_3_and_are_found_again_within_the_car_jitter()
		{
			for (int lane = 1; lane <= 3; lane++)
			{
				float x = CustomTerrain.getXPositionByLane(lane);
				// Lanes map to (lane − 2) · 3, so lane 1 lies at −3 and lane 3 at 3.
				Assert.Equal((lane - 2) * 3f, x);
				Assert.Equal(lane, CustomTerrain.getLaneByXPosition(x - 0.2f));
				Assert.Equal(lane, CustomTerrain.getLaneByXPosition(x + 0.2f));
			}
		}

		[Fact]
		public void another_lane_is_never_the_given_one_and_both_others_come_up()
		{
			// Seeding makes the 100 picks repeat between runs.
			UnityEngine.Random.InitState(1);
			for (int lane = 1; lane <= 3; lane++)
			{
				IEnumerable<int> picks = Enumerable.Range(0, 100).Select(i => CustomTerrain.getOtherLane(lane)).Distinct().OrderBy(l => l);
				Assert.Equal(new[] { 1, 2, 3 }.Where(l => l != lane), picks);
			}
		}

		[Fact]
		public void the_nearest_other_lane_is_the_middle_from_an_edge_and_either_edge_from_the_middle()
		{
			UnityEngine.Random.InitState(1);
			// 1 + i % 2 * 2 alternates between 1 and 3, so both edges are checked and must give
			// only lane 2.
			Assert.Equal(new[] { 2 }, Enumerable.Range(0, 50).Select(i => CustomTerrain.getOtherNearestLane(1 + i % 2 * 2)).Distinct());
			Assert.Equal(new[] { 1, 3 }, Enumerable.Range(0, 50).Select(i => CustomTerrain.getOtherNearestLane(2)).Distinct().OrderBy(l => l));
		}
	}

	public class Collisions
	{
		[Fact]
		public void damage_grows_with_the_speed_and_the_mass_difference()
		{
			GameLogic g = RideJobTests.ride();
			// Pool positions 9 and 1 serve as the broken car and the house.
			OtherEnvironmentObject brokenCar = pool<OtherEnvironmentObject>(g, "_otherEnvironmentObjectsPool")[9];
			OtherEnvironmentObject house = pool<OtherEnvironmentObject>(g, "_otherEnvironmentObjectsPool")[1];
			float slow = hit(g, brokenCar, 0.5f, 0.5f);
			float fast = hit(g, brokenCar, 1f, 0.5f);
			float heavy = hit(g, house, 1f, 0.5f);
			// Doubling the speed must raise the damage, and the heavier target must raise it
			// further.
			Assert.True(0 < slow && slow < fast && fast < heavy);
		}

		[Theory]
		[InlineData(0.5f)]
		[InlineData(-0.5f)]
		public void the_bike_is_pushed_and_turned_away_from_the_side_it_was_hit_on(float side)
		{
			GameLogic g = RideJobTests.ride();
			Motorcycle m = g._motorcycle;
			OtherEnvironmentObject brokenCar = pool<OtherEnvironmentObject>(g, "_otherEnvironmentObjectsPool")[9];
			float x = m._container.transform.position.x;
			hit(g, brokenCar, 0.8f, side);
			// A target on the right (side 0.5) must push the bike left, with a negative yaw and a
			// positive lean; the signs reverse for −0.5.
			Assert.Equal(-Math.Sign(side), Math.Sign(m._container.transform.position.x - x));
			Assert.True(Math.Sign(m._rotationY) == -Math.Sign(side) && Math.Sign(m._rotationZ) == Math.Sign(side));
		}

		[Fact]
		public void a_hit_restarts_the_miles_without_a_hit_and_only_a_cop_counts_as_hitting_the_cop()
		{
			GameLogic g = RideJobTests.ride();
			List<Enemy> enemies = pool<Enemy>(g, "_enemiesPool");
			// One frame at a distance of 1000 must count more than 1.2 miles without a hit.
			g._motorcycle._coveredDistance = 1000;
			Game.run("frames 1");
			Assert.True(g._milesWithoutHit > 1.2f);
			Enemy car = enemies.First(e => !e._isCop);
			hit(g, car, 0.8f, 0.5f);
			// A hit records the bike's current distance as the last hit mile, which brings the
			// hit-free count back to zero.
			Assert.Equal(g._motorcycle._coveredDistance, g._lastHitMile);
			Assert.Equal(0, g._milesWithoutHit);
			Assert.False(g._hitTheCop);
			Enemy cop = enemies.First(e => e._isCop);
			hit(g, cop, 0.8f, 0.5f);
			Assert.True(g._hitTheCop);
		}
	}

	public class Riding
	{
		[Fact]
		public void a_brake_slows_to_the_minimum_or_half_its_starting_speed_then_locks_for_five_seconds()
		{
			GameLogic g = RideJobTests.ride();
			Motorcycle m = g._motorcycle;
			// From a speed of 1, half would be 0.5, yet the brake stops at about 0.6; from 1.4 it
			// stops at 0.7, which is half.
			m._speed = 1f;
			Assert.Equal("", Game.run("frames 1", "tap btn_brake.png"));
			// Frames run until the brake flag clears, for at most 60 frames.
			for (int f = 0; f < 60 && m.brake; f++) Game.run("frames 1");
			Assert.Equal(0.59999996f, m._speed);
			// 140 frames later the button is still locked, and the tap reports it as disabled.
			Assert.Equal("disabled: btn_brake.png", Game.run("frames 140", "tap btn_brake.png"));
			// Twenty more frames are enough for the lock to end.
			Game.run("frames 20");
			m._speed = 1.4f;
			Assert.Equal("", Game.run("tap btn_brake.png"));
			for (int f = 0; f < 60 && m.brake; f++) Game.run("frames 1");
			Assert.Equal(0.7f, m._speed, 4);
		}

		[Fact]
		public void health_stays_within_zero_and_full_through_packs_and_hard_hits()
		{
			GameLogic g = RideJobTests.ride();
			Motorcycle m = g._motorcycle;
			PowerUp pack = pool<PowerUp>(g, "_healthPacksPool")[0];
			// A pack taken at 90 must stop at INITIAL_HEALTH instead of going past full.
			m.health = 90;
			RideJobTests.place(pack, pack._container, m._container.transform.position.x, m._container.transform.position.z);
			Game.run("frames 1");
			Assert.Equal(Motorcycle.INITIAL_HEALTH, m.health);
			OtherEnvironmentObject house = pool<OtherEnvironmentObject>(g, "_otherEnvironmentObjectsPool")[1];
			// At health 5 a hard hit removes exactly 5, so health stops at zero and the bike is
			// dead on the next frame.
			Assert.Equal(5f, hit(g, house, 1f, 0.5f, 5));
			Game.run("frames 1");
			Assert.True(m.isDead);
		}

		[Fact]
		public void off_road_drains_health_shakes_the_bike_and_raises_dust_in_the_night_city()
		{
			GameLogic g = RideJobTests.ride();
			Motorcycle m = g._motorcycle;
			// The first dust particle system is read from a private field; its object is switched
			// on and off with off-road riding.
			GameObject dust = ((ParticleSystem[])Game.field(m, "_dustParticles"))[0].gameObject;
			Assert.False(dust.activeSelf);
			m._speed = 0.9f;
			// x = 5.5 is off the road; 30 frames must raise dust, drain between 0.5 and 4 health,
			// and lift the bike to y 0.06.
			m._container.transform.position = new Vector3(5.5f, 0, m._container.transform.position.z);
			Game.run("frames 30");
			Assert.True(m.offRoad && dust.activeSelf && m._rotationY != 0);
			Assert.InRange(m.health, 96f, 99.5f);
			Assert.Equal(0.06f, m._container.transform.position.y);
			// One frame back on the road must clear both the off-road flag and the dust.
			m._container.transform.position = new Vector3(0, 0, m._container.transform.position.z);
			Game.run("frames 1");
			Assert.False(m.offRoad || dust.activeSelf);
		}

		[Theory]
		[InlineData("RightArrow", 1)]
		[InlineData("LeftArrow", -1)]
		public void steering_never_takes_the_bike_past_the_road_limit(string key, int side)
		{
			GameLogic g = RideJobTests.ride();
			Motorcycle m = g._motorcycle;
			m._speed = 0.9f;
			// The bike starts at ±5 and steers outward; the farthest outward x must equal X_LIMIT
			// exactly.
			m._container.transform.position = new Vector3(side * 5f, 0, m._container.transform.position.z);
			Game.run("key " + key + " down");
			float farthest = 0;
			for (int f = 0; f < 30; f++)
			{
				Game.run("frames 1");
				farthest = Math.Max(farthest, side * m._container.transform.position.x);
			}
			Assert.Equal(Motorcycle.X_LIMIT, farthest);
		}
	}

	public class Spawning
	{
		[Fact]
		public void difficulty_takes_the_highest_checkpoint_reached_and_never_drops()
		{
			GameLogic g = RideJobTests.ride();
			Assert.Equal(0, (int)Game.field(g, "_difficultyLevel"));
			// Each step pairs a distance with its expected level; the last step goes back to 100
			// yet keeps level 19.
			foreach (int[] step in new[] { new[] { 520, 4 }, new[] { 14000, 19 }, new[] { 100, 19 } })
			{
				g._motorcycle._coveredDistance = step[0];
				Game.run("frames 1");
				Assert.Equal(step[1], (int)Game.field(g, "_difficultyLevel"));
			}
		}

		[Fact]
		public void a_new_enemy_never_takes_the_previous_enemy_lane()
		{
			GameLogic g = RideJobTests.ride();
			Motorcycle m = g._motorcycle;
			int spawns = 0;
			// Each frame keeps the bike alive at speed 1 and adds 31 distance; a change in the
			// sort counter marks a spawn, whose lane is compared with the lane before that frame.
			for (int f = 0; f < 600 && spawns < 30; f++)
			{
				int lane = (int)Game.field(g, "_lastEnemyLane");
				int counter = (int)Game.field(g, "_enemySortCounter");
				m.health = 100;
				m._speed = 1;
				m._coveredDistance += 31;
				Game.run("frames 1");
				if ((int)Game.field(g, "_enemySortCounter") == counter) continue;
				spawns++;
				Assert.NotEqual(lane, (int)Game.field(g, "_lastEnemyLane"));
			}
			Assert.Equal(30, spawns);
		}

		[Fact]
		public void pits_are_placed_200_ahead_and_other_scenery_70_ahead()
		{
			GameLogic g = RideJobTests.ride();
			Motorcycle m = g._motorcycle;
			List<OtherEnvironmentObject> scenery = pool<OtherEnvironmentObject>(g, "_otherEnvironmentObjectsPool");
			// Keyed by the pit flag, so one entry records where a pit was placed and the other
			// where any other scenery was placed.
			Dictionary<bool, float> placedAt = new Dictionary<bool, float>();
			for (int f = 0; f < 600 && placedAt.Count < 2; f++)
			{
				List<OtherEnvironmentObject> shown = scenery.Where(o => o.gameObject.active).ToList();
				// Speed 0 keeps the bike still, so the recorded z values are not shifted by
				// riding.
				m._speed = 0;
				m._coveredDistance += 3;
				Game.run("frames 1");
				// Later spawns of the same kind overwrite the recorded z.
				foreach (OtherEnvironmentObject o in scenery.Where(o => o.gameObject.active).Except(shown)) placedAt[o._isPit] = o._container.transform.position.z;
			}
			Assert.Equal(200f, placedAt[true], 1);
			Assert.Equal(70f, placedAt[false], 1);
		}

		[Fact]
		public void objects_behind_the_bike_and_cops_far_ahead_go_back_to_their_pools()
		{
			GameLogic g = RideJobTests.ride();
			float z = g._motorcycle._container.transform.position.z;
			List<Enemy> cars = pool<Enemy>(g, "_enemiesPool").Where(e => !e._isCop && !e.gameObject.active).ToList();
			Enemy cop = pool<Enemy>(g, "_enemiesPool").First(e => e._isCop && !e.gameObject.active);
			OtherEnvironmentObject house = pool<OtherEnvironmentObject>(g, "_otherEnvironmentObjectsPool")[1];
			Palm palm = pool<Palm>(g, "_palmsPool").Last(p => !p.gameObject.active);
			PowerUp coin = pool<PowerUp>(g, "_coinsPool").Last(c => !c.gameObject.active);
			// Cars at −10.5 and −9.5 set the bounds: the first must be returned to its pool, the
			// second kept; a cop 66 ahead must be returned as well.
			RideJobTests.place(cars[0], cars[0]._container, -3, -10.5f);
			RideJobTests.place(cars[1], cars[1]._container, 3, -9.5f);
			RideJobTests.place(cop, cop._container, 0, z + 66);
			RideJobTests.place(house, house._container, 13, -10.5f);
			RideJobTests.place(palm, palm._container, 9, -5.5f);
			RideJobTests.place(coin, coin._container, 3, -5.5f);
			Game.run("frames 1");
			Assert.True(cars[1].gameObject.active);
			Assert.DoesNotContain(new Component[] { cars[0], cop, house, palm, coin }, o => o.gameObject.active);
		}
	}

	public class Cops
	{
		[Theory]
		[InlineData(1, false, false, 2)]
		[InlineData(1, true, false, 1)]
		[InlineData(2, false, true, 2)]
		public void a_cop_changes_to_the_nearest_lane_only_when_it_is_free(int from, bool carAlongside, bool pitsAside, int to)
		{
			GameLogic g = RideJobTests.ride();
			List<Enemy> enemies = pool<Enemy>(g, "_enemiesPool");
			List<OtherEnvironmentObject> scenery = pool<OtherEnvironmentObject>(g, "_otherEnvironmentObjectsPool");
			// Every enemy is switched off, so only the cop and the optional car take part.
			enemies.ForEach(e => e.gameObject.SetActiveRecursively(false));
			Enemy cop = enemies.First(e => e._isCop);
			Enemy car = enemies.First(e => !e._isCop && !e._isTruck);
			RideJobTests.place(cop, cop._container, 0, 10);
			Game.run("frames 1");
			// The lane is set after one frame, and a zero turn interval lets a lane change be
			// tried on any frame.
			cop.lane = from;
			set(cop, "_turnInterval", 0f);
			for (int i = 7; pitsAside && i <= 8; i++)
			{
				// Scenery entries 7 and 8 are placed at z 150 in lanes 1 and 3.
				RideJobTests.place(scenery[i], scenery[i]._container, 0, 150);
				scenery[i].lane = i == 7 ? 1 : 3;
			}
			for (int f = 0; f < 60 && cop.lane == from; f++)
			{
				set(g, "_lastEnemyMotorcycleDistance", g._motorcycle._coveredDistance);
				if (carAlongside)
				{
					// The car is placed again each frame level with the cop in the middle lane.
					RideJobTests.place(car, car._container, 0, cop._container.transform.position.z);
					car.lane = 2;
				}
				Game.run("frames 1");
			}
			Assert.Equal(to, cop.lane);
			// The cop must have moved to within 0.5 of the target lane's x.
			Assert.InRange(cop._container.transform.position.x - CustomTerrain.getXPositionByLane(to), -0.5f, 0.5f);
		}
	}
}
