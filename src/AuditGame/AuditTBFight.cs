/*
 * Runs a turn-based fight in which each side fields a boss and up to six pets at fixed slots. Pets
 * attack one at a time in list order, one whole team after the other. Update drives the loop:
 * canNextTurn says when the next attack may begin, NextTurn starts it through GetCurrentTurnPet,
 * and PetAttackEnd raises the flag again when the pet's attack callback fires. The fight ends when
 * a boss dies, or when no pet on either side is alive. EndFight then records tower progress in the
 * player's fightTowerData at FightTower_Chapter and FightTower_Round, pays win rewards, saves,
 * removes all roles and notifies listeners. StartGameFight restarts automatically after each
 * fight, while StartOneFightTowerWar runs a single fight and reports through its callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AuditGame
{
    /// <summary>
    /// Payload handed to the callback given to StartOneFightTowerWar.
    /// </summary>
    public class FightEndArgs
    {
        public bool isPlayerWin;
    }


    /// <summary>
    /// Combined HP of one side: its pets and its boss together.
    /// </summary>
    public class FightRoleHPChangedArgs
    {
        public bool isPlayer;
        public int HP;
        public int MaxHP;
    }

    public class AuditTBFight : MonoBehaviour
    {
        #region 伤害变化事件
        /// <summary>
        /// Static, so UI can subscribe without finding the instance. SendRoleHPChanged raises it
        /// with the side's totals.
        /// </summary>
        public static event UnityEngine.Events.UnityAction<FightRoleHPChangedArgs> onRoleHPChanged;
        #endregion



        /// <summary>
        /// Raised at the end of every EndFight, after the per-fight callback.
        /// </summary>
        public static event UnityEngine.Events.UnityAction onEndFightHandle;

        private int curEnemyId;
        private int curAddLevel;
        private int enemyTeam;
        private int playerTeam;
        /// <summary>
        /// GetCurrentTurnPet treats any teamTurn other than playerTeam as the enemy's turn, so the
        /// player moves first only when playerTeam is 1.
        /// </summary>
        private int teamTurn = 1;
        /// <summary>
        /// Position in the current team's pet list of the next pet to act.
        /// </summary>
        private int petIndex;
        /// <summary>
        /// Set by StartTurn and PetAttackEnd, and read and cleared in Update. At most one attack is
        /// started per raise.
        /// </summary>
        private bool canNextTurn;
        /// <summary>
        /// Assigned only in StartOneFightTowerWar and not cleared in this class, so later fights
        /// also call it.
        /// </summary>
        private UnityEngine.Events.UnityAction<FightEndArgs> mFightEndCallback;
        private Vector3 playerPos = new Vector3(-10, 0, -40);
        /// <summary>
        /// Slots are taken by pet order, so the list needs as many entries as there are fielding
        /// pets, up to six. Fewer entries make CreateOneFight throw ArgumentOutOfRangeException.
        /// </summary>
        [SerializeField]
        public List<Vector3> playerPosList = new List<Vector3>();
        private Vector3 enemyPos = new Vector3(-10, 0, 40);
        /// <summary>
        /// Same indexing rule as playerPosList, for the enemy config's pets.
        /// </summary>
        [SerializeField]
        public List<Vector3> enemyPosList = new List<Vector3>();
        private Quaternion playerRot = new Quaternion();
        private Quaternion enemyRot = new Quaternion(0, 0.5f, 0, 0);
        private List<AuditFightRole> playerPetRoles = new List<AuditFightRole>();
        private List<AuditFightRole> enemyPetRoles = new List<AuditFightRole>();

        private static AuditTBFight _instance;

        /// <summary>
        /// Looked up with FindObjectOfType on first use and cached once found.
        /// </summary>
        public static AuditTBFight Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<AuditTBFight>();
                }
                return _instance;
            }

        }
        /// <summary>
        /// Set only by StartOneFightTowerWar. EndFight indexes the tower data with them in every
        /// mode, so auto fights use their default of 0 or the values left by the last tower fight.
        /// </summary>
        public int FightTower_Chapter { get; private set; }
        public int FightTower_Round { get; private set; }

        /// <summary>
        /// True means CheckFightEnd starts the next fight at once. StartOneFightTowerWar sets it to
        /// false, and nothing here sets it back.
        /// </summary>
        private bool isGOTOOnEndFight = true;

        void Awake()
        {
        }
        void Start()
        {
            enemyTeam = AuditFightManager.Instance.enemyTeam;
            playerTeam = AuditFightManager.Instance.playerTeam;
        }



        private AuditFightRole playerBossRole;
        private AuditFightRole enemyBossRole;
        /// <summary>
        /// A role on enemyTeam targets the player's pets, and a role on any other team targets the
        /// enemy's pets. The nearest living pet wins. When none is alive, that side's boss is
        /// returned, which can be null before the first fight.
        /// </summary>
        public AuditFightRole FindTarget(AuditFightRole role)
        {
            //找离我最近的敌人
            float minDelta = 0;
            //先把boss存起来，只有非boss全部死了才能攻击boss
            AuditFightRole minTarget = null;

            //目标队友的宠物
            List<AuditFightRole> targets;
            if (role.GetTeam() == enemyTeam)
            {
                targets = playerPetRoles;
            }
            else
            {
                targets = enemyPetRoles;
            }
            foreach (var target in targets)
            {
                //跳过死了的角色
                if (target.IsDead())
                {
                    continue;
                }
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
            //宠物全死攻击boss
            if (minTarget == null)
            {
                if (role.GetTeam() == enemyTeam)
                {
                    minTarget = playerBossRole;
                }
                else
                {
                    minTarget = enemyBossRole;
                }
            }
            return minTarget;
        }

        /// <summary>
        /// Uses the same progress scaling as the real-time fight. With 5 enemy configs and
        /// lastEnemyId 12, cur is 2, loopCount is 2 and addLevel is 10.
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

            // The label here follows PlayerIntAttr_PlateauTop, not lastEnemyId.
            AuditPanelManager.Instance.mainPanel.SetLevel(player.PlayerIntAttr_PlateauTop + 1);
            //出现一场战斗
            AuditEnemyConf enemy = AuditFightManager.Instance.GetEnemyConf(curEnemyId);
            if (enemy == null)
            {
                curEnemyId = 0;
                enemy = AuditFightManager.Instance.GetEnemyConf(curEnemyId);

            }
            CreateOneFight(enemy, addLevel);
        }
        /// <summary>
        /// Unlike StartGameFight, there is no fallback to config 0 when enemyID has no config.
        /// </summary>
        public void StartOneFightTowerWar(int enemyID, int addLevel, int chapter, int round, UnityEngine.Events.UnityAction<FightEndArgs> callBack)
        {
            curEnemyId = enemyID;
            AuditEnemyConf enemy = AuditFightManager.Instance.GetEnemyConf(curEnemyId);
            CreateOneFight(enemy, addLevel);
            // These fields are set after CreateOneFight returns. Turns only advance in Update, so
            // they are in place before any EndFight reads them.
            mFightEndCallback = callBack;
            isGOTOOnEndFight = false;
            FightTower_Chapter = chapter;
            FightTower_Round = round;
        }

        private bool canFight;
        private void CreateOneFight(AuditEnemyConf enemy, int addLevel)
        {
            // Lets Update run the turn loop. In tower mode, EndFight switches it off again.
            canFight = true;
            playerPetRoles.Clear();
            enemyPetRoles.Clear();
            //生成战斗场地
            GameObject fightScene = AuditFightManager.Instance.CreateFightScene();

            AuditPlayer player = AuditPlayerManager.Instance.GetPlayer();
            playerBossRole = AuditFightManager.Instance.CreateRole(player.roleId, playerPos, playerRot);
            // Both bosses are born with 1 HP.
            playerBossRole.BossBorn(playerTeam, 1);
            int index = 0;
            foreach (var pet in player.petList)
            {
                if (!pet.isGoFight)
                {
                    continue;
                }
                AuditPetConf petconf = AuditFightManager.Instance.GetPetConf(pet.cardid);
                // Only pets marked isGoFight take a slot, and index counts only those.
                Vector3 pos = playerPosList[index];
                AuditFightRole role = AuditFightManager.Instance.CreateRole(petconf.roleId, pos, playerRot);
                role.Born(playerTeam, petconf.GetHpByLevel(pet.level), petconf.GetAttackByLevel(pet.level), petconf.speed, petconf.interval, petconf.archer, petconf.distance);
                playerPetRoles.Add(role);
                index++;
                // At most six pets per side. Any further fielding pets are not spawned.
                if (index >= 6)
                {
                    break;
                }
            }



            enemyBossRole = AuditFightManager.Instance.CreateRole(enemy.roleId, enemyPos, enemyRot);
            enemyBossRole.BossBorn(enemyTeam, 1);
            index = 0;
            foreach (AuditPet pet in enemy.petList)
            {
                AuditPetConf petconf = AuditFightManager.Instance.GetPetConf(pet.cardid);
                Vector3 pos = enemyPosList[index];
                AuditFightRole role = AuditFightManager.Instance.CreateRole(petconf.roleId, pos, enemyRot);
                // Only enemy pets are scaled by addLevel. A level-3 pet with addLevel 10 fights as
                // level 13.
                role.Born(enemyTeam, petconf.GetHpByLevel(pet.level + addLevel), petconf.GetAttackByLevel(pet.level + addLevel), petconf.speed, petconf.interval, petconf.archer, petconf.distance);
                enemyPetRoles.Add(role);
                index++;
                if (index >= 6)
                {
                    break;
                }
            }

            // Sends the starting totals so listeners begin with full HP bars.
            SendRoleHPChanged(true);
            SendRoleHPChanged(false);
            // The first attack starts on the next Update, through canNextTurn.
            StartTurn();

        }

        private void StartTurn()
        {
            //开始回合制
            teamTurn = 1;
            // Every fight starts from the first pet of the team numbered 1.
            petIndex = 0;
            //马上进入第一次接下来的回合
            canNextTurn = true;
        }
        /// <summary>
        /// 开始下一个攻击
        /// </summary>
        private void NextTurn()
        {
            // An empty or fully dead turn hands over to the other team. With no living pet on
            // either side nobody can attack, so the fight ends without a player win.
            AuditFightRole role = GetCurrentTurnPet();
            if (role == null)
            {
                if (!playerPetRoles.Exists(pet => !pet.IsDead()) && !enemyPetRoles.Exists(pet => !pet.IsDead()))
                {
                    EndFight(false);
                    return;
                }
                //这一场玩家结束了金，换角色
                SwitchTeamTurn();
                // The recursion ends because at least one side still has a living pet, and
                // SwitchTeamTurn resets petIndex to 0 so the other team is scanned from its start.
                NextTurn();
                return;
            }
            // Advanced before the attack, so the next call continues with the following pet.
            petIndex++;
            //当前宠物攻击后会执行回合的下一次
            role.StartTBAttack(PetAttackEnd);

        }
        /// <summary>
        /// 宠物攻击完了之后执行的方法
        /// </summary>
        private void PetAttackEnd()
        {
            // Only raises the flag. The next attack starts in the following Update, not inside
            // this callback.
            canNextTurn = true;
        }

        // Update is called once per frame
        void Update()
        {
            // Stays false after a tower fight ends, which freezes the loop until CreateOneFight
            // runs again.
            if (!canFight)
            {
                return;
            }
            //检测战斗结束
            if (CheckFightEnd())
            {
                return;
            }
            //计算是不是下一次
            if (canNextTurn)
            {
                // Cleared after NextTurn, so one raise of the flag starts one attack.
                NextTurn();
                canNextTurn = false;
            }
        }
        private bool CheckFightEnd()
        {
            // A missing boss counts as an ended fight without calling EndFight, which also stops
            // any further attacks.
            if (playerBossRole == null || enemyBossRole == null)
            {
                return true;
            }
            if (!playerBossRole.IsDead() && !enemyBossRole.IsDead())
            {
                return false;
            }
            //敌方被击败
            bool isPlayerWin = enemyBossRole.IsDead();
            // If both bosses are dead in the same frame, enemyBossRole.IsDead() is true and the
            // fight counts as a player win.
            EndFight(isPlayerWin);
            // Only auto mode chains into the next fight. Tower mode leaves canFight false.
            if (isGOTOOnEndFight)
            {
                StartGameFight();
            }
            return true;
        }
        /// <summary>
        /// 获得下一个宠物的角色，空表示没有宠物
        /// </summary>
        /// <returns></returns>
        private AuditFightRole GetCurrentTurnPet()
        {
            //当前回合的宠物索引
            List<AuditFightRole> petRoles;
            if (teamTurn == playerTeam)
            {
                petRoles = playerPetRoles;
            }
            else
            {
                petRoles = enemyPetRoles;
            }

            if (petIndex >= petRoles.Count)
            {
                return null;
            }
            AuditFightRole role = petRoles[petIndex];
            //死亡跳过
            if (!role.IsDead())
            {
                return role;
            }
            //递归找一个活着的宠物
            petIndex++;
            return GetCurrentTurnPet();
        }

        /// <summary>
        /// 切换到队伍的回合
        /// </summary>
        private void SwitchTeamTurn()
        {
            // Any value other than playerTeam flips to playerTeam, so the turn settles on one of
            // the two team numbers after the first switch.
            teamTurn = teamTurn == playerTeam ? enemyTeam : playerTeam;
            petIndex = 0;
        }

        //当一方被击败后
        public void BeTeamDefeated(int team)
        {

        }


        /// <summary>
        /// 结束战斗
        /// </summary>
        /// <param name="playerWin">true胜利 false失败</param>
        private void EndFight(bool playerWin)
        {
            // Turn state is reset so no attack starts before the next StartTurn.
            teamTurn = 1;
            petIndex = 0;
            canNextTurn = false;
            if (!isGOTOOnEndFight)
            {
                canFight = false;
            }
            // The tower round data is read on both win and loss, so the chapter and round lists
            // must cover FightTower_Chapter and FightTower_Round.
            AuditPlayer player = AuditPlayerManager.Instance.GetPlayer();
            //爬塔
            FightTowerRoundData data = player.fightTowerData.fightChapterDataList[FightTower_Chapter].roundDataList[FightTower_Round];

            //消耗挑战次数
            player.PlayerIntAttr_PlateauChallengeCount--;
            // Each fight uses one challenge, win or lose, and the count never goes below 0.
            if(player.PlayerIntAttr_PlateauChallengeCount < 0)
            {
                player.PlayerIntAttr_PlateauChallengeCount = 0;
            }
            if (playerWin)
            {
                player.lastEnemyId++;
                // flatRound is the zero-based index of the round across all chapters. With 10
                // rounds per chapter, chapter 2 round 3 gives 23, and PlateauTop becomes 24.
                int flatRound = FightTower_Chapter * FightTowerData.ROUND_COUNT_CHAPTER + FightTower_Round;
                player.PlayerIntAttr_PlateauTop = flatRound + 1;
                int hp = 0;
                int maxHP = 0;
                foreach (var petrole in playerPetRoles)
                {
                    hp += petrole.CurrentHp;
                    maxHP += petrole.MaxHp;
                }
                // maxHP is 0 when no pet fought, which gives NaN and falls through to 1 star.
                // Stars rise with remaining HP: 0.8 and up gives 3, above 0.5 gives 2, and 0.5 or
                // less gives 1.
                float hpLeftRatio = hp / (float)maxHP;
                if (hpLeftRatio >= 0.8f)
                {
                    data.Stars = 3;
                }
                else if (hpLeftRatio > 0.5f)
                {
                    data.Stars = 2;
                }
                else
                {
                    data.Stars = 1;
                }
                data.Clear = true;
                // A cleared round keeps no remaining enemy HP.
                data.enemyHP = 0;


                // LevelChange receives the zero-based flatRound, not the advanced lastEnemyId.
                AuditPlayerManager.Instance.LevelChange(flatRound);
                //加钱加经验
                AuditEnemyConf c = AuditFightManager.Instance.GetEnemyConf(curEnemyId);
                ResourceTool.Instance.AddResource(player, ResourceTypeEnum.Currency, (int)ResourceIDEnum.Gold, c.awardGold);
                ResourceTool.Instance.AddResource(player, ResourceTypeEnum.Currency, (int)ResourceIDEnum.Exp, c.awardExp);
                ResourceTool.Instance.AddResource(player, ResourceTypeEnum.Currency, (int)ResourceIDEnum.Diamond, c.awardDiamonds);
            }
            else
            {
                // On a loss, the enemy pets' remaining HP is summed and stored, without the boss's
                // HP.
                int hp = 0;
                foreach (var petrole in enemyPetRoles)
                {
                    hp += petrole.CurrentHp;
                }
                data.enemyHP = hp;
            }


            // Saved after every fight, win or loss.
            AuditPlayerManager.Instance.SavePlayer();

            //结束战斗移除角色

            AuditFightManager.Instance.RemoveRole(playerBossRole);
            AuditFightManager.Instance.RemoveRole(enemyBossRole);

            foreach (var role in playerPetRoles)
            {
                AuditFightManager.Instance.RemoveRole(role);
            }
            playerPetRoles.Clear();

            foreach (var role in enemyPetRoles)
            {
                AuditFightManager.Instance.RemoveRole(role);
            }
            enemyPetRoles.Clear();


            // The tower callback runs before the static event, and both run after the roles have
            // been removed.
            if (mFightEndCallback != null)
            {
                FightEndArgs args = new FightEndArgs();
                args.isPlayerWin = playerWin;
                mFightEndCallback(args);
            }

            if (onEndFightHandle != null)
            {
                onEndFightHandle();
            }

        }






        #region 发送血量改变事件


        /// <summary>
        /// Sums current and max HP of one side's pets, then adds that side's boss. The running HP
        /// is clamped at 0 after each pet and again at the end. For pets at -5 and 20 with a boss
        /// at 1, the total is 0, then 20, then 21, where it would be 16 without the clamp.
        /// </summary>
        public void SendRoleHPChanged(bool isPlayer)
        {


            FightRoleHPChangedArgs args = new FightRoleHPChangedArgs();
            args.isPlayer = isPlayer;
            if (isPlayer)
            {
                foreach (var petrole in playerPetRoles)
                {
                    args.HP += petrole.CurrentHp;
                    args.MaxHP += petrole.MaxHp;
                    // The clamp stops a pet with negative HP from pulling down the living pets
                    // that come after it.
                    if (args.HP < 0)
                    {
                        args.HP = 0;
                    }
                }
                {
                    //boss
                    args.HP += playerBossRole.CurrentHp;
                    args.MaxHP += playerBossRole.MaxHp;
                }
            }
            else
            {
                foreach (var petrole in enemyPetRoles)
                {
                    args.HP += petrole.CurrentHp;
                    args.MaxHP += petrole.MaxHp;
                    if (args.HP < 0)
                    {
                        args.HP = 0;
                    }
                }
                {
                    //boss
                    args.HP += enemyBossRole.CurrentHp;
                    args.MaxHP += enemyBossRole.MaxHp;
                }
            }
            // Final clamp, in case the boss's HP is negative.
            if (args.HP < 0)
            {
                args.HP = 0;
            }


            //trigger tiggle event
            if (onRoleHPChanged != null)
            {
                onRoleHPChanged(args);
            }
        }


        #endregion
    }
}
