/*
 * Drives the main screen: it shows the player's diamonds, gold, name, level, experience
 * percentage, head icon and a fight level, and wires each navigation button to open its popup
 * through AuditPanelManager. Every navigation click first uploads a record code through
 * GameManager, then shows the matching panel. Other panels call back into it: the mail panel
 * rechecks the mail red point through OnCheckBottomBtnsRedPoint and calls UpdatePlayerInfo on
 * close, while the Refresh methods update single fields. AuditTimerManager callbacks open the
 * guild panel after Awake and hide the level-up effect after PlayerLevelUP shows it.
 */
using UnityEngine;
using LuaFramework;

namespace AuditGame
{
    public class AuditMainPanel : MonoBehaviour
    {
        //3D场景，导航条上的文本
        private GameObject GoldText;
        private GameObject DiamondText;
        private GameObject NameText;
        private GameObject LevelText;
        private GameObject ExpText;
        private GameObject HeadICon;
        private GameObject FightLevelText;

        /// <summary>
        /// Level-up effect object: hidden in Awake, shown by playLevelUpEffect and hidden again by
        /// the CloseLevelUpEffect timer callback.
        /// </summary>
        private GameObject PlayerLevelUpEffect;
        private GameObject Mail_RedPoint;

        private GameObject addDiamondBtn;
        private GameObject addGoldBtn;
        private void Awake()
        {
            GoldText = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/gold");
            DiamondText = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/diamond");
            NameText = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/Name");
            LevelText = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/Level");
            ExpText = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/EXP");
            HeadICon = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/headFrame/icon");
            FightLevelText = AuditPanelManager.PanelFindChild(gameObject, "AtlasText/levelText");
            PlayerLevelUpEffect = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/Player_ShengJiLa");
            PlayerLevelUpEffect.SetActive(false);


            addDiamondBtn = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/addDiamondBtn");
            addGoldBtn = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/addGoldBtn");
            AuditPanelManager.AddClick(addDiamondBtn, OnAddDiamondClick);
            AuditPanelManager.AddClick(addGoldBtn, OnAddGoldClick);
            GameObject ActButton = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/actButton");
            AuditPanelManager.AddClick(ActButton, OnActivityClick);
            GameObject SigButton = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/sigButton");
            AuditPanelManager.AddClick(SigButton, OnSignInClick);
            GameObject ShopButton = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/ShopButton");
            AuditPanelManager.AddClick(ShopButton, OnShopClick);
            GameObject ChargeButton = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/chargeButton");
            AuditPanelManager.AddClick(ChargeButton, OnRechargeClick);
            GameObject MailButton = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/mailButton");
            // The mail button's indicator starts hidden and is only turned on by
            // OnCheckBottomBtnsRedPoint.
            Mail_RedPoint = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/mailButton/RedPoint");
            Mail_RedPoint.SetActive(false);
            AuditPanelManager.AddClick(MailButton, OnMailClick);
            GameObject TeamButton = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/teamButton");
            AuditPanelManager.AddClick(TeamButton, OnTeamClick);
            GameObject TaskButton = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/taskButton");
            AuditPanelManager.AddClick(TaskButton, OnQuestClick);
            GameObject BackPackButton = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/backpackButton");
            AuditPanelManager.AddClick(BackPackButton, OnBackPackClick);
            GameObject EquipButton = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/equipButton");
            AuditPanelManager.AddClick(EquipButton, OnEquipClick);
            GameObject FightTowerButton = AuditPanelManager.PanelFindChild(gameObject, "AtlasCommon/FightTowerButton");
            AuditPanelManager.AddClick(FightTowerButton, OnFightTowerClick);

            // Registers ShowGuildPanel with the timer manager under the key GuildPanelShow, so the
            // guild panel opens on a timer rather than during Awake.
            AuditTimerManager._mInstance.AddTimerEvent("GuildPanelShow", 3, ShowGuildPanel, 1, false);
        }

        /// <summary>
        /// 检查导航条上的提醒器
        /// </summary>
        public void OnCheckBottomBtnsRedPoint()
        {
            AuditPlayer player = AuditPlayerManager.Instance.GetPlayer();
            //更新邮件红点
            Mail_RedPoint.SetActive(false);
            // The indicator is on when at least one mail is still unclaimed. For example, mails
            // with isGet true, false, true turn it on at the second mail and stop the loop there.
            for (int i = 0; i < player.mailList.Count; i++)
            {
                AuditMail Mail = player.mailList[i];
                if (Mail.isGet == false)
                {
                    Mail_RedPoint.SetActive(true);
                    break;
                }
            }
        }
        private void OnAddGoldClick(GameObject obj)
        {
            //打开VipPopPanel
            AuditPanelManager.Instance.vipPopPanel.Show(ShowVIPPanelType.Gold);
        }

        private void OnAddDiamondClick(GameObject obj)
        {
            //打开VipPopPanel
            AuditPanelManager.Instance.vipPopPanel.Show(ShowVIPPanelType.Diamond);
        }

        public void PlayerLevelUP()
        {
            print("Level Up!!!");
            //角色升级特效
            playLevelUpEffect();
        }
        private void playLevelUpEffect()
        {
            PlayerLevelUpEffect.SetActive(true);
            // Schedules CloseLevelUpEffect under the key PlayerLevelUp, so the effect shows for a
            // limited time instead of staying on.
            AuditTimerManager._mInstance.AddTimerEvent("PlayerLevelUp", 2, CloseLevelUpEffect, 1, false);
        }
        /// <summary>
        /// The int parameter only matches the timer callback signature; it is not used to choose
        /// anything.
        /// </summary>
        void CloseLevelUpEffect(int index)
        {
            PlayerLevelUpEffect.SetActive(false);
        }
        public void Show()
        {
            AuditPanelManager.Instance.Show(PanelEnum.AuditMainSecPanel);
            UpdatePlayerInfo();
            // The red point is checked on every Show, so mails claimed or deleted while this panel
            // was hidden are reflected.
            OnCheckBottomBtnsRedPoint();    //检查导航条上的提醒器
        }
        public void UpdatePlayerInfo()
        {
            AuditPlayer player = AuditPlayerManager.Instance.GetPlayer();
            AuditPanelManager.SetText(DiamondText, player.diamonds.ToString());
            AuditPanelManager.SetText(GoldText, player.gold.ToString());
            AuditPanelManager.SetText(NameText, player.nickName);
            AuditPanelManager.SetText(LevelText, "Lv." + player.level);
            // Both operands are cast to float so the ratio keeps its fraction; with exp 45 and
            // maxExp 60, integer division would give 0, while float division gives 0.75.
            float expFloat = (float)player.exp / (float)player.maxExp;
            AuditPanelManager.SetImage(HeadICon, TextureTag.Head, player.headIcon);
            // The ratio is clamped so the label never goes past 100%. For example, exp 130 and
            // maxExp 100 give 1.3, which is clamped to 1 and shown as EXP：100%.
            if (expFloat > 1)
            {
                expFloat = 1;
            }
            // The percentage is rounded down: 0.756 becomes 75.6 and then 75.
            int exp = Mathf.FloorToInt(expFloat * 100);
            AuditPanelManager.SetText(ExpText, "EXP：" + exp + "%");
            // The fight level label is filled from PlayerIntAttr_PlateauTop through the manager's
            // mainPanel reference rather than calling SetLevel directly.
            AuditPanelManager.Instance.mainPanel.SetLevel(player.PlayerIntAttr_PlateauTop);
        }
        public void SetLevel(int level)
        {
            AuditPanelManager.SetText(FightLevelText, "Level: " + level);
        }
        /// <summary>
        /// Repeats the level and clamped, rounded-down experience percentage from UpdatePlayerInfo
        /// without touching currencies, name or icon.
        /// </summary>
        public void RefreshExp()
        {
            AuditPlayer player = AuditPlayerManager.Instance.GetPlayer();
            AuditPanelManager.SetText(LevelText, "Lv." + player.level);
            float expFloat = (float)player.exp / (float)player.maxExp;
            if (expFloat > 1)
            {
                expFloat = 1;
            }
            int exp = Mathf.FloorToInt(expFloat * 100);
            AuditPanelManager.SetText(ExpText, "EXP：" + exp + "%");
        }
        public void RefreshGold()
        {
            AuditPanelManager.SetText(GoldText, AuditPlayerManager.Instance.currentPlayer.gold.ToString());
            // A gold change is also passed on to the guild panel through GoldChange.
            AuditPanelManager.Instance.guildPanel.GoldChange();
        }
        public void RefreshDiamond()
        {
            AuditPanelManager.SetText(DiamondText, AuditPlayerManager.Instance.currentPlayer.diamonds.ToString());
        }

        //活动按钮
        private void OnActivityClick(GameObject go)
        {
            // Every navigation handler uploads its own record code before opening its panel; this
            // one uses 105, and the others use 106 to 113 and 121.
            GameManager.UploadGameRecordInfo("105");
            AuditPanelManager.Instance.activityPopPanel.Show();
        }
        //签到按钮
        private void OnSignInClick(GameObject go)
        {
            GameManager.UploadGameRecordInfo("106");
            AuditPanelManager.Instance.signPopPanel.Show();
        }
        //商店按钮
        private void OnShopClick(GameObject go)
        {
            GameManager.UploadGameRecordInfo("107");
            AuditPanelManager.Instance.shopPopPanel.Show();
        }
        //充值按钮
        private void OnRechargeClick(GameObject go)
        {
            GameManager.UploadGameRecordInfo("108");
            // Recharge opens the same VIP popup as the add-gold and add-diamond buttons, but with
            // ShowVIPPanelType.All instead of a single currency.
            AuditPanelManager.Instance.vipPopPanel.Show(ShowVIPPanelType.All);
        }
        //邮件按钮
        private void OnMailClick(GameObject go)
        {
            GameManager.UploadGameRecordInfo("109");
            AuditPanelManager.Instance.mailPopPanel.Show();
        }
        //编队按钮
        private void OnTeamClick(GameObject go)
        {
            GameManager.UploadGameRecordInfo("110");
            AuditPanelManager.Instance.lineupPopPanel.Show();
        }
        //任务按钮
        public void OnQuestClick(GameObject go)
        {
            GameManager.UploadGameRecordInfo("111");
            AuditPanelManager.Instance.taskPopPanel.Show();
        }
        //背包按钮
        private void OnBackPackClick(GameObject go)
        {
            GameManager.UploadGameRecordInfo("112");
            AuditPanelManager.Instance.backPackPanel.Show();
        }
        // 装备按钮
        private void OnEquipClick(GameObject go)
        {
            GameManager.UploadGameRecordInfo("113");
            AuditPanelManager.Instance.equipPanel.Show();
        }
        //塔防按钮
        private void OnFightTowerClick(GameObject go)
        {
            GameManager.UploadGameRecordInfo("121");
            AuditPanelManager.Instance.fightTowerPanel.Show();
        }
        /// <summary>
        /// Timer callback registered in Awake; the int argument is ignored.
        /// </summary>
        private void ShowGuildPanel(int index)
        {
            AuditPanelManager.Instance.guildPanel.Show();
        }
    }
}
