/*
 * Keeps one System.Random per seed value in a shared static dictionary, so every caller using the
 * same seed draws from the same sequence. CreateRandom starts or restarts a seed's sequence. The
 * Next overloads create a missing generator on demand and log an error.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RandomUtil 
{
	public static Dictionary<int, System.Random> mTotalRandoms = new Dictionary<int, System.Random>();

    public static void CreateRandom(int seed)
    {
		// An existing generator is replaced, restarting that seed's sequence from the beginning.
		if (mTotalRandoms.ContainsKey(seed))
		{
			mTotalRandoms.Remove(seed);
		}
		System.Random curRandom = new System.Random(seed);
		mTotalRandoms.Add(seed,curRandom);
    }

	static System.Random Get(int seed)
	{
		if (!mTotalRandoms.ContainsKey(seed))
		{
			Debug.LogError("当前不存在这个随机种子:" + seed);
			CreateRandom(seed);
		}
		System.Random curRandom = mTotalRandoms[seed];
		if (curRandom == null)
		{
			Debug.LogError("当前Random为null:" + seed);
			CreateRandom(seed);
			curRandom = mTotalRandoms[seed];
		}
		return curRandom;
	}

    public static int Next(int seed)
	{
		System.Random curRandom = Get(seed);
		if (curRandom == null)
		{
			Debug.LogError("当前Random为null:" + seed);
			return 0;
		}
        return curRandom.Next();
    }

    public static int Next(int seed, int maxValue)
    {
		System.Random curRandom = Get(seed);
		if (curRandom == null)
		{
			Debug.LogError("当前Random为null:" + seed);
			return 0;
		}
        // The range is 0 up to maxValue, exclusive; System.Random throws for a negative maxValue.
        return curRandom.Next(maxValue);
    }

    public static int Next(int seed, int minValue, int maxValue)
    {
        System.Random curRandom = Get(seed);
        if (curRandom == null)
        {
            Debug.LogError("当前Random为null:" + seed);
            return 0;
        }
        // minValue is inclusive and maxValue exclusive; minValue greater than maxValue throws.
        return curRandom.Next(minValue, maxValue);
    }

    public static void Clear()
    {
    }

}
