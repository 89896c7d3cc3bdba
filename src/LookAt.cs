/*
 * Billboards objects toward a shared target. Each instance joins a static registry on Start and
 * leaves it on destroy, and SetTarget hands a camera to the active ones. Update copies the
 * target's rotation combined with an offset that turns +Y onto Normal.
 */
using UnityEngine;
using System.Collections.Generic;

public class LookAt : MonoBehaviour
{
    public static List<LookAt> mTotal = new List<LookAt>();
    public GameObject target;
    public Vector3 Normal = new Vector3(0, 1, 0);
    private Quaternion direction;

    public static void SetTarget(GameObject camera)
    {
        for (int i = 0; i < mTotal.Count; i++)
        {
            LookAt la = mTotal[i];
            if (la != null && la.gameObject.activeInHierarchy)
            {
                la.target = camera;
            }
        }
    }

    void Start()
    {
        mTotal.Add(this);
        direction = Quaternion.FromToRotation(new Vector3(0, 1, 0), Normal);
    }

    void OnDestroy()
    {
        mTotal.Remove(this);
    }

    void Update()
    {
        if (target == null)
        {
            return;
        }
        transform.rotation = target.transform.rotation * direction;
    }
}
