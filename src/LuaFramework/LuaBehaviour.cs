/*
 * Connects UI components on a prefab to LuaFunction callbacks and to functions reached through
 * Util.CallFunc by this GameObject's name. Awake, OnClick and OnDestroy are forwarded by name.
 * OnEnable and OnDisable invoke the handles set by AddOnEnableHandle and AddOnDisableHandle.
 * Registration methods find a Button, Toggle, ScrollRect or ButtonPressTool on the target, replace
 * its listeners and wrap the LuaFunction. Button clicks share one timestamp that drops clicks less
 * than 0.1 seconds apart, and an MCGuideStep on the target adds a listener that reports its stepID
 * to GuideManager. OnDestroy disposes the functions kept in buttons and unloads abName plus each
 * bundle that SetImageArray recorded.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

namespace LuaFramework {
    public class LuaBehaviour : View {
        private string data;
        public string textureABName;
        /// <summary>
        /// Bundle name. Awake asks ResManager to unload it only when it is non-empty, after the
        /// Awake forward; OnDestroy unloads it again without that check.
        /// </summary>
        public string abName = string.Empty;
        /// <summary>
        /// Destroyed in OnDestroy with DestroyImmediate and allowDestroyingAssets set to true, so
        /// it may reference an asset rather than a scene object.
        /// </summary>
        public UnityEngine.Object assetObj;

        /// <summary>
        /// Holds one handle per event. Each non-null registration overwrites the previous one, and
        /// OnDestroy drops both references without disposing them.
        /// </summary>
        private LuaFunction mOnEnableFuncHandle = null;
        private LuaFunction mOnDisableFuncHandle = null;

        /// <summary>
        /// LuaFunctions keyed by GameObject name, so objects that share a name share one entry.
        /// Click, down and up registrations all write here, and whichever Remove method runs first
        /// disposes that shared entry.
        /// </summary>
        private Dictionary<string, LuaFunction> buttons = new Dictionary<string, LuaFunction>();
        /// <summary>
        /// Bundle names passed to SetImageArray, each stored once and kept until OnDestroy unloads
        /// them.
        /// </summary>
        private HashSet<string> hasLoadResource = new HashSet<string>();

        
        //上次点击的时间，防止连点
        private float mLastClickTime = 0;
        //上次新手引导系统点击的时间，防止连点
        private float mLastNewBieClickTime = 0;
        //点击的间隔时间，防止连点
        private const float mClickGap = 0.1f;

        #region MC

        protected void Awake() {
            // The script side receives the GameObject before the abName bundle is unloaded below.
            Util.CallFunc(name, "Awake", new object[] { gameObject });
            if (!abName.Equals(string.Empty)) {
                ResManager.UnloadAssetBundle(abName, false);
            }
        }

        protected void OnEnable() {
            // Nothing runs until AddOnEnableHandle has stored a function, so activations that
            // happen before registration get no call.
            if (null != mOnEnableFuncHandle) {
                mOnEnableFuncHandle.Call();
            }
        }

        protected void OnDisable() {
            if (null != mOnDisableFuncHandle) {
                mOnDisableFuncHandle.Call();
            }
        }

        protected void OnClick() {
            // OnClick passes no arguments and OnClickEvent passes the clicked object; both reach
            // the same script function name.
            Util.CallFunc(name, "OnClick", new object[0]);
        }

        protected void OnClickEvent(GameObject go) {
            Util.CallFunc(name, "OnClick", new object[] { go });
        }

        #endregion

        public void AddOnEnableHandle(LuaFunction luafunc) {
            // A null argument leaves the current handle in place instead of clearing it.
            if (luafunc == null) {
                return;
            }
            mOnEnableFuncHandle = luafunc;
        }

        public void AddOnDisableHandle(LuaFunction luafunc) {
            if (luafunc == null) {
                return;
            }
            mOnDisableFuncHandle = luafunc;
        }

        //给该预设增加按钮，此处的按钮包括Button
        public void AddClick(GameObject go, LuaFunction luafunc) {
            if (go == null || luafunc == null) {
                return;
            }
            // The function is stored only when the name is new. The stored function is the one
            // that RemoveClick, RemoveBtnDown, RemoveBtnUp and ClearClick dispose.
            if (!buttons.ContainsKey(go.name)) {
                buttons.Add(go.name, luafunc);
            }
            Button btn = go.GetComponent<Button>();

            if (btn == null) {
                Debug.LogError(name + "的预设的" + go.name + "对象并没有Button组件");
                return;
            }
            // Clearing first makes repeated AddClick calls replace the handler instead of stacking
            // it. This also drops any guide listener, which is why AddButtonNewbieGuide runs again
            // right after.
            btn.onClick.RemoveAllListeners();
            AddButtonNewbieGuide(btn);
            btn.onClick.AddListener(() => {
                // mLastClickTime is shared by every button of this behaviour and is updated only
                // when a call goes through. Example: a click at 5.00 s runs; a click on another
                // button at 5.05 s gives 0.05 < 0.1 and is ignored; a click at 5.12 s runs.
                if (Time.time - mLastClickTime >= mClickGap) {
                    luafunc.Call(go);
                    mLastClickTime = Time.time;
                }
            });
        }

        //给该预设增加按住不放事件,此处的按钮包括Button
        public void OnBtnDown(GameObject go, LuaFunction luafunc) {
            if (go == null || luafunc == null) {
                return;
            }
            if (!buttons.ContainsKey(go.name)) {
                buttons.Add(go.name, luafunc);
            }
            Button btn = go.GetComponent<Button>();

            if (btn == null) {
                Debug.LogError(name + "的预设的" + go.name + "对象并没有Button组件");
                return;
            }
            // Assigning onDown replaces any earlier down handler on the object. The callback
            // passes the registered go, not the event's argument.
            EventTriggerListener.Get(go).onDown = delegate (GameObject o) {
                luafunc.Call(go);
            };
        }
        //注销物体的按住不放事件
        public void RemoveBtnDown(GameObject go) {
            if (go == null) {
                return;
            }
            // Clears only the down handler; the up handler and button listeners stay. The named
            // entry in buttons is still disposed, whichever registration put it there.
            EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
            if (listener != null) {
                listener.onDown = null;
            }
            LuaFunction luafunc;
            if (buttons.TryGetValue(go.name, out luafunc)) {
                luafunc.Dispose();
                luafunc = null;
                buttons.Remove(go.name);
            }
        }


        //给该预设增加抬起事件,此处的按钮包括Button
        public void OnBtnUp(GameObject go, LuaFunction luafunc) {
            if (go == null || luafunc == null) {
                return;
            }
            if (!buttons.ContainsKey(go.name)) {
                buttons.Add(go.name, luafunc);
            }
            Button btn = go.GetComponent<Button>();

            if (btn == null) {
                Debug.LogError(name + "的预设的" + go.name + "对象并没有Button组件");
                return;
            }
            // Same pattern as OnBtnDown, but writes onUp.
            EventTriggerListener.Get(go).onUp = delegate (GameObject o) {
                luafunc.Call(go);
            };
        }

        //注销物体的抬起事件
        public void RemoveBtnUp(GameObject go) {
            if (go == null) {
                return;
            }
            // Mirrors RemoveBtnDown for onUp and disposes the same shared named entry.
            EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
            if (listener != null) {
                listener.onUp = null;
            }
            LuaFunction luafunc;
            if (buttons.TryGetValue(go.name, out luafunc)) {
                luafunc.Dispose();
                luafunc = null;
                buttons.Remove(go.name);
            }
        }

        //设置物体为文本属性,此处的物体包括Text
        public void SetText(GameObject go, string s) {
            if (go == null) {
                return;
            }

            Text txt = go.GetComponent<Text>();

            if (txt == null) {
                Debug.LogError(name + "的预设的" + go.name + "对象并没有Text组件");
                return;
            }

            txt.text = s;
        }

        // 设置物体为文本颜色
        public void SetTextColor(GameObject go, int colorType) {
            if (go == null) {
                return;
            }

            // The integer goes unchanged to SMFontColor.SetTypeOnLua; no range is checked here.
            SMFontColor fontColor = go.GetComponent<SMFontColor>();

            if (fontColor == null) {
                Debug.LogError(name + "的预设的" + go.name + "对象并没有SMFontColor组件");
                return;
            }

            fontColor.SetTypeOnLua(colorType);
        }

        //设置物体为Image属性,此处的物体包括Image
        public void SetImage(GameObject go, string abName, string sTextureName) {
            // Here abName is the parameter, which hides the field of the same name. This bundle is
            // not added to hasLoadResource, so OnDestroy does not unload it.
            if (go == null || string.IsNullOrEmpty(abName) || string.IsNullOrEmpty(sTextureName)) {
                return;
            }

            Image image = go.GetComponent<Image>();

            if (image == null) {
                Debug.LogError(name + "的预设的" + go.name + "对象并没有Image组件");
                return;
            }
            // Only the first sprite is used. The callback may run after the object is gone, and
            // the image check then relies on Unity's overloaded null comparison for destroyed
            // components.
            ResManager.LoadSprite(abName, sTextureName, (Sprite[] objs) => {
                if (objs[0] != null && image != null) {
                    image.sprite = objs[0];
                }
            });
        }

        //设置物体为Image属性,url在同一个ab包里
        public void SetImageArray(GameObject[] gos, string[] abNames, string[] sTextureName) {
            // Objects and bundle names must pair up by index; on a length mismatch nothing is
            // loaded or recorded.
            if (gos.Length != abNames.Length) {
                Debug.LogError("数组长度不相等");
                return;
            }
            ResManager.LoadSprite(abNames, sTextureName, (Sprite[] objs) => {
                // Sprites are matched to objects by position, so objs[i] goes to gos[i]. A null
                // sprite leaves that image unchanged, and a missing Image only logs and skips that
                // slot.
                for (int i = 0; i < objs.Length; ++i) {
                    Image image = gos[i].GetComponent<Image>();

                    if (image == null) {
                        Debug.LogError(name + "的预设的" + gos[i].name + "对象并没有Image组件");
                        continue;
                    }

                    if (objs[i] != null) {
                        image.sprite = objs[i];
                    }
                }
            });
            // Names are recorded when the load is requested, not in the callback, so OnDestroy
            // calls unload for them even if loading has not finished. Example: abNames "a", "a",
            // "b" adds two names.
            foreach (string o in abNames) {
                if (!hasLoadResource.Contains(o)) {
                    hasLoadResource.Add(o);
                }
            }
        }

        //给预设增加按钮，此处的按钮包括Button
        public void AddClick(GameObject go, LuaFunction luafunc, LuaTable table) {
            if (go == null || luafunc == null) {
                return;
            }
            // Unlike the two-argument AddClick, this does not store the function in buttons, so
            // RemoveClick only strips its listeners and ClearClick never disposes it. The table
            // goes to the function as its second argument, under the same shared 0.1 second
            // throttle.
            Button btn = go.GetComponent<Button>();

            if (btn == null) {
                Debug.LogError(name + "的预设的" + go.name + "对象并没有Button组件");
                return;
            }
            btn.onClick.RemoveAllListeners();
            AddButtonNewbieGuide(btn);
            btn.onClick.AddListener(() => {
                if (Time.time - mLastClickTime >= mClickGap) {
                    luafunc.Call(go, table);
                    mLastClickTime = Time.time;
                }
            });
        }


        //给该预设增加按下事件，此处的按钮包括Button
        public void AddPressClick(GameObject go, LuaFunction luafunc1, LuaFunction luafunc2, LuaFunction luafunc3, LuaTable table) {
            // All three functions are required. The guide callback is registered before
            // ButtonPressTool.AddPressClick receives the functions and table.
            if (go == null || luafunc1 == null || luafunc2 == null || luafunc3 == null) {
                return;
            }
            ButtonPressTool btn = go.GetComponent<ButtonPressTool>();

            if (btn == null) {
                Debug.LogError(name + "的预设的" + go.name + "对象并没有Button组件");
                return;
            }
            AddButtonPressToolNewbieGuide(btn);
            btn.AddPressClick(go, luafunc1, luafunc2, luafunc3, table);
        }

        //注销物体的点击事件
        public void RemoveClick(GameObject go) {
            if (go == null) {
                return;
            }
            // Strips every listener, including the guide listener added by AddButtonNewbieGuide.
            Button btn = go.GetComponent<Button>();
            if (btn != null) {
                btn.onClick.RemoveAllListeners();
            }
            LuaFunction luafunc;
            if (buttons.TryGetValue(go.name, out luafunc)) {
                luafunc.Dispose();
                luafunc = null;
                buttons.Remove(go.name);
            }
        }

        public void ClearClick() {
            // Disposes every stored function, then empties the map. Listeners already attached to
            // buttons still hold their functions.
            foreach (KeyValuePair<string, LuaFunction> itr in buttons) {
                if (itr.Value != null) {
                    itr.Value.Dispose();
                }
            }
            buttons.Clear();
        }

        protected void OnDestroy() {
            // Order of teardown: handles dropped, stored functions disposed, the script's
            // OnDestroy notified with the GameObject, assetObj destroyed, then abName and every
            // recorded bundle unloaded.
            mOnEnableFuncHandle = null;
            mOnDisableFuncHandle = null;

            ClearClick();

            Util.CallFunc(name, "OnDestroy", new object[] { gameObject });
            if (assetObj != null) {
                DestroyImmediate(assetObj, true);
            }

            ResManager.UnloadAssetBundle(abName, false);
            foreach (string o in hasLoadResource) {
                ResManager.UnloadAssetBundle(o, false);
            }
            hasLoadResource.Clear();

            Debug.Log("~" + name + " was destroy!");
        }

        //存储key-value到PlayerPrefs
        public void Save(string key, string value) {
            PlayerPrefs.SetString(key, value);
        }

        //根据key获取value到PlayerPrefs，当没有存储时返回默认值
        public string Load(string key, string defaultValue) {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        //一些方法备用
        public void AddToggle(GameObject go, LuaFunction luafunc, LuaTable table) {
            if (go == null || luafunc == null) {
                return;
            }
            Toggle toggle = go.GetComponent<Toggle>();

            if (toggle == null) {
                Debug.LogError(name + "的预设的" + go.name + "对象并没有Toggle组件");
                return;
            }

            toggle.onValueChanged.RemoveAllListeners();
            AddToggleNewbieGuide(toggle);
            // There is no throttle check here, yet mLastClickTime is refreshed, so a toggle change
            // also blocks button clicks on this behaviour for 0.1 seconds. The callback receives
            // the object, the new isOn value and the table.
            toggle.onValueChanged.AddListener(ischange => {
                luafunc.Call(go, ischange, table);
                mLastClickTime = Time.time;
            });
        }

        public void ClearToggleClick(GameObject go) {
            if (go == null) {
                return;
            }
            Toggle toggle = go.GetComponent<Toggle>();

            if (toggle == null) {
                Debug.LogError(name + "的预设的" + go.name + "对象并没有Toggle组件");
                return;
            }
            // This also removes the guide listener. No LuaFunction is disposed, because toggles
            // are never stored in buttons.
            toggle.onValueChanged.RemoveAllListeners();
        }
        //一些模型处理的方法
        public Component AddComp(GameObject go, string compName) {
            // Only "BoxCollider" is recognised; any other name adds nothing and returns null.
            if (compName.Equals("BoxCollider")) {
                return go.AddComponent<BoxCollider>();
            }
            return null;
        }

        public bool IsDestroy(GameObject go) {
            // Unity's overloaded == makes this true for destroyed objects as well as for null
            // references.
            return (go == null);
        }

        public bool IsDestroy(Component comp) {
            return (comp == null);
        }

        public void AddDragOnValueChangeEvent(GameObject go, LuaFunction luafunc, LuaTable table) {
            if (go == null || luafunc == null) {
                return;
            }
            ScrollRect scrollRect = go.GetComponent<ScrollRect>();

            if (scrollRect == null) {
                Debug.LogError(name + "的预设的" + go.name + "对象并没有ScrollRect组件");
                return;
            }

            // Replaces earlier listeners. The new scroll position is discarded, so the function
            // gets only the object and the table.
            scrollRect.onValueChanged.RemoveAllListeners();
            scrollRect.onValueChanged.AddListener((Vector2 nouse) => {
                luafunc.Call(go, table);
            });
        }

        //添加按钮的新手引导
        private void AddButtonNewbieGuide(Button btn) {
            // Guide clicks use their own timestamp, so a guide report is throttled separately from
            // the button callback registered next to it.
            MCGuideStep gs = btn.GetComponent<MCGuideStep>();

            if (gs != null) {
                btn.onClick.AddListener(() => {
                    if (Time.time - mLastNewBieClickTime >= mClickGap) {
                        Util.CallFunc("GuideManager", "OnClick", new object[] { gs.stepID });
                        mLastNewBieClickTime = Time.time;
                    }
                });
            }
        }

        //添加ToggleButton的新手引导
        private void AddToggleNewbieGuide(Toggle toggle) {
            MCGuideStep gs = toggle.GetComponent<MCGuideStep>();

            if (gs != null) {
                // Not throttled: every value change, on or off, reports the step.
                toggle.onValueChanged.AddListener(ischange => {
                    Util.CallFunc("GuideManager", "OnClick", new object[] { gs.stepID });
                });
            }
        }

        //添加ButtonPressTool新手引导
        private void AddButtonPressToolNewbieGuide(ButtonPressTool bpt) {
            MCGuideStep gs = bpt.GetComponent<MCGuideStep>();

            if (gs != null) {
                // ButtonPressTool decides when this guide callback fires.
                bpt.AddNewbieGuideClick(delegate () {
                    Util.CallFunc("GuideManager", "OnClick", new object[] { gs.stepID });
                });
            }
        }
    }
}
