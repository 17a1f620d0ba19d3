/*
 * While draining is on and the game is neither over nor paused, shared fuel drops steadily,
 * clamped to 0..1. Once fuel is empty, game over is declared only after the car's x velocity falls
 * below 0.5, so it can coast first. ResetFuel refills the tank and clears the empty flag.
 */
using UnityEngine;

public class FuelHandler : MonoBehaviour 
{
	private float 				mfFuelDecreasingFactor		= 0.01f;
	private float				mfsmallDrumCapacity			= 0.1f;
	private float				mfBigDrumCapacity			= 0.3f;
	
	private CarController		mScrCarControllerInstance;
	
	private static FuelHandler	mScrFuelHandlerInstance		= null;

	private Rigidbody			mCar;
	
	public	bool				_FuelOver;

	void Start()
	{
		mScrCarControllerInstance 	= CarController.Instance;
		mCar						= rigidbody;
		Instance					= this;
	}
	
	void Update()
	{		
		if(DataHandler.StartFuelDraining)
		{
			if(!DataHandler.GameOver && !DataHandler.GamePause)
			{
				// At 0.01 per second, a full tank of 1 lasts 100 seconds.
				DataHandler.RemainingFuel	   -=  mfFuelDecreasingFactor * Time.deltaTime;
				DataHandler.RemainingFuel		= Mathf.Clamp01(DataHandler.RemainingFuel);
			}
			
			// This check runs even while paused or over, so an empty tank can still end the game.
			if(DataHandler.RemainingFuel <= 0)
			{
				if(mCar.velocity.x < 0.5f)
				{
					_FuelOver						= true;
					DataHandler.RemainingFuel 		= 0;
					DataHandler.GameOver			= true;
				}
			}
		}
	}

	public static FuelHandler Instance{		

		get{ 
			return mScrFuelHandlerInstance;		
		}
		set{			
			if(mScrFuelHandlerInstance == null )				
				mScrFuelHandlerInstance  = value;		
		}	
	}

	public void ResetFuel()
	{		
		// Refills to the clamp ceiling of 1.
		DataHandler.RemainingFuel 		= 1;

		_FuelOver						= false;
	}
}
