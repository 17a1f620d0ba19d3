using UnityEngine;

public class MoveTheParticle : MonoBehaviour 
{
	public float SpeedX;
	public float SpeedY;
	public float SpeedZ;

	private float 			startTime;
	private bool 			isTriger;
	public ParticleSystem 	FireWorkEffect;

	public float 			DelayTime;
	private  float 			DelayStartTime;
	private bool 			DelayTriger;


	void Start()
	{

		DelayTriger 	= true;
		DelayStartTime 	= Time.time;
	}
	// Update is called once per frame


	void Update ()
	{

		if(DelayTriger)
		{
			// Movement waits DelayTime seconds after Start before it begins.
			if(Time.time - DelayStartTime > DelayTime)
			{
				isTriger  = true;
				startTime = Time.time;
				DelayTriger = false;
			}

		}

		if (isTriger)
		{
		   // The particle flies for 0.8 seconds, then bursts and is removed 0.8 seconds later.
		   if(Time.time - startTime < 0.8f)
		   {
					this.transform.Translate(new Vector3(SpeedX, SpeedY, SpeedZ) * Time.deltaTime); //move the particle upward or whatever you want
		   }
		   else
		   {
				FireWorkEffect.Play(); //the particle is still playing, even though the gameObject is being destroyed
				Destroy (this.gameObject, 0.8f); //destroy the current 0.8seconds using timer
				// Clearing the flag makes sure Play and Destroy run only once.
				isTriger = false; //wait for the next turn
		   }
		}
	}
}
