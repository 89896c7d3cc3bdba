/*
 * Counts a Text label's number up or down to a target, one fixed-time tick at a time, and pulses
 * the label's scale as it goes. StartNumberTween sets the start value, target and base interval,
 * then enables the component. FixedUpdate then moves the value by the current step each interval.
 * SetStep moves through a table of step sizes: it grows the step while the gap is large and
 * shrinks it near the end, and lengthens the interval for big steps. The component turns itself
 * off once the target is reached or passed, and the label then shows the exact target.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LuaFramework
{
    public class UINumberChangeTween : View
    {
        public static AnimationCurve m_scaleCurve = new AnimationCurve(new Keyframe(0,0.8f), new Keyframe(0.3f, 1.3f), new Keyframe(0.6f,1.0f));

        Text m_label;

        int m_oldNum;

        int m_targetNumber;

        float m_fInitialSpaceTime;

        float m_fSpaceTime;

        float m_count;

        int m_step;

        int m_nCurStepIndex;

        int[] m_nAllStep;

        int m_ChangeWard;

        float m_StartTime;

        void Awake()
        {

            // The step sizes go up by about ten times at each index. Only SetStep moves the index,
            // and it is kept between 0 and the last entry.
            m_nAllStep = new int[] { 1,11, 111, 1111, 11111, 111111 };
            // The component stays idle until StartNumberTween enables it.
            this.enabled = false;
        }

        /// <summary>
        /// nOldNum等于0时，从文本中读取原值
        /// </summary>
        /// <param name="num">目标值</param>
        /// <param name="nOldNum">原值</param>
        /// <param name="fSpaceTime">每次变化的间隔时间</param>
        public void StartNumberTween(int num, int nOldNum, float fSpaceTime)
        {
            m_label = GetComponent<Text>();
            if (m_label == null)
            {
                this.enabled = false;
                return;
            }
            // A start value of 0 can't be passed directly, because 0 means "read the start value
            // from the label".
            if (nOldNum != 0)
            {
                m_oldNum = nOldNum;
            }
            else
            {
                // If the label already shows the target, the method returns without enabling, so
                // no tween or callback runs.
                if (m_label.text.Equals(num.ToString()))
                    return;
                try
                {
                    // If the text doesn't parse, TryParse sets m_oldNum to 0 and counting starts
                    // from zero.
                    int.TryParse(m_label.text, out m_oldNum);
                }
                catch
                {
                }   
            }

            if (num >= m_oldNum)
            {
                m_ChangeWard = 1;
            }
            else
            {
                m_ChangeWard = -1;
            }
            m_fInitialSpaceTime = fSpaceTime;
            m_fSpaceTime = fSpaceTime;
            m_targetNumber = num;
            m_count = 0.0f;
            m_step = 1;
            m_nCurStepIndex = 0;
            m_StartTime = Time.realtimeSinceStartup;
            
            this.enabled = true;
        }

        void FixedUpdate()
        {
            m_count += Time.fixedDeltaTime;
            if (m_count >= m_fSpaceTime)
            {
                // If the remaining gap is smaller than one step, the step is reduced before
                // moving, so the value lands close to the target. For example, at 456 with a
                // target of 500 and a step of 111, the step drops to 11.
                int remain = Mathf.Abs(m_targetNumber - m_oldNum) / m_step;
                if (remain < 1)
                {
                    SetStep(true);
                }
                m_oldNum += m_step * m_ChangeWard;
                m_label.text = m_oldNum.ToString();
                // The curve's last key is at 0.6 s and holds 1.0, so the scale pulse only shows
                // during the first 0.6 s of real time.
                transform.localScale = m_scaleCurve.Evaluate(Time.realtimeSinceStartup - m_StartTime) * Vector3.one;
                m_count = 0.0f;
                // The step grows only while at least 22 steps remain. For example, going from 0 to
                // 500: 1, then 12 with a step of 11, then 123 with a step of 111.
                remain = Mathf.Abs(m_targetNumber - m_oldNum) / (11 * m_step);
                if (remain > 1)
                {
                    SetStep(false);
                }
            }
            // This check runs on every tick, not just on interval ticks. It also snaps the text to
            // the exact target in case the last step went past it.
            if ((m_ChangeWard == 1 && m_oldNum >= m_targetNumber ) || (m_ChangeWard == -1 && m_oldNum <= m_targetNumber))
            {
                transform.localScale = Vector3.one;
                m_label.text = m_targetNumber.ToString();
                this.enabled = false;
            }
        }
#region 添加变化步长 用来加载向目标值变化时忽然降低数值的问题
        private void SetStep(bool isDown)
        {
            if (isDown)
            {
                int remain ;
                --m_nCurStepIndex;
                if (m_nCurStepIndex < 0)
                {
                    m_nCurStepIndex = 0;
                }
                // The method calls itself to go down more than one size at a time, until a step
                // fits the gap or index 0 is reached.
                remain = Mathf.Abs(m_targetNumber - m_oldNum) / m_nAllStep[m_nCurStepIndex];
                if (remain < 1 && m_nCurStepIndex > 0)
                {
                    SetStep(true);
                }
            }
            else
            {
                ++m_nCurStepIndex;
                int tLength = m_nAllStep.Length;
                if (m_nCurStepIndex >= tLength)
                {
                    m_nCurStepIndex = tLength - 1;
                }
                int remain = Mathf.Abs(m_targetNumber - m_oldNum)/m_nAllStep[m_nCurStepIndex];
                // If the larger step is bigger than the remaining gap, the index goes back one, so
                // the step size doesn't change.
                if (remain < 1)
                {
                    --m_nCurStepIndex;
                }
            }
            m_step = m_nAllStep[m_nCurStepIndex];
            // Larger steps use a longer interval. A step of 1111 or more waits 7 times the base
            // interval, and a step of 111 waits 5 times.
            if (m_step > 1000)
            {
                m_fSpaceTime = 7 * m_fInitialSpaceTime;
            }
            else if (m_step > 100)
            {
                m_fSpaceTime = 5 * m_fInitialSpaceTime;
            }
            else
            {
                m_fSpaceTime = m_fInitialSpaceTime;
            }
        }
#endregion
        /// <summary>
        /// StartNumberTween resets both values, so this only affects a tween that is already
        /// running. The new interval takes effect at the next SetStep call.
        /// </summary>
        public void  SetSpeed(int step,float countTime)
        {
            m_step = step;
            m_fInitialSpaceTime = countTime;
        }

        /// <summary>
        /// Stops the tween at once and shows the target number. The scale is left at whatever value
        /// it last had.
        /// </summary>
        public void SetClose()
        {
            if (m_label != null)
            {
                m_label.text = m_targetNumber.ToString();
            }
            this.enabled = false;
        }


    }
}
