/*
 * Releases an effect object after a delay measured with Time.time in FixedUpdate, or as soon as it
 * is disabled. Fight effects go back to FightGameObjectManager by id, and other effects are
 * destroyed. A static set tracks live instances so that ReleaseAll can release them together.
 * mHasDespawn limits release to once until the object is enabled again.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutoDestroy : MonoBehaviour
{
	float mDelayTime = 0;
	float mStartTime = 0;
	bool mHasDespawn = false;
	bool mNeedFixedUpdate = false;
	bool mIsFightEffect = false;
	int mFightEffectId = 0;

	public string mEffectName = string.Empty;

	static HashSet<AutoDestroy> mTotalDestroy = new HashSet<AutoDestroy>();

	public static void ReleaseAll()
	{
		foreach(AutoDestroy destroy in mTotalDestroy)
		{
			destroy.Release();
		}
	}
    
    void Awake()
    {
    	mTotalDestroy.Add(this);
	}
	
	void OnDestroy()
	{
		mTotalDestroy.Remove(this);
	}

	public void SetName(string effectName)
	{
		mEffectName = effectName;
		mNeedFixedUpdate = false;
	}

	public void SetIsFightEffect(bool isFightEffect)
	{
		mIsFightEffect = isFightEffect;
	}

	public void SetFightEffectId(int fightEffectId)
	{
		mFightEffectId = fightEffectId;
	}
	
	public void SetDelayTime(string effectName, float delay)
	{
		// Arms the countdown. Until this is called FixedUpdate does nothing, and SetName disarms
		// it again.
		mStartTime = Time.time;
		mEffectName = effectName;
		mDelayTime = delay;
		mHasDespawn = false;
		mNeedFixedUpdate = true;
	}
	
	void FixedUpdate()
	{
		if(mNeedFixedUpdate == false)
		{
			return;
		}
		
		if (mHasDespawn) 
		{
			return;
		}
		
		if (Time.time - mStartTime < mDelayTime) 
		{
			return;
		}
		
		Release();
	}
	
	void OnDisable()
	{
		Release();
	}
	
	void OnEnable()
	{
		mHasDespawn = false;
	}

	public void Release()
	{
		if(mHasDespawn == true)
		{
			return;
		}

		mHasDespawn = true;
		mNeedFixedUpdate = false;
		if(mIsFightEffect == true)
		{
			FightGameObjectManager fgm = FightGameObjectManager.GetInstance();
			if(fgm == null)
			{
				return;
			}	
			fgm.ReleaseEffect(mFightEffectId);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
}
