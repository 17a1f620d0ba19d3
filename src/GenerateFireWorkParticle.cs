/*
 * Launches HowmanyTimes fireworks, spread evenly over DelayTime seconds, each picked at random
 * from FireworkPrefab. Each one is created near the launcher with the launcher's rotation, then
 * turned by a random extra angle. Update counts elapsed time against the interval worked out in
 * Start.
 */
using UnityEngine;

public class GenerateFireWorkParticle : MonoBehaviour 
{
	public GameObject[] FireworkPrefab;
	public bool  DetachToWorld  = true;

	private GameObject CreatedObject;
	
	private int RandomValue;
	public int 	HowmanyTimes;
	public  float DelayTime;
	
	private float Width_X;
	private float Width_Y;
	private float Width_Z;
	
	public  float RotationMax_X;
	public  float RotationMax_Y;
	public  float RotationMax_Z;
	public  bool  UseSameRotation;
	private bool  RotationDecided;
	
	//CreatePosition
	private float CurrentX_Pos;
	private float CurrentY_Pos;
	private float CurrentZ_Pos;
	
	//CreateRotation
	private float CurrentX_Rotation;
	private float CurrentY_Rotation;
	private float CurrentZ_Rotation;


	private float TimeCounter;
	private int EffectCounter;
	private float Trigger;


	void Start()
	{
		// For example, DelayTime 2 and HowmanyTimes 4 give one launch every 0.5 seconds; with
		// HowmanyTimes 0 the EffectCounter check in Update blocks every launch anyway.
		Trigger = DelayTime / HowmanyTimes; //It's mean one firework released each
	}

	void Update () 
	{
		TimeCounter += Time.deltaTime;
		if(TimeCounter > Trigger &&  EffectCounter < HowmanyTimes)
		{
			RandomValue = UnityEngine.Random.Range(0, FireworkPrefab.Length);
			
			CurrentX_Pos = transform.position.x + UnityEngine.Random.value * Width_X - Width_X * 0.5f;
			CurrentY_Pos = transform.position.y  + UnityEngine.Random.value * Width_Y - Width_Y * 0.5f;
			CurrentZ_Pos = transform.position.z  + UnityEngine.Random.value * Width_Z - Width_Z * 0.5f;
			
			// With UseSameRotation set, the angles are drawn only at the first launch and reused
			// for every later one.
			if(!UseSameRotation ||!RotationDecided )
			{
				// A random spread in [-RotationMax, +RotationMax] degrees, turned on top of the
				// launcher's own rotation that the firework is created with.
				CurrentX_Rotation = UnityEngine.Random.value * RotationMax_X * 2 - RotationMax_X;
				CurrentY_Rotation = UnityEngine.Random.value * RotationMax_Y * 2 - RotationMax_Y;
				CurrentZ_Rotation = UnityEngine.Random.value * RotationMax_Z * 2 - RotationMax_Z;
				RotationDecided = true;
			}
			
			CreatedObject = Instantiate (FireworkPrefab [RandomValue], new Vector3 (CurrentX_Pos, CurrentY_Pos, CurrentZ_Pos), transform.rotation) as GameObject; // create the firework
			CreatedObject.transform.Rotate (CurrentX_Rotation, CurrentY_Rotation, CurrentZ_Rotation);
			
			// Unless DetachToWorld is set, fireworks become children of the launcher and move with
			// it.
			if (!DetachToWorld)
				CreatedObject.transform.parent = transform;
			
			// Subtracting keeps the leftover time for the next launch, but at most one firework
			// spawns per frame.
			TimeCounter -= Trigger;//Be ready for next decision
			EffectCounter++;
			
		}
	}
}
