/*
 * Instantiates every non-null prefab in ArrPrefab under this object or under a given parent. It
 * resets each copy's local position, rotation and scale, and moves the copy to the UI layer when
 * it is on another layer. Both methods return the new copies in array order with null slots left
 * out, so a result can be shorter than ArrPrefab.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LuaFramework
{
    public class PrefabRelated : View
    {
        public GameObject[] ArrPrefab;

        /// <summary>
        /// Each call makes fresh copies; copies from earlier calls are neither reused nor
        /// destroyed.
        /// </summary>
        public GameObject[] GetPrefab()
        {
            System.Collections.Generic.List<GameObject> listPrefab = new System.Collections.Generic.List<GameObject>();
            for (int i = 0; i < ArrPrefab.Length; ++i)
            {
                if (null == ArrPrefab[i])
                    continue;

                GameObject prefabObj = Instantiate(ArrPrefab[i]);
                // Parenting comes first because setting transform.parent keeps the world position;
                // the resets below then apply relative to the new parent.
                prefabObj.transform.parent = transform;
                prefabObj.transform.localPosition = Vector3.zero;
                prefabObj.transform.localScale = Vector3.one;
                prefabObj.transform.localEulerAngles = Vector3.zero;
                if (prefabObj.layer != LayerMask.NameToLayer("UI"))
                {
                    Util.SetObjLayer(prefabObj.transform, "UI");
                }
                listPrefab.Add(prefabObj);
            }
            return listPrefab.ToArray();
        }
        /// <summary>
        /// Works like GetPrefab, except the copies go under the given parent instead of this
        /// object.
        /// </summary>
        public GameObject[] GetPrefabWithParent(Transform parent)
        {
            System.Collections.Generic.List<GameObject> listPrefab = new System.Collections.Generic.List<GameObject>();
            for (int i = 0; i < ArrPrefab.Length; ++i)
            {
                if (null == ArrPrefab[i])
                    continue;

                GameObject prefabObj = Instantiate(ArrPrefab[i]);
                // A null parent leaves the copy at the scene root, where the local values are
                // world values.
                prefabObj.transform.parent = parent;
                prefabObj.transform.localPosition = Vector3.zero;
                prefabObj.transform.localScale = Vector3.one;
                prefabObj.transform.localEulerAngles = Vector3.zero;
                if (prefabObj.layer != LayerMask.NameToLayer("UI"))
                {
                    Util.SetObjLayer(prefabObj.transform, "UI");
                }
                listPrefab.Add(prefabObj);
            }
            return listPrefab.ToArray();
        }
    }
}
