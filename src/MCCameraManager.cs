/*
 * Exposes the most recently started instance statically, clears it on destroy, and finds the first
 * enabled camera tagged "SceneCamera", returning its GameObject or null.
 */
using UnityEngine;

public class MCCameraManager:MonoBehaviour
{
    private static MCCameraManager m_Instance;

    public static MCCameraManager Instance
    {
        get {
            return m_Instance;
        }
    }


    void Start()
    {
        m_Instance = this;
    }

    void OnDestroy()
    {
        m_Instance = null;
    }

    public static GameObject GetSceneCamera()
    {
        for (int i = 0; i < Camera.allCameras.Length; ++i) {
            if (Camera.allCameras[i].gameObject.tag.Equals("SceneCamera")) {
                return Camera.allCameras[i].gameObject;
            }
        }

        return null;
    }
}
