/*
 * Snaps a horizontal ScrollRect to the nearest of a set of page positions after a drag and tells
 * Lua which page won. While no drag is active, Update eases the scroll position toward mTargetPos
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace LuaFramework
{
    public class DragLuaBehaviour : MonoBehaviour,IBeginDragHandler,IEndDragHandler
    {
        private float[] mPageArray = new float[] { };
        private float mTargetPos;
        private bool mIsDrag;
        private ScrollRect mScrollRect;
        public string mCallBackName;
        private float mHSpeed = 7f;
        protected void Awake()
        {
            mScrollRect = GetComponent<ScrollRect>();
        }

        private void Update()
        {
            if (!mIsDrag)
            {
                // Each frame covers Time.deltaTime × mHSpeed of the remaining gap, about 0.117 of
                // it at 60 fps with the default speed of 7.
                mScrollRect.horizontalNormalizedPosition = Mathf.Lerp(mScrollRect.horizontalNormalizedPosition
                    , mTargetPos, Time.deltaTime * mHSpeed);
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            mIsDrag = true;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // With no pages set, this returns before clearing mIsDrag, so easing stays paused
            // until SetIsDrag(false).
            if (mPageArray.Length == 0)
            {
                return;
            }

            mIsDrag = false;
            float pos = mScrollRect.horizontalNormalizedPosition;

            int minIndex = 0;


            float minf = Mathf.Abs(mPageArray[minIndex] - pos);

            // Picks the nearest page by absolute distance, and ties keep the lower index. Example:
            // pages {0, 0.5, 1} and pos 0.62 give distances 0.62, 0.12 and 0.38, so the index is 1
            // and the target is 0.5.
            for (int i = 1; i < mPageArray.Length; i++)
            {
                float tempf = Mathf.Abs(mPageArray[i] - pos);
                if (minf > tempf)
                {
                    minIndex = i;
                    minf = tempf;
                }
            }

            mTargetPos = mPageArray[minIndex];
            // Passes the chosen index to Util.CallFunc with mCallBackName and OnEndDrag.
            Util.CallFunc(mCallBackName, "OnEndDrag", minIndex);
        }


        public void AddPagePos(float[] pos)
        {
            this.mPageArray = pos;
        }

        public void AddTargetPos(float pos)
        {
            this.mTargetPos = pos;
        }

        public void SetIsDrag(bool isdrag)
        {
            this.mIsDrag = isdrag;
        }

        public void SetRectPos(float pos)
        {
            mScrollRect.horizontalNormalizedPosition = pos;
        }

        public void SetSpeed(float speed)
        {
            this.mHSpeed = speed;
        }
    }
}
