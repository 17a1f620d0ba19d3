/*
 * Sets up a small driving scene and plays ten seconds of game time in it. Build puts a truck
 * prefab, fireworks, managers, a following camera, solid blocks and a scrolling background into
 * the scene, filling in the fields that their scripts read when they wake. The tests reuse Build.
 * Main steps 500 frames of 0.02 s, and on chosen frames it sets the truck's velocity or reports
 * its ground, obstacle, star and roof contacts. Every 50th frame it prints the time, positions,
 * camera, fuel, health, counts, sound and texture offset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The start: builds the scene in the engine's stand-in as a Unity scene would hold it, then runs its
// frames, playing physics' part: the truck's velocity and the contacts that physics would report.
public static class Demo
{
	public static void Build()
	{
		// The truck is built as a prefab outside the scene. PlayAreaManager's Awake instantiates
		// the copy that actually drives, so every setting made here must be in place before the
		// first Engine.Step.
		GameObject truck = Engine.Prefab("Truck1");
		truck.transform.position = new Vector3(0, 1, 0);
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<BoxCollider>();
		CarController car = truck.AddComponent<CarController>();
		car._MaxForwardSpeed = 20;
		car._MaxTorque = 40;
		truck.AddComponent<BoostHandler>();
		truck.AddComponent<FuelHandler>();
		truck.AddComponent<CarDamageHandler>();

		GameObject firework = Engine.Prefab("Firework");
		MoveTheParticle flight = firework.AddComponent<MoveTheParticle>();
		flight.SpeedY = 10;
		flight.DelayTime = 0.5f;
		flight.FireWorkEffect = firework.AddComponent<ParticleSystem>();

		// A field can still be set after AddComponent because scripts only wake on the next
		// Engine.Step. That is when this manager's Awake reads _TruckPrefab.
		new GameObject("PlayAreaManager").AddComponent<PlayAreaManager>()._TruckPrefab = truck;
		ParticleManager particles = new GameObject("ParticleManager").AddComponent<ParticleManager>();
		particles._PartsPrefab = Burst("Parts");
		particles._StarsPrefab = Burst("Stars");

		GameObject camera = new GameObject("Camera");
		camera.transform.position = new Vector3(0, 4, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFallow>()._CameraOffset = new Vector3(0, 3, -10);
		GameObject sound = new GameObject("EngineSound");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<EngineSoundHandler>();

		Solid("Ground", 0, 0).AddComponent<BottomCollider>();
		// The truck's roof and its star trigger, parts of the truck in Unity, where layers let only
		// the ground reach the roof and only stars reach the trigger.
		Solid("Roof", 0, 3).layer = 12;
		Solid("Collector", 0, 1).AddComponent<CollectableDetector>();
		Solid("Star", 15, 5);
		// Any trigger contact, the markers' too, sets the obstacle off; the truck's hit comes first.
		GameObject obstacle = Solid("Obstacle", 4, 1);
		obstacle.AddComponent<AutoDestroy>()._Dealy = 5;
		SimpleTranslate translate = obstacle.AddComponent<SimpleTranslate>();
		translate._LeftTarget = Solid("MCLeftCollider", 3, 1);
		translate._RightTarget = Solid("MCRightCollider", 5, 1);

		OffSetManager background = new GameObject("Background").AddComponent<OffSetManager>();
		background._mMyMaterial = new Material();
		background._fSpeedX = 0.5f;
		GenerateFireWorkParticle launcher = new GameObject("Fireworks").AddComponent<GenerateFireWorkParticle>();
		launcher.FireworkPrefab = new GameObject[] { firework };
		launcher.HowmanyTimes = 3;
		launcher.DelayTime = 3;
	}

	static GameObject Burst(string name)
	{
		GameObject burst = Engine.Prefab(name);
		// Each burst copy lasts about this many seconds: the tests still find it 1.0 s after it
		// appears and no longer find it 0.06 s later.
		burst.AddComponent<DestroyParticle>()._DestroyTime = 1;
		return burst;
	}

	static GameObject Solid(string name, float x, float y)
	{
		// Unlike Engine.Prefab, a new GameObject joins the scene at once, so Find sees it and its
		// scripts wake on the next frame.
		GameObject solid = new GameObject(name);
		solid.transform.position = new Vector3(x, y, 0);
		solid.AddComponent<BoxCollider>();
		return solid;
	}

	static void Main()
	{
		// The tests show the engine sound muted when SoundStatus is unset.
		PlayerPrefs.SetInt("SoundStatus", 1);
		Build();
		GameObject ground = GameObject.Find("Ground"), obstacle = GameObject.Find("Obstacle");
		GameObject left = GameObject.Find("MCLeftCollider"), right = GameObject.Find("MCRightCollider");
		Material material = GameObject.Find("Background").GetComponent<OffSetManager>()._mMyMaterial;
		HashSet<MoveTheParticle> fireworks = new HashSet<MoveTheParticle>();
		for (int frame = 1; frame <= 500; frame++)
		{
			// Stepping first matters on frame 1. That step wakes PlayAreaManager, whose Awake
			// instantiates the truck, whose CarController.Awake sets Instance. Before that step,
			// Instance is still null.
			Engine.Step(0.02f);
			// Instance is the instantiated copy, not the prefab built in Build, which is outside
			// the scene and is never moved.
			GameObject truck = CarController.Instance.gameObject;
			Rigidbody body = truck.GetComponent<Rigidbody>();
			switch (frame)
			{
				case 1:
					// Frame 1 (t = 0.02 s): ground contact begins, and the truck rolls at 5 units
					// a second as each Step moves it by its velocity.
					Engine.Collide(truck, ground, true);
					body.velocity = new Vector3(5, 0, 0);
					break;
				case 50:
					Engine.Trigger(truck, obstacle);
					break;
				case 100:
					Engine.Collide(truck, ground, false);
					// Rising 4 units a second over frames 101 to 200 lifts the truck by 100 × 0.02
					// × 4 = 8, from y 1 to 9. The descent set on frame 200 brings it back to 1 by
					// frame 300, when ground contact is reported again.
					body.velocity = new Vector3(5, 4, 0);
					break;
				case 150:
					Engine.Trigger(GameObject.Find("Collector"), GameObject.Find("Star"));
					break;
				case 200:
					body.velocity = new Vector3(5, -4, 0);
					break;
				case 300:
					Engine.Collide(truck, ground, true);
					body.velocity = new Vector3(5, 0, 0);
					break;
				case 450:
					// The roof meeting the ground is how a crash is reported; the tests count one
					// crash for this contact.
					Engine.Trigger(GameObject.Find("Roof"), ground);
					break;
			}
			// The markers sit at x 3 and x 5. A trigger is sent on every frame the obstacle is at
			// or beyond one, taking the place of physics for these contacts.
			if (obstacle.transform.position.x >= right.transform.position.x)
				Engine.Trigger(obstacle, right);
			if (obstacle.transform.position.x <= left.transform.position.x)
				Engine.Trigger(obstacle, left);
			// Gathered in a set because FindObjectsOfType sees only copies still in the scene.
			// This way each launched firework is counted once, even after it is gone.
			fireworks.UnionWith(UnityEngine.Object.FindObjectsOfType<MoveTheParticle>());
			// Prints on frames 50, 100 and so on up to 500, which gives ten lines.
			if (frame % 50 != 0)
				continue;
			Transform camera = CameraFallow._CameraFallow.transform;
			AudioSource audio = EngineSoundHandler.instance.audio;
			Console.WriteLine($"t={Time.time:F0}s truck={truck.transform.position} camera={camera.position} tilt={camera.eulerAngles.x:F1}"
				+ $" fov={camera.GetComponent<Camera>().fieldOfView:F1} fuel={DataHandler.RemainingFuel:F2} health={DataHandler.TruckHealth:F2}"
				+ $" stars={PlayAreaManager.Instance.StarCount} crashes={PlayAreaManager.Instance.CrashCount} obstacle={obstacle.transform.position}"
				+ $" {(obstacle.activeSelf ? "active" : "inactive")} bursts={UnityEngine.Object.FindObjectsOfType<DestroyParticle>().Length}"
				+ $" pitch={audio.pitch:F2} volume={audio.volume:F2} offset={material.mainTextureOffset.x:F2} fireworks={fireworks.Count}");
		}
	}
}
