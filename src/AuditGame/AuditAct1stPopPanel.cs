/*
 * Drives a purchase popup for two recharge items, entries 0 and 1 of AuditFightManager's
 * rechargeConfList. Awake caches the child objects and wires the two buy buttons to recharge
 * requests 1 and 2 and the close button to hide the panel. It also fills two reward slots from the
 * shared item template with each entry's Diamond amount. Show opens the popup through
 * AuditPanelManager, writes the Dollar prices and swaps each buy button and price for its bought
 * label according to the current player's isBuyWhiteCard and isBuyYellowCard flags.
 */
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;

namespace AuditGame
{
    public class AuditAct1stPopPanel : MonoBehaviour
    {
        /// <summary>
        /// /关闭
        /// </summary>
        private Button closeBtn;
        private GameObject buy28btn;
        private GameObject buy28text;
        private GameObject buy88btn;
        private GameObject buy88text;
        /// <summary>
        /// HasBuy28 replaces buy28btn and buy28text once isBuyWhiteCard is set; HasBuy88 does the
        /// same for isBuyYellowCard.
        /// </summary>
        private GameObject HasBuy28;///已购买的文字
        private GameObject HasBuy88;/////已购买的文字

        void Awake()
        {
            buy28btn = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/button28");
            AuditPanelManager.AddClick(buy28btn, OnErWuYueKaClick);
            buy28text = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/Text (3)");
            buy88btn = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/button88");
            AuditPanelManager.AddClick(buy88btn, OnWuShiYueKaClick);
            buy88text = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/Text (4)");
            HasBuy28 = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/hasBuyN");
            HasBuy88 = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/hasBuyA");

            closeBtn = transform.Find("AtlasCommon/CloseButton").GetComponent<Button>();
            closeBtn.onClick.AddListener(OnCloseClick);

            //创建2个道具按钮
            for (int i = 0; i < 2; i++)
            {
                Transform parent = transform.Find("AtlasCommon/daoju" + (i + 1));
                // Slot i shows config entry i, so rechargeConfList needs at least two entries
                // before Awake runs; a Diamond of 60 would read "x60".
                var go = Instantiate(AuditPanelManager.Instance.GetDaoju(), parent);
                go.SetActive(true);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                var countTextGameObject = go.transform.Find("Count").gameObject;
                // Count is switched on explicitly rather than left to the template's own state.
                countTextGameObject.SetActive(true);
                var rechargeConf = AuditFightManager.Instance.rechargeConfList[i];
                AuditPanelManager.SetText(countTextGameObject, "x" + rechargeConf.Diamond.ToString());
            }
        }

        private void OnCloseClick()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            AuditPanelManager.Instance.ShowPop(PanelEnum.AuditAct1stPopPanel);
            UpdatePlayerInfo();
            SetNormalButtonState();
            SetAdvanceButtonState();
        }

        private void UpdatePlayerInfo()
        {
            AuditPanelManager.SetText(buy28text, "$" + AuditFightManager.Instance.rechargeConfList[0].Dollar.ToString());
            AuditPanelManager.SetText(buy88text, "$" + AuditFightManager.Instance.rechargeConfList[1].Dollar.ToString());
        }

        private void SetNormalButtonState()
        {
            bool isBought = AuditPlayerManager.Instance.currentPlayer.isBuyWhiteCard;
            buy28btn.SetActive(!isBought);
            buy28text.SetActive(!isBought);
            HasBuy28.SetActive(isBought);
        }

        private void SetAdvanceButtonState()
        {
            bool isBought = AuditPlayerManager.Instance.currentPlayer.isBuyYellowCard;
            buy88btn.SetActive(!isBought);
            buy88text.SetActive(!isBought);
            HasBuy88.SetActive(isBought);
        }

        /// <summary>
        /// Re-syncs only the bought state when the player's flags change, leaving the price texts
        /// as they are.
        /// </summary>
        public void RefreshButtonState()
        {
            SetNormalButtonState();
            SetAdvanceButtonState();
        }

        /// <summary>
        /// Button 28 sends recharge id 1 and button 88 sends id 2, each one above the
        /// rechargeConfList index whose price and diamonds it displays.
        /// </summary>
        private void OnErWuYueKaClick(GameObject go)
        {
            AuditGameManager.Instance.SendRecharge(1);
        }

        private void OnWuShiYueKaClick(GameObject go)
        {
            AuditGameManager.Instance.SendRecharge(2);
        }
    }
}
