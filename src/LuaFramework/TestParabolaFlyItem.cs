/*
 * Moves this object along an arc from its start position to a target object whose position is read
 * again every frame. Start puts the apex at the start–target midpoint, with its world y set to
 * mHeight. When the half-distance is at least mHeight it uses one circular arc through start and
 * target; otherwise it uses two smaller arcs that meet at the apex. Each Update advances the
 * object along the arc.
 */
using UnityEngine;

namespace LuaFramework
{
    public class TestParabolaFlyItem : View
    {
        private Vector3 mStartPos;
        public GameObject mTargetObj;
        public float mHeight;
        public float mSpeed;
        public float mStartTime;
        private bool mIsDestroyWhenReachPos;

        private bool mIsMoving = false;

        private Vector3 mMiddle = Vector3.zero;
        private float mLeft = 0;
        private float mRight = 0;

        private Vector3 mCenter = Vector3.zero;

        private bool mIsCircle = false;

        // Use this for initialization
        void Start()
        {
            mStartTime = Time.time;
            mStartPos = this.transform.position;
            mMiddle = (mTargetObj.transform.position + mStartPos) / 2;
            mMiddle.y = mHeight;
            mIsMoving = true;

            float distance=(mTargetObj.transform.position - mStartPos).magnitude;
            float r = distance / 2;
            // Radius from half-chord r and rise h is R = (r² + h²) / (2h). For distance 10 and
            // mHeight 5, r = 5 and R = 5, so mIsCircle is true; R ≥ h holds exactly when r ≥ h.
            float radius = (Mathf.Pow(r, 2)+Mathf.Pow(mHeight,2)) / (2 * mHeight);
            mIsCircle=radius>=mHeight;
            mCenter = mMiddle - new Vector3(0,radius ,0);



        }

        // Update is called once per frame
        void Update()
        {
            MoveToUpdate();
        }

        void MoveToUpdate()
        {
           

                    if (mIsCircle)
                    {
                        Vector3 from = mStartPos - mCenter;
                        Vector3 to = mTargetObj.transform.position - mCenter;
                        // Slerp clamps its fraction at 1, so the arc ends after 60 / mSpeed
                        // seconds (6 s for mSpeed 10). After that the object stays on the target.
                        Vector3 offset = Vector3.Slerp(from, to, mRight += Time.deltaTime * mSpeed / 60);
                        this.transform.position = offset;
                        this.transform.position += mCenter;
                    }
                    else
                    {
                        Vector3 halfArcCenter = Vector3.zero;
                        Vector3 from = Vector3.zero;
                        Vector3 to = Vector3.zero;

                        // The first half runs while the object's z is still greater than the
                        // apex's, so the split assumes the start has larger z than the target.
                        // Each half runs at twice the single-arc rate.
                        if (this.transform.position.z > mMiddle.z)
                        {
                             halfArcCenter = (mStartPos + mMiddle) / 2;
                            halfArcCenter=halfArcCenter-new Vector3(0,mHeight,0);
                            from = mStartPos - halfArcCenter;
                            to = mMiddle - halfArcCenter;
                            Vector3 offset = Vector3.Slerp(from, to, mLeft += Time.deltaTime * 2 * mSpeed / 60);
                            this.transform.position = offset;
                            this.transform.position += halfArcCenter;

                        }
                        else
                        {


                             halfArcCenter = (mMiddle + mTargetObj.transform.position) / 2;
                            halfArcCenter = halfArcCenter - new Vector3(0, mHeight, 0);
                             from = mMiddle - halfArcCenter;
                             to = mTargetObj.transform.position - halfArcCenter;

                            Vector3 offset = Vector3.Slerp(from, to, mRight += Time.deltaTime * 2 * mSpeed / 60);
                            this.transform.position = offset;
                            this.transform.position += halfArcCenter;

                        }


                    }

                

            
        }

        /// <summary>
        /// True when a and b are less than 1 unit apart.
        /// </summary>
        private bool IsNear(Vector3 a, Vector3 b)
        {
            Vector3 d = b-a;
            return d.magnitude < 1f; 
        }



    }
}
