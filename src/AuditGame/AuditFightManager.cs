/*
 * Holds the game's configuration lists and serves as a singleton factory for fight objects. It
 * picks a random scene and spawns and despawns roles, effects, projectiles and UI through
 * PathologicalGames spawn pools. It also hands target searches and fight events to other
 * components on the same GameObject. Instance is set in Awake, so callers must not use it before
 * this component has awakened. Each Create method activates the object it spawns, and the matching
 * Remove method deactivates the object before returning it to the same pool.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;


namespace AuditGame
{
    public class AuditFightManager : MonoBehaviour
    {
        [SerializeField]
        public List<AuditEnemyConf> enemyConfList;
        [SerializeField]
        public List<AuditPetConf> petConfList;
        [SerializeField]
        public List<AuditWorkConf> workConfList;
        [SerializeField]
        public List<AuditRechargeConf> rechargeConfList;
        [SerializeField]
        public List<AuditEquipConf> EquipConfList;

        /// <summary>
        /// Set only in Awake; if several of these components exist, the last one to wake replaces
        /// the others.
        /// </summary>
        public static AuditFightManager Instance
        {
            get;
            private set;
        }

        public List<FightTowerConfig> FightTowerConfigList;
        [SerializeField]
        private List<GameObject> sceneList;
        [SerializeField]
        private List<GameObject> roleList;

        [SerializeField]        //角色对象池
        private SpawnPool rolePool;
        [SerializeField]          //特效对象池
        private SpawnPool effectPool;
        [SerializeField]        //子弹对象池
        private SpawnPool flyItemPool;
        [SerializeField]
        private SpawnPool uiPool;
        [SerializeField]
        public List<int> ResRewardList;

        public int playerTeam = 1;
        public int enemyTeam = 0;
        public int milestoneLevel = 1;  // 里程碑关卡的最大关卡

        void Awake()
        {
            Instance = this;
        }
        /// <summary>
        /// 敌人数据数量
        /// </summary>
        /// <returns></returns>
        public int GetEnemyConfCount()
        {
            return enemyConfList.Count;
        }

        /// <summary>
        /// Only the upper bound is checked, so an id at or past the end returns null.
        /// </summary>
        public AuditEnemyConf GetEnemyConf(int id)
        {
            if (id >= enemyConfList.Count)
            {
                return null;
            }
            return enemyConfList[id];
        }

        public AuditPetConf GetPetConf(int id)
        {
            if (id >= petConfList.Count)
            {
                return null;
            }
            return petConfList[id];
        }

        //创建一个战斗场景
        public GameObject CreateFightScene()
        {
            // 先隐藏所有战斗场景
            foreach (var item in sceneList)
                item.SetActive(false);
            //随机一个战斗场景
            int index = UnityEngine.Random.Range(0, sceneList.Count);

            // Random.Range with int arguments leaves out the upper bound, so the index is a valid
            // position whenever sceneList is not empty.
            var result = sceneList[index];
            result.SetActive(true);
            return result;
        }

        // 创建战斗UI
        public GameObject CreateUI(GameObject prefab)
        {
            var tr = uiPool.Spawn(prefab);

            tr.gameObject.SetActive(true);

            return tr.gameObject;
        }

        // 移除战斗UI
        public void RemoveUI(GameObject obj)
        {
            obj.SetActive(false);
            uiPool.Despawn(obj.transform);
        }

        //创建战斗特效
        public AuditEffect CreateEffect(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            // The prefab's own local y offset is added to the spawn height; an effect authored at
            // y 0.5 and spawned at y 2 appears at y 2.5.
            pos.y += prefab.transform.localPosition.y;
            var tr = effectPool.Spawn(prefab, pos, rot);
            tr.gameObject.SetActive(true);

            return tr.GetComponent<AuditEffect>();
        }

        //移除战斗特效
        public void RemoveEffect(AuditEffect effect)
        {
            effect.gameObject.SetActive(false);
            effectPool.Despawn(effect.transform);
        }
        //创建子弹
        public AuditFlyItem CreateFlyItem(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            var tr = flyItemPool.Spawn(prefab, pos, rot);
            tr.gameObject.SetActive(true);

            return tr.GetComponent<AuditFlyItem>();
        }
        //移除子弹
        public void RemoveFlyItem(AuditFlyItem flyItem)
        {
            flyItem.gameObject.SetActive(false);
            flyItemPool.Despawn(flyItem.transform);
        }
        // 创建Role
        public AuditFightRole CreateRole(int id, Vector3 pos, Quaternion rot)
        {
            // The position in roleList serves as the role id; an id past the end logs an error and
            // returns null.
            if (id >= roleList.Count)
            {
                Debug.LogError("Role Not Exist, Id: " + id);
                return null;
            }

            var tr = rolePool.Spawn(roleList[id], pos, rot);
            tr.gameObject.SetActive(true);

            return tr.GetComponent<AuditFightRole>();
        }
        //移除战斗角色
        public void RemoveRole(AuditFightRole role)
        {
            role.gameObject.SetActive(false);
            rolePool.Despawn(role.transform);
        }
        //寻找最近的目标
        public AuditFightRole FindTarget(AuditFightRole role)
        {
            // Hands the search to the real-time or the turn-based fight component on this
            // GameObject, depending on the role's fight type; any other type gets null.
            if (role.fightType == AuditGameFightType.RTGame)
            {
                AuditRTFight fight = GetComponent<AuditRTFight>();
                return fight.FindCloseTarget(role);
            }
            else if (role.fightType == AuditGameFightType.TBGame)
            {
                AuditTBFight fight = GetComponent<AuditTBFight>();
                return fight.FindTarget(role);
            }

            return null;
        }


        public void StartFight()
        {
            // SendMessage calls StartGameFight on every component of this GameObject that defines
            // it, so no fight component has to be referenced here.
            SendMessage("StartGameFight");
        }

        public void BeDefeated(int teamId)
        {
            // Passes the defeated team's id to any BeTeamDefeated method on the components of this
            // GameObject.
            SendMessage("BeTeamDefeated", teamId);
        }

    }
}
