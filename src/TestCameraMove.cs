/*
 * Each frame looks up a scene object by name and moves the camera's local z by that object's local
 * z offset from -26, keeping x and y at their start values. For example, an object at z -20 raises
 * the camera's z by 6.
 */
using UnityEngine;

public class TestCameraMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
        cameraTrans = this.transform;
        cameraStartPos = this.transform.localPosition;
        monsterStartPos = new Vector3(-2.5f, 0.1f, -26f);
        emptyRoot = null ;
	}

    private Vector3 cameraStartPos;
    private Transform cameraTrans;
    private GameObject emptyRoot;
    private Vector3 monsterStartPos;

    void Update()
    { 

        emptyRoot = GameObject.Find("Zudomon(Clone)");

        if (emptyRoot == null)
        {
            return;
        }


        Vector3 monsterPos = emptyRoot.transform.localPosition;

        float distanceZ = monsterPos.z - monsterStartPos.z;

        Vector3 distanceVec3 = Vector3.zero;

        distanceVec3.z = distanceZ;


        this.transform.localPosition = cameraStartPos + distanceVec3;
    }
}
