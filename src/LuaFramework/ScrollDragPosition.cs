/*
 * Snaps a horizontally scrolled container to pages 720 units apart. While no drag is active,
 * Update eases the container's x toward mTargetPos. OnBeginDrag suspends that easing, and
 * OnEndDrag decides whether the drag turned a page and then passes the page index to a Lua
 * function. SetStartPos, SetMaxCount and AddCallBack set the starting target, the page count and
 * that function. They must run before a drag ends with a non-zero count or a click method runs,
 * since those call the function directly.
 */
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;
using LuaInterface;
namespace LuaFramework
{
    public class ScrollDragPosition : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        public RectTransform contanier;
        public float startPos;
        public float ItemWidth;

        private int index = 0;

        private float mTargetPos = 0;

        private bool mIsDrag = false;

        private float[] mPageArray = new float[0];

        private float mHSpeed = 7f;

        private int mMax = 0;

        private ScrollRect mScrollRect = null;

        public String mCallBackName = null;
        private LuaFunction mLuaFunction;

        protected void Awake()
        {
            mScrollRect = this.GetComponent<ScrollRect>();
        }

        void Update()
        {
            if (!mIsDrag)
            {
                Vector2 position = contanier.anchoredPosition;
                // Each frame covers a fraction deltaTime × 7 of the remaining gap, about 0.12 at
                // 60 fps, so the motion slows near the target.
                position.x = Mathf.Lerp(position.x, mTargetPos, Time.deltaTime * mHSpeed);
                contanier.anchoredPosition = position;
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            mIsDrag = true;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // Returning here leaves mIsDrag set, so with no count the container stays where the
            // drag left it.
            if (mMax == 0)
            {
                return;
            }

            mIsDrag = false;

            // A drag turns a page only past 180 units either way: at target 0, ending at x = -200
            // gives index + 1 and target -720, and index is kept within 1..mMax.
            if (contanier.anchoredPosition.x < mTargetPos - 180f)
            {
                if (index < mMax)
                {
                    index += 1;
                    mTargetPos = mTargetPos - 720f;
                }

            }
            else if (contanier.anchoredPosition.x > mTargetPos + 180f)
            {
                if (index > 1)
                {
                    index -= 1;
                    mTargetPos = mTargetPos + 720f;
                }
            }

            mLuaFunction.Call(index);
        }

        public void SetStartPos(float x, int pageIndex)
        {
            mTargetPos = x;
            index = pageIndex;
        }

        public void SetMaxCount(int max)
        {
            mMax = max;
        }

        public void AddPagePos(float[] pos)
        {
            mPageArray = pos;
        }

        public void AddCallBack(LuaFunction luafunc)
        {
            mLuaFunction = luafunc;
        }

        public void ClickLeft()
        {
            mIsDrag = false;
            index -= 1;
            mTargetPos = mTargetPos + 720f;
            mLuaFunction.Call(index);
        }

        public void ClickRight()
        {
            mIsDrag = false;
            index += 1;
            mTargetPos = mTargetPos - 720f;
            mLuaFunction.Call(index);
        }

    }
}
