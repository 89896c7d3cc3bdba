/*
 * Shows a battle panel with the player's and the enemy's head icon, name, level and HP bar, plus
 * the fight name and a running clock. ShowWithInfo stores a CommonFightInfo, asks
 * AuditPanelManager to show the popup, then fills the labels and resets both bars to full. While
 * the panel is active, it listens to AuditTBFight's static events. HP changes update one side's
 * bar and text, and the end-of-fight event stops the one-second clock that OnShow starts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AuditGame
{
    public class CommonFightPanel : BasePanel<CommonFightPanel>
    {
        /// <summary>
        /// Child objects found once by path in Awake; the player side and the enemy side use
        /// mirrored PlayerInfo and EmyInfo subtrees with the same child names.
        /// </summary>
        private GameObject playerIcon;
        private GameObject enemyIcon;
        private GameObject playerName;
        private GameObject enemyName;
        private GameObject playerLevel;
        private GameObject enemyLevel;
        private GameObject playerSliderValue;
        private GameObject enemySliderValue;
        private GameObject timeText;
        private GameObject fightName;

        /// <summary>
        /// Filled images whose fillAmount shows current HP as a fraction of max HP.
        /// </summary>
        private Image playerSlider;
        private Image enemySlider;

        /// <summary>
        /// Reset on every OnShow; OnUpdateTime measures the displayed clock from this moment.
        /// </summary>
        private DateTime startTime;    //战斗开始时间

        void Awake()
        {
            playerIcon = PanelFindChild(gameObject, "AtlasCommon/PlayerInfo/PlayerDes/HeadFrame/HeadIcon");
            enemyIcon = PanelFindChild(gameObject, "AtlasCommon/EmyInfo/PlayerDes/HeadFrame/HeadIcon");

            playerName = PanelFindChild(gameObject, "AtlasCommon/PlayerInfo/PlayerName");
            enemyName = PanelFindChild(gameObject, "AtlasCommon/EmyInfo/PlayerName");

            playerLevel = PanelFindChild(gameObject, "AtlasCommon/PlayerInfo/PlayerLv");
            enemyLevel = PanelFindChild(gameObject, "AtlasCommon/EmyInfo/PlayerLv");

            playerSlider = PanelFindChild(gameObject, "AtlasCommon/PlayerInfo/PlayerDes/ExpBG/EXPslder/mask").GetComponent<Image>();
            enemySlider = PanelFindChild(gameObject, "AtlasCommon/EmyInfo/PlayerDes/ExpBG/EXPslder/mask").GetComponent<Image>();

            playerSliderValue = PanelFindChild(gameObject, "AtlasCommon/PlayerInfo/value");
            enemySliderValue = PanelFindChild(gameObject, "AtlasCommon/EmyInfo/value");

            timeText = PanelFindChild(gameObject, "RoundPart/round");
            fightName = PanelFindChild(gameObject, "RoundPart/roundTTT");
        }

        /// <summary>
        /// The handlers are attached only while the panel is active, so the static fight events
        /// reach it only then; Hide deactivates the object, which detaches them again.
        /// </summary>
        void OnEnable()
        {
            AuditTBFight.onRoleHPChanged += AuditTBFight_onRoleHPChanged;
            AuditTBFight.onEndFightHandle += AuditTBFight_onEndFightHandle;
        }

        void OnDisable()
        {
            AuditTBFight.onRoleHPChanged -= AuditTBFight_onRoleHPChanged;
            AuditTBFight.onEndFightHandle -= AuditTBFight_onEndFightHandle;
        }

        /// <summary>
        /// Picks the side by isPlayer; for example, HP 30 of MaxHP 120 shows "(30/120)" and sets
        /// the bar's fill to 0.25.
        /// </summary>
        private void AuditTBFight_onRoleHPChanged(FightRoleHPChangedArgs args)
        {
            if (args.isPlayer)
            {
                this.SetText(playerSliderValue, string.Format("({0}/{1})",  args.HP, args.MaxHP));
                this.playerSlider.fillAmount = (float)args.HP / (float)args.MaxHP;
            }
            else
            {
                this.SetText(enemySliderValue, string.Format("({0}/{1})", args.HP, args.MaxHP));
                this.enemySlider.fillAmount = (float)args.HP / (float)args.MaxHP;
            }
        }

        private void AuditTBFight_onEndFightHandle()
        {
            OnEndFight();
        }

        /// <summary>
        /// Set only through ShowWithInfo; OnShow reads it without a null check, so it must be
        /// assigned before OnShow runs.
        /// </summary>
        public CommonFightInfo FightInfo { get; private set; }

        /// <summary>
        /// 公共战斗面板
        /// </summary>
        /// <param name="info"></param>
        public void ShowWithInfo(CommonFightInfo info)
        {
            // The info is stored before OnShow so that the labels read the new fight's data.
            this.FightInfo = info;
            AuditPanelManager.Instance.ShowPop(PanelEnum.CommonFightPopPanel);
            OnShow();
        }

        /// <summary>
        /// UI信息
        /// </summary>
        protected override void OnShow()
        {
            SetImage(playerIcon, TextureTag.Head, FightInfo.playerInfo.iconName);
            SetText(playerName, FightInfo.playerInfo.playerName);
            SetText(playerLevel, "Lv."+FightInfo.playerInfo.Level);
            // The bars start full on each show and change only when the first HP event arrives.
            playerSlider.fillAmount = 1;

            SetImage(enemyIcon, TextureTag.Head, FightInfo.enemyInfo.iconName);
            SetText(enemyName, FightInfo.enemyInfo.playerName);
            SetText(enemyLevel, "Lv." + FightInfo.enemyInfo.Level);
            enemySlider.fillAmount = 1;

            SetText(fightName, string.Format("- {0} -", FightInfo.fightName));
            startTime = DateTime.Now;
            // Cancelling first keeps a repeated show from running two clock updates at once.
            CancelInvoke("OnUpdateTime");
            InvokeRepeating("OnUpdateTime", 0, 1);
        }

        void OnUpdateTime()
        {
            // The elapsed ticks are wrapped in a DateTime only to reuse its time formatting; 75
            // seconds elapsed becomes "00:01:15".
            long elapsedTicks = DateTime.Now.Subtract(startTime).Ticks;
            var elapsed = new System.DateTime(elapsedTicks);
            SetText(timeText, elapsed.ToString("HH:mm:ss"));
        }

        /// <summary>
        /// 关闭战斗界面
        /// </summary>
        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 战斗结束，清理信息
        /// </summary>
        public void OnEndFight()
        {
            // Only the clock stops here; the panel stays visible until Hide is called.
            CancelInvoke("OnUpdateTime");
        }
    }    
}
