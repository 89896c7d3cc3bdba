/*
 * Singleton that sets up flying effect objects and tracks each one it starts in m_TotalFlyItem, so
 * that Release can dismiss them together. The line, chain and parabola creators each make sure
 * their own component exists and is enabled, and disable the other two if present. Each then
 * places the object, turns its first child, activates it and calls Create. The cross and trail
 * creators reuse or add their component without switching the others off. Release hands each item
 * to its AutoDestroy when it has one, destroys the GameObject otherwise, and then empties the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LuaFramework
{
    public class BehaviorFlyItemManager : MonoBehaviour
    {
        public List<BaseFlyItem> m_TotalFlyItem;
        static BehaviorFlyItemManager mInstance;

        void Awake()
        {
            // mInstance points at the most recently awakened manager, and OnDestroy clears it, so
            // GetInstance returns null once the manager is gone.
            mInstance = this;
            m_TotalFlyItem = new List<BaseFlyItem>();

        }

        void OnDestroy()
        {
            mInstance = null;
        }

        public void Release()
        {
            for (int i = 0; i < m_TotalFlyItem.Count; ++i)
            {
                BaseFlyItem bfi = m_TotalFlyItem[i];
                // Items destroyed elsewhere compare equal to null under Unity's object comparison
                // and are skipped.
                if (bfi == null)
                {
                    continue;
                }

                AutoDestroy ad = bfi.GetComponent<AutoDestroy>();
                if (ad != null)
                {
                    ad.Release();
                }
                else
                {
                    GameObject.Destroy(bfi.gameObject);
                }
            }

            // The list is emptied after the loop, so a second Release has nothing to act on.
            m_TotalFlyItem.Clear();
        }

        public static BehaviorFlyItemManager GetInstance()
        {
            return mInstance;
        }

        public void CreateLineFlyItem(GameObject obj, string name, int id, float x, float y, float z, GameObject target, float duration)
        {
            LineFlyItem lfi = obj.GetComponent<LineFlyItem>();
            if (lfi == null)
            {
                lfi = obj.AddComponent<LineFlyItem>();
            }
            // A reused object may still carry the component from an earlier flight of another
            // kind, so only this flight's component is left enabled.
            lfi.enabled = true;

            ChainFlyItem cfi = obj.GetComponent<ChainFlyItem>();
            if (cfi != null)
            {
                cfi.enabled = false;
            }

            ParabolaFlyItem p = obj.GetComponent<ParabolaFlyItem>();
            if (p != null)
            {
                p.enabled = false;
            }
            obj.transform.position = new Vector3(x, y, z);
            SetChildOrientation(obj);
            // Activation comes before Create, so the component's Awake and OnEnable have already
            // run when Create is called.
            obj.SetActive(true);
            lfi.Create(id, target, duration, name);
            m_TotalFlyItem.Add(lfi);
        }

        public void CreateChainFlyItem(GameObject obj, string name, int id, float x, float y, float z, GameObject target, float duration)
        {
            ChainFlyItem cfi = obj.GetComponent<ChainFlyItem>();
            if (cfi == null)
            {
                cfi = obj.AddComponent<ChainFlyItem>();
            }
            cfi.enabled = true;

            ParabolaFlyItem p = obj.GetComponent<ParabolaFlyItem>();
            if (p != null)
            {
                p.enabled = false;
            }

            LineFlyItem lfi = obj.GetComponent<LineFlyItem>();
            if (lfi != null)
            {
                lfi.enabled = false;
            }
            obj.transform.position = new Vector3(x, y, z);
            SetChildOrientation(obj);
            obj.SetActive(true);
            cfi.Create(id, target, duration, name);
            m_TotalFlyItem.Add(cfi);
        }

        public void CreateParabolaFlyItem(GameObject obj, string name, int id, float x, float y, float z,  GameObject target, float duration)
        {
            ParabolaFlyItem p = obj.GetComponent<ParabolaFlyItem>();
            if (p == null)
            {
                p = obj.AddComponent<ParabolaFlyItem>();
            }
            p.enabled = true;

            ChainFlyItem cfi = obj.GetComponent<ChainFlyItem>();
            if (cfi != null)
            {
                cfi.enabled = false;
            }

            LineFlyItem lfi = obj.GetComponent<LineFlyItem>();
            if (lfi != null)
            {
                lfi.enabled = false;
            }
            obj.transform.position = new Vector3(x, y, z);
            SetChildOrientation(obj);
            obj.SetActive(true);
            p.Create(id, target, duration, name);
            m_TotalFlyItem.Add(p);
        }
            
        /// <summary>
        /// Unlike the three creators above, this leaves other fly components as they are and does
        /// not set enabled on the cross component.
        /// </summary>
        public void CreateCrossFlyItem(GameObject obj, int id, float x, float y, float z, float speed, float dist)
        {
            CrossFlyItem cfi = obj.GetComponent<CrossFlyItem>();
            if (cfi == null)
            {
                cfi = obj.AddComponent<CrossFlyItem>();
            } 
            obj.transform.position = new Vector3(x, y, z);
            SetChildOrientation(obj);
            obj.SetActive(true);
            cfi.Create(id, speed, dist);
            m_TotalFlyItem.Add(cfi);
        }

        /// <summary>
        /// This creator never activates the object, unlike the others.
        /// </summary>
        public void CreateTrailFlyItem(GameObject obj, GameObject target, string name, int id, float x, float y, float z, float duration, float hit, float time)
        {
            TrailFlyItem tfi = obj.GetComponent<TrailFlyItem>();
            if (tfi == null)
            {
                tfi = obj.AddComponent<TrailFlyItem>();
            }
            obj.transform.position = new Vector3(x, y, z);
            SetChildOrientation(obj);
            tfi.Create(id, target, duration, hit, time, name);
            m_TotalFlyItem.Add(tfi);
        }

        /// <summary>
        /// Only the first child is turned, to a local yaw of 180 degrees with its x and z angles
        /// kept. An object with no children is left unchanged.
        /// </summary>
        public void SetChildOrientation(GameObject obj)
        {
            Transform objTransform = obj.transform;
            if (objTransform.childCount <= 0)
            {
                return;
            }

            Transform childTransform = objTransform.GetChild(0);
            if (childTransform == null)
            {
                return;
            }

            Vector3 eular = childTransform.localEulerAngles;
            eular.y = 180;
            childTransform.localEulerAngles = eular;
        }
    }
}
