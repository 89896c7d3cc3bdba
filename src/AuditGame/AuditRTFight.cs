/*
 * Runs a real-time fight between the player's side and one enemy configuration, with every role in
 * the fight kept in allTeam and grouped by team number. StartGameFight picks the enemy config and
 * a level bonus from the player's progress counter. CreateOneFight then spawns both bosses and
 * their pets and registers them in allTeam, and roles call FindCloseTarget to pick whom to attack.
 * When BeTeamDefeated reports a team of this fight, EndFight pays out any win rewards, removes
 * every role and empties allTeam, and the next fight starts at once. Start must have run before
 * the first fight, because the team numbers used as allTeam keys are read there.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AuditGame
{
    public class AuditRTFight : MonoBehaviour
    {
        //key:team value:所有在战斗中的角色
        private Dictionary<int, List<AuditFightRole>> allTeam = new Dictionary<int, List<AuditFightRole>>();
        /// <summary>
        /// Boss spawn points for the two sides. CreateOneFight lays out the pets relative to these.
        /// </summary>
        private Vector3 playerPos = new Vector3(0, 0, -50);
        private Vector3 enemyPos = new Vector3(0, 0, 50);
        private Quaternion playerRot = new Quaternion();
        private Quaternion enemyRot = new Quaternion(0,0.5f,0,0);
        /// <summary>
        /// Index of the enemy config for the current fight. EndFight reads it to look up the
        /// rewards.
        /// </summary>
        private int curEnemyId;
        private int curAddLevel;
        /// <summary>
        /// Copied from AuditFightManager in Start. These two values are the only keys ever put into
        /// allTeam.
        /// </summary>
        private int enemyTeam;
        private int playerTeam;


        private void Awake()
        {
        }

        void Start()
        {
            enemyTeam = AuditFightManager.Instance.enemyTeam;
            playerTeam = AuditFightManager.Instance.playerTeam;
        }


        /// <summary>
        /// Returns the nearest living non-boss role on any team other than the caller's. A boss is
        /// used only when its team has been scanned and nothing has been picked yet. Returns null
        /// when allTeam is empty or every role on the other teams is dead, which is the case
        /// between EndFight and the next CreateOneFight. minDelta is seeded from the first
        /// candidate found, so its start value of 0 never takes part in a comparison.
        /// </summary>
        public AuditFightRole FindCloseTarget(AuditFightRole role)
        {
            //找离我最近的敌人
            float minDelta = 0;
            //先把boss存起来，只有非boss全部死了才能攻击boss
            AuditFightRole minTarget = null;
            foreach (var kv in allTeam)
            {
                //跳过同一队伍
                if (kv.Key == role.GetTeam())
                {
                    continue;
                }
                // Reset for each team, so only a boss from the team just scanned can fill an empty
                // result.
                AuditFightRole bossRole = null;
                List<AuditFightRole> targets = kv.Value;
                foreach (var target in targets)
                {
                    //跳过死了的角色
                    if (target.IsDead())
                    {
                        continue;
                    }
                    //先放后面找，boss可以用单独的血条表示
                    if (target.IsBoss())
                    {
                        bossRole = target;
                        continue;
                    }
                    // The first living candidate sets the baseline distance. Without this step,
                    // the start value of 0 would make every later "delta < minDelta" test fail.
                    if (minTarget == null)
                    {
                        minTarget = target;
                        minDelta = Vector3.Distance(role.transform.position, target.transform.position);
                        continue;
                    }
                    float delta = Vector3.Distance(role.transform.position, target.transform.position);
                    if (delta < minDelta)
                    {
                        minTarget = target;
                        minDelta = delta;
                    }
                }
                // The boss only fills an empty result. When a nearer non-boss of any team scanned
                // so far was found, that role is kept instead.
                if(minTarget == null && bossRole != null)
                {
                    minTarget = bossRole;
                }
            }

            return minTarget;
        }


        /// <summary>
        /// Wraps lastEnemyId over the enemy table and scales difficulty by completed loops. With 10
        /// configs and lastEnemyId 23: cur 3, loopCount 2, addLevel 20, so enemy 3 gets +20 levels
        /// and both bosses +1000 HP.
        /// </summary>
        public void StartGameFight()
        {
            AuditPlayer player = AuditPlayerManager.Instance.GetPlayer();
            int enemyCount = AuditFightManager.Instance.GetEnemyConfCount();
            //当前几轮
            int cur = player.lastEnemyId % enemyCount;
            //重复几轮
            int loopCount = player.lastEnemyId / enemyCount;
            //敌人改变几次
            int addLevel = enemyCount * loopCount;
            curEnemyId = cur;


            // The level label is one-based. For example, lastEnemyId 0 shows level 1.
            AuditPanelManager.Instance.mainPanel.SetLevel(player.lastEnemyId + 1);
            //出现一场战斗
            AuditEnemyConf enemy = AuditFightManager.Instance.GetEnemyConf(curEnemyId);
            // If GetEnemyConf returns null for the computed index, the fight falls back to config
            // 0. An enemy count of 0 already throws DivideByZeroException at the modulo above.
            if (enemy == null)
            {
                curEnemyId = 0;
                enemy = AuditFightManager.Instance.GetEnemyConf(curEnemyId);

            }
            // addLevel is passed on unchanged. It raises both boss HP values and the enemy pets'
            // levels, but not the player's pets.
            CreateOneFight(enemy, addLevel);
        }



        private void CreateOneFight(AuditEnemyConf enemy, int addLevel)
        {
            // Drops the previous fight's lists, so FindCloseTarget only sees the roles created
            // below.
            allTeam.Clear();
            List<AuditFightRole> playerTargets = new List<AuditFightRole>();
            List<AuditFightRole> enemyTargets = new List<AuditFightRole>();
            //生成战斗场地
            GameObject fightScene = AuditFightManager.Instance.CreateFightScene();

            AuditPlayer player = AuditPlayerManager.Instance.GetPlayer();
            AuditFightRole playerBossRole = AuditFightManager.Instance.CreateRole(player.roleId, playerPos, playerRot);
            // The player boss uses the same +50 HP per added level as the enemy boss, so the two
            // sides keep their relative strength from loop to loop.
            playerBossRole.BossBorn(playerTeam, player.hp + 50 * addLevel);
            playerTargets.Add(playerBossRole);
            int index = 0;
            foreach (var pet in player.petList)
            {
                if (!pet.isGoFight)
                {
                    continue;
                }
                AuditPetConf petconf = AuditFightManager.Instance.GetPetConf(pet.cardid);
                // Only pets with isGoFight set are placed, and index counts only those. They stand
                // in a row 2 units apart and 5 units in front of the boss. The first is at x -5
                // and the fourth at x +1.
                Vector3 pos = playerPos + new Vector3(index * 2 - 5, 0, 5);
                AuditFightRole role = AuditFightManager.Instance.CreateRole(petconf.roleId, pos, playerRot);
                role.Born(playerTeam, petconf.GetHpByLevel(pet.level), petconf.GetAttackByLevel(pet.level), petconf.speed, petconf.interval, petconf.archer, petconf.distance);
                playerTargets.Add(role);
                index++;
            }



            AuditFightRole enemyBossRole = AuditFightManager.Instance.CreateRole(enemy.roleId, enemyPos, enemyRot);
            enemyBossRole.BossBorn(enemyTeam, enemy.hp + 50 * addLevel);
            enemyTargets.Add(enemyBossRole);
            index = 0;
            foreach (AuditPet pet in enemy.petList)
            {
                AuditPetConf petconf = AuditFightManager.Instance.GetPetConf(pet.cardid);
                // Enemy pets are spaced 5 apart and 3 units toward the player. Index 0 lands at
                // (-5,0,47) and index 2 at (5,0,47).
                Vector3 pos = enemyPos + new Vector3(index * 5 - 5, 0, -3);
                AuditFightRole role = AuditFightManager.Instance.CreateRole(petconf.roleId, pos, enemyRot);
                // Enemy pets are born at their configured level plus addLevel. With a pet at level
                // 4 and addLevel 20, its HP and attack come from level 24.
                role.Born(enemyTeam, petconf.GetHpByLevel(pet.level + addLevel), petconf.GetAttackByLevel(pet.level + addLevel), petconf.speed, petconf.interval, petconf.archer, petconf.distance);
                enemyTargets.Add(role);
                index++;
            }

            // Teams are registered only after every role exists, so no role can be chosen as a
            // target while the fight is still being built.
            allTeam[playerTeam] = playerTargets;
            allTeam[enemyTeam] = enemyTargets;

        }

        //当一方被击败后
        public void BeTeamDefeated(int team)
        {
            // Every fight on this object hears a boss fall; only one of this fight's ends it.
            if (!allTeam.ContainsKey(team))
            {
                // A team number that isn't a key in allTeam does not end this fight.
                return;
            }
            //敌方被击败
            bool isPlayerWin = team == enemyTeam;
            // Any team in this fight other than enemyTeam counts as a player loss. EndFight must
            // run before StartGameFight, because a win advances lastEnemyId and the next fight is
            // chosen from that value. After a loss the same enemy config is fought again.
            EndFight(isPlayerWin);
            StartGameFight();
        }


        /// <summary>
        /// 结束战斗
        /// </summary>
        /// <param name="playerWin">true胜利 false失败</param>
        private void EndFight(bool playerWin)
        {
            if(playerWin)
            {
                AuditPlayer player = AuditPlayerManager.Instance.GetPlayer();
                // The counter moves before the rewards are paid. curEnemyId still holds the config
                // of the fight just won, so the rewards come from the defeated enemy.
                player.lastEnemyId++;
                AuditPlayerManager.Instance.LevelChange(player.lastEnemyId);
                //加钱加经验
                AuditEnemyConf c = AuditFightManager.Instance.GetEnemyConf(curEnemyId);
                ResourceTool.Instance.AddResource(player, ResourceTypeEnum.Currency, (int)ResourceIDEnum.Gold, c.awardGold);
                ResourceTool.Instance.AddResource(player, ResourceTypeEnum.Currency, (int)ResourceIDEnum.Exp, c.awardExp);
                ResourceTool.Instance.AddResource(player, ResourceTypeEnum.Currency, (int)ResourceIDEnum.Diamond, c.awardDiamonds);
                // Progress is saved only after a win. A loss changes nothing that needs saving
                // here.
                AuditPlayerManager.Instance.SavePlayer();
            }


            // Every role of both teams is handed back to the fight manager. The cleared map then
            // makes FindCloseTarget return null until the next CreateOneFight.
            foreach (var kv in allTeam)
            {
                List<AuditFightRole> roles = kv.Value;
                foreach (var role in roles)
                {
                    AuditFightManager.Instance.RemoveRole(role);
                }
            }
            allTeam.Clear();
        }
    }
}
