using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's scene afresh, runs its frames and plays physics' part.
public class JobTests
{
	public JobTests()
	{
		Engine.Reset();
		DataHandler.GameOver = DataHandler.GamePause = DataHandler.StartFuelDraining = false;
		DataHandler.RemainingFuel = DataHandler.TruckHealth = 1;
		DataHandler.RemainingBoost = 0;
		Demo.Build();
	}

	static void Run(float seconds)
	{
		for (int frame = 0; frame < (int)(seconds / 0.02f + 0.5f); frame++)
			Engine.Step(0.02f);
	}

	static GameObject Find(string name) => GameObject.Find(name);

	static GameObject Truck => CarController.Inctance.gameObject;

	static DestroyParticle[] Bursts => Object.FindObjectsOfType<DestroyParticle>();

	[Fact]
	public void StarIsCollectedWithABurstAndCounted()
	{
		Run(0.1f);
		GameObject star = Find("Star");
		Engine.Trigger(Find("Collector"), star);
		Assert.False(star.activeSelf);
		Assert.Equal(1, PlayAreaManager.Instance.StarCount);
		Assert.Equal(15, Assert.Single(Bursts).transform.position.x);

		star.SetActive(true);
		DataHandler.GameOver = true;
		Engine.Trigger(Find("Collector"), star);
		Assert.True(star.activeSelf);
		Assert.Equal(1, PlayAreaManager.Instance.StarCount);
	}
}
