/*
 * Keeps a static map from guide step ID to the GameObject for that step, so guide code can find
 * targets by ID. Entries come from Awake on components with a positive stepID, or from Register,
 * which adds the component when it is missing. Registering an ID again replaces the earlier
 * object. OnClick sends the ID to GuideManager.NextStep, while OnDestroy and Remove take entries
 * out.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;

/// <summary>
/// 新手引导
/// </summary>
public class MCGuideStep : MonoBehaviour
{
    public static Dictionary<int, GameObject> TotalStep = new Dictionary<int, GameObject>();
    public int stepID;

    void Awake()
    {
        // IDs of zero or below are never registered, and zero is the field's default.
        if (stepID > 0)
        {
            if (TotalStep.ContainsKey(stepID))
            {
                TotalStep[stepID] = gameObject;
            }
            else
            {
                TotalStep.Add(stepID, gameObject);
            }
        }
    }

	//返回RectTransform
	public static GameObject GetRT(int id)
	{
		// Unknown IDs return null instead of throwing.
		if (!TotalStep.ContainsKey(id))
		{
			return null;
		}
		return TotalStep[id];
	}

    public void OnClick()
    {
		Util.CallFunc( "GuideManager" , "NextStep", new object[1]{ stepID } );
    }
    void OnDestroy()
    {
        // Removes the entry by ID only while it still refers to this object.
        GameObject current;
        if (TotalStep.TryGetValue(stepID, out current) && current == gameObject)
            TotalStep.Remove(stepID);
    }

    public static void Register(int stepID, GameObject obj)
    {
        if (obj == null)
        {
            Debug.LogError("新手引导的obj对象为空,ID:" + stepID);
            return; 
        }
        MCGuideStep step = obj.GetComponent<MCGuideStep>();
        // A newly added component runs Awake inside AddComponent while stepID is still 0, so it
        // registers nothing there; the map is filled just below.
        if (step == null)
            step = obj.AddComponent<MCGuideStep>();
        step.stepID = stepID;
        if (TotalStep.ContainsKey(stepID))
        {
            TotalStep[stepID] = obj;
        }
        else
        {
            TotalStep.Add(stepID, obj);
        }
    }

    public static void Remove(int stepID)
    {
        GameObject obj = GetRT(stepID);
        if (obj != null)
        {
            MCGuideStep step = obj.GetComponent<MCGuideStep>();
            // Unity destroys the component at the end of the frame. Its OnDestroy then finds no
            // entry, or a different object, and leaves the map alone.
            Destroy(step);
            if (TotalStep.ContainsKey(stepID))
                TotalStep.Remove(stepID);
        }
    }

}
