/*
 * Gives each panel type a lazily found singleton and thin instance wrappers over
 * AuditPanelManager's static UI helpers and MCTranslator. It also adds empty virtual Show, OnShow
 * and OnReturnClick hooks for subclasses to override.
 */
using UnityEngine;
using LuaFramework;

namespace AuditGame
{
    public class BasePanel<Ts> : MonoBehaviour where Ts : UnityEngine.Component
    {
        /// <summary>
        /// Because the field is static in a generic class, each Ts has its own cached instance.
        /// </summary>
        static Ts _instance;

        public static Ts Instance
        {
            get
            {
                // Unity reports a destroyed object as null, so a destroyed panel is looked up
                // again; if no such component exists in the scene, the getter returns null.
                if (BasePanel<Ts>._instance == null)
                {
                    BasePanel<Ts>._instance = FindObjectOfType<Ts>();
                }
                return BasePanel<Ts>._instance;
            }
        }

        public void AddClick(GameObject go, System.Action<GameObject, object[]> onClick, params object[] param)
        {
            AuditPanelManager.AddClick(go, onClick, param);
        }

        public GameObject PanelFindChild(GameObject go, string path)
        {
            return AuditPanelManager.PanelFindChild(go, path);
        }

        public T PanelFindComponent<T>(GameObject go, string path)
            where T : UnityEngine.Component
        {
            return AuditPanelManager.PanelFindComponent<T>(go, path);
        }

        public void SetText(GameObject go, string text)
        {
            AuditPanelManager.SetText(go, text);
        }

        public void SetImage(GameObject go, TextureTag tag, string iconName)
        {
            AuditPanelManager.SetImage(go, tag, iconName);
        }

        public string GetTranslateContent(int id, params object[] ps)
        {
            return MCTranslator.GetTranslateContent(id, ps);
        }

        public virtual void Show()
        {
        }

        protected virtual void OnShow()
        {
        }

        public virtual void OnReturnClick()
        {
        }
    }
}
