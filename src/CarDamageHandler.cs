/*
 * Each trigger contact costs the truck a fixed share of the shared health value. A 0.1-second
 * cooldown stops one contact from being counted several times. Health is clamped to 0..1 in
 * DataHandler, and reaching 0 sets the game-over flag. The static Instance is claimed by the first
 * handler that starts.
 */
using UnityEngine;
using System.Collections;

public class CarDamageHandler : MonoBehaviour 
{
	public Transform			Car;
	public Transform			triggerCollider;
	/// <summary>
	/// Health lost per counted hit; from the clamp ceiling of 1, about twenty hits empty it.
	/// </summary>
	private float				mfResistanceFactor					= 0.05f;//degree of resistance for collision
	private float				mfHealImprovementFactor				= 0.01f;

	private float				mfDamageFactor;
	
	private CarController		mScrCarControllerInstance;
	private float				speed								= 35f;
	private bool				CanBeCollide						= true;

	private static CarDamageHandler		mScrCarDamageHandlerInstance		= null;
	private bool				mbCollision;
	private bool				mbRestart;

	private int					micoinCount;
	private int					miCoinCountForHealth;

	void Start()
	{
		mScrCarControllerInstance 			= CarController.Instance;
		// The setter ignores this if another handler already claimed Instance.
		Instance							= this;
	}

	void  OnTriggerEnter(Collider  other)
	{
		if(CanBeCollide)
		{
			// The coroutine only re-enables collisions after its 0.1-second wait, so clearing the
			// flag on the next line is still in time.
			StartCoroutine(WaitForCollision());
			CanBeCollide						= false;

			DataHandler.TruckHealth			   -= mfResistanceFactor;

			// Clamping turns an overshoot such as -0.02 into exactly 0, so the equality test below
			// can match.
			DataHandler.TruckHealth				= Mathf.Clamp01(DataHandler.TruckHealth);

			// The GameOver check keeps the flag from being set again on later hits.
			if(DataHandler.TruckHealth == 0 && !DataHandler.GameOver)
			{
				DataHandler.GameOver	= true;
			}
		}
	}

	IEnumerator WaitForCollision()
	{
		yield return new WaitForSeconds(0.1f);
		CanBeCollide = true;
	}

	public int  CoinCollectedForHealth
	{
		get
		{
			return miCoinCountForHealth;
		}

		set
		{
			miCoinCountForHealth   = value;
		}
	}

	IEnumerator  Move()
	{
		int  i = 0;
		rigidbody.AddExplosionForce(-2,  rigidbody.position, 0, 0, ForceMode.VelocityChange);
		while(i < 5)
		{
			yield return null;
			i++;
		}		
		rigidbody.AddExplosionForce (8, rigidbody.position,  0, 0, ForceMode.VelocityChange);
		int	rand= Random.Range(0,2);
		
		if(rand == 0 )
			rigidbody.AddTorque(Vector3.forward *  60, ForceMode.VelocityChange);

		yield return null;
		yield return null;
	}

	public static CarDamageHandler Instance{		
		get{ 
			return mScrCarDamageHandlerInstance;		
		}
		set{			
			// Only the first non-null assignment sticks, and nothing in this class clears it.
			if(mScrCarDamageHandlerInstance == null )				
				mScrCarDamageHandlerInstance  = value;		
		}	
	}

	void ResetCarHealth()
	{		
		micoinCount							= 0;

		// Restores the trigger box to a fixed 3.6 x 2.5 x 1.0 size along with zeroing the coin
		// count.
		BoxCollider  mScrBoxCollider		= triggerCollider.GetComponent<BoxCollider>();
		mScrBoxCollider.size				= new Vector3(3.6f, 2.5f, 1.0f);

	}
}
