/*
 * Eases a horizontal ScrollRect toward a target position and, when a drag ends, picks the nearest
 * page position as the new target. Update lerps only while no drag is active, and OnBeginDrag and
 * OnEndDrag toggle that flag. Page positions come from AddPagePos; while that array is empty,
 * OnEndDrag returns early and leaves the drag flag set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ADragLuaBehaviour:MonoBehaviour, IBeginDragHandler, IEndDragHandler  {
	private float mTargetPos;
	private bool mIsDrag;
	private float[] mPageArray = new float[0];
	public event UnityAction<int> OnEndDragHandle;
	public string mCallBackName;
	private ScrollRect mScrollRect;
	private float mHSpeed = 7.0f;
	protected void Awake()
	{
		mScrollRect = GetComponent<ScrollRect> ();
	}
	
	private void Update()
	{
		if (!mIsDrag)
		{
			// The step is a fraction of the remaining distance: at 60 fps and speed 7, each frame
			// covers about 0.117 of it.
			mScrollRect.horizontalNormalizedPosition = Mathf.Lerp(mScrollRect.horizontalNormalizedPosition,mTargetPos,Time.deltaTime * mHSpeed);
		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		mIsDrag = true;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (mPageArray.Length == 0)
			return;

		mIsDrag = false;
		var curPos = mScrollRect.horizontalNormalizedPosition;
		// 简单滚动页最近的点
		int index = 0;
		// With pages {0, 0.5, 1} and a position of 0.7, index 1 wins and the target becomes 0.5;
		// on a tie the strict comparison keeps the earlier index.
		float minDis = Mathf.Abs (mPageArray[index] - curPos);
		for (int i = 1; i < mPageArray.Length; i++) {
			float dis = Mathf.Abs (mPageArray [i] - curPos);
			if (minDis > dis) {
				index = i;
				minDis = dis;
			}
		}
		mTargetPos = mPageArray[index];
		if (this.OnEndDragHandle != null)
		{
			this.OnEndDragHandle(index);
		}
	}

	public void AddPagePos(float[] pos)
	{
		mPageArray = pos;
	}

	public void AddTargetPos(float pos)
	{
		mTargetPos = pos;
	}

	public void SetIsDrag(bool isdrag)
	{
		mIsDrag = isdrag;
	}

	public void SetRectPos(float pos)
	{
		mScrollRect.horizontalNormalizedPosition = pos;
	}

	public void SetSpeed(float speed)
	{
		mHSpeed = speed;
	}
}
