/*
 * Moves the object back and forth along one axis at one unit per second, using a coroutine that
 * runs only while the object is enabled. Start fixes the axis once, taken from the object's own
 * orientation or from the world axes. Trigger hits with colliders named MCLeftCollider or
 * MCRightCollider flip the sign of the movement.
 */
using System.Collections;
using UnityEngine;

public class SimpleTranslate : MonoBehaviour
{
    public eLocalAxis _Axis;

    public GameObject _LeftTarget, _RightTarget;

    public bool _LocalSpace = true;

    Vector3 Direction = Vector3.zero;

    Vector3 mTarget = Vector3.zero;

    int mDir = 1;

    Vector3 Move = new Vector3(1, 0, 0);

    void Start()
    {
        mTarget = _RightTarget.transform.position;

        if (_LocalSpace)
        {
            // Direction is captured once, so later rotation of the object does not change its
            // path.
            switch (_Axis)
            {
                case eLocalAxis.x:
                    Direction = transform.right;
                    break;
                case eLocalAxis.y:
                    Direction = transform.up;
                    break;
                case eLocalAxis.z:
                    Direction = transform.forward;
                    break;
            }
        }
        else
        {
            switch (_Axis)
            {
                case eLocalAxis.x:
                    Direction = Vector3.right;
                    break;
                case eLocalAxis.y:
                    Direction = Vector3.up;
                    break;
                case eLocalAxis.z:
                    Direction = Vector3.forward;
                    break;
            }
        }
    }

    void OnEnable()
    {
        // Started by name so that OnDisable can stop it by the same name; re-enabling starts a
        // fresh loop.
        StartCoroutine("StartTranslating");
    }

    void OnDisable()
    {
        StopCoroutine("StartTranslating");
    }

    IEnumerator StartTranslating()
    {
        while (true)
        {
            // Direction is already a world vector, so it is applied in world space; speed is
            // one unit per second times mDir.
            transform.Translate(Direction * 1f * Time.deltaTime * mDir, Space.World);
            yield return null;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Hitting the left bound moves the object along the positive Direction, and the right
        // bound along the negative one.
        if (other.gameObject.name == "MCLeftCollider")
        {
            mDir = 1;
            mTarget = _RightTarget.transform.position;
        }

        if (other.gameObject.name == "MCRightCollider")
        {
            mDir = -1;
            mTarget = _LeftTarget.transform.position;
        }
    }
}
