/*
 * Re-pivots a scroll content RectTransform when its number of active children changes. Content
 * that fits inside the ScrollRect sits at the top or left, and content larger than it sits at the
 * bottom or right. Each LateUpdate sums the sizes of active children on the enabled axes and
 * compares the active count with the previous one.
 */
using UnityEngine;
using UnityEngine.UI;

public class MCAutoFill : MonoBehaviour {
    public bool vertical;
    public bool horizontal;
    public RectTransform content;
    public ScrollRect scrollRect;
    /// <summary>
    /// Read once in Start from the ScrollRect's sizeDelta, so later resizes are not seen.
    /// </summary>
    Vector2 scrollRectSize;
    int lastCount = 0;
    Vector3 lastContentPosition = Vector3.zero;
    bool isDirty = false;
    int dirtyCount = 0;
    int maxDirty = 2;

    void Start () {
        if (null != scrollRect) {
            RectTransform rectTransform = scrollRect.GetComponent<RectTransform>();
            scrollRectSize = rectTransform.sizeDelta;
        }
    }
	
	void LateUpdate () {
        if (null == content) {
            return;
        }

        if (null == scrollRect) {
            return;
        }

        int count = 0;
        float width = 0;
        float height = 0;
        for (int i = 0; i < content.childCount; ++i) {
            RectTransform rt = content.GetChild(i).GetComponent<RectTransform>();

            if (rt.gameObject.activeSelf) {
                if (vertical) {
                    height += rt.sizeDelta.y;
                }

                if (horizontal) {
                    width += rt.sizeDelta.x;
                }

                ++count;
            }
        }

        // Only a change in the active count triggers work; resizing children while the count stays
        // the same leaves the pivot alone.
        if (count == lastCount)
            return;
        lastContentPosition = content.anchoredPosition3D;
        if (vertical) {
            Vector2 pivot = content.pivot;
            // Example: viewport height 400 with children of 150 and 150 gives 300, so pivot y is
            // 1. A third active child makes 450, so pivot y becomes 0.
            if (height <= scrollRectSize.y) {
                pivot = new Vector2(pivot.x, 1);
            }
            else {
                pivot = new Vector2(pivot.x, 0);
            }
            content.pivot = pivot;
            content.anchoredPosition3D = lastContentPosition;
        }

        if (horizontal) {
            Vector2 pivot = content.pivot;
            if (width <= scrollRectSize.x) {
                pivot = new Vector2(0, pivot.y);
            }
            else {
                pivot = new Vector2(1, pivot.y);
            }
            content.pivot = pivot;
            content.anchoredPosition3D = lastContentPosition;
        }

        lastCount = count;
    }
   
}
