using UnityEngine;

// Plays the bursts; their prefabs carry DestroyParticle, so they clear themselves.
public class ParticleManager : MonoBehaviour
{
	public static ParticleManager	_Instance;

	public GameObject				_PartsPrefab;
	public GameObject				_StarsPrefab;

	void Awake()
	{
		_Instance = this;
	}

	public void ThrowParts(Vector3 pos, Quaternion rot)
	{
		Instantiate(_PartsPrefab, pos, rot);
	}

	public void StarsCollected(Vector3 pos)
	{
		Instantiate(_StarsPrefab, pos, Quaternion.identity);
	}
}
