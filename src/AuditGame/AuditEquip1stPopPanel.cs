/*
 * Pop-up panel that lists the player's equipment and lets the player upgrade a piece for gold or
 * raise and lower how many copies go into battle. Awake finds the UI children and sets up a spawn
 * pool that clones a hidden row prefab. UpdateButtonState destroys every row and builds one row
 * per entry in curEquipList, binding each row's buttons to that equipment id. The click handlers
 * look the entry up again by id in the player's EquipList, change its level or fight count, and
 * save the player. They then either update the row's text or rebuild the whole list.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;

namespace AuditGame
{
    public class AuditEquip1stPopPanel : MonoBehaviour
    {

        GameObject CloseButton;
        GameObject content;
        GameObject effect;

        GameObject NoEquipTextObj;
        GameObject equipPrefab;
        MCSpawnPool spawnPool;
        /// <summary>
        /// Replaced in Start by the list that GetPlayer().EquipList returns; the rebuild loops over
        /// this list, while the handlers edit entries fetched through GetPlayer() again.
        /// </summary>
        public List<AuditEquip> curEquipList = new List<AuditEquip>();                 // 本地储存用户装备
        /// <summary>
        /// These three lists are refilled by UpdateButtonState in row order, so index i matches
        /// curEquipList[i] and the row at the same index.
        /// </summary>
        List<GameObject> upZbLvBtnList = new List<GameObject>();   // zb升级按钮
        List<GameObject> goFightBtnList = new List<GameObject>();  // zb出战按钮
        List<GameObject> unLoadBtnList = new List<GameObject>();   // zb卸载按钮
        void OnEnable()
        {
            // Hides the upgrade effect left from an earlier opening; playUpZbEffect turns it back
            // on when an upgrade succeeds.
            effect.SetActive(false);

        }

        void Awake()
        {
            CloseButton = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/ButtonClose");
            AuditPanelManager.AddClick(CloseButton, OnCloseBtnClick);

            content = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/EquipScrollView/viewport/container");
            effect = AuditPanelManager.PanelFindChild(gameObject, "AtlasEffect");
            NoEquipTextObj = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/NoEquipText");
            NoEquipTextObj.SetActive(false);
            // The row prefab stays hidden and serves only as the template the pool clones.
            equipPrefab = AuditPanelManager.PanelFindChild(content, "Prefab");
            equipPrefab.SetActive(false);

            // The pool must exist before Start or Show call UpdateButtonState, which relies on it
            // to destroy and spawn rows.
            spawnPool = content.AddComponent<MCSpawnPool>();
            spawnPool.Init(equipPrefab.transform, content.transform);
        }

        // Use this for initialization
        void Start()
        {
            curEquipList = AuditPlayerManager.Instance.GetPlayer().EquipList;
            UpdateButtonState();
        }

        public void Show()
        {
            // Rebuilds the rows after opening so they reflect the player's current equipment data.
            AuditPanelManager.Instance.ShowPop(PanelEnum.AuditEquip1stPopPanel);
            UpdateButtonState();
        }

        void OnCloseBtnClick(GameObject obj)
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 控制按钮状态
        /// </summary>
        void UpdateButtonState()
        {
            // Rows are destroyed and recreated on every call, so button references from the
            // previous build would point at removed objects.
            upZbLvBtnList.Clear();
            goFightBtnList.Clear();
            unLoadBtnList.Clear();

            List<GameObject> zbImgList = new List<GameObject>();     // zb图片Object 
            List<GameObject> zbObjList = new List<GameObject>();
            List<GameObject> goFightTextObjList = new List<GameObject>();
            List<GameObject> goFightwenBenObjList = new List<GameObject>();


            spawnPool.DestroyAll();

            for (int i = 0; i < curEquipList.Count; i++)
            {
                var tr = spawnPool.Instantiate();
                var go = tr.gameObject;
                GameObject zb = AuditPanelManager.PanelFindChild(go, "zb_img");
                GameObject upbtn = AuditPanelManager.PanelFindChild(go, "upLevelBtn");
                GameObject upSBbtn = AuditPanelManager.PanelFindChild(go, "goFightBtn");
                GameObject unLoad = AuditPanelManager.PanelFindChild(go, "unLoadBtn");
                GameObject goFightWenBen = AuditPanelManager.PanelFindChild(go, "goFight_wenben");
                GameObject goFightText = AuditPanelManager.PanelFindChild(go, "goFight_Text");
                go.SetActive(false);        // 新建物体默认活动状态与Prefab相同
                // The upgrade button and the fight count labels start hidden; the second loop
                // shows them only for equipment that has copies in battle.
                upbtn.SetActive(false);
                goFightWenBen.SetActive(false);
                goFightText.SetActive(false);

                zbObjList.Add(go);
                zbImgList.Add(zb);
                upZbLvBtnList.Add(upbtn);
                goFightBtnList.Add(upSBbtn);
                unLoadBtnList.Add(unLoad);
                goFightwenBenObjList.Add(goFightWenBen);
                goFightTextObjList.Add(goFightText);


            }

            // With no equipment no rows are spawned, so only the placeholder text is shown.
            if (curEquipList.Count == 0)
            {
                NoEquipTextObj.SetActive(true);
                return;
            }

            NoEquipTextObj.SetActive(false);
            int j = 0;
            for (int i = 0; i < curEquipList.Count; i++)
            {
                int zbid = curEquipList[i].zbId;
                // The icon is read by position, treating zbId n as the (n-1)th config row, while
                // the name, cost and description come from the id search below; for example, zbId
                // 3 reads the icon of the third config row.
                string iconName = AuditFightManager.Instance.EquipConfList[zbid - 1].iconName;
                AuditPanelManager.SetImage(zbImgList[i], TextureTag.ZhuangBei, iconName);
                AuditEquipConf curEquip = FindIdinEquipList(zbid);
                AuditEquip localEquip = FindInLocalEquipList(zbid);
                // A row whose id has no config entry or no player entry stays inactive and gets no
                // click handlers.
                if (curEquip != null && localEquip != null)
                {
                    AuditPanelManager.AddClick(upZbLvBtnList[i], zbid, OnUpZbButtonClick);
                    AuditPanelManager.AddClick(goFightBtnList[i], zbid, OnGoFtButtonClick);
                    AuditPanelManager.AddClick(unLoadBtnList[i], zbid, OnUnLoadButtonClick);
                    AssignText(zbObjList[i], curEquip, localEquip);
                    zbObjList[i].SetActive(true);
                    // The upgrade and unload buttons and the fight count are shown only when at
                    // least one copy is in battle; the go-fight button keeps whatever state the
                    // prefab gave it.
                    if (localEquip.gofightCount > 0)
                    {
                        upZbLvBtnList[i].SetActive(true);
                        unLoadBtnList[i].SetActive(true);
                        goFightwenBenObjList[i].SetActive(true);
                        SetGoFightText(goFightTextObjList[i], localEquip.gofightCount);
                        goFightTextObjList[i].SetActive(true);
                    }
                    else
                    {
                        upZbLvBtnList[i].SetActive(false);
                        unLoadBtnList[i].SetActive(false);
                        goFightwenBenObjList[i].SetActive(false);
                        SetGoFightText(goFightTextObjList[i], localEquip.gofightCount);
                        goFightTextObjList[i].SetActive(false);
                    }

                    j++;
                }
            }

        }

        /// <summary>
        /// Spends lvUpCost gold through ResourceTool, and if SubResource reports failure nothing
        /// changes. On success it raises the level by one, updates only this row's LV text, saves,
        /// and plays the effect over the icon without a full rebuild.
        /// </summary>
        void OnUpZbButtonClick(GameObject go, int zbid)
        {
            AuditEquipConf curEquip = FindIdinEquipList(zbid);
            if (curEquip == null)
                return;

            int costCurrency = curEquip.lvUpCost;
            int costCurrencyId = (int)ResourceIDEnum.Gold;
            bool isUpgradebyGold = ResourceTool.Instance.SubResource(AuditPlayerManager.Instance.currentPlayer, ResourceTypeEnum.Currency, costCurrencyId, costCurrency);
            if (!isUpgradebyGold)
            {
                return;
            }

            // The clicked button's parent is used as the row root, where LV_Text and zb_img are
            // looked up.
            GameObject zbObject = go.transform.parent.gameObject;
            int equipIndex = GetIndexInEquipList(zbid);
            var localEquip = AuditPlayerManager.Instance.GetPlayer().EquipList[equipIndex];

            // For example, level 4 becomes level 5 and the label then reads "LV.5".
            localEquip.zbLV = localEquip.zbLV + 1;
            GameObject zbLVText = AuditPanelManager.PanelFindChild(zbObject, "LV_Text");
            AuditPanelManager.SetText(zbLVText, "LV." + localEquip.zbLV);

            // 保存装备数据到本地
            AuditPlayerManager.Instance.SavePlayer();
            GameObject ZbImg = AuditPanelManager.PanelFindChild(zbObject, "zb_img");
            // The one shared effect object is moved onto this row's icon before it is replayed.
            effect.transform.position = ZbImg.transform.position;
            playUpZbEffect();
        }

        void SetGoFightText(GameObject go, int count)
        {
            AuditPanelManager.SetText(go, count.ToString());
        }
        void OnGoFtButtonClick(GameObject go, int zbid)
        {
            AuditEquip localEquip = FindInLocalEquipList(zbid);
            // Shows translated tip 140 and stops once the count in battle reaches zbCount; with
            // zbCount 2, the count can go from 0 up to 2.
            if (localEquip.gofightCount >= localEquip.zbCount)
            {
                string content = MCTranslator.GetTranslateContent(140);
                AuditPanelManager.Instance.tipPopPanel.Show(content);
                return;
            }
            int equipIndex = GetIndexInEquipList(zbid);
            var localEquipc = AuditPlayerManager.Instance.GetPlayer().EquipList[equipIndex];

            localEquipc.gofightCount = localEquipc.gofightCount + 1;
            GameObject zbObject = go.transform.parent.gameObject;
            GameObject zbGoFightwenBen = AuditPanelManager.PanelFindChild(zbObject, "goFight_wenben");
            GameObject zbGoFightText = AuditPanelManager.PanelFindChild(zbObject, "goFight_Text");
            SetGoFightText(zbGoFightText, localEquipc.gofightCount);
            AuditPlayerManager.Instance.SavePlayer();
            // The rebuild comes after saving, so the upgrade and unload buttons appear when the
            // count goes from 0 to 1.
            UpdateButtonState();
        }

        void OnUnLoadButtonClick(GameObject go, int zbid)
        {
            AuditEquip localEquip = FindInLocalEquipList(zbid);
            // With nothing in battle there is nothing to unload, so the button only hides itself.
            if (localEquip.gofightCount == 0)
            {
                go.SetActive(false);
                return;
            }
            int equipIndex = GetIndexInEquipList(zbid);
            var localEquipc = AuditPlayerManager.Instance.GetPlayer().EquipList[equipIndex];

            localEquipc.gofightCount = localEquipc.gofightCount - 1;
            GameObject zbObject = go.transform.parent.gameObject;
            GameObject zbGoFightwenBen = AuditPanelManager.PanelFindChild(zbObject, "goFight_wenben");
            GameObject zbGoFightText = AuditPanelManager.PanelFindChild(zbObject, "goFight_Text");
            AuditPanelManager.SetText(zbGoFightText, localEquipc.gofightCount.ToString());
            AuditPlayerManager.Instance.SavePlayer();
            // Rebuilding hides the upgrade and unload buttons again when the count falls back to
            // 0.
            UpdateButtonState();
        }

        void playUpZbEffect()
        {
            // Turning the effect off and then on makes it start again even if it was already
            // active.
            effect.SetActive(false);
            effect.SetActive(true);
        }
        /// <summary>
        /// 根据装备id查找对应装备属性
        /// </summary>
        /// <returns>The idin equip list.</returns>
        /// <param name="zbid">Zbid.</param>
        AuditEquipConf FindIdinEquipList(int zbid)
        {
            List<AuditEquipConf> EquipConfigList = AuditFightManager.Instance.EquipConfList;
            for (int i = 0; i < EquipConfigList.Count; i++)
            {
                if (zbid == EquipConfigList[i].zbId)
                {
                    return EquipConfigList[i];
                }
            }

            // A null result lets UpdateButtonState and OnUpZbButtonClick skip ids that have no
            // config entry.
            return null;
        }

        /// <summary>
        /// Returns the position of the first entry with a matching id in the player's list, or -1
        /// if there is none.
        /// </summary>
        int GetIndexInEquipList(int zbid)
        {
            List<AuditEquip> equipList = AuditPlayerManager.Instance.GetPlayer().EquipList;
            for (int i = 0; i < equipList.Count; i++)
            {
                if (zbid == equipList[i].zbId)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the first entry in the player's list with a matching id, or null if there is
        /// none.
        /// </summary>
        AuditEquip FindInLocalEquipList(int zbid)
        {
            List<AuditEquip> tmp = AuditPlayerManager.Instance.GetPlayer().EquipList;
            for (int i = 0; i < tmp.Count; i++)
            {
                if (zbid == tmp[i].zbId)
                {
                    return tmp[i];
                }
            }

            return null;
        }
        /// <summary>
        /// Fills a row's name and description from the config's translation ids, its level from the
        /// player's entry, and its price label from lvUpCost.
        /// </summary>
        void AssignText(GameObject obj, AuditEquipConf curEquip, AuditEquip localEquip)
        {
            GameObject zbname_text = AuditPanelManager.PanelFindChild(obj, "Name_Text");
            string zbnameText = MCTranslator.GetTranslateContent(curEquip.nameID);
            AuditPanelManager.SetText(zbname_text, zbnameText);
            GameObject zbLv_text = AuditPanelManager.PanelFindChild(obj, "LV_Text");
            AuditPanelManager.SetText(zbLv_text, "LV." + localEquip.zbLV);
            GameObject zbIntro_text = AuditPanelManager.PanelFindChild(obj, "jieshao_Text");
            string zbdiscText = MCTranslator.GetTranslateContent(curEquip.zbdisID);
            AuditPanelManager.SetText(zbIntro_text, zbdiscText);
            GameObject goldCost_text = AuditPanelManager.PanelFindChild(obj, "iconCost_text");
            AuditPanelManager.SetText(goldCost_text, curEquip.lvUpCost.ToString());

        }

    }// end of class
}// end of namespace
