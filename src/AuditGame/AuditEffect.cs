/*
 * Times a visual effect: each enable restarts its child particle system and sets a deadline
 * mDelTime seconds ahead. Once that deadline passes, FixedUpdate hands the effect to
 * AuditFightManager.RemoveEffect if autoDestory is set, and Stop does the same at once.
 */
using UnityEngine;

namespace AuditGame
{
    public class AuditEffect : MonoBehaviour
    {
        public float mDelTime = 0;
        private float endTime;
        private ParticleSystem ps;
        public bool autoDestory = true;

        private void Awake()
        {
            // Searches inactive children too; the particles stay stopped until OnEnable.
            ps = GetComponentInChildren<ParticleSystem>(true);
            if (ps)
            {
                ps.Stop(true);
            }
        }

        public void Stop()
        {
            AuditFightManager.Instance.RemoveEffect(this);
        }

        void OnEnable()
        {
            endTime = Time.time + mDelTime;
            if (ps)
            {
                ps.Play(true);
            }
        }

        void OnDisable()
        {
            if (ps)
            {
                ps.Stop();
            }
        }

        public void FixedUpdate()
        {
            if (autoDestory && Time.time >= endTime)
            {
                AuditFightManager.Instance.RemoveEffect(this);
            }
        }
    }
}
