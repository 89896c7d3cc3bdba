/*
 * Shows the player's equipment and pets in a popup with two tabs, each backed by eight pre-built
 * slots in the scene hierarchy. Awake caches the tab objects and hides the highlights and the
 * empty-equipment text. Start binds curEquipList and curPetList to the current player's lists and
 * opens the equipment tab. Clicking a tab swaps the active panel, records the choice through
 * Select and refills that tab's slots. Each refill hides all eight slots first and then shows one
 * per owned item, so entries from an earlier refill never linger.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace AuditGame
{
    public class AuditBP1stPopPanel : MonoBehaviour
    {
        private GameObject CloseButton;
        private GameObject elfBtn;
        private GameObject equipBtn;
        private GameObject ElfPanel;
        private GameObject EquipPanel;
        private GameObject NoEquipTextObj;
        private GameObject elfSelect;
        private GameObject equipSelect;
        [HideInInspector]
        public List<AuditEquip> curEquipList = new List<AuditEquip>();
        [HideInInspector]
        public List<AuditPet> curPetList = new List<AuditPet>();

        /// <summary>
        /// The active tab; UpdateButtonState reads it to decide whether the empty-equipment text
        /// may appear.
        /// </summary>
        private BtnSelectEnum mSelectEnum = BtnSelectEnum.EelfBtn;

        private AuditPlayer player;


        void Awake()
        {
            ElfPanel = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/PetsPanel");
            EquipPanel = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/EquipPanel");
            CloseButton = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/ButtonClose");
            AuditPanelManager.AddClick(CloseButton, OnCloseBtnClick);
            elfBtn = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasCommon/elfButton");
            AuditPanelManager.AddClick(elfBtn, OnElfClick);
            equipBtn = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/equipButton");
            AuditPanelManager.AddClick(equipBtn, OnEquipClick);

            //裝備空空提示
            NoEquipTextObj = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/NoEquipText");
            NoEquipTextObj.SetActive(false);

            //选中状态
            elfSelect = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/elfButtonSelect");
            elfSelect.SetActive(false);
            equipSelect = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasCommon/equipButtonSelect");
            equipSelect.SetActive(false);
        }

        void Start()
        {
            player = AuditPlayerManager.Instance.GetPlayer();
            // Bound once here; both refreshes read these fields rather than asking the player
            // again.
            curEquipList = player.EquipList;
            curPetList = player.petList;
            OnEquipClick(equipBtn);
        }

        void Update()
        {

        }

        public void Show()
        {
            AuditPanelManager.Instance.ShowPop(PanelEnum.AuditBP1stPopPanel);
            // Refreshes the equipment slots without changing which tab is selected.
            UpdateButtonState();
        }

        private void OnCloseBtnClick(GameObject obj)
        {
            gameObject.SetActive(false);
        }


        void OnElfClick(GameObject obj)
        {
            ElfPanel.SetActive(true);
            EquipPanel.SetActive(false);
            Select(BtnSelectEnum.EelfBtn);
            UpdateElfState();
        }

        void OnEquipClick(GameObject obj)
        {
            ElfPanel.SetActive(false);
            EquipPanel.SetActive(true);
            Select(BtnSelectEnum.EequipBtn);
            UpdateButtonState();
        }

        /// <summary>
        /// 选中
        /// </summary>
        void Select(BtnSelectEnum bs)
        {
            // Only the two known values change the highlights; any other value is recorded with
            // both highlights left as they were.
            mSelectEnum = bs;
            if (bs == BtnSelectEnum.EelfBtn)
            {
                elfSelect.SetActive(true);
                equipSelect.SetActive(false);
            }
            if (bs == BtnSelectEnum.EequipBtn)
            {
                elfSelect.SetActive(false);
                equipSelect.SetActive(true);
            }
        }

        public void UpdateButtonState()
        {
            List<GameObject> imageGameObjects = new List<GameObject>();
            List<GameObject> imageTextGameObjects = new List<GameObject>();
            List<GameObject> textObjs = new List<GameObject>();
            // Slots are looked up by the names ZBFrame1 (0) to ZBFrame1 (7) on every refresh, so
            // the panel holds at most eight equipment entries.
            for (int i = 0; i < 8; i++)
            {
                GameObject ZBFrame1 = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/EquipPanel/viewport/container/AtlasCommon/ZBFrame1 (" + i + ")");
                GameObject zb_img = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/EquipPanel/viewport/container/AtlasCommon/ZBFrame1 (" + i + ")/zb_img");
                GameObject Number_Text = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/EquipPanel/viewport/container/AtlasCommon/ZBFrame1 (" + i + ")/Number_Text");
                ZBFrame1.SetActive(false);
                imageGameObjects.Add(ZBFrame1);
                imageTextGameObjects.Add(zb_img);
                textObjs.Add(Number_Text);
            }

            // The empty message shows only on the equipment tab; an empty list on the other tab
            // just leaves every slot hidden.
            if (curEquipList.Count == 0 && mSelectEnum == BtnSelectEnum.EequipBtn)
            {
                NoEquipTextObj.SetActive(true);
                return;
            }
            else
            {
                NoEquipTextObj.SetActive(false);
            }


            // Equipment fills slots in list order, and each icon comes from EquipConfList at zbId
            // - 1, so ids start at 1: zbId 3 reads config entry 2. The list must hold no more than
            // eight items to fit the slots.
            for (int i = 0; i < curEquipList.Count; i++)
            {
                var id = curEquipList[i].zbId;
                int index = id - 1;
                imageGameObjects[i].SetActive(true);
                AuditPanelManager.SetImage(imageTextGameObjects[i], TextureTag.ZhuangBei, AuditFightManager.Instance.EquipConfList[index].iconName);
                var count = curEquipList[i].zbCount;
                textObjs[i].GetComponent<Text>().text = "x" + count.ToString();
            }

        }

        private bool FindIdinEquipList(int zbid)
        {
            for (int i = 0; i < curEquipList.Count; i++)
            {
                if (zbid == player.EquipList[i].zbId) return true;
            }
            return false;
        }

        void UpdateElfState()
        {
            // Cleared here because the pets tab never shows the empty-equipment text.
            NoEquipTextObj.SetActive(false);
            List<GameObject> imageGameObjects = new List<GameObject>();
            List<GameObject> imageTextGameObjects = new List<GameObject>();
            List<GameObject> textObjs = new List<GameObject>();
            // Pet slots Pet (0) to Pet (7) are found the same way, but here textObjs holds the
            // slot frames, imageGameObjects the icons and imageTextGameObjects the level labels.
            for (int i = 0; i < 8; i++)
            {
                GameObject ZBFrame1 = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/PetsPanel/viewport/container/AtlasCommon/Pet (" + i + ")");
                GameObject zb_img = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/PetsPanel/viewport/container/AtlasCommon/Pet (" + i + ")/zb_img");
                GameObject Number_Text = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/PetsPanel/viewport/container/AtlasCommon/Pet (" + i + ")/Number_Text");
                ZBFrame1.SetActive(false);
                textObjs.Add(ZBFrame1);
                imageGameObjects.Add(zb_img);
                imageTextGameObjects.Add(Number_Text);
            }

            // Unlike equipment, a pet fills the slot numbered by its cardid rather than its list
            // position, and the same cardid indexes petConfList. For example, cardid 2 at level 5
            // fills Pet (2) with "LV 5". cardid must be 0 to 7, and pets that share a cardid share
            // one slot, with the later one shown.
            for (int i = 0; i < curPetList.Count; i++)
            {
                var cardId = curPetList[i].cardid;
                var imageName = AuditFightManager.Instance.petConfList[cardId].iconName;
                AuditPanelManager.SetImage(imageGameObjects[cardId], TextureTag.Head, imageName);
                var level = curPetList[i].level;
                imageTextGameObjects[cardId].GetComponent<Text>().text = "LV " + level.ToString();
                textObjs[cardId].SetActive(true);
            }

        }

    }
}
