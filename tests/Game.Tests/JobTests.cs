/*
 * Checks the game's scripts against the scene that Demo.Build sets up, stepping frames of 0.02 s
 * and reporting contacts by hand through Engine.Trigger and Engine.Collide. Every test shares the
 * engine's and DataHandler's statics. The constructor therefore resets them before each build, and
 * the assembly runs tests one at a time. Most tests first run 0.1 s so that the truck copy exists
 * and its scripts have had Start. Expected values follow from Build: speed 20, torque 40, obstacle
 * delay 5, burst life 1, firework SpeedY 10.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's scene afresh, runs its frames and plays physics' part.
public class JobTests
{
	public JobTests()
	{
		// Reset empties the scene, timers and PlayerPrefs but leaves DataHandler alone, so its
		// fields are put back by hand. Build runs last, so the fresh scene holds only this test's
		// objects.
		Engine.Reset();
		DataHandler.GameOver = DataHandler.GamePause = DataHandler.StartFuelDraining = false;
		DataHandler.RemainingFuel = DataHandler.TruckHealth = 1;
		DataHandler.RemainingBoost = 0;
		Demo.Build();
	}

	static void Run(float seconds)
	{
		// Rounds to the nearest frame count, so 0.1 s gives 5 frames and 0.06 s gives 3. The added
		// 0.5 keeps a quotient that lands just under a whole number from losing a frame.
		for (int frame = 0; frame < (int)(seconds / 0.02f + 0.5f); frame++)
			Engine.Step(0.02f);
	}

	static GameObject Find(string name) => GameObject.Find(name);

	/// <summary>
	/// This is the live copy made by PlayAreaManager, not the prefab.
	/// </summary>
	static GameObject Truck => CarController.Instance.gameObject;

	static DestroyParticle[] Bursts => Object.FindObjectsOfType<DestroyParticle>();

	static void Boost(BoostHandler boost, int frames)
	{
		// Calls Boost once before each 0.02 s frame.
		for (int frame = 0; frame < frames; frame++)
		{
			boost.Boost();
			Engine.Step(0.02f);
		}
	}

	[Fact]
	public void ObstacleHitBurstsPartsAtTheCarOfTheHitAndDisablesTheObstacleLater()
	{
		GameObject obstacle = Find("Obstacle");
		Run(0.1f);
		// The truck sits at x 7 for both hits and moves to (9, 9) right after. A single burst at x
		// 7 shows that the two hits make one burst, placed where the hit happened.
		Truck.transform.position = new Vector3(7, 2, 0);
		Engine.Trigger(Truck, obstacle);
		Engine.Trigger(Truck, obstacle);
		Truck.transform.position = new Vector3(9, 9, 0);
		Run(4.9f);
		Assert.True(obstacle.activeSelf);
		// The obstacle is active at 5.0 s and inactive at 5.2 s. A burst from the hit at 0.1 s
		// would be gone after its 1 s life, so the burst found here appeared near the disabling,
		// yet it keeps the hit's x.
		Run(0.2f);
		Assert.False(obstacle.activeSelf);
		Assert.Equal(7, Assert.Single(Bursts).transform.position.x);
	}

	[Fact]
	public void ObstacleHitAfterGameOverSchedulesNothing()
	{
		Run(0.1f);
		DataHandler.GameOver = true;
		Engine.Trigger(Truck, Find("Obstacle"));
		Run(6);
		// Find skips inactive objects, so finding the obstacle at 6.1 s means it was neither
		// disabled nor destroyed.
		Assert.NotNull(Find("Obstacle"));
		Assert.Empty(Bursts);
	}

	[Fact]
	public void ObstacleWithoutDisableIsDestroyedItsDelayAfterItStarts()
	{
		Find("Obstacle").GetComponent<AutoDestroy>()._Disable = false;
		// The obstacle is still found at 4.9 s and gone at 5.1 s, about _Dealy 5 after its Start
		// in the first frame.
		Run(4.9f);
		Assert.NotNull(Find("Obstacle"));
		Run(0.2f);
		Assert.Null(Find("Obstacle"));
	}

	[Fact]
	public void BoostRaisesSpeedAndTorqueThenReturnsThemToTheTrucksOwn()
	{
		Run(0.1f);
		CarController car = CarController.Instance;
		BoostHandler boost = Truck.GetComponent<BoostHandler>();
		boost.HeadStartBoost();
		Run(0.9f);
		// At 1.0 s the head start holds speed 170 and torque 90. By 1.2 s both are back to Build's
		// 20 and 40, which CarController.Start handed to NormalSpeed.
		Assert.Equal((170f, 90f), (car._MaxForwardSpeed, car._MaxTorque));
		Run(0.2f);
		Assert.Equal((20f, 40f), (car._MaxForwardSpeed, car._MaxTorque));

		boost.BoostRemaining = 0.5f;
		Boost(boost, 50);
		Assert.Equal((120f, 65f), (car._MaxForwardSpeed, car._MaxTorque));
		// Fifty boosted frames (1 s) use 0.25 of the reserve at speed 120 and torque 65. The
		// remaining 0.25 lasts about 50 more frames, so 60 frames run it out.
		Assert.Equal(0.25f, boost.BoostRemaining, 3);
		Boost(boost, 60);
		Assert.Equal((20f, 40f), (car._MaxForwardSpeed, car._MaxTorque));
		Assert.All(new object[] { BoostHandler.Instance, CarDamageHandler.Instance, FuelHandler.Instance }, Assert.NotNull);
	}

	[Fact]
	public void BoostRemainingAddsToTheReserveAndResetBoostEmptiesIt()
	{
		Run(0.1f);
		BoostHandler boost = Truck.GetComponent<BoostHandler>();
		boost.BoostRemaining = 0.5f;
		// The setter adds rather than replaces, so 0.5 then 0.25 gives 0.75.
		boost.BoostRemaining = 0.25f;
		Assert.Equal(0.75f, boost.BoostRemaining);
		boost.ResetBoost();
		Assert.Equal(0, boost.BoostRemaining);
	}

	[Fact]
	public void RoofOnTheGroundCountsACrash()
	{
		Run(0.1f);
		Engine.Trigger(Find("Roof"), Find("Ground"));
		Assert.Equal(1, PlayAreaManager.Instance.CrashCount);
	}

	[Fact]
	public void OtherLayersAndContactsAfterGameOverCountNoCrash()
	{
		Run(0.1f);
		// The truck body stays on layer 0, not the roof's 12, so its ground contact counts
		// nothing. The roof's contact after GameOver counts nothing either.
		Engine.Trigger(Truck, Find("Ground"));
		DataHandler.GameOver = true;
		Engine.Trigger(Find("Roof"), Find("Ground"));
		Assert.Equal(0, PlayAreaManager.Instance.CrashCount);
	}

	[Fact]
	public void CameraFollowsTiltsAndWidensWithTheClimbAndMeasuresIt()
	{
		Run(0.1f);
		Transform camera = Find("Camera").transform;
		CameraFallow follow = camera.GetComponent<CameraFallow>();
		Rigidbody body = Truck.GetComponent<Rigidbody>();
		body.velocity = new Vector3(5, 4, 0);
		// From (0, 1, 0) the truck climbs at (5, 4) for 100 frames to (10, 9, 0). The camera ends
		// at that point plus the offset (0, 3, -10), and MaxDistance 8 matches the climb from y 1
		// to 9.
		Run(2);
		body.velocity = Vector3.zero;
		Run(0.1f);
		Assert.Equal(10, camera.position.x, 2);
		Assert.Equal(12, camera.position.y, 2);
		Assert.Equal(-10, camera.position.z, 2);
		Assert.Equal(4, camera.eulerAngles.x, 2);
		Assert.Equal(47, camera.GetComponent<Camera>().fieldOfView, 2);
		Assert.Equal(8, follow.MaxDistance, 2);

		Truck.transform.position = new Vector3(10, 3, 0);
		follow.TakeOffPosition = 3;
		body.velocity = new Vector3(0, 2, -1);
		// With take-off set to 3, one second rising at 2 units a second lifts the truck from y 3
		// to 5, which gives MaxDistance 2.
		Run(1);
		body.velocity = Vector3.zero;
		Run(0.1f);
		Assert.Equal(2, follow.MaxDistance, 2);
		Assert.Equal(-9, camera.position.z, 2);
		// With the camera on layer 10, moving the truck leaves the camera's z at -9.
		camera.gameObject.layer = 10;
		Truck.transform.position = new Vector3(10, 11, -3);
		Run(0.1f);
		Assert.Equal(-9, camera.position.z, 2);
	}

	[Fact]
	public void HitCostsAFifthOfATenthOfHealth()
	{
		Run(0.1f);
		Engine.Trigger(Truck, Find("Ground"));
		// One hit takes 0.05 from full health.
		Assert.Equal(0.95f, DataHandler.TruckHealth, 3);
	}

	[Fact]
	public void HitsWithinATenthOfASecondCostOnceAndNoHealthEndsTheRun()
	{
		Run(0.1f);
		Engine.Trigger(Truck, Find("Ground"));
		// The second hit comes 3 frames later, which is within a tenth of a second, so it costs
		// nothing.
		Run(0.06f);
		Engine.Trigger(Truck, Find("Ground"));
		Assert.Equal(0.95f, DataHandler.TruckHealth, 3);
		Run(0.1f);
		DataHandler.TruckHealth = 0.04f;
		// 0.04 less 0.05 would go below zero; instead health stops at exactly 0 and the run ends.
		Engine.Trigger(Truck, Find("Ground"));
		Assert.Equal(0, DataHandler.TruckHealth);
		Assert.True(DataHandler.GameOver);
	}

	[Fact]
	public void StarIsCollectedWithABurstAndCounted()
	{
		Run(0.1f);
		GameObject star = Find("Star");
		Engine.Trigger(Find("Collector"), star);
		Assert.False(star.activeSelf);
		Assert.Equal(1, PlayAreaManager.Instance.StarCount);
		// The burst appears at the star's (15, 5), not at the collector's (0, 1).
		Assert.Equal((15f, 5f), (Assert.Single(Bursts).transform.position.x, Bursts[0].transform.position.y));
	}

	[Fact]
	public void StarStaysAfterGameOver()
	{
		Run(0.1f);
		DataHandler.GameOver = true;
		Engine.Trigger(Find("Collector"), Find("Star"));
		Assert.NotNull(Find("Star"));
		Assert.Equal(0, PlayAreaManager.Instance.StarCount);
	}

	[Fact]
	public void BurstIsGoneItsDestroyTimeAfterItStarts()
	{
		Run(0.1f);
		ParticleManager._Instance.ThrowParts(Vector3.zero, Quaternion.identity);
		// Made at 0.1 s, the burst is still there 1.0 s later and gone 0.06 s after that.
		Run(1);
		Assert.Single(Bursts);
		Run(0.06f);
		Assert.Empty(Bursts);
	}

	[Fact]
	public void EngineSoundFollowsSpeedAndEasesVolumeOnTheGroundAndInTheAir()
	{
		PlayerPrefs.SetInt("SoundStatus", 1);
		Run(0.1f);
		AudioSource audio = EngineSoundHandler.instance.audio;
		Assert.False(audio.mute);
		Assert.Equal(1, audio.pitch);
		Truck.GetComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
		Engine.Collide(Truck, Find("Ground"), true);
		audio.volume = 0.5f;
		Run(0.2f);
		// Speed 10 against CarController's maximum forward speed of 20 gives pitch 1.5. On the
		// ground the volume rises from 0.5 to 0.7 in 0.2 s.
		Assert.Equal(1.5f, audio.pitch, 3);
		Assert.Equal(0.7f, audio.volume, 3);
		Engine.Collide(Truck, Find("Ground"), false);
		Run(1);
		// After a second in the air, the volume has come down to 0.4.
		Assert.Equal(0.4f, audio.volume, 3);
	}

	[Fact]
	public void EngineSoundIsMutedWithoutTheSoundSetting()
	{
		// Reset cleared PlayerPrefs, so SoundStatus is unset here.
		Run(0.1f);
		Assert.True(EngineSoundHandler.instance.audio.mute);
	}

	[Fact]
	public void FuelDrainsAHundredthOfATankASecondOnceTheRunBegins()
	{
		// PlayAreaManager.Start sets StartFuelDraining in the first frame, and one second then
		// drains 0.01.
		Run(1);
		Assert.Equal(0.99f, DataHandler.RemainingFuel, 3);
	}

	[Fact]
	public void FuelHoldsWhenPausedOrOverAndAnEmptyTankEndsOnlyASlowRun()
	{
		Run(0.1f);
		FuelHandler fuel = Truck.GetComponent<FuelHandler>();
		Rigidbody body = Truck.GetComponent<Rigidbody>();
		DataHandler.GamePause = true;
		Run(1);
		DataHandler.GamePause = false;
		DataHandler.GameOver = true;
		Run(1);
		// Only the 0.1 s before the pause drains the tank, using 0.001. Pause and game over each
		// hold the fuel where it is.
		Assert.Equal(0.999f, DataHandler.RemainingFuel, 3);

		DataHandler.GameOver = false;
		DataHandler.RemainingFuel = 0;
		body.velocity = new Vector3(5, 0, 0);
		Run(0.1f);
		// An empty tank at speed 5 leaves the run going. Once the truck stops, game over follows
		// and _FuelOver is set; ResetFuel then refills the tank to 1 and clears the flag.
		Assert.False(DataHandler.GameOver);
		body.velocity = Vector3.zero;
		Run(0.1f);
		Assert.True(DataHandler.GameOver && fuel._FuelOver);
		fuel.ResetFuel();
		Assert.Equal(1, DataHandler.RemainingFuel);
		Assert.False(fuel._FuelOver);
	}

	[Fact]
	public void FireworksLaunchExactlyHowManyTimesSpreadOverTheDelay()
	{
		GenerateFireWorkParticle launcher = Find("Fireworks").GetComponent<GenerateFireWorkParticle>();
		// A DelayTime of 100 keeps each launched firework waiting, so every launch stays
		// countable.
		launcher.FireworkPrefab[0].GetComponent<MoveTheParticle>().DelayTime = 100;
		Run(0.98f);
		Assert.Empty(Object.FindObjectsOfType<MoveTheParticle>());
		// The first launch lands between 0.98 s and 1.04 s. By 6.04 s there are three and no more,
		// matching Build's HowmanyTimes.
		Run(0.06f);
		Assert.Single(Object.FindObjectsOfType<MoveTheParticle>());
		Run(5);
		MoveTheParticle[] fireworks = Object.FindObjectsOfType<MoveTheParticle>();
		Assert.Equal(3, fireworks.Length);
		Assert.All(fireworks, firework => Assert.Equal("Firework(Clone)", firework.gameObject.name));
	}

	[Fact]
	public void FireworkWaitsFliesThenPlaysItsEffectAndIsGone()
	{
		Run(0.1f);
		GameObject prefab = Find("Fireworks").GetComponent<GenerateFireWorkParticle>().FireworkPrefab[0];
		// A copy made directly at the origin at 0.1 s, apart from the launcher.
		MoveTheParticle flight = ((GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity)).GetComponent<MoveTheParticle>();
		// After its 0.5 s DelayTime the copy is still at y 0. By 1.5 s it has risen to about 8 and
		// its effect is playing.
		Run(0.5f);
		Assert.Equal(0, flight.transform.position.y);
		Run(0.3f);
		Assert.InRange(flight.transform.position.y, 0.1f, 7);
		Assert.False(flight.FireWorkEffect.isPlaying);
		Run(0.6f);
		Assert.InRange(flight.transform.position.y, 7.9f, 8.3f);
		Assert.True(flight.FireWorkEffect.isPlaying);
		// Clearing isPlaying shows that Play is not called again. The firework is still there at
		// 2.1 s and gone by 2.4 s.
		flight.FireWorkEffect.isPlaying = false;
		Run(0.6f);
		Assert.False(flight.FireWorkEffect.isPlaying);
		Assert.Contains(flight, Object.FindObjectsOfType<MoveTheParticle>());
		Run(0.3f);
		Assert.DoesNotContain(flight, Object.FindObjectsOfType<MoveTheParticle>());
	}

	[Fact]
	public void TextureOffsetGrowsWithTimeAndWrapsAtOne()
	{
		OffSetManager background = Find("Background").GetComponent<OffSetManager>();
		background._fSpeedY = 15;
		Run(0.2f);
		// For x, 0.5 a second over 0.2 s gives 0.1. For y, 15 a second would reach 3 without
		// wrapping, so 0.6 reflects the wrap at one.
		Assert.Equal(0.1f, background._mMyMaterial.mainTextureOffset.x, 3);
		Assert.Equal(0.6f, background._mMyMaterial.mainTextureOffset.y, 3);
	}

	[Fact]
	public void ObstacleMovesAlongItsAxisAndTurnsBackAtTheMarkers()
	{
		Transform obstacle = Find("Obstacle").transform;
		Run(1);
		// Starting from x 4, the obstacle moves about 1 unit a second. It reaches 5 after 1 s, 3
		// two seconds after the right marker's trigger, and 4 one second after the left marker's
		// trigger.
		Assert.Equal(5, obstacle.position.x, 1);
		Engine.Trigger(obstacle.gameObject, Find("MCRightCollider"));
		Run(2);
		Assert.Equal(3, obstacle.position.x, 1);
		Engine.Trigger(obstacle.gameObject, Find("MCLeftCollider"));
		Run(1);
		Assert.Equal(4, obstacle.position.x, 1);
	}

	[Fact]
	public void TurnedObstacleMovesAlongItsOwnAxisOnlyInLocalSpace()
	{
		GameObject local = Find("Obstacle");
		// Turned 90° about y, the obstacle's own right axis points along -z in these left-handed
		// axes.
		local.transform.rotation = Quaternion.Euler(0, 90, 0);
		// The copy keeps the source's position and turn, and joins the scene at once.
		GameObject world = (GameObject)Object.Instantiate(local);
		world.GetComponent<SimpleTranslate>()._LocalSpace = false;
		Run(1);
		// The local obstacle moves 1 unit along -z and keeps x 4. The world copy ignores its turn
		// and moves 1 unit along x.
		Assert.Equal(4, local.transform.position.x, 1);
		Assert.Equal(-1, local.transform.position.z, 1);
		Assert.Equal(5, world.transform.position.x, 1);
		Assert.Equal(0, world.transform.position.z, 1);
	}
}
