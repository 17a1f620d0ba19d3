/*
 * Destroys its own game object _DestroyTime seconds after it starts.
 */
using UnityEngine;

public class DestroyParticle : MonoBehaviour 
{

	public float _DestroyTime;

	void Start() 
	{

		Destroy(this.gameObject, _DestroyTime);
	}
}
