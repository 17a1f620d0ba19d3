using UnityEngine;

public class MoveTheParticle : MonoBehaviour 
{
	public float SpeedX;
	public float SpeedY;
	public float SpeedZ;

	private float 			startTime;
	private bool 			isTrigger;
	public ParticleSystem 	FireWorkEffect;

	public float 			DelayTime;
	private  float 			DelayStartTime;
	private bool 			DelayTrigger;


	void Start()
	{

		DelayTrigger 	= true;
		DelayStartTime 	= Time.time;
	}
	// Update is called once per frame


	void Update ()
	{

		if(DelayTrigger)
		{
			// Movement waits DelayTime seconds after Start before it begins.
			if(Time.time - DelayStartTime > DelayTime)
			{
				isTrigger  = true;
				startTime = Time.time;
				DelayTrigger = false;
			}

		}

		if (isTrigger)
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
				isTrigger = false; //wait for the next turn
		   }
		}
	}
}
