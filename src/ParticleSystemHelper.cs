/*
 * Collects all particle systems under this object and keeps their simulation speed in step with
 * ParticleSystemManager. It registers only if the manager exists at Awake, taking the manager's
 * current speed, and unregisters on destroy. With no particle systems, it removes itself.
 */
using UnityEngine;

public class ParticleSystemHelper : MonoBehaviour
{
	private bool isAdding = false;
	private ParticleSystem[] mTotalParticleSystem;

	void Awake()
	{
		mTotalParticleSystem = this.GetComponentsInChildren<ParticleSystem>(true);
		if (mTotalParticleSystem.Length > 0) 
		{
			if (ParticleSystemManager.GetInstance()) 
			{
				float fCurSpeed = ParticleSystemManager.GetInstance().GetCurSpeed();
				this.SetSpeed(fCurSpeed);
				this.isAdding = true;
				ParticleSystemManager.GetInstance().Add (this);
			}	
		}
		else 
		{
			Destroy(this);
		}
	}

	void OnDestroy()
	{
		if (this.isAdding && ParticleSystemManager.GetInstance()) 
		{
			ParticleSystemManager.GetInstance().Remove(this);
		}
	}

	public void SetSpeed(float speed) 
	{
		// Speeds above 2 are capped at 2; lower values, including 0, pass through.
		if (speed > 2f) {
			speed = 2f;
		}
		for (int n = 0; n < this.mTotalParticleSystem.Length; n++) 
		{
			ParticleSystem ps = this.mTotalParticleSystem[n];				
			// The factor sets an absolute simulation speed, covering live and newly emitted particles.
			ParticleSystem.MainModule main = ps.main;
			main.simulationSpeed = speed;
		}
	}
}
