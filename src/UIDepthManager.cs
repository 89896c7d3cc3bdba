/*
 * Sets and reads the sorting order of an object's own Canvas, and applies a sorting order to every
 * renderer under a given object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// ui深度处理
/// </summary>
public class UIDepthManager : MonoBehaviour {
    public int order;
	// Use this for initialization
	void Start () {
	}

    public void SetUIDepth(int depth)
    {
        Canvas canvas = GetComponent<Canvas>();
        if (canvas == null)
        {
            // A Canvas added here gets a GraphicRaycaster so the object still receives UI pointer
            // events.
            canvas = gameObject.AddComponent<Canvas>();
            gameObject.AddComponent<GraphicRaycaster>();
        }

        // overrideSorting makes this canvas use its own sortingOrder instead of the parent
        // canvas's order.
        canvas.overrideSorting = true;
        canvas.sortingOrder = depth;
    }

    public void SetParticleDepth(GameObject go,int depth)
    {
        Renderer[] arrRenderer = go.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < arrRenderer.Length; ++i)
        {
            Renderer r = arrRenderer[i];
            r.sortingOrder = depth;
        }
    }

    public int GetUIDepth()
    {
        // Returns 0 when the object has no Canvas.
        int nDepth = 0;
        Canvas canvas = GetComponent<Canvas>();
        if(canvas != null)
        {
            nDepth = canvas.sortingOrder;
        }
        return nDepth;
    }
}
