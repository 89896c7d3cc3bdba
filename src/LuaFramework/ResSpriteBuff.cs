/*
 * Holds sprites by key in a dictionary, plus a key list in insertion order that Check uses to trim
 * the oldest entries down to the size given at construction. Adding never trims, so the buffer can
 * grow past that size until Check runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace LuaFramework
{

    class ResSpriteBuff
    {
        Dictionary<string, Sprite> mResList = null;
        List<string> mResKey = null;
        int mMaxSize = 0;
        public ResSpriteBuff(int maxSize)
        {
            mMaxSize = maxSize;
            mResList = new Dictionary<string, Sprite>();
            mResKey = new List<string>();
        }

        public void AddRes(string key, Sprite res)
        {
            // A duplicate key keeps the first sprite and ignores the new one, so the key list
            // holds each key once.
            if (mResList.ContainsKey(key))
            {
                return;
            }
                mResList[key] = res;
                mResKey.Add(key);
                MonoBehaviour.DontDestroyOnLoad(res);
        }

        public bool HaveRes(string key)
        {
            if (mResList.ContainsKey(key))
            {
                Sprite obj = mResList[key];
                if (obj == null)
                {
                    mResList.Remove(key);
                    // The key list must shrink with the dictionary, or Check would count, and
                    // later remove, a key that is already gone.
                    mResKey.Remove(key);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        public Sprite GetRes(string key)
        {
            if (mResList.ContainsKey(key))
            {
                return mResList[key];
            }
            else
            {
                return null;
            }
        }

        public void Check()
        {
            // Example: maxSize 3 with 5 keys gives deleteCount 2, so the two oldest keys go.
            // Entries are only dropped from the buffer; the sprites are not destroyed here.
            int deleteCount = mResKey.Count - mMaxSize;
            if (deleteCount <= 0)
            {
                return;
            }
            for (int n = 0; n < deleteCount; n++)
            {
                string resKey = mResKey[0];
                mResKey.RemoveAt(0);
                mResList.Remove(resKey);
            }
        }

    }
}
