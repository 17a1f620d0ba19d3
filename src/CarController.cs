using UnityEngine;

// The truck: its normal speed and torque, which BoostHandler raises and restores, where it is and
// whether it stands on the ground.
public class CarController : MonoBehaviour
{
	public static CarController	Instance;

	public float				_MaxForwardSpeed;
	public float				_MaxTorque;

	public bool					IsGrounded;

	public Vector3 _CarPos
	{
		get
		{
			return transform.position;
		}
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		GetComponent<BoostHandler>().NormalSpeed(_MaxTorque, _MaxForwardSpeed);
	}

	void Update()
	{
		EngineSoundHandler.instance.EngineSound(rigidbody.velocity.magnitude, _MaxForwardSpeed);
	}

	void OnCollisionEnter(Collision collision)
	{
		IsGrounded = true;
	}

	void OnCollisionExit(Collision collision)
	{
		IsGrounded = false;
	}
}
