/*
 * Makes its object an invisible, screen-covering image so it can catch drag input, then passes
 * each drag to a named script module. Drags are ignored until SetModule supplies a non-empty
 * module name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI; 

namespace LuaFramework
{
    public class UIEventSystem : MonoBehaviour, IDragHandler
    {
        private string mModuleName;
        void Awake()
        {
            UnityEngine.UI.Image image = GetComponent<UnityEngine.UI.Image>();
            if (null == image)
            {
                image = gameObject.AddComponent<UnityEngine.UI.Image>();
            }
            // Alpha 0 hides the image, but it still covers the area, so drag events can reach this
            // component.
            image.color = new UnityEngine.Color(255, 255, 255, 0);//图片颜色改成完全透明
            RectTransform rect = GetComponent<RectTransform>();
            // A 10000 by 10000 size is meant to cover any screen, so drags anywhere on it are
            // caught.
            rect.sizeDelta = new Vector2(10000, 10000);//改成最大屏幕宽高
        }
        public void SetModule(string moduleName)
        {
            mModuleName = moduleName;
        }
        public void OnDrag(PointerEventData eventData)
        {
            if (mModuleName == null || mModuleName == string.Empty)
            {
                return;
            }

            // The pointer event data is passed on as the only argument to the module's OnDrag
            // function.
            Util.CallFunc(mModuleName, "OnDrag", new object[] { eventData });
        }
    }
}
