/*
 * Plays background music, one voice line at a time and short effects on AudioSources attached to
 * this GameObject, all set up in Awake. Every clip is requested from the sound.unity3d bundle as
 * name + ".mp3" through ResManager.LoadAudioClip, whose callback stores or plays it later. Effects
 * and voices share one clip cache keyed by name, and the mPlayBg and mPlayEffect switches gate
 * which new requests may start. Effects go through a pool of five sources, so at most five play at
 * once. ThreadEvent and NotiData are small holders of a name with parameters.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The parameter list starts empty rather than null.
/// </summary>
public class ThreadEvent
{
    public string Key;
    public List<object> evParams = new List<object>();
}

public class NotiData
{
    public string evName;
    public object evParam;

    public NotiData(string name, object param)
    {
        evName = name;
        evParam = param;
    }
}

namespace LuaFramework
{
    public class SoundManager : Manager
    {
        public class SSoundEffect
        {
            public float m_fStartTick;
            public float m_fKeepTime;
            public float m_fPlayTick;

            public AudioSource m_AudioSourse;

            public SSoundEffect()
            {
                m_fStartTick = 0;
                m_fKeepTime = 0;
                m_fPlayTick = 0;
                m_AudioSourse = null;
            }
        }

        AudioSource mBackSound;      //背景音源

        AudioSource mVoiceSound;      //语音的音源

        /// <summary>
        /// Shared by effects and voices, so a voice and an effect with the same name use the same
        /// clip.
        /// </summary>
        Dictionary<string, AudioClip> mEffectList;      //所有音效缓存

        /// <summary>
        /// Names whose load was started by LoadEffect; only the key matters, the value is always 1.
        /// </summary>
        Dictionary<string, int> mOnLoadList;
        List<AudioSource> mEffectQueue; //音效音源队列
        bool mPlayBg;                       //是否播放背景
        bool mPlayEffect;                     //是否播放音效

        string mBgName;                  //当前背景名
        float mUpdataTime;                //距离音源更新时间

        void Awake()
        {
            // The background source is the one already on this GameObject; the voice and the five
            // effect sources are added here.
            mBackSound = GetComponent<AudioSource>();
            mVoiceSound = gameObject.AddComponent<AudioSource>();
            mBackSound.volume = 1;
            mEffectList = new Dictionary<string, AudioClip>();
            mOnLoadList = new Dictionary<string, int>();
            mEffectQueue = new List<AudioSource>(5);
            mPlayBg = true;
            mPlayEffect = true;
            mBgName = string.Empty;
            mUpdataTime = 0;

            for (int i = 0; i < 5; i++)
            {
                AudioSource source = gameObject.AddComponent<AudioSource>();
                mEffectQueue.Add(source);
            }
        }

        /// <summary>
        /// 播放背景
        /// </summary>
        /// <param name="name"></param>
        public void PlayBacksound(string name, bool canPlay)
        {
            // mBgName is set only after a clip has loaded, so a name is skipped only once it has
            // loaded; while background is off, requests are dropped, not remembered.
            if (!mPlayBg || name == mBgName)
                return;

            if (mBackSound.clip != null)
            {
                mBackSound.Stop();
                mBackSound.clip = null;
            }

            //load sound
            string abName = "sound.unity3d";
            ResManager.LoadAudioClip(abName, name + ".mp3", delegate (Object[] objs)
            {
                if (objs[0] == null)
                {
                    Util.LogError("Sound Load is nil, name = " + name);
                    return;
                }

                AudioClip clip = objs[0] as AudioClip;
                mBackSound.clip = clip;
                mBackSound.loop = true;
                mBackSound.Play();
                mBgName = name;
            });
        }

        public void SetPlay(bool backSound, bool effect)
        {
            mPlayBg = backSound;
            mPlayEffect = effect;

            // After Stop, Play starts the current clip from its beginning; mBgName is kept, so
            // PlayBacksound with that name still returns early.
            if (!mPlayBg)
            {
                mBackSound.Stop();
            }
            else
            {
                mBackSound.Play();
            }
        }

        public void SetPlayBeiJing(bool backSound)
        {
            mPlayBg = backSound;

            if (!mPlayBg)
            {
                mBackSound.Stop();
            }
            else
            {
                mBackSound.Play();
            }
        }

        /// <summary>
        /// Only gates new PlayEffect and PlayVoice calls; sounds already playing go on.
        /// </summary>
        public void SetPlayEffect(bool effect)
        {
            mPlayEffect = effect;
        }

        public void StopBacksound()
        {
            // The clip and mBgName are kept, so PlayBacksound with the same name returns early;
            // SetPlay or SetPlayBeiJing with true restarts it.
            if (mBackSound.clip != null)
            {
                mBackSound.Stop();
                return;
            }
        }

        /// <summary>
        /// 加载特效
        /// </summary>
        /// <param name="name"></param>
        public void LoadEffect(string name)
        {
            if (mEffectList.ContainsKey(name))
            {
                return;
            }

            if (mOnLoadList.ContainsKey(name))
            {
                return;
            }

            // Marked before the asynchronous load so repeat calls wait for it; after a failed load
            // the mark stays, and later LoadEffect calls for that name do nothing.
            mOnLoadList[name] = 1;

            string abName = "sound.unity3d";

            ResManager.LoadAudioClip(abName, name + ".mp3", delegate (Object[] objs)
            {
                if (objs[0] == null)
                {
                    Util.LogError("Load EffectSound Fail Name = " + name + ".mp3");
                    return;
                }

                AudioClip clip = objs[0] as AudioClip;
                mEffectList[name] = clip;
                mOnLoadList.Remove(name);
            });
        }

        /// <summary>
        /// 直接播放音效
        /// </summary>
        /// <param name="name"></param>
        /// <param name="fVolume"></param>
        void PlayEffectReal(string name, float fVolume)
        {
            if (!mEffectList.ContainsKey(name))
            {
                return;
            }
            AudioClip clip = mEffectList[name];
            AudioSource freeSource = null;
            // A source already holding this clip is reused: if it is still playing the call is
            // dropped, so an effect does not overlap itself, and a replay keeps that source's
            // earlier volume. Otherwise the last idle source found takes the clip; with sources 1
            // and 3 idle, source 3 is used. If all five are busy with other clips, nothing plays.
            for (int i = 0; i < mEffectQueue.Count; i++)
            {
                AudioSource source = mEffectQueue[i];

                if (source.clip == clip)
                {
                    if (source.isPlaying)
                    {
                        return;
                    }
                    source.Play();
                    return;
                }
                if (!source.isPlaying)
                {
                    freeSource = source;
                }
            }
            if (freeSource != null)
            {
                freeSource.clip = clip;
                freeSource.loop = false;
                freeSource.time = 0;
                freeSource.volume = fVolume;
                freeSource.Play();
            }
        }
        /// <summary>
        /// 播放效果
        /// </summary>
        /// <param name="name"></param>
        public void PlayEffect(string name)
        {
            PlayEffect(name, 1f);
        }
        /// <summary>
        /// 带声音大小的播放
        /// </summary>
        /// <param name="name"></param>
        /// <param name="fVolume"></param>
        public void PlayEffect(string name, float fVolume)
        {
            if (!mPlayEffect)
                return;
            if (mEffectList.ContainsKey(name))
            {
                PlayEffectReal(name, fVolume);
                return;
            }

            string abName = "sound.unity3d";

            // This path neither checks nor sets mOnLoadList, so it can start a second load of a
            // name LoadEffect is fetching; a failed load is dropped without a log.
            ResManager.LoadAudioClip(abName, name + ".mp3", delegate (Object[] objs)
            {
                if (objs[0] == null)
                {
                    return;
                }

                AudioClip clip = objs[0] as AudioClip;
                mEffectList[name] = clip;
                PlayEffectReal(name, fVolume);
            });
        }

        public void PlayVoice(string name)
        {
            if (!mPlayEffect)
                return;

            if (mEffectList.ContainsKey(name))
            {
                // Only one voice plays: the current one is stopped before the new clip starts.
                mVoiceSound.volume = 0;
                mVoiceSound.Stop();
                mVoiceSound.clip = mEffectList[name];
                mVoiceSound.volume = 1;
                mVoiceSound.Play();
                return;
            }

            string abName = "sound.unity3d";

            ResManager.LoadAudioClip(abName, name + ".mp3", delegate (Object[] objs)
            {
                if (objs[0] == null)
                {
                    return;
                }

                AudioClip clip = objs[0] as AudioClip;
                mEffectList[name] = clip;
                mVoiceSound.volume = 0;
                mVoiceSound.Stop();
                mVoiceSound.clip = mEffectList[name];
                mVoiceSound.volume = 1;
                mVoiceSound.Play();
            });
        }

        public void StopVoice(string name)
        {
            // Stops whatever voice is playing and leaves the volume at 0 until the next PlayVoice
            // sets it to 1.
            mVoiceSound.volume = 0;
            mVoiceSound.Stop();
        }

        public void Check()
        { }
    }
}
