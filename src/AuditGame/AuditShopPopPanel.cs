/*
 * Builds a fixed list of shop offers once in Awake and redraws them through a spawn pool whenever
 * their state changes. The list holds one gold-for-diamonds offer, then one offer per pet config
 * and one per equipment config. The position of an offer in shopConfs is the id passed to its buy
 * click, so the list must not be reordered after Awake. isBuy marks, by that same position, the
 * offers bought since the panel was last shown or refreshed, and only drives the bought marker.
 * OnBuyClick checks pet capacity for card offers, takes the price through ResourceTool, grants the
 * item, shows the reward popup and redraws the list.
 */
using System.Collections.Generic;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;

namespace AuditGame
{
    /// <summary>
    /// One shop offer: what the buyer gets (getType, getId, getCount), what it costs (costType,
    /// costId, cost), and the title shown on its row.
    /// </summary>
    public class ShopConf
    {
        public string title;
        /// <summary>
        /// 获得的类型
        /// </summary>
        public ResourceTypeEnum getType;
        /// <summary>
        /// 获得的id
        /// </summary>
        public int getId;
        /// <summary>
        /// 获得的数量
        /// </summary>
        public int getCount;
        /// <summary>
        /// 花费的数额
        /// </summary>
        public int cost;
        /// <summary>
        /// costType and costId together name the resource that SubResource takes. Every offer built
        /// in Awake uses the Currency type.
        /// </summary>
        public ResourceTypeEnum costType;
        public int costId;
    }
    public class AuditShopPopPanel : BasePanel<AuditShopPopPanel>
    {
        GameObject CloseButton;
        /// <summary>
        /// The container and the hidden row template that SpawnPool clones.
        /// </summary>
        public GameObject ItemPrefabParent { get; private set; }
        public GameObject ItemPrefab { get; private set; }
        public MCSpawnPool SpawnPool { get; private set; }
        private GameObject refreshButton;

        private void Awake()
        {
            CloseButton = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/ButtonClose");
            AuditPanelManager.AddClick(CloseButton, OnCloseBtnClick);
            refreshButton = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/buttonfresh");
            AuditPanelManager.AddClick(refreshButton, OnRefreshClick);
            ItemPrefabParent = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/ShopPanel/viewport/container");
            ItemPrefab = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/ShopPanel/viewport/container/ItemPrefab");
            // A copy of the shared item-icon prefab goes under the template's daojuPos and is
            // named DaoJuPrefab. Every row cloned from the template carries it, and
            // UpdateButtonState finds it by that path.
            GameObject daojuPrefab = Instantiate(AuditPanelManager.Instance.GetDaoju());
            daojuPrefab.transform.SetParent(AuditPanelManager.PanelFindChild(ItemPrefab, "AtlasCommon/daojuPos").transform);
            daojuPrefab.transform.localPosition = Vector3.zero;
            daojuPrefab.transform.localScale = Vector3.one;
            daojuPrefab.name = "DaoJuPrefab";
            daojuPrefab.SetActive(true);
            // Hides the template so it is not shown as a row of its own. Spawned rows are switched
            // on one by one in UpdateButtonState.
            ItemPrefab.SetActive(false);

            #region 不同类型的
            //1！！生成各种商品
            //钱和钻石和体力
            ShopConf conf = new ShopConf();
            //获得的类型
            conf.getType = ResourceTypeEnum.Currency;
            //金币
            conf.getId = (int)ResourceIDEnum.Gold;
            //获得数量
            conf.getCount = 5000;
            //花费数额
            conf.cost = 500;
            //花费货币类型
            conf.costType = ResourceTypeEnum.Currency;
            conf.costId = (int)ResourceIDEnum.Diamond;
            //金币用的钻石购买
            conf.title = MCTranslator.GetTranslateContent(19);
            shopConfs.Add(conf);
            //增加卡牌购买
            for (int i = 0; i < AuditFightManager.Instance.petConfList.Count; i++)
            {
                conf = new ShopConf();
                // Card offers use the list position i as their id, while equipment offers below
                // use equipConf.zbId.
                AuditPetConf petconf = AuditFightManager.Instance.petConfList[i];
                //获得的类型
                conf.getType = ResourceTypeEnum.Card;
                //卡牌id
                conf.getId = i;
                //获得数量 1个
                conf.getCount =1;
                //花费数额
                conf.cost = petconf.cost;
                //标题
                conf.title = petconf.name;
                conf.costType = ResourceTypeEnum.Currency;
                // The configured cost currency enum is cast to int and used as the currency id for
                // both the deduction and the price icon.
                conf.costId = (int)petconf.costType;
                shopConfs.Add(conf);

            }
            //增加装备卡牌购买
            for (int i = 0; i <AuditFightManager.Instance.EquipConfList.Count; i++)
            {
                conf = new ShopConf();
                var equipConf = AuditFightManager.Instance.EquipConfList[i];
                //获得的类型
                conf.getType = ResourceTypeEnum.Equip;
                //装备卡牌id
                conf.getId = equipConf.zbId;
                //获得数量 1个
                conf.getCount = 1;
                //花费数额
                conf.cost = equipConf.cost;
                conf.costType = ResourceTypeEnum.Currency;
                conf.costId = (int)equipConf.costType;
                conf.title = MCTranslator.GetTranslateContent(equipConf.nameID);
                shopConfs.Add(conf);

            }
            #endregion



            // Sized to the final offer count, which replaces the 8-slot array made by the field
            // initializer.
            isBuy = new bool[shopConfs.Count];
        }

        //界面是否已经购买过
        private bool[] isBuy = new bool[8];
        /// <summary>
        /// Filled once in Awake. Show and the refresh button only reset isBuy and never rebuild
        /// this list.
        /// </summary>
        private List<ShopConf> shopConfs = new List<ShopConf>();


        public override void Show()
        {
            // Each opening clears all bought marks, so every offer can be bought again.
            isBuy = new bool[shopConfs.Count];
            AuditPanelManager.Instance.ShowPop(PanelEnum.AuditShopPopPanel);
            UpdateButtonState();
        }

        private void UpdateButtonState()
        {

            //列表只生成一遍
            if (SpawnPool == null)
            {
                // Fetched and initialised lazily on the first draw. This needs an MCSpawnPool
                // component on the same GameObject.
                SpawnPool = gameObject.GetComponent<MCSpawnPool>();
                SpawnPool.Init(ItemPrefab.transform, ItemPrefabParent.transform);
            }
            // Every row is destroyed and spawned again on each call, so the rows always match
            // shopConfs and isBuy.
            SpawnPool.DestroyAll();

            for (int i = 0; i < shopConfs.Count; i++)
            {
                GameObject itemPrefab = SpawnPool.Instantiate().gameObject;
                itemPrefab.transform.localPosition = Vector3.zero;
                itemPrefab.transform.localScale = Vector3.one;
                itemPrefab.SetActive(true);
                ShopConf conf = shopConfs[i];
                //1、物品
                var daoJuPos = AuditPanelManager.PanelFindChild(itemPrefab, "AtlasCommon/daojuPos/DaoJuPrefab");
                // Fills the icon and count on the DaoJuPrefab copy that was added to the template
                // in Awake.
                AuditPanelManager.Instance.SetDaoJuImage(daoJuPos, conf.getType, conf.getId);
                AuditPanelManager.Instance.SetDaoJuText(daoJuPos, conf.getCount.ToString());
                {
                    GameObject obj = PanelFindChild(itemPrefab, "AtlasText/Name");
                    SetText(obj, conf.title);
                }
                {//价格
                    GameObject obj = PanelFindChild(itemPrefab, "AtlasCommon/costImage");
                    AuditPanelManager.Instance.LoadCurrencySprite(obj, conf.costId);
                }
                {//价格
                    GameObject obj = PanelFindChild(itemPrefab, "AtlasText/cost");
                    SetText(obj, conf.cost.ToString());
                }
                {//显示购买了
                    GameObject obj = PanelFindChild(itemPrefab, "AtlasCommon/hasbuy");
                    // The flag only toggles the marker. The buy click below is bound whatever its
                    // value is.
                    obj.SetActive(isBuy[i]);
                }
                {
                    GameObject obj = PanelFindChild(itemPrefab, "AtlasCommon/Image");
                    // The offer index i travels as the click argument, and OnBuyClick reads it
                    // back as args[0].
                    AddClick(obj, OnBuyClick, i);
                }

            }
        }




        private void OnCloseBtnClick(GameObject obj)
        {
            gameObject.SetActive(false);
        }


        private void OnBuyClick(GameObject go, params object[] args)
        {
            LuaFramework.GameManager.UploadGameRecordInfo("115");
            int id = (int)args[0];
            // Card offers are refused while the current player already holds 12 or more pets.
            // Other offer types skip this check.
            ShopConf conf = shopConfs[id];
            //宠物满了  装备卡牌 宠物 购买成功后
            if (conf.getType == ResourceTypeEnum.Card && AuditPlayerManager.Instance.currentPlayer.petList.Count >= 12)
            {
                AuditPanelManager.Instance.tipPopPanel.Show(GetTranslateContent(235));
                return;
            }
            //1、先扣钱
            bool result = ResourceTool.Instance.SubResource(AuditPlayerManager.Instance.currentPlayer, conf.costType, conf.costId, conf.cost);
            // If SubResource reports failure, nothing is granted and the row stays unmarked.
            if (!result)
            {
                return;
            }
            ResourceTool.Instance.AddResource(AuditPlayerManager.Instance.currentPlayer, conf.getType, conf.getId, conf.getCount);
            // The reward popup takes parallel arrays of types, ids and counts, so a single
            // purchase is wrapped in one-element arrays.
            ResourceTypeEnum[] resourcetype = new ResourceTypeEnum[1];
            int[] resourceids = new int[1];
            int[] resourcecounts = new int[1];

            resourcetype[0] = conf.getType;
            resourceids[0] = conf.getId;
            resourcecounts[0] = conf.getCount;

            AuditPanelManager.Instance.getRewardPopPanel.Show(resourcetype, resourceids, resourcecounts);
            // The row is marked and the whole list is redrawn so the marker appears.
            isBuy[id] = true;
            UpdateButtonState();

        }
        private void OnRefreshClick(GameObject obj)
        {
            // Clears the bought marks and redraws. The offers themselves stay the same.
            isBuy = new bool[shopConfs.Count];
            UpdateButtonState();
        }

    }
}
