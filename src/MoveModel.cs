using UnityEngine;

/// <summary>
/// Moves its object up and down with a count, as a pile or a gauge: the count, kept between
/// mMinCount and mMaxCount, gives a local height between the two that SetCount names for those
/// ends, and the object moves there at mSpeed units a second.
/// </summary>
public class MoveModel : MonoBehaviour
{
    public float mMinCount = 0f;
    public float mMaxCount = 1f;
    public float mSpeed = 1f;

    private float mTargetY;
    private bool mMoving;

    // The height of count: minY at mMinCount, maxY at mMaxCount.
    public void SetCount(float count, float minY, float maxY)
    {
        mTargetY = Mathf.Lerp(minY, maxY, Mathf.InverseLerp(mMinCount, mMaxCount, count));
        mMoving = true;
    }

    void Update()
    {
        if (!mMoving)
            return;
        Vector3 pos = transform.localPosition;
        pos.y = Mathf.MoveTowards(pos.y, mTargetY, mSpeed * Time.deltaTime);
        transform.localPosition = pos;
        mMoving = pos.y != mTargetY;
    }
}
