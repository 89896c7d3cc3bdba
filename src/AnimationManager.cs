using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the global animation speed and passes changes on to every registered helper as a ratio.
/// </summary>
public class AnimationManager : MonoBehaviour
{
	public static AnimationManager GetInstance()
	{
		return mInstance;
	}
	
	/// <summary>
	/// Sets the rate without touching helpers, so call it before any register.
	/// </summary>
	public void Init(float scale)
	{
		mCurSpeed = scale;
	}
	
	void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		mInstance = null;
	}
	
	public void Add(AnimationHelper ah)
	{
		mTotalAnimationHelpers.Add(ah);
	}
	
	public void Remove(AnimationHelper ah)
	{
		mTotalAnimationHelpers.Remove(ah);
	}

	public void SetSpeed(float speed)
	{
		// Helpers multiply, so the ratio is sent. Example: 1 to 2 gives 2, then 2 to 1 gives 0.5.
		// A current speed of zero would divide by zero.
		float ratio = speed/mCurSpeed;
		mCurSpeed = speed;
		for(int i = 0; i < mTotalAnimationHelpers.Count; ++i)
		{
			AnimationHelper ah = mTotalAnimationHelpers[i];
			if(ah != null)
			{
				ah.SetSpeed(ratio);
			}	
		}		
	}
	
	public float GetCurSpeed()
	{
		return mCurSpeed;
	}
	
	private static AnimationManager mInstance = null;
	private float mCurSpeed = 1;
	private List<AnimationHelper> mTotalAnimationHelpers = new List<AnimationHelper>();
}
