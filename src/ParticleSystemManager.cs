/*
 * Holds the single active instance, set in Awake and cleared in OnDestroy, and a list of
 * registered helpers. SetSpeed stores the speed and pushes it to every helper. Init only stores
 * it, so it reaches only helpers that register later.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleSystemManager : Manager
{
	private static ParticleSystemManager mInstance;

	private float mCurSpeed = 1f;

	private List<ParticleSystemHelper> mTotalParticleSystemHelpers = new List<ParticleSystemHelper>();

	public static ParticleSystemManager GetInstance()
	{
		return mInstance;
	}

	void Awake()
	{
		ParticleSystemManager.mInstance = this;
	}

	void OnDestroy()
	{
		ParticleSystemManager.mInstance = null;
	}

	public void Init(float scale)
	{
		this.mCurSpeed = scale;
	}

	public void Add(ParticleSystemHelper psh)
	{
		this.mTotalParticleSystemHelpers.Add(psh);
	}

	public void Remove(ParticleSystemHelper psh)
	{
		this.mTotalParticleSystemHelpers.Remove(psh);
	}

	public void SetSpeed(float speed)
	{
		this.mCurSpeed = speed;
		for (int n = 0; n < this.mTotalParticleSystemHelpers.Count; n++) 
		{
			ParticleSystemHelper psh  = this.mTotalParticleSystemHelpers[n];
			// Destroyed helpers compare equal to null and are dropped; n-- revisits the index, so
			// in [A, null, B], B is next after the removal.
			if (psh == null)
			{
				this.mTotalParticleSystemHelpers.RemoveAt(n);
				n--;
				continue;
			}
			psh.SetSpeed(speed);
		}
	}

	public float GetCurSpeed()
	{
		return this.mCurSpeed;
	}
}
