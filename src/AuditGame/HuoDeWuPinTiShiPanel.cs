/*
 * Shows a temporary reward popup. Each Show call takes a fresh container from a pool, fills it
 * with one slot per type, ID and count triple, plays its intro animation, and schedules its own
 * recycling after delayTime seconds. Several popups can be open at once. Each one is keyed by an
 * increasing counter in recycleTransform, and that counter also names its timer event and is
 * handed back to OnCloseClick to find the right container.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaFramework;
using UnityEngine.UI;

namespace AuditGame
{
    public class HuoDeWuPinTiShiPanel : MonoBehaviour
    {
        GameObject wuPinFatherPrefabs;
        GameObject gridFather;
        GameObject daoJuPreObj;
        MCSpawnPool wuPinSpawnPool;



        /// <summary>
        /// These are parallel arrays set by Show. SetPanelInfo reads all three by the same index,
        /// so mIDs and mCounts must be at least as long as mTypes.
        /// </summary>
        private ResourceTypeEnum[] mTypes;
        private int[] mIDs;
        private int[] mCounts;

        Dictionary<int, Transform> recycleTransform;
        int index;

        public float delayTime = 1.2f;

        void Awake()
        {
            wuPinFatherPrefabs = AuditPanelManager.PanelFindChild(gameObject, "WuPinXiangItem");
            // The pool template stays hidden, and only the clones it hands out are shown.
            wuPinFatherPrefabs.SetActive(false);

            gridFather = AuditPanelManager.PanelFindChild(gameObject, "WuPinXiangItem/ScrollRect/GridContent/JiangLiItem");

            // daoJuPreObj is taken as gridFather's first child, and SetPanelInfo later looks up a
            // child with that name inside each clone of gridFather.
            GameObject daojuInstance = Instantiate(AuditPanelManager.Instance.GetDaoju(), gridFather.transform );
            daojuInstance.SetActive(true);
            daojuInstance.transform.localPosition = Vector3.zero;
            daojuInstance.transform.localScale = Vector3.one;
            daojuInstance.name = "DaoJuPrefab";
            daoJuPreObj = gridFather.transform.GetChild(0).gameObject;

            wuPinSpawnPool = wuPinFatherPrefabs.AddComponent<MCSpawnPool>();
            wuPinSpawnPool.Init(wuPinFatherPrefabs.transform, this.transform);

            recycleTransform = new Dictionary<int, Transform>();
        }
    
        public void Show(ResourceTypeEnum[] resType, int[] resID, int[] count)
        {
            this.mTypes = resType;
            this.mIDs = resID;
            this.mCounts = count;
            

            this.gameObject.SetActive(true);

            SetPanelInfo();
        }


        void SetPanelInfo()
        {
            GameObject obj = wuPinSpawnPool.Instantiate().gameObject;
            wuPinFatherPrefabs.SetActive(false);

            // The counter goes up before it is used, so the first popup gets key 1. It is never
            // reset, which keeps the dictionary keys unique for this panel's lifetime.
            index++;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
            recycleTransform.Add(index, obj.transform);

            GameObject listFatherObj = AuditPanelManager.PanelFindChild(obj, "ScrollRect/GridContent");
            Animation mAnimation = obj.transform.GetComponent<Animation>();
            mAnimation.Play("Ui_dibandonghua");
            obj.transform.SetAsLastSibling();

            // Clears any slots a reused pooled container may still hold before new ones are added.
            for (int i = 0; i < listFatherObj.transform.childCount; i++)
            {
                GameObject tempListObj = listFatherObj.transform.GetChild(i).gameObject;
                if (tempListObj != null)
                {
                    Destroy(tempListObj);
                }
            }

            for (int i = 0; i < mTypes.Length; i++)
            {
                // Each slot is a full copy of gridFather, including the prepared item child, moved
                // under this popup's list.
                GameObject tmpObj = Instantiate(gridFather);
                tmpObj.transform.SetParent(listFatherObj.transform);
                tmpObj.transform.localPosition = Vector3.zero;
                tmpObj.transform.localScale = Vector3.one;
                tmpObj.SetActive(true);

                GameObject mainUi = AuditPanelManager.PanelFindChild(tmpObj, daoJuPreObj.name);

                AuditPanelManager.Instance.SetDaoJuText(mainUi, "x" + mCounts[i].ToString());
                AuditPanelManager.Instance.SetDaoJuImage(mainUi, mTypes[i], mIDs[i]);
            }

            // The event key includes the counter so that concurrent popups get separate timers,
            // and the counter is passed back as the callback argument.
            AuditTimerManager._mInstance.AddTimerEvent("HuoDeWuPinTiShiPanel" + index, delayTime, OnCloseClick, index, false);
        }

        void OnCloseClick(int index)
        {
            Transform tempObj;
            // Finds the container by the key the timer hands back, clears its slots, returns it to
            // the pool and drops the key.
            recycleTransform.TryGetValue(index, out tempObj);
           GameObject listFatherObj = AuditPanelManager.PanelFindChild(tempObj.gameObject, "ScrollRect/GridContent");
            for (int i = 0; i < listFatherObj.transform.childCount; i++)
            {
                Destroy(listFatherObj.transform.GetChild(i).gameObject);
            }
            wuPinSpawnPool.Destroy(tempObj);

            recycleTransform.Remove(index);
        }

    }
}
