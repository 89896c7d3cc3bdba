/*
 * Loads UI panel prefabs from asset bundles under the "ui/" folder, creates one instance per name,
 * adds a LuaBehaviour holding the bundle name, and passes the instance to an optional Lua
 * callback. CreatePanel appends "Panel" to the name and places the instance under one of three
 * layers of the object tagged GuiCamera, chosen by typ. CreateOtherPanel keeps the name as given
 * and leaves the instance at the scene root across scene loads. All work happens inside the load
 * callback, and afterwards both ask the resource manager to unload the bundle with false.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;
using LuaFramework;

namespace LuaFramework {
    public class PanelManager : Manager {
        private Transform parent;

        /// <summary>
        /// Finds the GuiCamera-tagged object lazily and caches its transform; while none exists it
        /// returns null and searches again on the next access.
        /// </summary>
        Transform Parent {
            get {
                if (parent == null) {
                    GameObject go = GameObject.FindWithTag("GuiCamera");
                    if (go != null) parent = go.transform;
                }
                return parent;
            }
        }

        public DragLuaBehaviour AddDragLuaBehaviour(GameObject obj) {
            return obj.AddComponent<DragLuaBehaviour>();
        }

        /// <summary>
        /// 创建面板
        /// </summary>
        public void CreatePanel(string name, int nFlag, int typ, LuaFunction func = null) {
            string assetName = name + "Panel";
            // For name "Login" this gives assetName "LoginPanel" and abName
            // "ui/LoginPanel.unity3d".
            string abName = "ui/" + assetName + ".unity3d";

            ResManager.LoadPrefab(abName, assetName, delegate (UnityEngine.Object[] objs) {
                if (objs.Length == 0) return;
                GameObject prefab = objs[0] as GameObject;
                // Returns silently if the bundle gave no objects, the first one is not a
                // GameObject, or the panel already sits under one of the layers.
                if (Parent.FindChild("Panel/" + assetName) != null || Parent.FindChild("PopPanel/" + assetName) != null
                    || Parent.FindChild("BG/" + assetName) != null || prefab == null) return;

                GameObject go = (GameObject)Instantiate(prefab);
                go.name = assetName;
                go.layer = LayerMask.NameToLayer("UI");
                // A typ matching none of the three PanelType cases leaves the instance unparented
                // at the scene root.
                switch(typ)
                {
                    case (int)PanelType.Panel:
                        go.transform.SetParent(Parent.FindChild("Panel"));
                        break;
                    case (int)PanelType.PopPanel:
                        go.transform.SetParent(Parent.FindChild("PopPanel"));
                        break;
                    case (int)PanelType.BG:
                        go.transform.SetParent(Parent.FindChild("BG"));
                        break;
                }

                // Set after SetParent so the panel sits at its layer's origin at unit scale.
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
				go.AddComponent<LuaBehaviour>();
				LuaBehaviour view = go.GetComponent<LuaBehaviour>();
				view.abName = abName;
				// The callback runs after abName is set, so the Lua side already sees the bundle
				// name on the behaviour.
				if (func != null)
					func.Call(go, nFlag);

                // The unload request comes only after the callback has run; with no resource
                // manager it is skipped.
                ResourceManager resManager = LuaHelper.GetResManager();
                if (resManager == null) return;
                resManager.UnloadAssetBundle(abName, false);
            });
        }

       public void CreateOtherPanel(string name, int nFlag, LuaFunction func = null)
        {
            string assetName = name;
            string abName = "ui/" + name + ".unity3d";

            ResManager.LoadPrefab(abName, assetName, delegate (UnityEngine.Object[] objs)
            {
                if (objs.Length == 0) return;
                GameObject prefab = objs[0] as GameObject;
                // The panel sits at the scene root.
                if (GameObject.Find("/" + assetName) != null || prefab == null) return;

                GameObject go = (GameObject)Instantiate(prefab);
                go.name = assetName;
                go.layer = LayerMask.NameToLayer("UI");
                go.AddComponent<LuaBehaviour>();
                // Only a root object can be kept across loads, which matches the root-level
                // duplicate check above.
                DontDestroyOnLoad(go);

                LuaBehaviour view = go.GetComponent<LuaBehaviour>();
                view.abName = abName;
                Debug.LogWarning("CreateOtherPanel::>> " + name + " " + prefab);
                if (func != null)
                    func.Call(go, nFlag);

                ResourceManager resManager = LuaHelper.GetResManager();
                if (resManager == null) return;
                resManager.UnloadAssetBundle(abName, false);
            });
        }
    }
}
