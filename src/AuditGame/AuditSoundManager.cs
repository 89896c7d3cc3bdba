/*
 * Singleton that plays looping background music on the AudioSource already on this GameObject, and
 * plays hit sounds through five extra sources added in Start. Start must run before any play call,
 * because it fetches mBackSound and builds the queue.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AuditGame
{
	public class AuditSoundManager : MonoBehaviour
	{
		/// <summary>
		/// 登陆背景音乐
		/// </summary>
		[SerializeField]
		private AudioClip loginBgm;
		/// <summary>
		/// 战斗背景音乐
		/// </summary>
		[SerializeField]
		private AudioClip battleBgm;
		/// <summary>
		/// 物理伤害音效
		/// </summary>
		[SerializeField]
		private AudioClip physicsDamageAudio;
		/// <summary>
		/// 魔法伤害音效
		/// </summary>
		[SerializeField]
		private AudioClip magicDamageAudio;

		private AudioSource mBackSound;

		/// <summary>
		/// Hit sounds rotate through the five sources: the one at the front plays, then moves to
		/// the back.
		/// </summary>
		private Queue<AudioSource> mEffectQueue;

		public static AuditSoundManager Instance { get; private set; }

		private void Awake()
		{
			Instance = this;
		}

		void Start()
		{
			mBackSound = GetComponent<AudioSource>();
			mEffectQueue = new Queue<AudioSource>();
			for (int i = 0; i < 5; i++)
			{
				AudioSource source = gameObject.AddComponent<AudioSource>();
				mEffectQueue.Enqueue(source);
			}
            // At startup this stops the component's own clip if one is assigned.
            SwitchBGM(false);
        }
		/// <summary>
		/// 战斗场景的背景音乐
		/// </summary>
		public void PlayBattleBGM()
		{
			if (mBackSound.clip != null)
			{
				mBackSound.Stop();
				mBackSound.clip = null;
			}
			// The old clip is cleared first, so with no battle clip set the music stays silent.
			if (battleBgm == null) return;
			mBackSound.clip = battleBgm;
			mBackSound.loop = true;
			mBackSound.Play();
		}
		/// <summary>
		/// 开关音乐
		/// </summary>
		/// <param name="isOn">若为true，则开启音乐，若为false，则关掉音乐</param>
		public void SwitchBGM(bool isOn)
		{
			// Does nothing while no clip is assigned.
			if (mBackSound.clip != null)
			{
				if (isOn)
				{
					mBackSound.loop = true;
					mBackSound.Play();
				}
				else
				{
					mBackSound.Stop();
				}
			}
		}
		/// <summary>
		/// 播放伤害音效
		/// </summary>
		/// <param name="type">伤害类型</param>
		public void PlayHurtEffect(AuditDamageType type, float fVolume)
		{
			AudioClip clip;
			if (type == AuditDamageType.physics)
			{
				clip = physicsDamageAudio;
			}
			else
			{
				clip = magicDamageAudio;
			}

			// Only the front source is checked. If it is still playing, the new hit sound is
			// dropped rather than played on another source.
			AudioSource source = mEffectQueue.Peek();
			if (source.isPlaying)
			{
				return;
			}
			else
			{
				source = mEffectQueue.Dequeue();
				source.clip = clip;
				source.loop = false;
				source.time = 0;
				source.volume = fVolume;
				source.Play();
				mEffectQueue.Enqueue(source);
			}
		}
	}
}
