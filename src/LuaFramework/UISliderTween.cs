/*
 * Animates a horizontal filled Image as a progress bar, with an optional number of full laps
 * before it settles on a target fill. Init stores the speed and the two script callbacks.
 * SetSlider or AddPercent then start the tween. FixedUpdate advances the fill after a short delay
 * and calls the per-lap callback each time a lap finishes. When the component is disabled,
 * OnDisable snaps the fill to the target and calls the finish callback. Disabling can happen here
 * through FixedUpdate or Clear, or from outside.
 */
using LuaInterface;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace LuaFramework
{
    public class UISliderTween : View
    {
        private Image m_imageSlider;
        private float m_speed;
        private bool m_nextUpdate;
        private int m_delayFrame;
        /// <summary>
        /// FixedUpdate returns early until this many ticks have passed since SetSlider. Only
        /// SetSlider resets the counter, so AddPercent doesn't cause another delay.
        /// </summary>
        private const int DelayFrame = 2;
        private float m_currentPercent;
        private float m_targetPercent;
        private int m_loopNum;
        public LuaFunction m_onFinishTween;
        public LuaFunction m_onFinishOwnSlider;

        private void Awake()
        {
            m_imageSlider = GetComponent<Image>();
            if (null == m_imageSlider)
            {
                Util.LogError("UISliderTween.Awake,不存在Image组件，obj:" + gameObject.name);
            }
            else
            {
                // The fill is forced to a horizontal fill from the left, so fillAmount shows
                // progress.
                if (m_imageSlider.type != Image.Type.Filled)
                {
                    m_imageSlider.type = Image.Type.Filled;
                    m_imageSlider.fillMethod = Image.FillMethod.Horizontal;
                    m_imageSlider.fillOrigin = 0; // left to right

                }
            }
            enabled = false;
        }
        /// <summary>
        /// Leaves the component disabled. A tween starts only with SetSlider or AddPercent.
        /// </summary>
        public void Init(float speed, LuaFunction onSliderTween,LuaFunction onSliderTweenEnd)
        {
            m_speed = speed;
            m_onFinishOwnSlider = onSliderTween;
            m_onFinishTween = onSliderTweenEnd;
            enabled = false;
        }

        /// <summary>
        /// Only the target is clamped to between 0 and 1. The start value is drawn straight away,
        /// and SetSlider caps it at 1.
        /// </summary>
        public void SetSlider(float currentPercent, float targetPercent, int loopNum)
        {
            if (targetPercent > 1.0f)
            {
                targetPercent = 1.0f;
            }
            else if (targetPercent < 0.0f)
            {
                targetPercent = 0.0f;
            }
            m_currentPercent = currentPercent;
            m_targetPercent = targetPercent;
            m_loopNum = loopNum;
            if (m_loopNum > 0)
            {
                m_nextUpdate = true;
            }
            m_delayFrame = 0;
            SetSlider();
            enabled = true;
        }

        public void SetPercent( float percent)
        {
            m_currentPercent = percent;
            this.SetSlider();
        }

        public void AddPercent(float targetPercent, int loopNum)
        {
            if (targetPercent > 1.0f )
            {
                targetPercent = 1.0f;
            }
            else if (targetPercent < 0.0f)
            {
                targetPercent = 0.0f;
            }
            m_targetPercent = targetPercent;
            // Laps are added to any laps still left, so calling this again extends the current
            // run.
            m_loopNum += loopNum;
            if (m_loopNum > 0)
            {
                m_nextUpdate = true;
            }
            enabled = true;
        }

        /// <summary>
        /// 多次调用该方法后必须要调用clear方法，否无法控制stop
        /// </summary>
        public void Clear()
        {
            // The target is drawn first. If the component was enabled, disabling then runs
            // OnDisable with the target now 0: the bar redraws empty and the finish callback is
            // called.
            m_currentPercent = m_targetPercent;
            this.SetSlider();
            m_loopNum = 0;
            m_targetPercent = 0.0f;
            m_currentPercent = 0.0f;
            enabled = false;
        }

        void FixedUpdate()
        {
            m_delayFrame++;
            if (UISliderTween.DelayFrame > m_delayFrame)
            {
                return;
            }
            if (m_loopNum > 0)
            {
                // While laps remain, the fill moves twice as fast as it does afterwards. For
                // example, with a speed of 0.5 and a fixed step of 0.02, each tick adds 0.02, so a
                // lap takes 50 ticks.
                m_currentPercent += Time.fixedDeltaTime * m_speed * UISliderTween.DelayFrame;
                if (m_currentPercent >= 1.0f)
                {
                    // When a lap reaches 1, the full bar stays on screen for one tick. On the next
                    // tick the lap is counted, the fill resets to 0 and the per-lap callback is
                    // called.
                    if (m_nextUpdate)
                    {
                        m_currentPercent = 1.0f;
                        m_nextUpdate = false;
                    }
                    else
                    {
                        m_loopNum--;
                        m_currentPercent = 0;
                        if (null != m_onFinishOwnSlider)
                        {
                            m_onFinishOwnSlider.Call();
                        }
                        m_nextUpdate = true;
                    }
                }
            }
            else
            {
                // A fill left at exactly 1 wraps to 0, so a final run up to the target starts from
                // an empty bar.
                if (m_currentPercent == 1.0f)
                {
                    m_currentPercent = 0.0f;
                }
                m_currentPercent += Time.fixedDeltaTime * m_speed;
            }
            this.SetSlider();
            // Done once no loops remain and the target is reached; OnDisable snaps the fill and
            // calls the finish callback.
            if (m_loopNum <= 0 && m_currentPercent >= m_targetPercent)
            {
                enabled = false;
            }
        }

        private void SetSlider()
        {
            if (m_currentPercent > 1.0f)
            {
                m_currentPercent = 1.0f;
            }
            m_imageSlider.fillAmount = m_currentPercent;
        }

        /// <summary>
        /// This also runs when the GameObject is deactivated. The finish callback is called then
        /// too, even if the target wasn't reached.
        /// </summary>
        private void OnDisable()
        {
            this.enabled = false;
            m_currentPercent = m_targetPercent;
            this.SetSlider();
            if (null != m_onFinishTween)
            {
                m_onFinishTween.Call();
            }
        }
    }
}
