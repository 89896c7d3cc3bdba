/*
 * Fills a recharge pop with one item per qualifying recharge config and sends the chosen order
 * number when an item is clicked. Awake caches child objects, places one DaoJu item under the TQ
 * area, and hides the TQ button, its label and the slider. Show stores which currency the pop is
 * for and calls SetPanelInfo. SetPanelInfo clears a pooled item list and refills it from
 * AuditFightManager's rechargeConfList, filtered by that currency type.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace AuditGame
{
    public class AuditVip1stPopPanel : MonoBehaviour
    {
        private Button closeBtn;

        private GameObject btnChongZhi;
        private GameObject textCZName;

        private GameObject btnTQuan;
        private GameObject textTQName;

        private GameObject curShangVip;
        private GameObject textDSZS;

        private GameObject posTextCode;
        private GameObject curAfterVip;
        private RectTransform vipTextRect;
        private GameObject zuanShiSgin;
        private RectTransform zuanShiRect;

        private GameObject sliderImage;
        private Slider sliderZhi;
        private GameObject textJingDu;

        private GameObject chongZhiCode;
        private GameObject czPrefabs;
        private GameObject czPreFather;

        private GameObject tQuanCode;
        private GameObject textLiBaoName;
        private GameObject textTQVIPName;
        private GameObject btnHuoQu;
        private GameObject yiGouMia;

        private GameObject btnLeft;
        private GameObject textLeftVip;
        private GameObject btnRight;
        private GameObject textRightVip;

        private GameObject tqDaoJuFather;
        private GameObject aaa;
        /// <summary>
        /// Show sets this before SetPanelInfo reads it to filter the list.
        /// </summary>
        private ShowVIPPanelType mShowType;
        private void Awake()
        {
            closeBtn = this.transform.Find("AtlasCommon/CloseBtn").GetComponent<Button>();
            closeBtn.onClick.AddListener(OnCloseClick);

            btnChongZhi = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasCommon/CZBtn");
            textCZName = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasText/CZName");

            btnTQuan = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasCommon/TQBtn");
            textTQName = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasText/TQName");

            curShangVip = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasText/VipText");
            textDSZS = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasText/ZSText");

            posTextCode = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasText/WenBenItem");
            curAfterVip = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasText/WenBenItem/CWVipText");
            vipTextRect = posTextCode.GetComponent<RectTransform>();
            zuanShiSgin = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasCommon/ZSImage");
            zuanShiRect = zuanShiSgin.GetComponent<RectTransform>();

            sliderImage = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasCommon/Slider");
            sliderZhi = sliderImage.GetComponent<Slider>();
            textJingDu = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasText/VipJLText");

            chongZhiCode = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasCommon/ChongZhiItem");
            czPrefabs = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasCommon/ChongZhiItem/Grid/RenWuIten");
            czPreFather = AuditPanelManager.PanelFindChild(this.gameObject, "AtlasCommon/ChongZhiItem/Grid");



            tQuanCode = AuditPanelManager.PanelFindChild(this.gameObject, "TQItem");
            textLiBaoName = AuditPanelManager.PanelFindChild(this.gameObject, "TQItem/LiBaoNameText");
            textTQVIPName = AuditPanelManager.PanelFindChild(this.gameObject, "TQItem/VIPTQNameText");
            btnHuoQu = AuditPanelManager.PanelFindChild(this.gameObject, "TQItem/QuHuoQuBtn");
            yiGouMia = AuditPanelManager.PanelFindChild(this.gameObject, "TQItem/NoGouMai");

            btnLeft = AuditPanelManager.PanelFindChild(this.gameObject, "TQItem/LeftBtn");
            textLeftVip = AuditPanelManager.PanelFindChild(this.gameObject, "TQItem/VIPLeftText");

            btnRight = AuditPanelManager.PanelFindChild(this.gameObject, "TQItem/RightBtn");
            textRightVip = AuditPanelManager.PanelFindChild(this.gameObject, "TQItem/VIPRightText");

            tqDaoJuFather = AuditPanelManager.PanelFindChild(this.gameObject, "TQItem/ScrollView/GridContent/WuPinArea/Area");

            // One copy of the shared DaoJu template is placed at the origin of the TQ item area,
            // with unit scale and a fixed name.
            GameObject DaoJuPrefab = MonoBehaviour.Instantiate(AuditPanelManager.Instance.GetDaoju(), tqDaoJuFather.transform);
            DaoJuPrefab.SetActive(true);
            DaoJuPrefab.transform.localPosition = Vector3.zero;
            DaoJuPrefab.transform.localScale = Vector3.one;
            DaoJuPrefab.name = "DaoJuPrefab";

            // The TQ tab, its label and the progress slider stay hidden in this pop.
            btnTQuan.SetActive(false);
            textTQName.SetActive(false);

            sliderImage.SetActive(false);
        }
        public void Show(ShowVIPPanelType type)
        {
            mShowType = type;
            AuditPanelManager.Instance.ShowPop(PanelEnum.AuditVip1stPopPanel);
            SetPanelInfo();
        }
        private void SetPanelInfo()
        {
            // The pool is created on the grid on first use and reused afterwards. Hiding the
            // template and calling DestroyAll before refilling keeps items from earlier Show calls
            // from piling up.
            MCSpawnPool czSpawn = CreateSpawn(czPreFather, czPrefabs);
            czPrefabs.SetActive(false);
            czSpawn.DestroyAll();

            List<AuditRechargeConf> czInfo = new List<AuditRechargeConf>();

            czInfo = AuditFightManager.Instance.rechargeConfList;
            // Starting at 2 skips the first two recharge configs, so a list of 8 entries yields at
            // most 6 items.
            for (int i = 2; i < czInfo.Count; i++)
            {
                AuditRechargeConf info = czInfo[i];
                // Diamond mode drops entries with no Diamond amount, and Gold mode drops those
                // with no Gold; any other type shows every remaining entry. The continue
                // statements move to the next config, not just out of the switch.
                switch (mShowType)
                {
                    case ShowVIPPanelType.Diamond:
                        if (info.Diamond == 0)
                        {
                            continue;
                        }
                        break;

                    case ShowVIPPanelType.Gold:
                        if (info.Gold == 0)
                        {
                            continue;
                        }
                        break;

                }


                GameObject go = czSpawn.Instantiate().gameObject;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.SetActive(true);
                GameObject tuiJianImage = AuditPanelManager.PanelFindChild(go, "DoubleImage");
                GameObject zuanShiIcon = AuditPanelManager.PanelFindChild(go, "ZuanShiIcon");
                GameObject czBtn = AuditPanelManager.PanelFindChild(go, "CZBtn");
                GameObject zuanShiText = AuditPanelManager.PanelFindChild(go, "ZuanShiText");
                GameObject miaoshuText = AuditPanelManager.PanelFindChild(go, "MiaoShuText");
                GameObject jinbiText = AuditPanelManager.PanelFindChild(go, "MoneyText");

                tuiJianImage.SetActive(false);

                // The click carries OrderNo, which OnChongZhiClick forwards unchanged to
                // SendRecharge.
                AuditPanelManager.AddClick(czBtn, info.OrderNo, OnChongZhiClick);
                AuditPanelManager.SetText(zuanShiText, info.OrderName);
                // For order 10, each '&' in the name becomes a line break, so "A&B" shows on two
                // lines; other names are shown as written.
                if (info.OrderNo == 10)
                {
                    string text = info.OrderName;
                    text = text.Replace("&", "\n");
                    AuditPanelManager.SetText(zuanShiText, text);
                }
                else
                {
                    AuditPanelManager.SetText(zuanShiText, info.OrderName);
                }

                // The price text is the Dollar value with a dollar sign in front.
                AuditPanelManager.SetText(jinbiText, "$" + info.Dollar);
                AuditPanelManager.SetImage(zuanShiIcon, TextureTag.Vip, info.iconName);
            }
        }

        /// <summary>
        /// 充值回调
        /// </summary>
        /// <param name="obj"></param>
        private void OnChongZhiClick(GameObject obj, int orderNo)
        {
            AuditGameManager.Instance.SendRecharge(orderNo);
        }

        /// <summary>
        /// Returns the MCSpawnPool on objFather, adding one and initialising it with objPrefabs as
        /// the template only when none exists, so Init runs once per parent.
        /// </summary>
        private MCSpawnPool CreateSpawn(GameObject objFather, GameObject objPrefabs)
        {
            MCSpawnPool spawn = objFather.GetComponent<MCSpawnPool>();
            if (spawn == null)
            {
                MCSpawnPool spawnNew = objFather.AddComponent<MCSpawnPool>();
                spawnNew.Init(objPrefabs.transform, objFather.transform);
                spawn = spawnNew;
            }
            return spawn;
        }
        /// <summary>
        /// Closing only deactivates the panel; the pooled items stay until the next SetPanelInfo
        /// clears them.
        /// </summary>
        void OnCloseClick()
        {
            this.gameObject.SetActive(false);
        }
    }
}
