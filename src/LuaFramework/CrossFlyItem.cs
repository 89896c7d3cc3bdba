/*
 * Moves this object along world Z at a signed speed each frame, faces it 0 or 180 degrees about Y
 * by that sign, and releases it once the total distance covered reaches the given distance. Create
 * resets the travelled distance, so a reused instance starts from zero.
 */
using UnityEngine;

namespace LuaFramework
{
    public class CrossFlyItem : BaseFlyItem
    {
        public float mSpeed;
        public float mDistance;
        public bool mOrientation;
        public float mStartTime;
        public AutoDestroy mAutoDestroy;
        public float mHasGo = 0f;

        public void Create (int id,float speed,float dist)
        {
            mID = id;
            mSpeed = speed;
            mStartTime = Time.time;
            mHasGo = 0;
            mDistance = dist;
            
            Vector3 localRotation = transform.localEulerAngles;
            
            if (speed > 0)
            {
                localRotation.y = 0;
            }
            else
            {
                localRotation.y = 180;
            }
            
            transform.localEulerAngles = localRotation;
        }
        private void Update ()
        {
            float currentGo = mSpeed * Time.deltaTime;
            
            Vector3 oPosition = transform.position;
            oPosition.z += currentGo;
            transform.position = oPosition;
            
            // The absolute value lets negative speeds still count up; e.g. speed -20 over 0.5 s
            // adds 10.
            mHasGo += Mathf.Abs(currentGo);
            if (mHasGo >= mDistance)
            {
                // Without an AutoDestroy, the GameObject is destroyed instead.
                AutoDestroy ad = this.GetComponent<AutoDestroy>();
                if(ad != null)
                    ad.Release();
                else
                    Destroy(gameObject);
            }
        }
    }
}
