/*
 * Shakes a camera by flipping its local position back and forth around a stored rest position,
 * then restores it. Shake starts one run and is ignored while a run is active. Update measures
 * real elapsed seconds with Time.realtimeSinceStartup, so the shake does not depend on the time
 * scale. The rest position comes from mCamera in Awake or from SetCamera, and mCamera must be set
 * before a shake runs.
 */
using UnityEngine;
namespace LuaFramework
{
    public class ShakeCamera : MonoBehaviour
    {
        private float shakeTime = 0; //震动时间

        public Camera mCamera;		//震动的相机
        public bool isshakeCamera = false;		//是否震动
        private Vector3 mSourcePos;
        private float mDeltaTime;

        private float fps = 30;
        private float frameTime =  0.01f;
        private float shakeDelta = 0.1f;

        private float dir = 1;

        private int nCount = 3;

        private float mShakeStrong = 1f;

        void Awake()
        {
             if(mCamera != null)
             {
                 mSourcePos = mCamera.transform.localPosition;
             }
         }


        /// <summary>
        /// 设置摇晃对象为相机
        /// </summary>
        /// <param name="camera"></param>
        public void SetCamera(GameObject camera)
        {
            mCamera = camera.GetComponent<Camera>();
            mSourcePos = mCamera.transform.localPosition;//恢复其原始位置
        }

        /// <summary>
        /// 相机震动
        /// </summary>
        /// <param name="count">震动帧数、频率</param>
        /// <param name="strong">震动强度</param>
        public void Shake(int count, float strong)
        {
            if (isshakeCamera)
            {
                return;
            }
            // A 100-second real-time cap; since flips come about 30 per second, any count below
            // about 3000 ends the run first.
            shakeTime = 100;
            frameTime = 0.01f;

            nCount = count;

            mShakeStrong = strong;

            isshakeCamera = true;

            mDeltaTime = Time.realtimeSinceStartup;//获取时间，当游戏暂停时一直是居驶时间
        }


        void Update()
        {
            if (isshakeCamera)
            {
                // Between frames mDeltaTime holds a timestamp. Here it becomes this frame's
                // elapsed seconds, and at the end it is turned back into a timestamp.
                mDeltaTime = Time.realtimeSinceStartup - mDeltaTime;
                if (shakeTime > 0 && nCount > 0)
                {

                    shakeTime -= mDeltaTime;
                    frameTime += mDeltaTime;
                    if (frameTime > (1.0 / fps))
                    {

                        nCount -= 1;
                        frameTime = 0f;
                        dir *= -1;
                        Vector3 pos;
                        // Every axis gets the same signed offset: with strong 2 the camera
                        // alternates between rest + 0.2 and rest - 0.2 on x, y and z.
                        pos.x = mSourcePos.x + shakeDelta * mShakeStrong * dir;

                        pos.y = mSourcePos.y + shakeDelta * mShakeStrong * dir;

                        pos.z = mSourcePos.z + shakeDelta * mShakeStrong * dir;


                        mCamera.transform.localPosition = pos;
                    }

                }
                else
                {
                    mCamera.transform.localPosition = mSourcePos;
                    isshakeCamera = false;

                }

                mDeltaTime = Time.realtimeSinceStartup;//获取时间，当游戏暂停时一直是居驶时间
            }
        }
    }
}
