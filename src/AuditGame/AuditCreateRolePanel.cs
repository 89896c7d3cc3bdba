/*
 * Runs new-character creation: the player picks a boy or girl role and types a name, and
 * confirming writes a fresh profile into the current player and enters the game. Awake caches the
 * role highlight objects, enables their images and simulates a boy click, so the panel starts on
 * role 1. That first click also reveals the name input. ClickConfirm refuses an empty name with a
 * translated tip. Otherwise it resets level, experience, purchase and sign-in fields, grants
 * starting cards, creates one work entry per work config and a base tower state, saves, and calls
 * EnterGame.
 */
using UnityEngine;
using LuaFramework;
using UnityEngine.UI;

namespace AuditGame
{
    public class AuditCreateRolePanel : MonoBehaviour
    {
        private GameObject ButtonChoseBoy;
        private GameObject ButtonChoseGirl;
        private UnityEngine.GameObject BoyLight;
        private GameObject BoyDark;
        private GameObject BoyBall;
        private GameObject GirlLight;
        private GameObject GirlDark;
        private GameObject GirlBall;
        private RectTransform BoyRectLight;
        private RectTransform BoyRectDark;
        private Image BoyImageLight;
        private Image BoyImageDark;
        private RectTransform GirlRectLight;
        private RectTransform GirlRectDark;
        private Image GirlImageLight;
        private Image GirlImageDark;
        private GameObject PanelInput;
        /// <summary>
        /// 1 means the boy role and 2 the girl role; ClickConfirm stores it as the player's sex and
        /// picks the head icon from it.
        /// </summary>
        private int mRoleType = 1;
        private InputField nameText;//名字输入框
        private GameObject btnQueDing;//确定按钮
        private GameObject suiJiMingZi;//随机名字按钮

        /// <summary>
        /// True until the first role click; Awake's own call to OnChoseClick consumes it, so the
        /// name input appears as soon as the panel wakes.
        /// </summary>
        private bool isFirstClick;

        void Awake()
        {
            nameText = AuditPanelManager.PanelFindChild(gameObject, "PanelInputName/AtlasLogin/MingZiInput").GetComponent<InputField>();
            btnQueDing = AuditPanelManager.PanelFindChild(gameObject, "PanelInputName/AtlasLogin/QueDingBtnItem");
            suiJiMingZi = AuditPanelManager.PanelFindChild(gameObject, "PanelInputName/AtlasLogin/SuiJiNameBtn");
            // The random-name button is hidden and gets no click handler, so names come only from
            // typing.
            suiJiMingZi.SetActive(false);
            AuditPanelManager.AddClick(btnQueDing, ClickConfirm);
            isFirstClick = true;

            ButtonChoseBoy = AuditPanelManager.PanelFindChild(gameObject, "AtlasLogin/ChoseBottomBoy");
            AuditPanelManager.AddClick(ButtonChoseBoy, OnChoseClick);
            ButtonChoseGirl = AuditPanelManager.PanelFindChild(gameObject, "AtlasLogin/ChoseBottomGirl");
            AuditPanelManager.AddClick(ButtonChoseGirl, OnChoseClick);
            BoyLight = AuditPanelManager.PanelFindChild(gameObject, "AtlasLogin/boylight");
            BoyDark = AuditPanelManager.PanelFindChild(gameObject, "AtlasLogin/boydrak");
            BoyBall = AuditPanelManager.PanelFindChild(gameObject, "AtlasLogin/chosedBoy");
            GirlLight = AuditPanelManager.PanelFindChild(gameObject, "AtlasLogin/girllight");
            GirlDark = AuditPanelManager.PanelFindChild(gameObject, "AtlasLogin/girldrak");
            GirlBall = AuditPanelManager.PanelFindChild(gameObject, "AtlasLogin/chosedGirl");

            BoyRectLight = BoyLight.GetComponent<RectTransform>();
            BoyRectDark = BoyDark.GetComponent<RectTransform>();
            BoyImageLight = BoyLight.GetComponent<Image>();
            BoyImageDark = BoyDark.GetComponent<Image>();
            // The four role images start disabled and are switched back on by SetRoleImage at the
            // end of Awake.
            BoyImageLight.enabled = false;
            BoyImageDark.enabled = false;
            GirlRectLight = GirlLight.GetComponent<RectTransform>();
            GirlRectDark = GirlDark.GetComponent<RectTransform>();
            GirlImageLight = GirlLight.GetComponent<Image>();
            GirlImageDark = GirlDark.GetComponent<Image>();
            GirlImageLight.enabled = false;
            GirlImageDark.enabled = false;

            PanelInput = AuditPanelManager.PanelFindChild(gameObject, "PanelInputName");

            SetRoleImage();
            OnChoseClick(ButtonChoseBoy);
        }

        public void Show()
        {
            AuditPanelManager.Instance.Show(PanelEnum.CreateRolePanel);
            InitPanelData();
        }

        private void InitPanelData()
        {

        }

        void SetRoleImage()
        {
            BoyImageLight.enabled = true;
            BoyImageDark.enabled = true;
            GirlImageLight.enabled = true;
            GirlImageDark.enabled = true;
        }

        void ClickConfirm(GameObject obj)
        {
            // Only a fully empty string is refused; a name made only of spaces passes.
            if(nameText.text == string.Empty)
            {
                AuditPanelManager.Instance.tipPopPanel.Show(MCTranslator.GetTranslateContent(162));
                return;
            }
            // name and nickName both receive the typed text.
            AuditPlayerManager.Instance.currentPlayer.name = nameText.text;
            AuditPlayerManager.Instance.currentPlayer.nickName = nameText.text;
            AuditPlayerManager.Instance.currentPlayer.sex = mRoleType;
            if (mRoleType == 1)
            {
                AuditPlayerManager.Instance.currentPlayer.headIcon = "TX_NanZJ01_MoMoDa";
            }
            else
            {
                AuditPlayerManager.Instance.currentPlayer.headIcon = "TX_NvZJ01_MoMoDa";
            }
            AuditPlayerManager.Instance.currentPlayer.isNewPlayer = false;
            AuditPlayerManager.Instance.currentPlayer.exp = 0;
            AuditPlayerManager.Instance.currentPlayer.maxExp = 100;
            AuditPlayerManager.Instance.currentPlayer.level = 1;
            // All three purchase flags and their reward dates are cleared, and signDate gets the
            // string "no" with progress 0.
            AuditPlayerManager.Instance.currentPlayer.isBuyWhiteCard = false;
            AuditPlayerManager.Instance.currentPlayer.isBuyYellowCard = false;
            AuditPlayerManager.Instance.currentPlayer.isBuyTrainingCard = false;
            AuditPlayerManager.Instance.currentPlayer.signDate = "no";
            AuditPlayerManager.Instance.currentPlayer.signProgress = 0;
            AuditPlayerManager.Instance.currentPlayer.sendWhiteCardRewardDate = string.Empty;
            AuditPlayerManager.Instance.currentPlayer.sendYellowCardDate = string.Empty;
            AuditPlayerManager.Instance.currentPlayer.sendTrainingCardDate = string.Empty;

            //新玩家初始化卡片
            ResourceTool.Instance.AddResource(AuditPlayerManager.Instance.currentPlayer, ResourceTypeEnum.Card, 0, 1, 5, true);


            //初始化工作
            var workCount = AuditFightManager.Instance.workConfList.Count;
            // One work per workConfList entry, with workid equal to its index and level 0; three
            // configs give works 0, 1 and 2. Works are appended, so workList should start empty.
            for (int i = 0; i < workCount; i++)//初始化工作数据
            {
                AuditWork work = new AuditWork();
                work.workid = i;
                work.level = 0;
                AuditPlayerManager.Instance.currentPlayer.workList.Add(work);
            }

            AuditPlayerManager.Instance.currentPlayer.fightTowerData = FightTowerData.GetBaseData();

            // Saving comes before EnterGame, so the finished profile, with isNewPlayer now false,
            // is written before the game starts.
            AuditPlayerManager.Instance.SavePlayer();


            AuditGameManager.Instance.EnterGame();
        }


        void OnChoseClick(GameObject obj)
        {

            if (isFirstClick)
            {
                PanelInput.SetActive(true);
                isFirstClick = false;
            }
            // The role is decided by the clicked object's name: anything other than ChoseBottomBoy
            // counts as the girl, so renaming the boy button in the scene would make both buttons
            // pick the girl.
            if (obj.name == "ChoseBottomBoy")
            {
                BoyLight.SetActive(true);
                BoyDark.SetActive(false);
                BoyBall.SetActive(true);
                GirlLight.SetActive(false);
                GirlDark.SetActive(true);
                GirlBall.SetActive(false);
                mRoleType = 1;
            }
            else
            {
                BoyLight.SetActive(false);
                BoyDark.SetActive(true);
                BoyBall.SetActive(false);
                GirlLight.SetActive(true);
                GirlDark.SetActive(false);
                GirlBall.SetActive(true);
                mRoleType = 2;
            }
        }
    }
}
