/*
 * Each LateUpdate, after Update movement, resets this object's world y to height and leaves x and
 * z free.
 */
using UnityEngine;

public class ShadowController : MonoBehaviour
{
    public float height = 0;

    //处理阴影的平面位置。（设计师会给出一个属性作为阴影的高度 ）

    void LateUpdate()
    {
        Vector3 depthPos = transform.position;
        depthPos.y = height;
        transform.position = depthPos;
    }
}
