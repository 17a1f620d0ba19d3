/*
 * Engine audio is muted by a saved preference, pitched by speed and faded in volume depending on
 * whether the car is grounded.
 */
using UnityEngine;

public class EngineSoundHandler : MonoBehaviour 
{
	public static EngineSoundHandler instance;
	private float mfMaxSpeed = 20f;

	//changes pitch of the sound according to the speed.

	// Use this for initialization
	void Start () 
	{
		instance 		= this;
	}

	void  Awake()
	{
		// Awake runs before Start, so the mute state is set before the first frame plays.
		ChangeAudioStatus();
	}
	
	public void  ChangeAudioStatus()
	{
		// Any value other than 1 mutes, including 0, which PlayerPrefs returns when the key is
		// unset.
		if(PlayerPrefs.GetInt("SoundStatus") == 1)
		{
			audio.mute	= false;
		}
		else
		{
			audio.mute	= true;
		}
	}
	
	public void  EngineSound(float  currentSpeed , float topSpeed)
	{
		// Example: speed 10 of 20 gives pitch 1.5, top speed or more caps at 2, and negative speed
		// clamps to 1.
		float	pitch	=  Mathf.Clamp(((currentSpeed/topSpeed) + 1), 1.0f, 2.0f);

		audio.pitch		=  pitch;

		if(CarController.Instance.IsGrounded)
		{
			// MoveTowards with Time.deltaTime changes volume by at most 1 per second.
			audio.volume	=  Mathf.MoveTowards(audio.volume,  1,  Time.deltaTime);
		}
		else
		{
			audio.volume	=  Mathf.MoveTowards(audio.volume,  0.4f,  Time.deltaTime);
		}
	}
}
