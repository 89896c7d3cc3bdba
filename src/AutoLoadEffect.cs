/*
 * Loads the effects named in effectName on Awake, puts each loaded object under the child at the
 * matching parentPaths entry and at the matching poss position, and collects it in mObjs. The
 * three arrays are parallel, and a length mismatch loads nothing. When loading finishes,
 * Util.CallFunc is called with this object's name minus "(Clone)" and "AutoLoadEffectFinished".
 * isLoaded is then set, and the stored panel order is applied to each effect's particle depth
 * through UIDepthManager.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
using LuaFramework;

public class AutoLoadEffect : Base
{
	/// <summary>
	/// Record built in Awake for each effect. Number is the effect's array index and is matched
	/// against the loaded object's index, and isUse keeps a record from being placed twice.
	/// </summary>
	public class AutoLoadEffectData
	{
		public string name;
		public string parent;
		public bool isUse = false;
		public Vector3 pos;
		public int Number;
	}

    public string[] effectName;
    public string[] parentPaths;
    public Vector3[] poss;
    public int[] orderDelta;
    public int currentPanelOrder = 0;
    public bool isLoaded = false;
	
	public List<GameObject> mObjs = new List<GameObject>();

    public List<AutoLoadEffectData> datas = new List<AutoLoadEffectData>();

    void Awake()
    {
        if (effectName == null || parentPaths == null)
        {
            return;
        }
        if (effectName.Length != parentPaths.Length || effectName.Length != poss.Length)
        {
            return;
        }
        // With no offsets given, every effect defaults to one above the panel order.
        if (orderDelta.Length == 0)
        {
            orderDelta = new int[effectName.Length];
            for (int i = 0; i < effectName.Length; i++)
            {
                orderDelta[i] = 1;
            }
        }
        for (int i = 0; i < effectName.Length; i++)
        {
            string name = effectName[i];
            string path = parentPaths[i];
            Vector3 pos = poss[i];

            AutoLoadEffectData tmpData = new AutoLoadEffectData();
            tmpData.name = name;
            tmpData.isUse = false;
            tmpData.parent = path;
            tmpData.pos = pos;
            tmpData.Number = i;
            datas.Add(tmpData);
        }

        // The callback can arrive after this component is destroyed, so it checks this == null,
        // using Unity's destroyed-object comparison, before touching state.
        ResManager.LoadEffect(effectName, true, (GameObject[] objs) =>
        {
            if (objs == null)
            {
                Util.LogError("光效加载错误>>>>>>" + string.Join(",", effectName));
                return;
            }
            if (this == null)
            {
                for (int i = 0; i < objs.Length; i++)
                {
                    Destroy(objs[i]);
                }
            }
            for (int i = 0; i < objs.Length; i++)
            {
                GameObject obj = objs[i];
                if (this == null)
                {
                    for (int j = 0; j < mObjs.Count; j++)
                    {
                        GameObject tObj = mObjs[j];
                        if (tObj != null)
                        {
                            Destroy(tObj);
                        }
                    }
                    return;
                }
                obj.layer = LayerMask.NameToLayer("UI");

                Transform container = obj.transform;

                string name = obj.name.Replace("(Clone)", string.Empty);

                for (int j = 0; j < datas.Count; j++)
                {
                    AutoLoadEffectData tmpData = datas[j];
                    // Loaded objects are matched to records by position, so objs[i] is taken to
                    // belong to effectName[i].
                    if (tmpData.Number == i)
                    {
                        if (tmpData.isUse == false)
                        {
                            tmpData.isUse = true;
                            string parent = tmpData.parent;
                            Vector3 pos = tmpData.pos;
                            Transform parentTransform = transform.FindChild(parent);
                            // A missing mount point destroys that object and ends the whole
                            // callback, so later effects are not placed and OnEffectLoad is not
                            // called.
                            if (parentTransform == null)
                            {
                                Destroy(obj);
                                LuaFramework.Util.LogError("挂点路径错误>>>>>>" + parent);
                                return;
                            }
                            // SetParent keeps world values by default, so the prefab's local
                            // transform is saved and restored around it. Only the position is then
                            // replaced by the configured one.
                            Vector3 prefabPos = container.localPosition;
                            Vector3 prefabEular = container.localEulerAngles;
                            Vector3 prefabScale = container.localScale;

                            container.SetParent(parentTransform);
                            container.localPosition = prefabPos;
                            container.localEulerAngles = prefabEular;
                            container.localScale = prefabScale;

                            container.localPosition = pos;

                            // Effects are added in index order, so mObjs[i] lines up with
                            // orderDelta[i] in SetPanelOrder.
                            mObjs.Add(obj);
                            break;
                        }
                    }
                }
            }
            OnEffectLoad();
            return;
        });
    }

    public GameObject GetObj(int index)
    {
        // An out-of-range index returns null instead of throwing.
        if (index < 0 || index >= mObjs.Count)
        {
            return null;
        }

        return mObjs[index];
    }
	
	public GameObject[] GetAllObj()
	{
		// An empty list gives null rather than an empty array, and GetAllDelta does the same for
		// an empty orderDelta.
		if(mObjs.Count <= 0)
		{
			return null;	
		}

		GameObject[] objs = new GameObject[mObjs.Count];
		for(int i = 0; i < mObjs.Count; i ++)
		{
			objs[i] = mObjs[i];
		}

		return objs;
	}
	
	public int[] GetAllDelta()
	{
		if(orderDelta.Length <= 0)
		{
			return null;	
		}
		
		return orderDelta;
	}

    public void SetPanelOrder(int order)
    {
        currentPanelOrder = order;
        // Before loading completes only the order is stored, and OnEffectLoad applies it later.
        // Example: order 100 with offsets [1,3] gives depths 101 and 103.
        if (isLoaded)
        {
            UIDepthManager uiDepthManager = GetComponent<UIDepthManager>();
            if (uiDepthManager != null)
            {
                for (int i = 0; i < mObjs.Count; i++)
                {
                    int depth = currentPanelOrder + orderDelta[i];
                    uiDepthManager.SetParticleDepth(mObjs[i], depth);
                }
            }
        }
    }
	
	void OnEffectLoad()
	{
		string parentName = this.gameObject.name;
		parentName = parentName.Replace("(Clone)", string.Empty);
		Util.CallFunc(parentName, "AutoLoadEffectFinished", new object[] { this.gameObject });
        // If the notification handler calls SetPanelOrder, only the order is stored at that point,
        // and the next line applies it.
        isLoaded = true;
        SetPanelOrder(currentPanelOrder);
    }
}
