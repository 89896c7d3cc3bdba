/*
 * UI 跟随
 * 
 */
using UnityEngine;

public class FollowUI : MonoBehaviour
{
    public Transform target;

    /// <summary>
    /// Each frame copies the target's world X and Y onto this object while keeping its own Z; with
    /// no target, the object stays where it is.
    /// </summary>
    void Update ()
    {
        if (target == null)
        {
            return;
        }
        Vector3 pos = target.position;
        pos.z = transform.position.z;

        transform.position = pos;
    }

    /// <summary>
    /// A null object clears the target.
    /// </summary>
    public void SetTarget(GameObject obj)
    {
        if (obj == null)
        {
            target = null;
            return;
        }
        target = obj.transform;
    }

    public void SetTarget(Transform t)
    {
        if (t == null)
        {
            target = null;
        }
        target = t;
    }
}
