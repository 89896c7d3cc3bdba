/*
 * Moves a projectile effect toward a target role and applies damage when it arrives. Init stores
 * the damage data and spawns the effect object from effectPrefab. Update then moves that effect,
 * not this object's own transform, across the x-z plane until it is within 3 units, hits unless
 * the attacker has died, and calls Stop. Stop runs the end callback, then returns the effect and
 * this item to the fight manager.
 */
using UnityEngine;

namespace AuditGame
{
    public class AuditFlyItem : MonoBehaviour
    {
        public float speed;
        public GameObject effectPrefab;

        private AuditFightRole attacker;
        private AuditFightRole attackTarget;
        private AuditEffect effect;
        private AuditDamageType damageType;
        private int damageValue;
        private System.Action attackEndCallback;

        public void Init(AuditFightRole att, AuditFightRole target, AuditDamageType type, int damage, System.Action callback)
        {
            attacker = att;
            damageType = type;
            damageValue = damage;
            attackTarget = target;
            attackEndCallback = callback;
            effect = AuditFightManager.Instance.CreateEffect(effectPrefab, transform.position, transform.rotation * new Quaternion(0, 0.5f, 0, 0));
        }

        private void Stop()
        {
            if (attackEndCallback != null)
            {
                attackEndCallback();
            }
            AuditFightManager.Instance.RemoveEffect(effect);
            attackTarget = null;
            effect = null;
            AuditFightManager.Instance.RemoveFlyItem(this);
        }

        private void CloseToTarget()
        {
            float dis = speed * Time.deltaTime;
            Vector3 currentPos = effect.transform.position;
            Vector3 nextPos = Vector3.MoveTowards(currentPos, attackTarget.transform.position, dis);
            // Height is held constant, so the projectile flies level even when the target sits
            // higher or lower.
            nextPos.y = currentPos.y;
            effect.transform.position = nextPos;
        }

        // Update is called once per frame
        void Update()
        {
            // A missing or dead target ends the flight without damage, but the end callback still
            // runs.
            if (attackTarget == null || attackTarget.IsDead())
            {
                Stop();
                return;
            }
            Vector2 selfPos = new Vector2(effect.transform.position.x, effect.transform.position.z);
            Vector2 targetPos = new Vector2(attackTarget.transform.position.x, attackTarget.transform.position.z);
            // Distance ignores height; e.g. 2 apart on x and 2 on z gives about 2.83, inside the
            // 3-unit hit range.
            float dis = Vector2.Distance(selfPos, targetPos);
            if (dis <= 3)
            {
                if (!attacker.IsDead())
                {
                    attackTarget.Damage(damageValue, damageType);
                }
                Stop();
            }
            else
            {
                CloseToTarget();
            }
        }
    }
}
