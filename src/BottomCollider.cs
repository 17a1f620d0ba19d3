using UnityEngine;

public class BottomCollider : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		//this Event tells us when it hit the wheels of the truck with the ground.
		// here this class ( boottom ) belongs to the ground collider and is stored in Water Terrain.

		if(DataHandler.GameOver == false)
		{
			// Only layer 12 objects entering the ground trigger count as a crash, and only while
			// the game is running.
			if(other.collider.gameObject.layer == 12)	//if the ground hits the truck then add the crash count
			{
				PlayAreaManager.Instance.UpdateCrashCount();
			}
		}

	}
}
