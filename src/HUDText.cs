/*
 * Drives one floating HUD label on a UI Text. It pops the scale from 0 up to 2 and back to 1 over
 * the scale time, then fades the alpha to 0 while rising, until the duration has passed and IsEnd
 * reports true. An owner builds it from a spawned transform and calls Start once to zero the
 * scale. It then calls Update every frame and releases the transform once IsEnd is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDText
{
    private RectTransform mTransform;
    private Text mText;
    private float mScaleTime;
    private float mSpeed;
    private float mDuration;
    private float mStartTime;
    private bool mScaleFinished;

    private static float mStartScale = 0;
    private static float mEndScale = 2.0f;
    private static float mNormalScale = 1.0f;
    private float mScaleSize = 2.0f;
    private static int mTextSize = 24;
    private bool mEndFlag;

    public HUDText(Transform t, string content, int type, float scaleTime, float speed, float duration)
    {
        mTransform = t.GetComponent<RectTransform>();
        SMFontColor textColor = t.GetComponent<SMFontColor>();
        textColor.SetType(type);
        mText = t.GetComponent<Text>();
        mText.fontSize = mTextSize;
        mText.text = content;
        mScaleTime = scaleTime;
        mSpeed = speed;
        mDuration = duration;
        // Elapsed time is counted from construction, not from Start, so a label built earlier than
        // Start runs already partly aged.
        mStartTime = Time.time;
    }

    public HUDText(Transform t, string content, int type, float scaleTime, float speed, float duration, float scaleSize, int textSize)
    {
        mTransform = t.GetComponent<RectTransform>();
        SMFontColor textColor = t.GetComponent<SMFontColor>();
        textColor.SetType(type);
        mText = t.GetComponent<Text>();
        mText.fontSize = textSize;
        mText.text = content;
        mScaleTime = scaleTime;
        mSpeed = speed;
        mDuration = duration;
        mStartTime = Time.time;
        this.mScaleSize = scaleSize;
    }

    public void Start()
    {
        mTransform.localScale = new Vector3(mStartScale, mStartScale, mStartScale);
    }

    public void Update()
    {
        if (mTransform == null)
        {
            // A destroyed transform ends the label so the owner drops it instead of touching it
            // again.
            mEndFlag = true;
            return;
        }
        float diffTime = Time.time - mStartTime;
        if (diffTime > mDuration)
        {
            mEndFlag = true;
            return;
        }
        if (mScaleFinished)
        {
            float diffEndTime = diffTime - mScaleTime;
            // Fade progress spans the time left after the pop: with scale time 0.5 and duration 3,
            // at 1.75 s elapsed fadeTime is 1.25 / 2.5 = 0.5, giving alpha 0.5.
            float fadeTime = diffEndTime / (mDuration - mScaleTime);
            Color c = mText.color;
            c.a = Mathf.Lerp(1, 0, fadeTime);
            mText.color = c;
            Vector3 pos = mTransform.anchoredPosition3D;
            pos.y += mSpeed * Time.deltaTime;
            mTransform.anchoredPosition3D = pos;
        }
        else
        {
            if (diffTime > mScaleTime)
            {
                mScaleFinished = true;
                mTransform.localScale = Vector3.one;
            }
            float bigTime = mScaleTime / 2;
            // A scale time of 0 skips the pop entirely and keeps the divisions below from dividing
            // by zero.
            if (bigTime == 0)
            {
                mScaleFinished = true;
                mTransform.localScale = Vector3.one;
                return;
            }
            if (diffTime <= bigTime)
            {
                // The first half grows 0 to 2: with scale time 0.5 the half is 0.25, so at 0.125 s
                // the scale is 1; the second half shrinks 2 to 1, giving 1.5 at 0.375 s.
                float scaleTime = diffTime / bigTime;
                float scale = Mathf.LerpUnclamped(mStartScale, mEndScale, scaleTime);
                mTransform.localScale = new Vector3(scale, scale, scale);
            }
            else
            {
                float scaleTime = (diffTime - bigTime) / bigTime;
                float scale = Mathf.Lerp(mEndScale, mNormalScale, scaleTime);
                mTransform.localScale = new Vector3(scale, scale, scale);
            }
        }
    }

    public bool IsEnd()
    {
        return mEndFlag;
    }

    public Transform GetTransform()
    {
        if (mTransform == null)
        {
            return null;
        }
        return mTransform;
    }

    public void Up()
    {
        // Ageing by 0.3 s and rising by speed times 0.3 places the label where it would be 0.3 s
        // later, so repeated calls also shorten its remaining life.
        mStartTime -= 0.3f;
        Vector3 pos = mTransform.anchoredPosition3D;
        pos.y += mSpeed * 0.3f;
        mTransform.anchoredPosition3D = pos;
    }
}
