using UnityEngine;

public class CameraFallow : MonoBehaviour {

		/// <summary>
		/// Set in Start, so it stays null until this camera has started.
		/// </summary>
		public static CameraFallow 	_CameraFallow = null;

	public LayerMask 			_Layer;			//To set the sort order for every layer belongs to CameraFallow.This layer actually belongs to Player not the Camera.
	public Transform 			_TargetObject;	//Target is the Truck which we need to move.
	public bool 				_SmoothFallow;	//To make a smoother Effect for the camera movement.
	public Vector3 				_CameraOffset = Vector3.zero;

	private Vector3 				 mprevPosition;
	private Vector3 				 mTargetInitialPos;
	private Vector3 				 mInitialRotation;
	private Quaternion 				 mQInitialRotation;
	private Transform 				 mcurrentObject;

	private RaycastHit 				 mHit;
	private float 					 mfHitDistance;
	private float 					 mfMaxDistance = 0;
	private float 					 mfmaxSpeed;
	private float 					 mfCarTakeOffPosition;
	private float 					 mfCurPosition = 0;
	private bool                     mbMaxDistanceIsFound;
	private Vector3 					 mcurrentVelocity = new Vector3(1, 1, 1);	//Vector 3 data type is a unity defined datatype.using this we can update the 3 coordinates simultaneously.
	private Vector3 					 newPos;
	private Quaternion                	 newRot;
	//*******************************
	//this functionality is required for increasing the altitude of the car when we 
	//are increasing the Height. that we can achive this by increasing the camera angle y for every height we are crossing.
	//by this we are good in acheiving the dynamic feel in the both scenerios with Hill or plane
	//
	//******************************
	void Start () 
	{
		_CameraFallow 		 = this;
		mcurrentObject 		 = transform;
		mprevPosition 		 = mcurrentObject.position;

		//********************************
		//Here target object is the Truck.We can achieve this dynamically also If we give Player Tag to the Truck
		//If the player tag is added then we dont need to give the Gameobject name.We can access Truck from the player tag.
		//******************************
		_TargetObject 		 =  GameObject.Find("Truck1(Clone)").transform;
		mTargetInitialPos 	 = _TargetObject.transform.position;
		mfCarTakeOffPosition = mTargetInitialPos.y;
		mInitialRotation     = mcurrentObject.transform.eulerAngles;
		mQInitialRotation    = mcurrentObject.transform.rotation;

	}

	void Update () 
	{
		//If Target object is null then return.
		//this is used to avoid the executing of code when the target object is null.
		if(_TargetObject == null)
			return;

		//this condition is used to get the Maximum distance travelling by the user.
		//this value is also used to calculate the bonus in PlayAreaManager class in the latesupdate function
		if (mfCurPosition < _TargetObject.transform.position.y)
			{
				mfCurPosition = _TargetObject.transform.position.y;
			}
			else
			{
				// Height gained over take-off, e.g. peak 30 from take-off 10 gives 20.
				mfMaxDistance =  mfCurPosition - mfCarTakeOffPosition;
			}
	}

	//********
	//Camera Follow the truck any position it is going. so we need to use Latest update function.
	//******
	void LateUpdate () 
	{

		if( _TargetObject != null) 
		{
			newPos.x = _TargetObject.transform.position.x;
			newPos.y = _TargetObject.transform.position.y;
			// Abs forces z to be non-negative, whichever side of zero the truck is on.
			newPos.z = Mathf.Abs(_TargetObject.transform.position.z);//camera z position will not change.so we need to take the absolute value
			
			newPos	=  newPos + _CameraOffset ; //just to adjust the offset value from the script.
			
			//Camera Lock to the Player( Truck is assigned as player) and does not change the z position.
			//This will all the consntraints put the camera in center of the screen,.
			//If Layer is player then the z value wont change depedning on the Layer.
			if(gameObject.layer == 10)
				newPos.z = mcurrentObject.transform.position.z;

			mcurrentObject.transform.position = newPos;
			

			//*************************
			//Here rotate the camera when player goes up the hill.so that user experience would be good
			//we are increasing only x value to rotate the camer. again we are changing the camera z position also.
			//************************ 

				newPos.x = mQInitialRotation.eulerAngles.x + Mathf.Abs(_TargetObject.transform.position.y - mTargetInitialPos.y) * 0.5f;
				newPos.y = mQInitialRotation.eulerAngles.y;
				newPos.z = mQInitialRotation.eulerAngles.z;
				newRot   = Quaternion.Euler(newPos.x, newPos.y, newPos.z);
				mcurrentObject.transform.rotation = newRot;
				// Field of view widens a quarter degree per unit of height change from the start,
				// e.g. 20 units gives 50.
				camera.fieldOfView = 45 + Mathf.Abs(_TargetObject.transform.position.y - mTargetInitialPos.y) * 0.25f;

			mprevPosition = mcurrentObject.transform.position;				
		}

	}

	public float MaxDistance
	{
	  get
	  {
			return mfMaxDistance;
	  }
	
	  set
	  {
			mfMaxDistance = value;
	  }

	}
	
	public bool MaxDistanceFound
	{
		set
		{
			mbMaxDistanceIsFound = value;
		}
	
	}

	public float TakeOffPosition
	{
	
		get 
		{
		
			return mfCarTakeOffPosition;
		
		}
		
		// Setting take-off also resets the peak, so the climb is measured again from the new
		// height.
		set
		{
		
			mfCarTakeOffPosition = value;
			mfCurPosition = mfCarTakeOffPosition;
			
		}
		
	}


}
