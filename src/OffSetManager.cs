using UnityEngine;

public class OffSetManager : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
				_mMyMaterial.mainTextureOffset = new Vector2(0, 0);
		

	}

	public float 	_fSpeedX;
	public float 	_fSpeedY;


	private float 	mfXoffset;
	private float 	mfYoffset;

	public Material _mMyMaterial;
	
	// Update is called once per frame
	void Update () 
	{

		// Offsets grow by _fSpeedX and _fSpeedY a second, whatever the frame rate.
		mfXoffset += 	_fSpeedX * Time.deltaTime;
		mfYoffset += 	_fSpeedY * Time.deltaTime;
		_mMyMaterial.mainTextureOffset = new Vector2(mfXoffset, mfYoffset);

		// Wrapping to 0 at 1 keeps the offset small; the texture repeats every whole unit so the
		// jump is not visible.
		if (mfXoffset >= 1)
	   			mfXoffset = 0;
		if (mfYoffset >= 1)
			mfYoffset = 0;
	}
}
