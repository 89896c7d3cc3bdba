/*
 * Serializable data record for one enemy: its role id, its gold, experience and diamond rewards,
 * its hit points (100 unless set), and its pet list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace AuditGame
{
    [Serializable]
    public class AuditEnemyConf
    {
        [SerializeField]
        public int roleId;
        [SerializeField]
        public int awardGold;

        [SerializeField]
        public int awardExp;
        [SerializeField]
        public int awardDiamonds;

        [SerializeField]
        public int hp = 100;
        [SerializeField]
        public List<AuditPet> petList;
    }

}
