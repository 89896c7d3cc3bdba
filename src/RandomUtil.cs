using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One System.Random per seed, so callers sharing a seed share one sequence.
/// </summary>
public class RandomUtil 
{
	public static Dictionary<int, System.Random> mTotalRandoms = new Dictionary<int, System.Random>();

    public static void CreateRandom(int seek)
    {
		// Recreating a seed restarts its sequence from the beginning.
		if (mTotalRandoms.ContainsKey(seek))
		{
			mTotalRandoms.Remove(seek);
		}
		System.Random curRandom = new System.Random(seek);
		mTotalRandoms.Add(seek,curRandom);
    }

	static System.Random Get(int seek)
	{
		// An unknown seed is logged and then created on demand, so Get does not return null for
		// it.
		if (!mTotalRandoms.ContainsKey(seek))
		{
			Debug.LogError("当前不存在这个随机种子:" + seek);
			CreateRandom(seek);
		}
		System.Random curRandom = mTotalRandoms[seek];
		if (curRandom == null)
		{
			Debug.LogError("当前Random为null:" + seek);
			CreateRandom(seek);
			curRandom = mTotalRandoms[seek];
		}
		return curRandom;
	}

    public static int Next(int seek)
	{
		System.Random curRandom = Get(seek);
		if (curRandom == null)
		{
			Debug.LogError("当前Random为null:" + seek);
			return 0;
		}
        return curRandom.Next();
    }

    public static int Next(int seek, int maxValue)
    {
		System.Random curRandom = Get(seek);
		if (curRandom == null)
		{
			Debug.LogError("当前Random为null:" + seek);
			return 0;
		}
        return curRandom.Next(maxValue);
    }

    public static int Next(int seek, int minValue, int maxValue)
    {
        System.Random curRandom = Get(seek);
        if (curRandom == null)
        {
            Debug.LogError("当前Random为null:" + seek);
            return 0;
        }
        // maxValue is exclusive and must not be less than minValue.
        return curRandom.Next(minValue, maxValue);
    }

    public static void Clear()
    {
    }

}
