using System;
using UnityEngine;
using LuaInterface;

namespace AuditGame
{
    /// <summary>
    /// Tower stage entry linking a chapter and the level needed to unlock it to the enemy fought
    /// there.
    /// </summary>
    [Serializable]
    public class FightTowerConfig
    {
        /// <summary>
        /// 唯一ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 所属于的章节ID
        /// </summary>
        public int ChapterID;
        /// <summary>
        /// 章节名称
        /// </summary>
        public int ChapterName;
        /// <summary>
        /// 需要通过的关卡
        /// </summary>
        public int UnLockLevel;
        /// <summary>
        /// 敌人ID
        /// </summary>
        public int EnemyID;
    }
}
