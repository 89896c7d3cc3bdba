/*
 * Serializable configuration for a pet or tower unit, with helpers that scale hit points, attack
 * and cost linearly with level.
 */
using System;
using UnityEngine;
using LuaInterface;
namespace AuditGame
{
    [Serializable]
	public class AuditPetConf {
		public int roleId;
        public int hp;
        public int maxLevel;
		public int attack;
		public string name;
		public int icon = 0;
		public string iconName;
		public float speed;
		public float interval;
		public bool archer;
		public float distance;                                         // 防御塔射程
		public int cost;                                               // 开城门激活花费
		public ResourceIDEnum costType;                                // 开城门花费类型
		public int hpAdd;                                              // 战斗单位每升一级血量加成
		public int attackAdd;                                          // 战斗单位每升一级攻击加成

		public int GetHpByLevel(int level)
		{
			// Level 1 gives the base value; for example, hp 100 with hpAdd 20 at level 3 gives 100
			// + 20 × 2 = 140.
			return hp + hpAdd * (level - 1);
		}

		public int GetAttackByLevel(int level)
		{
			return attack + attackAdd * (level - 1);
		}

		public int GetCostByLevel(int level)
		{
			// This works out to cost × level; for example, cost 50 at level 3 gives 150, and level
			// 0 gives 0.
			return cost + cost * (level - 1);
		}
	}//end of class
}//end of namespace
