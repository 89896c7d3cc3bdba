/*
 * Moves this object in a straight line toward a target object at a constant speed, chosen so it
 * arrives within the given duration, then releases it through its AutoDestroy. Create must run
 * first, because Update relies on the target, speed and AutoDestroy it sets.
 */
using UnityEngine;

namespace LuaFramework
{
    public class ChainFlyItem : BaseFlyItem
    {
        public GameObject mTargetObj;
        public float mSpeed;
        public float mStartTime;
        public AutoDestroy mAutoDestroy;

        public void Create (int id, GameObject targetObj, float duration, string effectName)
        {
            mID = id;
            // Duration arrives in milliseconds; e.g. 500 gives 0.5 s, and a 10-unit gap then gives
            // a speed of 20 per second.
            mDuration = duration / 1000f;
            mTargetObj = targetObj;
            mSpeed = Vector3.Distance(transform.position, mTargetObj.transform.position) / mDuration;
            mStartTime = Time.time;
            mAutoDestroy = gameObject.GetComponent<AutoDestroy>();
            mAutoDestroy.SetDelayTime(effectName, mDuration);
        }

        private void Update ()
        {
            // Releases once the target is gone or inactive, time is up, the target's Z exceeds
            // 900, or the item is within one unit.
            if (mTargetObj == null || !mTargetObj.activeInHierarchy ||(Time.time - mStartTime >= mDuration) ||(mTargetObj.transform.position.z > 900) || Near (mTargetObj.transform.position)) {
                mAutoDestroy.Release ();
                return;
            }
            Vector3 targetPosition = mTargetObj.transform.position;
            transform.LookAt(targetPosition);
            float fInterval = Vector3.Distance (transform.position, mTargetObj.transform.position);
            transform.Translate (Vector3.forward * Mathf.Min (mSpeed * Time.deltaTime,fInterval));
        }
    }
}
