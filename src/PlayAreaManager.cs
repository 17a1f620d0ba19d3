using UnityEngine;

// Puts the truck in the play area, begins the run and counts crashes and stars.
public class PlayAreaManager : MonoBehaviour
{
	public static PlayAreaManager	Instance;

	public GameObject				_TruckPrefab;

	public int CrashCount { get; private set; }
	public int StarCount { get; private set; }

	void Awake()
	{
		Instance = this;
		Instantiate(_TruckPrefab);
	}

	void Start()
	{
		DataHandler.StartFuelDraining = true;
	}

	public void UpdateCrashCount()
	{
		CrashCount++;
	}

	public void OnStarCollected()
	{
		StarCount++;
	}
}
