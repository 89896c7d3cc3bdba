/*
 * Generates a shared, static sequence of 32-bit numbers from a 624-entry state table. Init seeds
 * the table, and Next refills it with Twist whenever all 624 entries have been used, then
 * scrambles the next entry. The same seed gives the same sequence.
 */
using UnityEngine;
using System;

	public class Rand
	{
		private static uint[] mt = new uint[624];

		private static int index = 0;
/// <summary>
/// 初始化随机数种子
/// </summary>
/// <param name="seed"></param>
		public static void Init(uint seed)
		{
			// Forces a Twist before the first number after seeding.
			index = 624;
			mt[0] = seed;
			for (int i = 1; i < 624; i++)
			{
				//https://en.wikipedia.org/wiki/Mersenne_Twister
				//需要一次一次公式计算出随机数种子
				mt[i] = UInt32(1812433253 * (mt[i - 1] ^ (mt[i-1] >> 30)) + (uint)i);
			}
		}
/// <summary>
/// 产生出来的随机数种子
/// </summary>
		private static void Twist()
		{
			for (int i = 0; i < 624; i++) {
				uint y = UInt32((mt [i] & 2147483648) + (mt [(i + 1) % 624] & 2147483647));
				mt [i] = mt [(i + 397) % 624] ^ (y >> 1);

				if (y % 2 != 0) {
					mt [i] = mt [i] ^ 2567483615;
				}
			}
			index = 0;
		}
/// <summary>
/// 下一个随机数
/// </summary>
/// <returns></returns>
		public static uint Next()
		{
			if (index >= 624) {
				Twist ();
			}
			ulong y = mt [index];
			y = y ^ (y >> 11);
			y = y ^ ((y << 7) & 2636928640);
			y = y ^ ((y << 15) & 4022730752);
			y = y ^ (y >> 18);

			index++;
			return UInt32 (y);
		}

		public static uint UInt32(ulong x)
		{
			// Keeps the low 32 bits; for example, 4294967296 + 5 gives 5.
			return (uint)(4294967295 & x);
		}

		public static int Random(int max)
		{
			uint nValue = Next ();
			// Returns 1 to max; for example, 17 with max 6 gives 17 % 6 + 1 = 6. A max of 0
			// throws.
			return (int)(nValue % max) + 1;
		}
}
