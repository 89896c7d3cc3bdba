/*
 * Drives a fight role through timed actions that FixedUpdate advances each physics step: moving,
 * turning, knockback (Repel), delayed teleport and a death timer. Position changes act on the
 * parent transform, while turning, animation and outline act on this object. Moving and knockback
 * keep z within -70 to 70. Effects are spawned through FightGameObjectManager with the ID set by
 * SetObjID. SetSpeed's game speed scales the turn rate and the knockback and teleport timers.
 */
using UnityEngine;
using LuaFramework;

namespace LuaFramework
{
    public class RoleBehaviour : View
    {
        /// <summary>
        /// Numeric values match FightRoleType; only Summoner changes behaviour, in DieUpdate.
        /// </summary>
        private enum RoleType
        {
            Castle = 1,
            Normal = 2,
            Summoner = 3,
        }

        public delegate void Func(object obj);
        public Func[] Funcs;
        public object[] Functions;

        /// <summary>
        /// Calls each delegate with its index as the argument; a null entry throws.
        /// </summary>
        public void Oberver()
        {
            for (int n = 0; n < Funcs.Length; n++)
            {
                Func func = Funcs[n];
                func(n);
            }
        }

        public void Oberver2()
        {
            // Each entry must be a Func, otherwise the cast throws InvalidCastException.
            for (int n = 0; n < Functions.Length; n++)
            {
                Func func = (Func)Functions[n];
                func(n);
            }
        }

        private bool mIsDestroyed = false;

        public int FightRoleType
        {
            get;
            set;
        }

        /// <summary>
        /// Move, knockback and teleport all write the parent position in this order, so in a step
        /// where more than one is active, the later one decides where the role ends up.
        /// </summary>
        void FixedUpdate()
        {
            MoveToUpdate();
            RotateToUpdate();
            RepelUpdate();
            TeleportUpdate();
            DieUpdate();
        }

        public void SetOutLine(float outLine)
        {
            // Includes inactive children. Renderer.material gives each renderer its own material
            // copy, so the shared material stays unchanged; only the first material slot is set.
            Renderer[] renders = transform.gameObject.GetComponentsInChildren<Renderer>(true);
            for (int n = 0; n < renders.Length; n++)
            {
                renders[n].material.SetFloat("_Outline", outLine);
            }
        }

        public void MoveTo(float x, float y, float z, float speed)
        {
            // Only x and z of the target count; MoveToUpdate keeps the current height.
            mMovingTarget = new Vector3(x, y, z);
            mMovingSpeed = speed;
            mMovingStart = transform.parent.position;
            mIsMoving = true;
        }

        public void StopMove()
        {
            mIsMoving = false;
        }

        /// <summary>
        /// Returns true while a move is still running and false once it has stopped.
        /// </summary>
        public bool IsMoveEnd()
        {
            return mIsMoving;
        }

        private bool mIsMoving = false;
        private Vector3 mMovingStart;
        private Vector3 mMovingTarget;
        private float mMovingSpeed;
        private void MoveToUpdate()
        {
            if (!mIsMoving)
            {
                return;
            }
			// Speed is in units per second and is not scaled by game speed; for example, speed 5
			// with a fixed step of 0.02 s moves up to 0.1 units per step.
			float step = mMovingSpeed * Time.fixedDeltaTime;
            Vector3 startPosition = transform.parent.position;
            Vector3 endPosition = Vector3.MoveTowards(startPosition, mMovingTarget, step);
            // MoveTowards steps along the 3D line to the target, so when heights differ, the
            // horizontal progress per step is smaller than step.
            endPosition.y = startPosition.y;
            if (endPosition.z > 70)
            {
                endPosition.z = 70;
            }
            else if (endPosition.z < -70)
            {
                endPosition.z = -70;
            }
            transform.parent.position = endPosition;

						// Compares the parent, which is what moves, with the target at the kept
						// height and within the z limits.
						if (endPosition == new Vector3(mMovingTarget.x, endPosition.y, Mathf.Clamp(mMovingTarget.z, -70, 70)))
						{
							StopMove();
						}
        }

        private bool mIsRepeling = false;
        private Vector3 mRepelStart;
        private Vector3 mRepelMid;
        private Vector3 mRepelTarget;
        private float mRepelSpeed;
        private float mRepelDuration;
        private float mRepelStartTime;
        public void Repel(float height, float length, float duration)
        {
            mIsRepeling = true;
            mRepelStart = transform.parent.position;
            // The arc peaks halfway along z at the given height and lands at the start height; a
            // negative length pushes toward negative z.
            mRepelMid = new Vector3(mRepelStart.x, mRepelStart.y + height, mRepelStart.z + length/2);
            if (mRepelMid.z > 70)
            {
                mRepelMid.z = 70;
            }
            else if (mRepelMid.z < -70)
            {
                mRepelMid.z = -70;
            }
            mRepelTarget = new Vector3(mRepelStart.x, mRepelStart.y, mRepelStart.z + length);
            if (mRepelTarget.z > 70)
            {
                mRepelTarget.z = 70;
            }
            else if (mRepelTarget.z < -70)
            {
                mRepelTarget.z = -70;
            }
            mRepelDuration = duration;
            mRepelStartTime = Time.time;
            // Speed covers the straight-line size of the push; for example, height 2, length 4 and
            // duration 0.5 give sqrt(20)/0.5, about 8.94 units per second.
            mRepelSpeed = Mathf.Sqrt(Mathf.Pow(length, 2) + Mathf.Pow(height, 2))/(duration);
        }


        private void RepelUpdate()
        {
            if (!mIsRepeling)
            {
                return;
            }
            Vector3 target = mRepelTarget;
        // For the first half of the game-scaled duration the role heads for the peak, then for the
        // landing point; if the peak is not reached by then, the path cuts across.
        if (GetTimeGap(mRepelStartTime) < mRepelDuration / 2)
            {
                target = mRepelMid;
            }
			float step = mRepelSpeed * Time.fixedDeltaTime;
            Vector3 startPosition = transform.parent.position;
            Vector3 endPosition = Vector3.MoveTowards(startPosition, target, step);

            transform.parent.position = endPosition;
            // Unity's Vector3 == is approximate, so arriving within a tiny distance of the landing
            // point ends the push.
            if (transform.parent.position == mRepelTarget)
            {
                StopRepel();
            }
        }

        public void StopRepel()
        {
            if (mIsRepeling)
            {
                // Snaps to the landing point only when a push was running, so an interrupted
                // knockback still ends where it would have landed.
                transform.parent.position = mRepelTarget;
            }
            mIsRepeling = false;
        }

        private bool mIsTeleport = false;
        private float mTeleportStartTime;
        private float mTeleportDelayTime;
        private Vector3 mTeleportPosition;
        private string mTeleportEffectName;
        private float mTeleportEffectDuration;
        public void Teleport(float delay, float x, float y, float z, string effectName, int rootType, float effectDuration)
        {
            mTeleportEffectDuration = effectDuration;
            mTeleportEffectName = effectName;
            mIsTeleport = true;
            mTeleportDelayTime = delay;
            mTeleportPosition = new Vector3(x, y, z);
            mTeleportStartTime = Time.time;
            // A first effect is spawned at once with the caller's root type; the jump and a
            // second, world-rooted effect follow after the delay.
            FightGameObjectManager.GetInstance().SpwanEffectInFightRole(mID, mTeleportEffectName, (EffectRootType)rootType, mTeleportEffectDuration, false, 0, 0, 0);
        }

        private void TeleportUpdate()
        {
            if (!mIsTeleport)
            {
                return;
            }
            // The delay is measured in game-scaled time; for example, delay 1 at game speed 2
            // fires after 0.5 real seconds.
            if (GetTimeGap(mTeleportStartTime) >= mTeleportDelayTime)
            {
                transform.parent.position = mTeleportPosition;
                FightGameObjectManager.GetInstance().SpwanEffectInFightRole(mID, mTeleportEffectName, EffectRootType.RootWorld, mTeleportEffectDuration, false, 0, 0, 0);
                mIsTeleport = false;
            }
        }

        public void StopTeleport()
        {
            // Cancels a pending jump; the effect already spawned by Teleport is not removed.
            mIsTeleport = false;
        }

        private bool mIsRotating = false;
        private Vector3 mRotatingStart;
        private Vector3 mRotatingTarget;
        private float mRotatingSpeed;
        public void RotateTo(Vector3 targetPos, float speed)
        {
            // targetPos holds Euler angles in degrees, not a position.
            mRotatingTarget = targetPos;
            mRotatingSpeed = speed;
            mRotatingStart = this.transform.eulerAngles;
            mIsRotating = true;
        }

        public bool IsRotateEnd()
        {
            return mIsRotating;
        }

        private void RotateToUpdate()
        {
            if (!mIsRotating)
            {
                return;
            }
            // Each axis moves a fixed fraction from the current angles toward the target, scaled by
            // game speed.
            Vector3 now = this.transform.eulerAngles;
            // Lerp clamps its fraction to 1. For example, fixed step 0.02, speed 5 and game speed
            // 1 give 0.1, so each step covers a tenth of the remaining angle.
            float x = Mathf.Lerp(now.x, mRotatingTarget.x, Time.fixedDeltaTime * mRotatingSpeed * mGameSpeed);
            float y = Mathf.Lerp(now.y, mRotatingTarget.y, Time.fixedDeltaTime * mRotatingSpeed * mGameSpeed);
            float z = Mathf.Lerp(now.z, mRotatingTarget.z, Time.fixedDeltaTime * mRotatingSpeed * mGameSpeed);
            this.transform.eulerAngles = new Vector3(x, y, z);
            // A step that no longer turns also ends the turn: float angles stop a few millionths of
            // a degree short of the target.
            if (this.transform.eulerAngles == mRotatingTarget || this.transform.eulerAngles == now)
            {
                mIsRotating = false;
            }
        }

        private bool mIsDead = false;
        private float mDeadStartTime;
        private float mDeadDelayTime;
        private bool mIsBossDead = false;

        /// <summary>
        /// 死亡
        /// </summary>
        /// <returns></returns>
        public int Die(string effectName, bool isBoss, int rootType, float duration, float missTime, string aniName, string rolePath
			, float speed, WrapMode mode, string rewardEffect)
        {
            StopMove();
            StopRepel();
            StopTeleport();
			TransparentModel transModel = this.GetComponent<TransparentModel>();
			// Resume is called on a TransparentModel on this object when one is present.
			if (transModel != null)
			{
				transModel.Resume();
			}

			//死亡时光效
            mIsDead = true;
            mDeadStartTime = Time.time;
            // missTime is in real seconds; unlike the knockback and teleport timers, it is not
            // scaled by game speed.
            mDeadDelayTime = missTime;
            mIsBossDead = isBoss;
        if (!string.IsNullOrEmpty(effectName))
        {
            FightGameObjectManager.GetInstance().SpwanEffectInFightRole(mID, effectName, (EffectRootType)rootType, duration, false, 0, 0, 0);
        }

        int effectID = -1;
        if (!string.IsNullOrEmpty(rewardEffect))
        {
            // The return value is this reward effect's ID, or -1 when rewardEffect is empty; the
            // death effect's ID is not returned.
            effectID = FightGameObjectManager.GetInstance().SpwanEffectInFightRole(mID, rewardEffect, (EffectRootType)rootType, duration, false, 0, 0, 0);
        }

        if (!string.IsNullOrEmpty(aniName))
        {
            PlayAni(aniName, mode, speed);
        }

        if (!string.IsNullOrEmpty(rolePath))
        {
            // rolePath names a child whose first child gets the same clip through
            // GameObjectTool.PlayAni.
            Transform childTrans = transform.FindChild(rolePath);
            if (childTrans != null && childTrans.childCount > 0)
            {
                Transform roleTrans = childTrans.GetChild(0);
                if (roleTrans != null)
                {
                    GameObjectTool.PlayAni(roleTrans.gameObject, aniName, speed, mode);
                }
            }
        }
        return effectID;
        }

        private void DieUpdate()
        {
            if (!mIsDead)
            {
                return;
            }
            // Example: Die at time 10 with missTime 1.5 finishes at the first step where Time.time
            // is at or after 11.5.
            if (Time.time - mDeadStartTime >= mDeadDelayTime)
            {
                StopDie();
                // Only summoners are released back to FightGameObjectManager; a direct StopDie
                // call skips this because it clears mIsDead first.
                if (FightRoleType == (int) RoleType.Summoner)
                {
                    FightGameObjectManager.GetInstance().SetFightRoleUsed(mID, false);
                }
            }
        }

        public void StopDie()
        {
            if (!mIsBossDead)
            {
               // A non-boss role is parked far off at (-200, -200, -200); a boss stays where it
               // died.
               this.transform.parent.position = new Vector3(-200, -200, -200);
            }
            mIsDead = false;
        }

        public void PlayAni(string aniName, WrapMode wrapMode, float fAniSpeed = 1.0f)
        {
            // Speed is capped at 2 with no lower bound, so 0 or negative values pass through.
            if (fAniSpeed > 2f) {
                fAniSpeed = 2f;
            }
            Animation ani = GetComponent<Animation>();
            // A missing Animation or clip name returns silently, leaving any current animation
            // playing.
            if (ani == null || ani[aniName] == null)
            {
                return;
            }
            // Stops every clip first so only the requested one plays.
            ani.Stop();

            AnimationState state = ani[aniName];
            state.wrapMode = wrapMode;
            state.speed = fAniSpeed;
            ani.Play(aniName);
        }

        /// <summary>
        /// Returns true while the named clip is still playing, and false when it is not or when
        /// there is no Animation.
        /// </summary>
        public bool IsPlayAniEnd(string aniName)
        {
            Animation ani = GetComponent<Animation>();
            if (ani == null)
            {
                return false;
            }
            return ani.IsPlaying(aniName);
        }

        public void StopAni()
        {
            Animation ani = GetComponent<Animation>();
            if (ani == null)
            {
                return;
            }
            ani.Stop();
        }

        public float GetAniTime(string aniName)
        {
            Animation ani = GetComponent<Animation>();
            if (ani == null || ani[aniName] == null)
            {
                return 0;
            }
            AnimationState state = ani[aniName];
            // Length in seconds at speed 1, not adjusted for state.speed.
            return state.length;
        }


        public AnimationState GetAnimationState(Animation ani, string aniName)
        {
            if (ani == null)
            {
                return null;
            }
            // The indexer gives null for an unknown clip name.
            return ani[aniName];
        }



        /// <summary>
        /// Used as the key in every FightGameObjectManager call; it is 0 until SetObjID runs.
        /// </summary>
        private int mID;

        public int GetObjID()
        {
            return mID;
        }

        public void SetObjID(int id)
        {
            mID = id;
        }

        protected void OnDestroy()
        {
            mIsDestroyed = true;
        }

        public void ReleaseEffect()
        {
            // Searches from the parent, including inactive children, so AutoDestroy components
            // anywhere under the parent are released.
            AutoDestroy[] autoDestroys = transform.parent.GetComponentsInChildren<AutoDestroy>(true);
            if (autoDestroys.Length > 0)
            {
                for (int n = 0; n < autoDestroys.Length; n++)
                {
                    AutoDestroy autoDestroy = autoDestroys[n];
                    autoDestroy.Release();
                }
            }
        }
        /// <summary>
        /// Clears the move, turn, teleport and death flags; a running knockback is left as is, and
        /// StopRepel ends it.
        /// </summary>
        public void Reset()
        {
            mIsDead = false;
            mIsTeleport = false;
            mIsRotating = false;
            mIsMoving = false;
        }

        /// <summary>
        /// Scales the turn fraction and GetTimeGap, but not the move or knockback step sizes, nor
        /// the death timer.
        /// </summary>
        private float mGameSpeed = 1f;
        public void SetSpeed(float speed)
        {
            mGameSpeed = speed;
        }


        /// <summary>
        /// Example: started at 10, now 11, game speed 2 gives 2.
        /// </summary>
        public float GetTimeGap(float time)
        {
            return (Time.time - time)  * mGameSpeed;
        }
    }
}
