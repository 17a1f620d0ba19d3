/*
 * While the game is running, hides each touched object and reports it as a collected star.
 */
using UnityEngine;

public class CollectableDetector : MonoBehaviour 
{
	void  OnTriggerEnter(Collider  other)
	{
		if(DataHandler.GameOver == false)
		{
			other.gameObject.SetActive(false);
			ParticleManager._Instance.StarsCollected(other.transform.position);
			PlayAreaManager.Instance.OnStarCollected();
		}
	}
}
