/*
 * Shows and hides the audit game's panels through one scene instance reached by Instance, which
 * Awake sets. Each PanelEnum value maps through GetPanel to one serialized panel field, so
 * InitPanelManager, Show and ShowPop all work by enum value, and Show depends on the four
 * full-screen values coming first in PanelEnum. The static helpers find children by path, set Text
 * components, set images through AuditSpriteManager and register clicks on EventTriggerListener.
 * The daoju helpers fill an item icon's Count, Icon and Frame children, looking up pet and
 * equipment configs in AuditFightManager.Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AuditGame
{
    /// <summary>The audit game's panels: four full-screen panels, then the popups.</summary>
    public enum PanelEnum
    {
        /// <summary>
        /// The first four values are the full-screen panels: Show loops from LoginPanel to
        /// FightTowerPanel, so a new full-screen panel must go inside that range and a new popup
        /// after it.
        /// </summary>
        LoginPanel,
        CreateRolePanel,
        AuditMainSecPanel,
        FightTowerPanel,
        AuditAct1stPopPanel,
        AuditBP1stPopPanel,
        AuditEquip1stPopPanel,
        AuditGuild1stPopPanel,
        AuditLin1stPopPanel,
        AuditLog1stPopPanel,
        AuditMai1stPopPanel,
        AuditShopPopPanel,
        AuditTas1stPopPanel,
        AuditToo1stPopPanel,
        AuditVip1stPopPanel,
        BuyCountPopPanel,
        CommonFightPopPanel,
        FightResultPopPanel
    }

    /// <summary>
    /// Holds the scene's panels and shows them: a full-screen panel replaces the other full-screen
    /// ones, a popup opens over what is shown. Also the helpers the panels share: finding
    /// children, texts, images, clicks and the item icon (the "daoju": an icon, a frame and a
    /// "Count" text).
    /// </summary>
    public class AuditPanelManager : MonoBehaviour
    {
        /// <summary>
        /// Awake sets this, so when more than one manager wakes, the last one to wake is kept.
        /// </summary>
        public static AuditPanelManager Instance { get; private set; }

        public AuditLoginPanel loginPanel;
        public AuditCreateRolePanel createPlayerPanel;
        public AuditMainPanel mainPanel;
        public FightTowerPanel fightTowerPanel;
        public AuditAct1stPopPanel activityPopPanel;
        public AuditLog1stPopPanel signPopPanel;
        public AuditShopPopPanel shopPopPanel;
        public AuditVip1stPopPanel vipPopPanel;
        public AuditMai1stPopPanel mailPopPanel;
        public AuditLin1stPopPanel lineupPopPanel;
        public AuditTas1stPopPanel taskPopPanel;
        public AuditBP1stPopPanel backPackPanel;
        public AuditEquip1stPopPanel equipPanel;
        public AuditGuild1stPopPanel guildPanel;
        public AuditToo1stPopPanel tipPopPanel;
        /// <summary>
        /// This panel has no PanelEnum value, so InitPanelManager, Show and ShowPop never touch it.
        /// </summary>
        public HuoDeWuPinTiShiPanel getRewardPopPanel;
        public BuyCountPopPanel buyCountPopPanel;
        public CommonFightPanel commonFightPanel;
        public FightResultPopPanel FightResultPopPanel;

        /// <summary>The item icon template the panels clone.</summary>
        public GameObject daoJuPrefab;
        /// <summary>Sprite names (TextureTag.Currency) by currency id: gold, diamonds, experience.</summary>
        public List<string> currencySprites;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>Hides every panel; Show and ShowPop open them.</summary>
        public void InitPanelManager()
        {
            // Every PanelEnum value is visited, so each panel field that GetPanel maps to must be
            // set in the scene, because GetPanel reads that field's gameObject.
            foreach (PanelEnum panel in Enum.GetValues(typeof(PanelEnum)))
            {
                GetPanel(panel).SetActive(false);
            }
        }

        GameObject GetPanel(PanelEnum panel)
        {
            Component c;
            switch (panel)
            {
                case PanelEnum.LoginPanel: c = loginPanel; break;
                case PanelEnum.CreateRolePanel: c = createPlayerPanel; break;
                case PanelEnum.AuditMainSecPanel: c = mainPanel; break;
                case PanelEnum.FightTowerPanel: c = fightTowerPanel; break;
                case PanelEnum.AuditAct1stPopPanel: c = activityPopPanel; break;
                case PanelEnum.AuditBP1stPopPanel: c = backPackPanel; break;
                case PanelEnum.AuditEquip1stPopPanel: c = equipPanel; break;
                case PanelEnum.AuditGuild1stPopPanel: c = guildPanel; break;
                case PanelEnum.AuditLin1stPopPanel: c = lineupPopPanel; break;
                case PanelEnum.AuditLog1stPopPanel: c = signPopPanel; break;
                case PanelEnum.AuditMai1stPopPanel: c = mailPopPanel; break;
                case PanelEnum.AuditShopPopPanel: c = shopPopPanel; break;
                case PanelEnum.AuditTas1stPopPanel: c = taskPopPanel; break;
                case PanelEnum.AuditToo1stPopPanel: c = tipPopPanel; break;
                case PanelEnum.AuditVip1stPopPanel: c = vipPopPanel; break;
                case PanelEnum.BuyCountPopPanel: c = buyCountPopPanel; break;
                case PanelEnum.CommonFightPopPanel: c = commonFightPanel; break;
                // FightResultPopPanel lands here, as does any value not listed above.
                default: c = FightResultPopPanel; break;
            }
            return c.gameObject;
        }

        /// <summary>Shows a full-screen panel in place of the other full-screen panels.</summary>
        public void Show(PanelEnum panel)
        {
            // Show(AuditMainSecPanel) hides LoginPanel, CreateRolePanel and FightTowerPanel, then
            // activates the main panel; open popups are left as they are.
            for (PanelEnum p = PanelEnum.LoginPanel; p <= PanelEnum.FightTowerPanel; p++)
            {
                if (p != panel)
                {
                    GetPanel(p).SetActive(false);
                }
            }
            GetPanel(panel).SetActive(true);
        }

        /// <summary>Opens a popup on top of the others.</summary>
        public void ShowPop(PanelEnum panel)
        {
            GameObject go = GetPanel(panel);
            go.SetActive(true);
            // The last sibling is drawn after its siblings, so it shows over them. For example,
            // opening the shop and then the VIP panel puts VIP on top, and opening the shop again
            // brings the shop back above it.
            go.transform.SetAsLastSibling();
        }

        #region 道具图标
        public GameObject GetDaoju()
        {
            // This returns the template itself, not a clone, so changing it without cloning also
            // changes every copy made afterwards.
            return daoJuPrefab;
        }

        public void SetDaoJuText(GameObject daoju, string text)
        {
            SetText(PanelFindChild(daoju, "Count"), text);
        }

        /// <summary>
        /// The icon of a currency (by currency id), a pet card (by index in petConfList) or an
        /// equipment item (by its config's zbId).
        /// </summary>
        public void SetDaoJuImage(GameObject daoju, ResourceTypeEnum type, int id)
        {
            GameObject icon = PanelFindChild(daoju, "Icon");
            switch (type)
            {
                case ResourceTypeEnum.Currency:
                    // The currency id indexes currencySprites directly. For example,
                    // ResourceIDEnum.Diamond (1) uses currencySprites[1].
                    LoadCurrencySprite(icon, id);
                    break;
                case ResourceTypeEnum.Card:
                    // For a card, id is a position in petConfList, not an id stored in a config.
                    SetImage(icon, TextureTag.Head, AuditFightManager.Instance.petConfList[id].iconName);
                    break;
                case ResourceTypeEnum.Equip:
                    // When no equipment config has this zbId, a null icon name is passed to the
                    // sprite manager.
                    AuditEquipConf conf = AuditFightManager.Instance.EquipConfList.Find(e => e.zbId == id);
                    SetImage(icon, TextureTag.ZhuangBei, conf != null ? conf.iconName : null);
                    break;
            }
        }

        public void SetDaoJuFrameState(GameObject daoju, bool state)
        {
            PanelFindChild(daoju, "Frame").SetActive(state);
        }

        public void LoadCurrencySprite(GameObject go, int currencyId)
        {
            SetImage(go, TextureTag.Currency, currencySprites[currencyId]);
        }
        #endregion

        #region 查找与设置
        public static GameObject PanelFindChild(GameObject go, string path)
        {
            Transform child = go.transform.Find(path);
            if (child == null)
            {
                // The error names the object and the path, and null is returned instead of
                // throwing. PanelFindComponent checks for that null; SetText and the daoju helpers
                // use the result directly.
                Debug.LogError(go.name + "下找不到" + path);
                return null;
            }
            return child.gameObject;
        }

        public static T PanelFindComponent<T>(GameObject go, string path) where T : Component
        {
            GameObject child = PanelFindChild(go, path);
            // GetComponent can also return null when the child exists but lacks T.
            return child != null ? child.GetComponent<T>() : null;
        }

        public static void SetText(GameObject go, string text)
        {
            // The object must carry a UnityEngine.UI.Text component.
            go.GetComponent<Text>().text = text;
        }

        public static void SetImage(GameObject go, TextureTag tag, string iconName)
        {
            AuditSpriteManager.Instance.SetImage(go, tag, iconName);
        }
        #endregion

        #region 点击
        // A click is registered on the object's EventTriggerListener, whose handler it replaces,
        // so a panel that registers again on each refresh acts once a click.
        public static void AddClick(GameObject go, Action<GameObject> onClick)
        {
            // The wrapping lambda keeps the caller's delegate and passes it the clicked object.
            EventTriggerListener.Get(go).onClick = obj => onClick(obj);
        }

        public static void AddClick(GameObject go, Action<GameObject, object[]> onClick, params object[] param)
        {
            // The params array is captured once at registration and handed to every later click.
            EventTriggerListener.Get(go).onClick = obj => onClick(obj, param);
        }

        public static void AddClick(GameObject go, int index, Action<GameObject, int> onClick)
        {
            // The captured index lets one handler serve a list of items, each item registered with
            // its own position.
            EventTriggerListener.Get(go).onClick = obj => onClick(obj, index);
        }

        public static void AddClick(GameObject go, int index, GameObject father, Action<GameObject, GameObject, int> onClick)
        {
            // Registration takes index before father, but the handler receives the object, then
            // father, then index.
            EventTriggerListener.Get(go).onClick = obj => onClick(obj, father, index);
        }
        #endregion
    }
}
