/*
 * Drives one fighting unit each frame in one of two modes chosen by fightType. In real-time mode
 * it asks the fight manager for a target, runs toward it and attacks on a cooldown. In turn-based
 * mode StartTBAttack opens a turn, and the unit walks up, strikes, walks back to its born position
 * and reports the end of the turn through the stored callback. Each attack is split in two: Attack
 * plays the animation and uses Invoke to schedule DelayAttack, which either hits at once (melee)
 * or launches a fly item that hits on arrival (archer). Damage lowers HP and refreshes the head
 * bar; at zero the unit is hidden, and a boss's death reports its team's defeat.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AuditGame
{
    public class AuditFightRole : MonoBehaviour
    {
        /// <summary>
        /// Turn phases: CloseTarget walks a melee role up to its target, Attack starts one swing
        /// and Back walks home. Null means no turn is running. Archers skip straight to Attack.
        /// </summary>
        private enum TBRoleState
        {
            Null,
            CloseTarget,
            Attack,
            Back
        }

        private int teamId;
        private int currentHp;
        private int maxHp;
        private float moveSpeed;
        private int attack;
        private float attackInterval;
        private float attackDistance;
        /// <summary>
        /// Real-time cooldown, the earliest Time.time of the next swing. Born sets it to now, so
        /// the first attack comes as soon as a target is in range.
        /// </summary>
        private float nextAttackTime;
        [SerializeField]
        private bool archer;
        private bool boss;
        /// <summary>
        /// Time.time until which both update paths return early, so the role stands still while an
        /// attack plays; e.g. attackDuration 1.0 at time 10 holds it until 11.
        /// </summary>
        private float stayTime;
        [SerializeField]
        private float attackEffectShowDuration;

        public int CurrentHp
        {
            get { return currentHp; }
            set { currentHp = value; }
        }

        public int MaxHp
        {
            get { return maxHp; }
            set { maxHp = value; }
        }

        private AuditFightRole target;
        private Animation anim;
        private GameObject hpBoard;
        private Image playerHpBoard;
        private Image enemyHpBoard;
        private Vector3 bornPos;

        [SerializeField]
        private GameObject attackEffect;
        [SerializeField]
        private GameObject skillEffect;
        [SerializeField]
        private GameObject physicsHurtEffect;
        [SerializeField]
        private GameObject magicHurtEffect;
        [SerializeField]
        private GameObject skillFlyItem;
        private GameObject headUI;

        [SerializeField]
        private float attackDelay = 0.5f;

        [SerializeField]
        private string animRun = "run";
        [SerializeField]
        private string animAttack = "attack";
        [SerializeField]
        private string animStand = "stand";
        [SerializeField]
        private string animSkill = "skill01";

        [SerializeField]
        public AuditGameFightType fightType;

        private System.Action attackCallback;
        private bool inTurn;
        /// <summary>
        /// Turn-based permission for one swing. StartTBAttack sets it and the first Attack clears
        /// it, which is why TBUpdate can call Attack every frame without repeating the strike.
        /// </summary>
        private bool tbCanAttack;
        private TBRoleState tbState;

        [SerializeField]
        private float attackDuration = 1.0f;

        private void Awake()
        {
            // Serialized effects left unassigned are looked up by scene path. The HP board is
            // built only when the model has a root/Boold child, and the two Image fields are set
            // only then; InitHpBoard and UpdateHpBoard read both of them.
            anim = transform.GetComponent<Animation>();
            if (attackEffect == null)
            {
                attackEffect = GameObject.Find("AuditGameManager/Effect/KaDiGou_pg");
            }
            if (skillEffect == null)
            {
                skillEffect = GameObject.Find("AuditGameManager/Effect/HaiXingXing_pg");
            }
            if (physicsHurtEffect == null)
            {
                physicsHurtEffect = GameObject.Find("AuditGameManager/Effect/Hit_WuLi");
            }
            if (magicHurtEffect == null)
            {
                magicHurtEffect = GameObject.Find("AuditGameManager/Effect/Hit_Shui");
            }
            if (skillFlyItem == null)
            {
                skillFlyItem = GameObject.Find("AuditGameManager/FlyItem/WaterBall");
            }
            headUI = GameObject.Find("AuditGameManager/HeadBoard/FightRoleUIPanel");
            Transform headNode = transform.FindChild("root/Boold");
            if (headNode != null)
            {
                hpBoard = AuditFightManager.Instance.CreateUI(headUI);
                Transform tran = hpBoard.transform;
                Vector3 pos = tran.localPosition;
                Quaternion rot = tran.localRotation;
                // SetParent keeps the world position, which changes the local values, so the
                // template's local position and rotation are written back to keep the same offset
                // under the head node.
                tran.SetParent(headNode);
                tran.localPosition = pos;
                tran.localRotation = rot;
                playerHpBoard = hpBoard.transform.FindChild("Blood/Progress").GetComponent<Image>();
                enemyHpBoard = hpBoard.transform.FindChild("Blood/EnemyProgress").GetComponent<Image>();
            }
        }

        // Use this for initialization
        void Start()
        {

        }

        public void Born(int team, int hp, int att, float speed, float interval, bool isArcher, float distance)
        {
            // Sets up a normal fighter. Until Born or BossBorn runs, HP is 0, so IsDead is true
            // and Update does nothing. bornPos is taken from the current position, so the role
            // must be placed first; turn-based moves walk back to it.
            teamId = team;
            CurrentHp = hp;
            MaxHp = hp;
            attack = att;
            moveSpeed = speed;
            attackInterval = interval;
            archer = isArcher;
            attackDistance = distance;
            target = null;
            bornPos = transform.position;
            tbCanAttack = false;
            inTurn = false;
            nextAttackTime = Time.time;
            InitHpBoard();
            PlayAnimate(animStand);
        }

        public void BossBorn(int team, int hp)
        {
            // Sets only team and HP. Both update paths return early for bosses, so a boss never
            // moves or attacks and only takes damage, and its death reports its team's defeat
            // through Dead.
            teamId = team;
            CurrentHp = hp;
            MaxHp = hp;
            boss = true;
            target = null;
            bornPos = transform.position;
            InitHpBoard();
            PlayAnimate(animStand);
        }

        private void InitHpBoard()
        {
            // Only the bar for the role's side is shown, chosen by comparing teamId with the fight
            // manager's playerTeam.
            if (teamId == AuditFightManager.Instance.playerTeam)
            {
                playerHpBoard.gameObject.SetActive(true);
                enemyHpBoard.gameObject.SetActive(false);
            }
            else
            {
                playerHpBoard.gameObject.SetActive(false);
                enemyHpBoard.gameObject.SetActive(true);
            }
            UpdateHpBoard();
        }

        private void UpdateHpBoard()
        {
            // Fill is the HP fraction, e.g. 30 of 120 gives 0.25.
            float value = (float)CurrentHp / (float)MaxHp;
            if (teamId == AuditFightManager.Instance.playerTeam)
            {
                playerHpBoard.fillAmount = value;
            }
            else
            {
                enemyHpBoard.fillAmount = value;
            }
        }

        private void PlayAnimate(string animate)
        {
            // Roles without an Animation component skip all animation calls.
            if (anim == null)
            {
                return;
            }
            anim.Play(animate);
        }
        public Vector3 GetBornPos()
        {
            return bornPos;
        }

        public int GetTeam()
        {
            return teamId;
        }

        public bool IsBoss()
        {
            return boss;
        }

        public bool IsDead()
        {
            // Dead means exactly 0; Damage clamps negative HP to 0 so that a killed role passes
            // this test.
            return CurrentHp == 0;
        }

        public void Dead()
        {
            // Deactivating the object stops Update and hides the role. The boss check then reports
            // the defeat of this role's team.
            gameObject.SetActive(false);
            target = null;
            if (boss)
            {
                AuditFightManager.Instance.BeDefeated(teamId);
            }
        }

        /// <summary>
        /// 受伤
        /// </summary>
        public void Damage(int value, AuditDamageType type)
        {
            // Hits on a role that is already dead are ignored, so a projectile landing after death
            // adds no effect, sound or HP change.
            if (IsDead())
            {
                return;
            }
            GameObject prefab;
            // Any type other than magic shows the physical hurt effect.
            switch (type)
            {
                case AuditDamageType.physics:
                    prefab = physicsHurtEffect;
                    break;
                case AuditDamageType.magic:
                    prefab = magicHurtEffect;
                    break;
                default:
                    prefab = physicsHurtEffect;
                    break;
            }
            AuditFightManager.Instance.CreateEffect(prefab, transform.position, transform.rotation * new Quaternion(0, 0.5f, 0, 0));
            AuditSoundManager.Instance.PlayHurtEffect(type, 0.6f);
            // HP can drop below zero before the clamp below, e.g. 10 HP hit for 15 becomes -5 and
            // then 0. The HP report and the bar are refreshed before that clamp.
            CurrentHp -= value;
            SendRoleHPChanged();
            UpdateHpBoard();
            if (CurrentHp <= 0)
            {
                CurrentHp = 0;
                Dead();
            }
        }

        private bool CanAttack()
        {
            // Real-time mode is gated by the cooldown time and turn-based mode by the one-swing
            // flag; any other fight type cannot attack.
            switch (fightType)
            {
                case AuditGameFightType.RTGame:
                    return nextAttackTime <= Time.time;
                case AuditGameFightType.TBGame:
                    return tbCanAttack;
            }
            return false;
        }

        private void Attack()
        {
            // The cooldown or the turn flag is used up first, so the next frame cannot start
            // another swing. stayTime then freezes movement for attackDuration, and the hit itself
            // comes later in DelayAttack, attackDelay seconds on.
            if (target == null || target.IsDead())
            {
                return;
            }
            if (!CanAttack())
            {
                return;
            }
            switch (fightType)
            {
                case AuditGameFightType.RTGame:
                    nextAttackTime = Time.time + attackInterval;
                    break;
                case AuditGameFightType.TBGame:
                    tbCanAttack = false;
                    break;
            }
            stayTime = Time.time + attackDuration;
            if (archer)
            {
                PlayAnimate(animSkill);
                AuditFightManager.Instance.CreateEffect(skillEffect, transform.position, transform.rotation * new Quaternion(0, 0.5f, 0, 0));
            }
            else
            {
                PlayAnimate(animAttack);
                // Invoke looks methods up by their name string, so ShowAttakEffect and DelayAttack
                // must keep these exact names.
                Invoke("ShowAttakEffect", attackEffectShowDuration);
            }
            Invoke("DelayAttack", attackDelay);
        }

        private void ShowAttakEffect()
        {
            AuditFightManager.Instance.CreateEffect(attackEffect, transform.position, transform.rotation * new Quaternion(0, 0.5f, 0, 0));
        }

        [Beebyte.Obfuscator.Skip]
        private void DelayAttack()
        {
            // Runs attackDelay seconds after Attack. Either side may have died in that gap, so
            // both are checked again before the hit. Archers launch a projectile that deals magic
            // damage on arrival; melee roles deal physical damage at once.
            if (target == null || target.IsDead() || IsDead())
            {
                return;
            }
            if (archer)
            {
                AuditFlyItem flyItem = AuditFightManager.Instance.CreateFlyItem(skillFlyItem, transform.position, transform.rotation);
                System.Action action = null;
                // In turn-based mode this callback ends the archer's turn when the projectile
                // stops; real-time mode passes none.
                if (fightType == AuditGameFightType.TBGame)
                {
                    action = TBTurnEnd;
                }
                flyItem.Init(this, target, AuditDamageType.magic, attack, action);
            }
            else
            {
                target.Damage(attack, AuditDamageType.physics);
            }
            // A melee turn goes on by walking home, and the Back state ends it.
            if (fightType == AuditGameFightType.TBGame && !archer)
            {
                tbState = TBRoleState.Back;
            }
        }

        private void CloseToTarget()
        {
            // Real-time approach: a straight step of moveSpeed units per second toward the
            // target's current position, without turning the role.
            PlayAnimate(animRun);
            float dis = moveSpeed * Time.deltaTime;
            Vector3 currentPos = transform.position;
            Vector3 nextPos = Vector3.MoveTowards(currentPos, target.transform.position, dis);
            transform.position = nextPos;
        }

        private void CloseToTargetTB()
        {
            PlayAnimate(animRun);
            // Turn-based approach at a fixed 100 units per second toward a spot at the target's x
            // and height 0, offset on z by attackDistance toward z = 0. A target at z 5 with
            // distance 2 gives z 3; one at z -5 gives z -3.
            float dis = 100.0f * Time.deltaTime;
            Vector3 currentPos = transform.position;
            Vector3 targetPos = new Vector3(target.transform.position.x, 0, 0);
            if (target.transform.position.z > 0)
            {
                targetPos.z = target.transform.position.z - attackDistance;
            }
            else
            {
                targetPos.z = target.transform.position.z + attackDistance;
            }
            Vector3 nextPos = Vector3.MoveTowards(currentPos, targetPos, dis);
            transform.position = nextPos;
        }

        private void MoveBackTB()
        {
            PlayAnimate(animRun);
            float dis = 100.0f * Time.deltaTime;
            Vector3 currentPos = transform.position;
            // The role faces home each frame while it walks back at the same fixed speed.
            transform.LookAt(bornPos);
            Vector3 nextPos = Vector3.MoveTowards(currentPos, bornPos, dis);
            transform.position = nextPos;
        }

        // Update is called once per frame
        void Update()
        {
            // Dead roles do nothing; otherwise fightType picks the per-frame logic.
            if(IsDead())
            {
                return;
            }
            switch (fightType)
            {
                case AuditGameFightType.RTGame:
                    RTUpdate();
                    break;
                case AuditGameFightType.TBGame:
                    TBUpdate();
                    break;
            }
        }

        private void RTUpdate()
        {
            // Bosses stand still. A new target is requested only when the current one is missing
            // or dead, and with none the role idles. Within attackDistance it calls Attack, which
            // waits out the cooldown without moving; otherwise it steps closer.
            if (boss)
            {
                return;
            }
            if (Time.time < stayTime)
            {
                return;
            }
            if (target == null || target.IsDead())
            {
                target = AuditFightManager.Instance.FindTarget(this);
            }
            if (target == null)
            {
                PlayAnimate(animStand);
                return;
            }
            if (Vector3.Distance(transform.position, target.transform.position) <= attackDistance)
            {
                Attack();
            }
            else
            {
                CloseToTarget();
            }
        }

        private void TBUpdate()
        {
            // Runs only during this role's own turn, and never for bosses.
            if (!inTurn || boss)
            {
                return;
            }
            if (Time.time < stayTime)
            {
                return;
            }
            switch (tbState)
            {
                case TBRoleState.CloseTarget:
                    CloseToTargetTB();
                    // The switch to Attack measures against the target's born position, not where
                    // it stands now, with 0.5 of slack.
                    if (Vector3.Distance(transform.position, target.GetBornPos()) <= attackDistance + 0.5f)
                    {
                        tbState = TBRoleState.Attack;
                    }
                    break;
                case TBRoleState.Attack:
                    // Called every frame in this state, but after the first swing tbCanAttack is
                    // false and Attack returns. The state is left through DelayAttack (melee) or
                    // the projectile's TBTurnEnd callback (archer).
                    Attack();
                    break;
                case TBRoleState.Back:
                    MoveBackTB();
                    // Within 0.1 of home the role faces a point on the x axis at its own x, plays
                    // stand and ends the turn.
                    if (Vector3.Distance(transform.position, bornPos) <= 0.1f)
                    {
                        Vector3 forward = new Vector3(transform.position.x, 0, 0);
                        transform.LookAt(forward);
                        PlayAnimate(animStand);
                        TBTurnEnd();
                    }
                    break;
            }
        }

        public void StartTBAttack(System.Action callback)
        {
            // Opens this role's turn; TBTurnEnd runs callback when the turn finishes. The flags
            // are set before the target search so that, when no living target is found, TBTurnEnd
            // clears them and hands control straight back through the callback.
            attackCallback = callback;
            if (archer)
            {
                tbState = TBRoleState.Attack;
            }
            else
            {
                tbState = TBRoleState.CloseTarget;
            }
            inTurn = true;
            tbCanAttack = true;
            target = AuditFightManager.Instance.FindTarget(this);
            if (target == null || target.IsDead())
            {
                TBTurnEnd();
            }
        }

        private void TBTurnEnd()
        {
            // Resets all turn state, then runs the stored callback. The callback is kept, so each
            // later TBTurnEnd runs it again.
            tbState = TBRoleState.Null;
            inTurn = false;
            tbCanAttack = false;
            target = null;
            if (attackCallback != null)
            {
                attackCallback();
            }
        }

        void OnDestroy()
        {
            if (hpBoard)
            {
                // Hands the head HP board back to the fight manager when the role is destroyed.
                AuditFightManager.Instance.RemoveUI(hpBoard);
            }
        }

        public void SendRoleHPChanged()
        {
            // Only the turn-based fight keeps the HP totals it reports.
            if (fightType != AuditGameFightType.TBGame)
            {
                return;
            }
            // The flag is true for a role on the player's team.
            AuditTBFight.Instance.SendRoleHPChanged(teamId == AuditFightManager.Instance.playerTeam);
        }
    }
}
