/*
 * Sends this object on an arc toward a target and releases it through AutoDestroy when the
 * duration ends, the target is gone or inactive, or the target's Z exceeds 900. Create solves the
 * launch velocity: each axis is displacement over duration, and the vertical part adds -0.5*g*T so
 * that gravity cancels the extra lift at time T. For example, with T of 1 s, no height difference
 * and g of -10, the vertical speed is 5, giving 5t - 5t², which is 0 again at 1 s.
 */
using UnityEngine;

namespace LuaFramework
{
    //抛物线
    public class ParabolaFlyItem : BaseFlyItem
    {
        public Vector3 mSpeed;
        public float mStartTime;
        public AutoDestroy mAutoDestroy; 
        
        private Vector3 m_Gravity; //每帧下落的距离
        public float g = -10; //重力加速度
        private float dTime = 0; //总运行时间
        
        public Transform m_PointA;
        public Transform m_PointB;
        
        public void Create (int id, GameObject targetObj, float duration, string effectName)
        {
            mID = id;
            mDuration = duration / 1000f;
            m_PointB = targetObj.transform;
            //求初速度
            mSpeed = new Vector3(
                (m_PointB.position.x - transform.position.x) / mDuration,
                (m_PointB.position.y - transform.position.y) / mDuration - 0.5f * g * mDuration,
                (m_PointB.position.z - transform.position.z) / mDuration);
            
            m_Gravity = Vector3.zero;
            transform.LookAt(m_PointB.transform.position);
            mStartTime = Time.time;
            mAutoDestroy = gameObject.GetComponent<AutoDestroy> ();
            mAutoDestroy.SetDelayTime (effectName,mDuration);		
        }
        private void FixedUpdate ()
        {
            if (m_PointB == null || !m_PointB.gameObject.activeInHierarchy ||(Time.time - mStartTime >= mDuration) || m_PointB.transform.position.z > 900)
            {
                mAutoDestroy.Release ();
                return;
            }
            transform.LookAt(m_PointB.transform.position);
            //时间求速度
            m_Gravity.y = g * (dTime += Time.fixedDeltaTime);
            //时间求距离
            transform.Translate(mSpeed * Time.fixedDeltaTime);
            // m_Gravity holds g times the total elapsed time, so this second step adds the fall
            // built up so far along local Y; e.g. after 0.5 s it moves down 5 units per second.
            transform.Translate(m_Gravity * Time.fixedDeltaTime);
        }
    }
}
