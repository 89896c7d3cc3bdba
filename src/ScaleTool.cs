/*
 * Tweens a GameObject's local scale linearly from a start value to an end value over a given time.
 * Show starts the tween and FixedUpdate advances it; both Show overloads do the same setup.
 */
using UnityEngine;

public class ScaleTool : MonoBehaviour 
{
	public Vector3 mStartScale;
	public Vector3 mEndScale;
	public float mTime;
	public float mStartTime;
	private bool mIsScaling;

	private GameObject mObj;

	public void Show(GameObject obj, 
	                 float startX, float startY, float startZ, 
	                 float endX, float endY, float endZ, float time)
	{
		this.mObj = obj;
		this.mStartScale = new Vector3(startX, startY, startZ);	
		this.mObj.transform.localScale = this.mStartScale;
		this.mEndScale = new Vector3(endX, endY, endZ);
		this.mTime = time;
		// A time of 0 is treated as 1 second, so the division in FixedUpdate never divides by
		// zero.
		if (this.mTime == 0)
		{
			this.mTime = 1;
		}
		this.mStartTime = Time.time;
		this.mIsScaling = true;
	}

	public void Show(GameObject obj, Vector3 start, Vector3 end, float time)
	{
		this.mObj = obj;
		this.mStartScale = start;	
		this.mObj.transform.localScale = this.mStartScale;
		this.mEndScale = end;
		this.mTime = time;
		if (this.mTime == 0)
		{
			this.mTime = 1;
		}
		this.mStartTime = Time.time;
		this.mIsScaling = true;
	}

	void FixedUpdate()
	{
		if (!this.mIsScaling)
		{
			return;
		}
		// Lerp clamps the fraction to 1, so the end scale is reached exactly; for example, 0 to 1
		// over 0.5 s gives 0.5 after 0.25 s.
		mObj.transform.localScale = Vector3.Lerp(this.mStartScale, this.mEndScale ,(Time.time - this.mStartTime)/this.mTime);
		if (mObj.transform.localScale == this.mEndScale)
		{
			this.mIsScaling = false;
		}
	}
}
