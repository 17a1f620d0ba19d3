/*
 * After a trigger hit outside game over, or from Start when _Disable is false, waits _Dealy
 * seconds, then hides the object with a particle burst or destroys it.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    Vector3 mPos;
    public float _Dealy = 2;

    public bool _Disable = true;

    void Start()
    {
        if (!_Disable)
            Invoke("DisableOnCollision", _Dealy);
    }

    void OnTriggerEnter(Collider other)
    {
        if (DataHandler.GameOver != true)
        {
            Invoke("DisableOnCollision", _Dealy);
            // Particles later spawn at the car's position captured at hit time.
            mPos = CarController.Instance._CarPos;
        }
    }

    void DisableOnCollision()
    {
        if (_Disable && gameObject.activeSelf)
        {
            ParticleManager._Instance.ThrowParts(mPos, transform.rotation);
            gameObject.SetActive(false);
        }
        else
            if (!_Disable)
                Destroy(gameObject);
    }
}
