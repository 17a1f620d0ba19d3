using UnityEngine;

//This script was used to boost the speed of the truck.
//To boost the speed have two variabled one is for min value and another one is high value for max value.
//this script included couple of functionality for HeadStartBoost,StartBoost,EndBoost,BoostRemaining,ResetBoost.
//for example:
//If HeadStartBoost this functionality is for only once during the game.

public class BoostHandler : MonoBehaviour 
{
	private static BoostHandler 	mScrBoostHandlerInstance = null;

	private float 					mfRemainingBoostTime;
	private float 					mfBoostDecreasingFactor = 0.25f;
	private float					mfCarNormalSpeed;
	private float 					mfCarNormalAcc;
	private float					mftime;
	private bool 					mbHeadStartBoost;

	private CarController			mScrCarControllerInstance;

	void Start() 
	{

		// Takes the car controller in Start, so the boost methods need Start to have run first.
		mScrCarControllerInstance = CarController.Instance;
		Instance = this;
	
	}

	//This was used to assign the time to variable mftime.so that we can end the speed within  more than one seconds.
	void Update() 
	{
		if(DataHandler.GameOver == false)
		{
			if(mbHeadStartBoost == true)
			{
				mftime += Time.deltaTime;
				// The head-start boost lasts just over one second of play and then returns to
				// normal speed.
				if(mftime > 1.0f)
				{
					mbHeadStartBoost = false;
					EndBoost();
				}
			}
		}

	}
	
	/// <summary>
	/// Meant to be called every frame while boosting; the reserve drains by mfBoostDecreasingFactor
	/// per second.
	/// </summary>
	public void Boost()
	{
		StartBoost();
		// StartBoost runs before this check, so speed is raised even on a frame where the reserve
		// is already empty.
		if(DataHandler.RemainingBoost > 0.0f)
		{
			DataHandler.RemainingBoost -= mfBoostDecreasingFactor * Time.deltaTime;
			
		}
		else
		{
			
			EndBoost();
		}
	}
	
	public static BoostHandler Instance
	{
		get
		{
			return mScrBoostHandlerInstance;
		}
		
		// Only the first assignment is kept; later sets are ignored.
		set
		{
			if(mScrBoostHandlerInstance == null)
			{
				mScrBoostHandlerInstance = value;
			}
		}
		
	}
	
	
	public void HeadStartBoost()
	{
		mbHeadStartBoost = true;                                            // used to start the speed within one seconds.
		mftime = 0.0f;
		mScrCarControllerInstance._MaxForwardSpeed = 170.0f;			// this specifies the speed for the head boost.
		mScrCarControllerInstance._MaxTorque = 90.0f;					// max Torque for the acceleration.
		
	}
	
	public void StartBoost()
	{
		
		mScrCarControllerInstance._MaxForwardSpeed	= 120.0f;		// speed for the boost
		mScrCarControllerInstance._MaxTorque	= 65.0f;				// Torque for based on this we can get the acceleration.
		
	}
	
	public void EndBoost()
	{

		// Normal values come from NormalSpeed; if it was never called, both are 0.
		mScrCarControllerInstance._MaxForwardSpeed	= mfCarNormalSpeed;	// back to normal speed.
		mScrCarControllerInstance._MaxTorque	= mfCarNormalAcc;			// back to normal acceeleration.
		
	}
	
	public void NormalSpeed(float acc , float speed)
	{

		mfCarNormalAcc = acc;
		mfCarNormalSpeed = speed;
		
	}

	public float BoostRemaining
	{
		get
		{
			return DataHandler.RemainingBoost;
		}
		
		// The setter adds to the reserve and does not replace it.
		set
		{
			DataHandler.RemainingBoost += value;
		}
		
	}

	public void ResetBoost()
	{

		DataHandler.RemainingBoost = 0.0f;
		
	}


}
