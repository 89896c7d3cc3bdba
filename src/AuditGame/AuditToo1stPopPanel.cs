/*
 * Shows a short text pop, using translation id 119, a given id or a given string, and closes it
 * one second later in real time through AuditTimerManager under the fixed key
 * "AuditToo1stPopPanel". If Show runs again before that timer fires, AddTimerEvent rejects the
 * repeated key, so the pop still closes one second after the first call.
 */
using UnityEngine;
using LuaFramework;
namespace AuditGame
{
    public class AuditToo1stPopPanel : MonoBehaviour
    {
        private void Awake()
        {
        }
        public void Show()
        {
            GameObject objText = AuditPanelManager.PanelFindChild(this.gameObject, "NormalPanel/AtlasText/Text");
            string content = MCTranslator.GetTranslateContent(119);
            AuditPanelManager.SetText(objText, content);
            AuditPanelManager.Instance.ShowPop(PanelEnum.AuditToo1stPopPanel);
            AuditTimerManager._mInstance.AddTimerEvent("AuditToo1stPopPanel", 1.0f, Close, 1, false);
        }
        public void Show(string content)
        {
            GameObject objText = AuditPanelManager.PanelFindChild(this.gameObject, "NormalPanel/AtlasText/Text");
            AuditPanelManager.SetText(objText, content);
            AuditPanelManager.Instance.ShowPop(PanelEnum.AuditToo1stPopPanel);
            AuditTimerManager._mInstance.AddTimerEvent("AuditToo1stPopPanel", 1.0f, Close, 1, false);
        }
        public void Show(int id)
        {
            Show(MCTranslator.GetTranslateContent(id));
        }
        private void Close(int index)
        {
            this.gameObject.SetActive(false);
        }
    }
}
