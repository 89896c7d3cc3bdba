/*
 * Collects every Animation and Animator under this object, inactive ones included, and registers
 * with the AnimationManager singleton so later global speed changes reach them. If it finds
 * nothing to drive, or no manager exists, the component removes itself.
 */
using UnityEngine;

public class AnimationHelper : MonoBehaviour
{
	Animation[] mTotalAnimation = null;
	Animator[] mTotalAnimator = null;
	bool isAdding = false;

	void Awake()
	{
		mTotalAnimation = GetComponentsInChildren<Animation>(true);
		mTotalAnimator = GetComponentsInChildren<Animator>(true);
		if(mTotalAnimation.Length > 0 || mTotalAnimator.Length > 0)
		{
			// The comparison uses Unity's implicit bool conversion, so a destroyed manager counts
			// as absent.
			if(AnimationManager.GetInstance() != false)
			{
				// Brings speeds up to the current global rate.
				SetSpeed(AnimationManager.GetInstance().GetCurSpeed());
				isAdding = true;
				AnimationManager.GetInstance().Add(this);
			}
		}
		// isAdding is still false here when nothing was found or no manager exists, so the helper
		// is destroyed and its OnDestroy skips Remove.
		if(isAdding == false)
		{
			Destroy(this);
		}
	}

	void OnDestroy()
	{
		if(isAdding == true && AnimationManager.GetInstance() != false)
		{
			AnimationManager.GetInstance().Remove(this);
		}
	}

	/// <summary>
	/// Sets the speed; Animation states are set only while playing.
	/// </summary>
	public void SetSpeed(float speed)
	{
		for(int i = 0; i < mTotalAnimation.Length; ++i)
		{
			Animation anim = mTotalAnimation[i];
			if(anim != null)
			{
				foreach(AnimationState anim_state in anim)
				{
					if(anim.IsPlaying(anim_state.name) == true)
					{
						anim_state.speed = speed;
					}	
				}
			}
		}

		for(int i = 0; i < mTotalAnimator.Length; ++i)
		{
			Animator anim = mTotalAnimator[i];
			if(anim != null)
			{
				anim.speed = speed;
			}
		}
	}
}
