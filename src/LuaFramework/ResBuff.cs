/*
 * Keeps GameObjects by string key in an LRUCache whose capacity is set at construction and can be
 * changed through Capacity. HaveRes also drops an entry whose GameObject has been destroyed, so
 * callers can check with it before calling GetRes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LuaFramework
{
    class ResList
    {
        private const int MaxSize = 10;
        List<GameObject> mObjList = null;

        public ResList(GameObject obj)
        {
            mObjList = new List<GameObject>();
        }
    }

    public class ResBuff
    {
        LRUCache<string, GameObject> mResList = null;

        public ResBuff(int maxSize)
        {
            mResList = new LRUCache<string, GameObject>(maxSize);
        }

        public int Capacity
        {
            get { return mResList.Capacity; }
            set { mResList.Capacity = value; }
        }

        public void AddRes(string key, GameObject res)
        {
            mResList.Set(key, res, false);
        }

        public bool HaveRes(string key)
        {
            if (mResList.ContainsKey(key))
            {
                GameObject obj = mResList.Get(key);
                // Unity's overloaded == treats a destroyed GameObject as null, so such an entry is
                // removed and reported as missing.
                if (obj == null)
                {
                    mResList.Remove(key);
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

        public GameObject GetRes(string key)
        {
            // Unlike HaveRes, this returns whatever the cache holds, with no destroyed-object
            // check.
            return mResList.Get(key);
        }

        public List<GameObject> Check()
        {
            return mResList.Check();
        }

    }

}
