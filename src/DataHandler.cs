// The run's shared state; fuel and health are fractions 0..1 and start full.
public static class DataHandler
{
	public static bool		GameOver;
	public static bool		GamePause;
	public static bool		StartFuelDraining;
	public static float		RemainingFuel		= 1;
	public static float		RemainingBoost;
	public static float		TruckHealth			= 1;
}
