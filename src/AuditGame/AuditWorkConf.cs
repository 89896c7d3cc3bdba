/*
 * Serializable building configuration whose helpers scale output and upgrade cost with level.
 */
using System;
using UnityEngine;
using LuaInterface;

namespace AuditGame
{
    [Serializable]
	public class AuditWorkConf {
		public int levelUpCost;                                         // 建筑升级花费
        public int openCost;                                             //建筑开启花费
		public int maxLevel;                                             // 建筑最大等级
		public string name;                                              // 名字  
		public float addTime;                                            // 每升一级加成时间
		public int getGold;       				     //每秒产出钻石

		public int GetRewardGoldByLevel(int level)
		{
			// Here level 0 already gives the base value; for example, getGold 5 at level 2 gives 5
			// + 10 = 15.
			return getGold + getGold*level;
		}
		
		public int GetCostGoldByLevel(int level)
		{
			return levelUpCost + levelUpCost*level;
		}
	}

}
