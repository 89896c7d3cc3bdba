/*
 * Moves an effect toward a target each frame, and releases it through AutoDestroy when the target
 * is gone or inactive, time runs out, or the target's z passes 900. Create must run before Update.
 */
using UnityEngine;

//拖尾飞行
namespace LuaFramework
{
    public class TrailFlyItem : BaseFlyItem
    {
        public GameObject mTargetObj;
        public float mSpeed;
        public float mStartTime;
        public AutoDestroy mAutoDestroy;
        public void Create(int id, GameObject targetObj, float duration,float hit,float time,string effectName)
        {
            mID = id;
            // Dividing by 1000 gives the seconds Update compares against Time.time; SetDelayTime
            // receives the undivided value.
            mDuration = duration / 1000;
            mTargetObj = targetObj;
            // Speed is the starting distance over hit, so distance 10 and hit 0.5 give 20 per
            // second.
            mSpeed = Vector3.Distance(this.transform.position, mTargetObj.transform.position) / hit;
            mStartTime = Time.time;
            mAutoDestroy = this.gameObject.GetComponent<AutoDestroy>();
            mAutoDestroy.SetDelayTime(effectName,duration);

            TrailRenderer[] arrTr = this.gameObject.GetComponentsInChildren<TrailRenderer>();
            for (int i = 0; i < arrTr.Length; ++i)
            {
                arrTr[i].time = time;
            }
        }

        void Update()
        {
            if (mTargetObj == null
                || mTargetObj.activeInHierarchy == false
                || Time.time - mStartTime >= mDuration
                || mTargetObj.transform.position.z > 900f)
            {
                //移除自己
                mAutoDestroy.Release();
                return;
            }
            if (Near(mTargetObj.transform.position))
            {
                return;
            }
            Vector3 target = mTargetObj.transform.position; //设置目标朝向
            this.transform.LookAt(target);
            float distance = Vector3.Distance(this.transform.position, mTargetObj.transform.position);
            // The step is capped at the remaining distance, so the item stops on the target.
            this.transform.Translate(Vector3.forward * Mathf.Min(mSpeed * Time.deltaTime, distance));
        }
    }
}
