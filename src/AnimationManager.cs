using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the global animation speed and passes changes on to every registered helper.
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
		// The speed itself is sent, so a pause at 0 can be undone.
		mCurSpeed = speed;
		for(int i = 0; i < mTotalAnimationHelpers.Count; ++i)
		{
			AnimationHelper ah = mTotalAnimationHelpers[i];
			if(ah != null)
			{
				ah.SetSpeed(speed);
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
