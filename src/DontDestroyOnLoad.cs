/*
 * Keeps its GameObject alive when a new scene loads.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    void Awake()
    {
        //让场景切换时保留物体
        DontDestroyOnLoad(this);
    }
}
