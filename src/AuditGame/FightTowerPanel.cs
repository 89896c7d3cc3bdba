/*
 * Draws a tower of fight rounds grouped into chapters of ten. A looped scroll list on the left
 * shows chapters, and a fixed set of ten round slots on the right shows the rounds of the selected
 * chapter. Awake builds the slots once and caches their child objects in parallel arrays indexed
 * by slot. OnShow derives topChapter and currentChapter from the config list and the player's
 * PlateauTop, then UpdatePanel redraws. Chapter clicks change currentChapter and redraw; round
 * clicks start a fight whose result popup callback calls Show again. Rounds use one flat index
 * throughout, chapter * ROUND_COUNT_CHAPTER + slot, for both the config list and the comparison
 * with PlateauTop.
 */
namespace AuditGame
{
    using LuaFramework;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Holds two views of one state: the scroll list, driven by MCLoopDrag through OnUpdateItems,
    /// and the ten right-hand slots, driven by RefreshRightRoundInfo. Both read currentChapter and
    /// topChapter, so any change to those fields needs both views redrawn.
    /// </summary>
    public class FightTowerPanel : BasePanel<FightTowerPanel>
    {
        private const int MAX_STAR_COUNT = 3;
        private const int STAR_SLIDER_LENGTH = 0x111;
        /// <summary>
        /// Rounds per chapter. It sets the length of every per-slot array and the stride of the
        /// flat round index, so chapter 2, slot 3 is config entry 23.
        /// </summary>
        private const int ROUND_COUNT_CHAPTER = 10;
        private const int PAGE_COUNT = 3;
        private RectTransform starSlider;
        private GameObject leftBtnPrefab;
        private MCLoopDrag mMCLoopDrag;
        /// <summary>
        /// Highest chapter the list lets the player pick. It is the ChapterID of the config entry
        /// at the player's top round, set in OnShow.
        /// </summary>
        private int topChapter;
        /// <summary>
        /// Zero-based chapter whose ten rounds fill the right-hand slots. It is reset to topChapter
        /// on each OnShow and changed by clicks in the chapter list.
        /// </summary>
        private int currentChapter;
        /// <summary>
        /// Each per-slot array has ROUND_COUNT_CHAPTER entries, and entry i belongs to the slot
        /// cloned under anchor LevelPos(i + 1).
        /// </summary>
        private GameObject[] BossIcons;
        private GameObject[] CanChallengeEffectObjs;
        private GameObject[] OpenRound;
        private GameObject[] OpenRoundName;
        private GameObject[] OpenStar1;
        private GameObject[] OpenStar2;
        private GameObject[] OpenStar3;
        private GameObject[] OpenStar1Light;
        private GameObject[] OpenStar2Light;
        private GameObject[] OpenStar3Light;
        private GameObject[] OpenButton;
        private RectTransform[] OpenSlider;
        private GameObject[] OpenFrame;
        private GameObject[] OpenIcon;
        /// <summary>
        /// Nine entries, one per connector L1..L9 between consecutive slots. The last slot has no
        /// outgoing line, so it has no entry here.
        /// </summary>
        private GameObject[] LineGroupGray;
        private GameObject[] OpenCount;
        private GameObject reMainChallengCount;
        private List<GameObject> startPackageArray = new List<GameObject>();
        /// <summary>
        /// Flat list of round configs indexed by chapter * ROUND_COUNT_CHAPTER + slot. OnShow
        /// replaces it with the manager's list before any refresh reads it.
        /// </summary>
        private List<FightTowerConfig> Config_FightTower = new List<FightTowerConfig>();

        /// <summary>
        /// Runs once. It wires the chapter scroll list (template, start position, item callback)
        /// before OnShow sets its max index, then builds the ten round slots and caches their
        /// parts.
        /// </summary>
        private void Awake()
        {
            GameObject atlasCommon = PanelFindChild(base.gameObject, "AtlasCommon");
            GameObject returnBtn = PanelFindChild(atlasCommon, "Return");
            AuditPanelManager.AddClick(returnBtn, new Action<GameObject>(this.OnReturnBtnClick));
            this.leftBtnPrefab = PanelFindChild(atlasCommon, "levelPrefab");
            // The list template stays hidden so that only the copies made by the scroll view are
            // visible.
            this.leftBtnPrefab.SetActive(false);
            this.mMCLoopDrag = base.PanelFindComponent<MCLoopDrag>(atlasCommon, "ScrollView");
            this.mMCLoopDrag.LoadPrefab(this.leftBtnPrefab);
            this.mMCLoopDrag.SetStartPosition();
            this.mMCLoopDrag.AddUpdateItemInfo(new Action<GameObject, int>(this.OnUpdateItems));
            GameObject container = PanelFindChild(base.gameObject, "AtlasCommon/MapImage/ScrollView/viewPort/container");
            GameObject levelPrefab = PanelFindChild(container, "levelPrefab");
            // The slot template is hidden too; only its ten clones below appear on the map.
            levelPrefab.SetActive(false);
            GameObject countPrefab = PanelFindChild(base.gameObject, "AtlasCommon/MapImage/Count");
            this.BossIcons = new GameObject[ROUND_COUNT_CHAPTER];
            this.CanChallengeEffectObjs = new GameObject[ROUND_COUNT_CHAPTER];
            this.OpenRound = new GameObject[ROUND_COUNT_CHAPTER];
            this.OpenRoundName = new GameObject[ROUND_COUNT_CHAPTER];
            this.OpenStar1 = new GameObject[ROUND_COUNT_CHAPTER];
            this.OpenStar2 = new GameObject[ROUND_COUNT_CHAPTER];
            this.OpenStar3 = new GameObject[ROUND_COUNT_CHAPTER];
            this.OpenStar1Light = new GameObject[ROUND_COUNT_CHAPTER];
            this.OpenStar2Light = new GameObject[ROUND_COUNT_CHAPTER];
            this.OpenStar3Light = new GameObject[ROUND_COUNT_CHAPTER];
            this.OpenButton = new GameObject[ROUND_COUNT_CHAPTER];
            this.OpenSlider = new RectTransform[ROUND_COUNT_CHAPTER];
            this.OpenFrame = new GameObject[ROUND_COUNT_CHAPTER];
            this.OpenIcon = new GameObject[ROUND_COUNT_CHAPTER];
            this.OpenCount = new GameObject[ROUND_COUNT_CHAPTER];
            this.LockRound = new GameObject[ROUND_COUNT_CHAPTER];
            this.LockRoundName = new GameObject[ROUND_COUNT_CHAPTER];
            this.LockText = new GameObject[ROUND_COUNT_CHAPTER];
            this.LockButton = new GameObject[ROUND_COUNT_CHAPTER];
            this.LockFrame = new GameObject[ROUND_COUNT_CHAPTER];
            this.LockIcon = new GameObject[ROUND_COUNT_CHAPTER];
            this.LockCount = new GameObject[ROUND_COUNT_CHAPTER];
            this.PassRound = new GameObject[ROUND_COUNT_CHAPTER];
            this.PassStar1 = new GameObject[ROUND_COUNT_CHAPTER];
            this.PassStar2 = new GameObject[ROUND_COUNT_CHAPTER];
            this.PassStar3 = new GameObject[ROUND_COUNT_CHAPTER];
            this.PassStar1Light = new GameObject[ROUND_COUNT_CHAPTER];
            this.PassStar2Light = new GameObject[ROUND_COUNT_CHAPTER];
            this.PassStar3Light = new GameObject[ROUND_COUNT_CHAPTER];
            this.PassText = new GameObject[ROUND_COUNT_CHAPTER];
            this.PassFrame = new GameObject[ROUND_COUNT_CHAPTER];
            this.PassIcon = new GameObject[ROUND_COUNT_CHAPTER];
            this.AlreadyCleared = new GameObject[ROUND_COUNT_CHAPTER];
            this.PassCount = new GameObject[ROUND_COUNT_CHAPTER];
            // Nine connector lines for ten slots, matching the i < 9 guards in the loop and in
            // SetLineActive.
            this.LineGroupGray = new GameObject[9];
            GameObject lineGroup = PanelFindChild(base.gameObject, "AtlasCommon/MapImage/ScrollView/viewPort/container/LineGroup");
            for (int i = 0; i < ROUND_COUNT_CHAPTER; i++)
            {
                // Each clone is parented to its LevelPos anchor, and its scale and position are
                // then reset so it sits exactly on that anchor.
                GameObject roundSlot = UnityEngine.Object.Instantiate<GameObject>(levelPrefab);
                roundSlot.transform.SetParent(PanelFindChild(container, "LevelPos" + (i + 1)).transform);
                roundSlot.transform.localScale = Vector2.one;
                roundSlot.transform.localPosition = Vector2.zero;
                roundSlot.SetActive(true);
                this.BossIcons[i] = PanelFindChild(roundSlot, "Mask/BossIcon");
                this.CanChallengeEffectObjs[i] = PanelFindChild(roundSlot, "Effect");
                if (i < 9)
                {
                    this.LineGroupGray[i] = PanelFindChild(lineGroup, "L" + (i + 1) + "/Gray");
                }
                this.OpenRound[i] = PanelFindChild(roundSlot, "YiKaiQi");
                this.OpenRoundName[i] = PanelFindChild(roundSlot, "YiKaiQi/round");
                this.OpenStar1[i] = PanelFindChild(roundSlot, "YiKaiQi/star1");
                this.OpenStar2[i] = PanelFindChild(roundSlot, "YiKaiQi/star2");
                this.OpenStar3[i] = PanelFindChild(roundSlot, "YiKaiQi/star3");
                this.OpenStar1Light[i] = PanelFindChild(roundSlot, "YiKaiQi/star1light");
                this.OpenStar2Light[i] = PanelFindChild(roundSlot, "YiKaiQi/star2light");
                this.OpenStar3Light[i] = PanelFindChild(roundSlot, "YiKaiQi/star3light");
                this.OpenButton[i] = PanelFindChild(roundSlot, "YiKaiQi/Button");
                this.OpenSlider[i] = base.PanelFindComponent<RectTransform>(roundSlot, "YiKaiQi/slider/value");
                this.OpenFrame[i] = PanelFindChild(roundSlot, "YiKaiQi/frame");
                this.OpenIcon[i] = PanelFindChild(roundSlot, "YiKaiQi/frame/icon");
                // A separate copy of the count template goes into each of the three state frames
                // (Open, Lock and Pass). That gives three per slot, each placed at the same (-50,
                // -19) offset.
                this.OpenCount[i] = UnityEngine.Object.Instantiate<GameObject>(countPrefab);
                this.OpenCount[i].SetActive(true);
                this.OpenCount[i].transform.SetParent(this.OpenFrame[i].transform);
                // Sibling index 2 puts the OpenCount object at a fixed depth inside the frame, so it
                // draws in the same layer order for every state.
                this.OpenCount[i].transform.SetSiblingIndex(2);
                this.OpenCount[i].transform.localScale = Vector3.one;
                this.OpenCount[i].transform.localPosition = (Vector3)new Vector2(-50f, -19f);
                this.LockRound[i] = PanelFindChild(roundSlot, "WeiKaiQi");
                this.LockRoundName[i] = PanelFindChild(roundSlot, "WeiKaiQi/round");
                this.LockText[i] = PanelFindChild(roundSlot, "WeiKaiQi/unOpen");
                this.LockButton[i] = PanelFindChild(roundSlot, "WeiKaiQi/Image");
                this.LockFrame[i] = PanelFindChild(roundSlot, "WeiKaiQi/frame");
                this.LockIcon[i] = PanelFindChild(roundSlot, "WeiKaiQi/frame/icon");
                this.LockCount[i] = UnityEngine.Object.Instantiate<GameObject>(countPrefab);
                this.LockCount[i].SetActive(true);
                this.LockCount[i].transform.SetParent(this.LockFrame[i].transform);
                this.LockCount[i].transform.SetSiblingIndex(2);
                this.LockCount[i].transform.localScale = Vector3.one;
                this.LockCount[i].transform.localPosition = (Vector3)new Vector2(-50f, -19f);
                this.PassRound[i] = PanelFindChild(roundSlot, "YiTongGuan");
                this.PassStar1[i] = PanelFindChild(roundSlot, "YiTongGuan/star1");
                this.PassStar2[i] = PanelFindChild(roundSlot, "YiTongGuan/star2");
                this.PassStar3[i] = PanelFindChild(roundSlot, "YiTongGuan/star3");
                this.PassStar1Light[i] = PanelFindChild(roundSlot, "YiTongGuan/star1light");
                this.PassStar2Light[i] = PanelFindChild(roundSlot, "YiTongGuan/star2light");
                this.PassStar3Light[i] = PanelFindChild(roundSlot, "YiTongGuan/star3light");
                this.PassText[i] = PanelFindChild(roundSlot, "YiTongGuan/round");
                this.PassFrame[i] = PanelFindChild(roundSlot, "YiTongGuan/frame");
                this.PassIcon[i] = PanelFindChild(roundSlot, "YiTongGuan/frame/icon");
                this.AlreadyCleared[i] = PanelFindChild(roundSlot, "YiTongGuan/Button");
                // The cleared-round button needs no per-round data, so its handler is attached
                // once here. Open and lock buttons get theirs in RefreshRightRoundInfo.
                AuditPanelManager.AddClick(this.AlreadyCleared[i], new Action<GameObject>(this.OnClickBtnAlreadyCleared));
                this.PassCount[i] = UnityEngine.Object.Instantiate<GameObject>(countPrefab);
                this.PassCount[i].SetActive(true);
                this.PassCount[i].transform.SetParent(this.PassFrame[i].transform);
                this.PassCount[i].transform.SetSiblingIndex(2);
                this.PassCount[i].transform.localScale = Vector3.one;
                this.PassCount[i].transform.localPosition = (Vector3)new Vector2(-50f, -19f);
            }
            this.DiamondCount = PanelFindChild(base.gameObject, "AtlasText/Count");
            this.reMainChallengCount = PanelFindChild(base.gameObject, "AtlasText/challenge/Text");
            this.AddChallengCountBtn = PanelFindChild(base.gameObject, "AtlasCommon/challengeCount/ButtonAdd");
            // The header buttons use the AddClick overload that takes a data array, here passed
            // empty.
            this.AddClick(this.AddChallengCountBtn, new Action<GameObject, object[]>(this.OnAddChallengCountClick), new object[0]);
            this.DiamondAddBtn = PanelFindChild(base.gameObject, "AtlasCommon/unknow/ButtonAdd");
            this.AddClick(this.DiamondAddBtn, new Action<GameObject, object[]>(this.OnAddDiamondClick), new object[0]);
            this.ShopBtn = PanelFindChild(base.gameObject, "AtlasCommon/ShopButton");
            this.AddClick(this.ShopBtn, new Action<GameObject, object[]>(this.OnShopBtnClick), new object[0]);
        }

        /// <summary>
        /// Opens the VIP popup in its diamond mode.
        /// </summary>
        private void OnAddDiamondClick(GameObject arg1, object[] arg2)
        {
            AuditPanelManager.Instance.vipPopPanel.Show(AuditGame.ShowVIPPanelType.Diamond);
        }

        /// <summary>
        /// Opens the buy-count popup with a translated title, the value 0 and the int array {100,
        /// 200, 300}. Its callback then receives the chosen count and total cost. The purchase goes
        /// through only when diamonds cover the cost. For example, with 250 diamonds a cost of 300
        /// shows the tip and changes nothing.
        /// </summary>
        private void OnAddChallengCountClick(GameObject go, object[] data)
        {
            // The player is captured when the button is clicked, and the popup callback later uses
            // that same object.
            AuditPlayer player = AuditPlayerManager.Instance.currentPlayer;
            AuditPanelManager.Instance.buyCountPopPanel.ShowWithParams(GetTranslateContent(0xe2, new object[0]), 0, new int[] { 100, 200, 300 }, delegate (int curNum, int totalCost) {
                if (player.diamonds >= totalCost)
                {
                    // Adds the count first, then removes the diamonds, then redraws both texts so
                    // the header matches the new values.
                    player.PlayerIntAttr_PlateauChallengeCount += curNum;
                    ResourceTool.Instance.SubResource(player, ResourceTypeEnum.Currency, (int)ResourceIDEnum.Diamond, totalCost);
                    SetText(this.DiamondCount, player.diamonds.ToString());
                    this.UpdateChallengeCount();
                }
                else
                {
                    AuditPanelManager.Instance.tipPopPanel.Show(GetTranslateContent(0x77, new object[0]));
                }
            });
        }

        /// <summary>
        /// Tap handler on a cleared round; it only shows a translated tip.
        /// </summary>
        private void OnClickBtnAlreadyCleared(GameObject obj)
        {
            string content = GetTranslateContent(0xda, new object[0]);
            AuditPanelManager.Instance.tipPopPanel.Show(content);
        }

        /// <summary>
        /// Starts a fight for slot data[0] of currentChapter. With no challenges left it only shows
        /// a tip. Otherwise it hides this panel, shows the common fight panel and hands a
        /// completion callback to the fight.
        /// </summary>
        private void OnClickChapterIcon(GameObject go, object[] data)
        {
            int chapterRound = (int) data[0];
            AuditPlayer player = AuditPlayerManager.Instance.GetPlayer();
            if (player.PlayerIntAttr_PlateauChallengeCount <= 0)
            {
                AuditPanelManager.Instance.tipPopPanel.Show(GetTranslateContent(0xea, new object[0]));
            }
            else
            {
                // The index from FightTowerData.GetAddLevel picks the round config and is also
                // passed as the enemy's level in the fight info and to the fight itself.
                int index = FightTowerData.GetAddLevel(this.currentChapter, chapterRound);
                int enemyID = this.Config_FightTower[index].EnemyID;
                AuditPanelManager.Instance.mainPanel.SetLevel(player.lastEnemyId + 1);
                AuditEnemyConf conf = AuditFightManager.Instance.enemyConfList[enemyID];
                // The panel is hidden before the fight panel opens; it comes back only through the
                // result popup's callback.
                base.gameObject.SetActive(false);
                CommonFightInfo info = new CommonFightInfo();
                info.playerInfo = new CommonFightRoleInfo(player.name, player.level, player.headIcon);
                AuditPetConf enemyPet = AuditFightManager.Instance.petConfList[conf.petList[0].cardid];
                info.enemyInfo = new CommonFightRoleInfo(enemyPet.name, index, enemyPet.iconName);
                // Chapter and round are shown one-based, so chapter 0, slot 4 is shown with 1 and
                // 5.
                info.fightName = GetTranslateContent(0xe0, new object[] { this.currentChapter + 1, chapterRound + 1 });
                AuditPanelManager.Instance.commonFightPanel.ShowWithInfo(info);
                // The chapter is copied into a local so the result title uses the chapter the
                // fight began in, even if currentChapter changes before the callback runs.
                int fightChapter = this.currentChapter;
                AuditTBFight.Instance.StartOneFightTowerWar(enemyID, index, this.currentChapter, chapterRound, delegate (FightEndArgs args) {
                    AuditPanelManager.Instance.commonFightPanel.Hide();
                    AuditGame.FightResult result = new AuditGame.FightResult();
                    result.isPlayerWin = args.isPlayerWin;
                    result.DungeonName = GetTranslateContent(0xdf, new object[] { fightChapter + 1, chapterRound + 1 });
                    result.DungeonDiff = string.Empty;
                    // Closing the result calls Show, which re-runs OnShow. That recomputes the top
                    // chapter and redraws the slots with the new progress.
                    AuditPanelManager.Instance.FightResultPopPanel.Show(result, delegate {
                        AuditPanelManager.Instance.fightTowerPanel.Show();
                    });
                });
            }
        }

        /// <summary>
        /// Chapter list click. data[0] is the zero-based chapter bound in OnUpdateItems. The list
        /// is redrawn first so the selected highlight moves, then the right-hand slots follow.
        /// </summary>
        private void OnLevelButtonClick(GameObject go, object[] data)
        {
            this.currentChapter = (int) data[0];
            this.mMCLoopDrag.UpdateCurrentPanel(this.topChapter + 1);
            this.RefreshRightRoundInfo();
            this.RefreshStarReward();
        }

        /// <summary>
        /// Tap handler on a reached-but-locked round; it shows a translated tip.
        /// </summary>
        private void OnLockClick(GameObject obj)
        {
            string content = MCTranslator.GetTranslateContent(0xdb, new object[0]);
            AuditPanelManager.Instance.tipPopPanel.Show(content);
        }

        /// <summary>
        /// Hides this panel and asks the manager to show the main secondary panel.
        /// </summary>
        private void OnReturnBtnClick(GameObject go)
        {
            base.gameObject.SetActive(false);
            AuditPanelManager.Instance.Show(PanelEnum.AuditMainSecPanel);
        }

        private void OnShopBtnClick(GameObject arg1, object[] arg2)
        {
            AuditPanelManager.Instance.shopPopPanel.Show();
        }

        /// <summary>
        /// Scroll list callback. Index is one-based, so index 3 is chapter 2, whose first config is
        /// entry 20. Chapters above topChapter show the unopened state with the unlock level.
        /// Reachable chapters show the selected state if current, or the unselected state with a
        /// click handler otherwise. Nothing changes if the chapter's config is null.
        /// </summary>
        private void OnUpdateItems(GameObject go, int index)
        {
            GameObject redPoint = PanelFindChild(go, "red");
            GameObject unOpened = PanelFindChild(go, "WeiKaiFang");
            GameObject unOpenedText = PanelFindChild(go, "WeiKaiFang/AtlasText/Text");
            GameObject selected = PanelFindChild(go, "XuanZhong");
            GameObject selectedText = PanelFindChild(go, "XuanZhong/AtlasText/Text");
            GameObject unselected = PanelFindChild(go, "WeiXuanZhong");
            GameObject unselectedText = PanelFindChild(go, "WeiXuanZhong/AtlasText/Text");
            GameObject unselectedButton = PanelFindChild(go, "WeiXuanZhong/AtlasCommon/Button");
            GameObject condition = PanelFindChild(go, "condition");
            int chapter = index - 1;
            // The chapter's name and unlock level are read from the config of its first round.
            FightTowerConfig curChapterConfig = this.GetCurChapterConfig(chapter * ROUND_COUNT_CHAPTER);
            if (curChapterConfig != null)
            {
                // ChapterName is a translation id, formatted with the one-based list index.
                string translateContent = GetTranslateContent(curChapterConfig.ChapterName, new object[] { index });
                redPoint.SetActive(false);
                int level = AuditPlayerManager.Instance.currentPlayer.level;
                if (chapter > this.topChapter)
                {
                    selected.SetActive(false);
                    unselected.SetActive(false);
                    unOpened.SetActive(true);
                    SetText(unOpenedText, translateContent);
                    condition.SetActive(true);
                    string conditionText = GetTranslateContent(0xd9, new object[] { curChapterConfig.UnLockLevel });
                    SetText(condition, conditionText);
                }
                else
                {
                    int unLockLevel = curChapterConfig.UnLockLevel;
                    if (level < unLockLevel)
                    {
                        condition.SetActive(true);
                        string conditionText = GetTranslateContent(0xd9, new object[] { curChapterConfig.UnLockLevel });
                        SetText(condition, conditionText);
                    }
                    else
                    {
                        condition.SetActive(false);
                    }
                    if (chapter != this.currentChapter)
                    {
                        selected.SetActive(false);
                        unselected.SetActive(true);
                        unOpened.SetActive(false);
                        condition.SetActive(false);
                        SetText(unselectedText, translateContent);
                        // The click data carries the zero-based chapter that OnLevelButtonClick
                        // writes into currentChapter.
                        AuditPanelManager.AddClick(unselectedButton, new Action<GameObject, object[]>(this.OnLevelButtonClick), new object[] { chapter });
                    }
                    else
                    {
                        selected.SetActive(true);
                        unselected.SetActive(false);
                        unOpened.SetActive(false);
                        condition.SetActive(false);
                        SetText(selectedText, translateContent);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the config at a flat round index and logs if that entry is null. An index
        /// outside the list makes the List indexer throw rather than return null.
        /// </summary>
        private FightTowerConfig GetCurChapterConfig(int index)
        {
            FightTowerConfig config = this.Config_FightTower[index];
            if (config == null)
            {
                UnityEngine.Debug.LogError("无此章节:" + index);
            }
            return config;
        }

        /// <summary>
        /// Puts each of the ten slots into one of four states: level-locked, not yet reached,
        /// cleared or open. It then updates the diamond text and the challenge effect. A missing
        /// config, enemy or pet logs and returns at once, leaving later slots, the diamond text and
        /// the effect untouched.
        /// </summary>
        private void RefreshRightRoundInfo()
        {
            AuditPlayer currentPlayer = AuditPlayerManager.Instance.currentPlayer;
            int playerIntAttr_PlateauTop = currentPlayer.PlayerIntAttr_PlateauTop;
            int level = currentPlayer.level;
            for (int i = 0; i < ROUND_COUNT_CHAPTER; i++)
            {
                // Flat round index; chapter 1, slot 4 gives 14.
                int index = (this.currentChapter * ROUND_COUNT_CHAPTER) + i;
                FightTowerConfig config = this.Config_FightTower[index];
                if (config == null)
                {
                    UnityEngine.Debug.LogError("不存在的精灵高原关卡,id:" + index);
                    return;
                }
                int enemyID = config.EnemyID;
                AuditEnemyConf conf = AuditFightManager.Instance.enemyConfList[enemyID];
                if (conf == null)
                {
                    UnityEngine.Debug.LogError("不存在的敌人,enemyID:" + enemyID);
                    return;
                }
                // The boss icon comes from the first pet of the round's enemy.
                int cardid = conf.petList[0].cardid;
                AuditPetConf petConf = AuditFightManager.Instance.petConfList[cardid];
                if (petConf == null)
                {
                    UnityEngine.Debug.LogError("不存在的宠物,petCardId:" + cardid);
                    return;
                }
                AuditPanelManager.SetImage(this.BossIcons[i], TextureTag.FightTower, petConf.iconName);
                Image bossIconImage = this.BossIcons[i].GetComponent<Image>();
                // Every slot's effect is cleared here, and at most one is turned back on after the
                // loop.
                this.CanChallengeEffectObjs[i].SetActive(false);
                // The player's level is below the round's UnLockLevel. The slot gets the Lock
                // group with its text shown, a disabled button, a black boss icon and a gray
                // incoming line.
                if (level < config.UnLockLevel)
                {
                    this.OpenRound[i].SetActive(false);
                    this.LockRound[i].SetActive(true);
                    this.PassRound[i].SetActive(false);
                    this.LockText[i].SetActive(true);
                    SetText(this.LockRoundName[i], (this.currentChapter + 1) + "-" + (i + 1));
                    this.LockButton[i].GetComponent<Button>().enabled = false;
                    // Opaque black tints the boss icon into a silhouette.
                    bossIconImage.color = new Color(0f, 0f, 0f, 1f);
                    this.SetLineActive(i, true);
                    continue;
                }
                bossIconImage.color = Color.white;
                this.SetLineActive(i, false);
                // Rounds whose flat index is above PlateauTop are not reached yet. Rounds at or
                // below it show as cleared or open, depending on the saved round data.
                if (index > playerIntAttr_PlateauTop)
                {
                    bossIconImage.color = new Color(0f, 0f, 0f, 1f);
                    this.SetLineActive(i, true);
                    this.OpenRound[i].SetActive(false);
                    this.LockRound[i].SetActive(true);
                    this.PassRound[i].SetActive(false);
                    this.LockText[i].SetActive(false);
                    // Unlike the level-locked case, the lock button stays active and opens the tip
                    // in OnLockClick.
                    this.LockButton[i].GetComponent<Button>().enabled = true;
                    AuditPanelManager.AddClick(this.LockButton[i], new Action<GameObject>(this.OnLockClick));
                    SetText(this.LockRoundName[i], (this.currentChapter + 1) + "-" + (i + 1));
                    continue;
                }
                FightTowerRoundData fightTowerData = currentPlayer.GetFightTowerData(this.currentChapter, i);
                // A cleared round shows the Pass group, with the chapter number in a color tag and
                // its earned stars.
                if (fightTowerData.Clear)
                {
                    this.OpenRound[i].SetActive(false);
                    this.LockRound[i].SetActive(false);
                    this.PassRound[i].SetActive(true);
                    SetText(this.PassText[i], "<color=#FFEA00FF>" + (this.currentChapter + 1) + "</color>-" + (i + 1));
                    this.SetChapterPassStar(i, fightTowerData.Stars);
                    continue;
                }
                this.OpenRound[i].SetActive(true);
                this.LockRound[i].SetActive(false);
                this.PassRound[i].SetActive(false);
                // An open round shows its name, its stars and a bar for the enemy's remaining HP.
                // Its button starts the fight for this slot.
                SetText(this.OpenRoundName[i], (this.currentChapter + 1) + "-" + (i + 1));
                this.SetChapterOpenStar(i, fightTowerData.Stars);
                Vector2 sizeDelta = this.OpenSlider[i].sizeDelta;
                // The bar width is the enemy HP fraction times 77. For example, 300 of 1200 HP
                // gives 19.25. The float casts keep the division from truncating to 0.
                sizeDelta.x = ((float) fightTowerData.enemyHP) / ((float) fightTowerData.enemyTotalHP) * 77f;
                this.OpenSlider[i].sizeDelta = sizeDelta;
                AuditPanelManager.AddClick(this.OpenButton[i], new Action<GameObject, object[]>(this.OnClickChapterIcon), new object[] { i });
            }
            SetText(this.DiamondCount, currentPlayer.diamonds.ToString());
            // The effect marks the next round to fight and only appears when the top chapter is on
            // screen. PlateauTop 27 lights slot 7.
            if (this.currentChapter == this.topChapter)
            {
                int effectIndex = playerIntAttr_PlateauTop % ROUND_COUNT_CHAPTER;
                if (effectIndex < this.CanChallengeEffectObjs.Length)
                {
                    this.CanChallengeEffectObjs[effectIndex].SetActive(true);
                }
            }
        }

        private void RefreshStarReward()
        {
        }

        /// <summary>
        /// Shows the panel through the manager, then refreshes it through OnShow.
        /// </summary>
        public override void Show()
        {
            AuditPanelManager.Instance.Show(PanelEnum.FightTowerPanel);
            this.OnShow();
        }

        /// <summary>
        /// Rebuilds state for a fresh visit. It reloads the config list, derives topChapter from
        /// the top round's config and resets currentChapter to it. It then sizes the chapter list
        /// and redraws everything.
        /// </summary>
        protected override void OnShow()
        {
            this.Config_FightTower = AuditFightManager.Instance.FightTowerConfigList;
            AuditPlayer currentPlayer = AuditPlayerManager.Instance.currentPlayer;
            int playerIntAttr_PlateauTop = currentPlayer.PlayerIntAttr_PlateauTop;
            // The top reached round decides the highest chapter. It is clamped to
            // the last config entry, so a player at the final round still maps to a valid index.
            int topRoundIndex = playerIntAttr_PlateauTop;
            if (topRoundIndex > (this.Config_FightTower.Count - 1))
            {
                topRoundIndex = this.Config_FightTower.Count - 1;
            }
            FightTowerConfig config = this.Config_FightTower[topRoundIndex];
            // topChapter comes from the config's ChapterID, not from the index divided by ten.
            this.topChapter = config.ChapterID;
            if (this.topChapter > (this.Config_FightTower.Count - 1))
            {
                this.topChapter = this.Config_FightTower.Count - 1;
            }
            this.currentChapter = this.topChapter;
            // The list size is topChapter + 1, matching the one-based item index used in
            // OnUpdateItems.
            this.mMCLoopDrag.SetmaxIndex(this.topChapter + 1);
            this.UpdatePanel();
        }

        /// <summary>
        /// Lights the first star count stars of an open slot and dims the rest. For example, 2
        /// lights star1 and star2 and dims star3. Values outside 0 to 3 are logged and leave the
        /// stars as they were.
        /// </summary>
        private void SetChapterOpenStar(int objIndex, int star)
        {
            if (star == 0)
            {
                this.OpenStar1[objIndex].SetActive(true);
                this.OpenStar2[objIndex].SetActive(true);
                this.OpenStar3[objIndex].SetActive(true);
                this.OpenStar1Light[objIndex].SetActive(false);
                this.OpenStar2Light[objIndex].SetActive(false);
                this.OpenStar3Light[objIndex].SetActive(false);
            }
            else if (star == 1)
            {
                this.OpenStar1[objIndex].SetActive(false);
                this.OpenStar2[objIndex].SetActive(true);
                this.OpenStar3[objIndex].SetActive(true);
                this.OpenStar1Light[objIndex].SetActive(true);
                this.OpenStar2Light[objIndex].SetActive(false);
                this.OpenStar3Light[objIndex].SetActive(false);
            }
            else if (star == 2)
            {
                this.OpenStar1[objIndex].SetActive(false);
                this.OpenStar2[objIndex].SetActive(false);
                this.OpenStar3[objIndex].SetActive(true);
                this.OpenStar1Light[objIndex].SetActive(true);
                this.OpenStar2Light[objIndex].SetActive(true);
                this.OpenStar3Light[objIndex].SetActive(false);
            }
            else if (star == 3)
            {
                this.OpenStar1[objIndex].SetActive(false);
                this.OpenStar2[objIndex].SetActive(false);
                this.OpenStar3[objIndex].SetActive(false);
                this.OpenStar1Light[objIndex].SetActive(true);
                this.OpenStar2Light[objIndex].SetActive(true);
                this.OpenStar3Light[objIndex].SetActive(true);
            }
            else
            {
                UnityEngine.Debug.LogError("星数错误:" + star);
            }
        }

        /// <summary>
        /// Same star rule as SetChapterOpenStar, applied to the Pass group of a cleared slot.
        /// </summary>
        private void SetChapterPassStar(int objIndex, int star)
        {
            if (star == 0)
            {
                this.PassStar1[objIndex].SetActive(true);
                this.PassStar2[objIndex].SetActive(true);
                this.PassStar3[objIndex].SetActive(true);
                this.PassStar1Light[objIndex].SetActive(false);
                this.PassStar2Light[objIndex].SetActive(false);
                this.PassStar3Light[objIndex].SetActive(false);
            }
            else if (star == 1)
            {
                this.PassStar1[objIndex].SetActive(false);
                this.PassStar2[objIndex].SetActive(true);
                this.PassStar3[objIndex].SetActive(true);
                this.PassStar1Light[objIndex].SetActive(true);
                this.PassStar2Light[objIndex].SetActive(false);
                this.PassStar3Light[objIndex].SetActive(false);
            }
            else if (star == 2)
            {
                this.PassStar1[objIndex].SetActive(false);
                this.PassStar2[objIndex].SetActive(false);
                this.PassStar3[objIndex].SetActive(true);
                this.PassStar1Light[objIndex].SetActive(true);
                this.PassStar2Light[objIndex].SetActive(true);
                this.PassStar3Light[objIndex].SetActive(false);
            }
            else if (star == 3)
            {
                this.PassStar1[objIndex].SetActive(false);
                this.PassStar2[objIndex].SetActive(false);
                this.PassStar3[objIndex].SetActive(false);
                this.PassStar1Light[objIndex].SetActive(true);
                this.PassStar2Light[objIndex].SetActive(true);
                this.PassStar3Light[objIndex].SetActive(true);
            }
            else
            {
                UnityEngine.Debug.LogError("星数错误:" + star);
            }
        }

        private void SetHPPercent(int round)
        {
            int num = (this.currentChapter * ROUND_COUNT_CHAPTER) + round;
        }

        /// <summary>
        /// Shows (true) or hides the gray cover on the line leading from the given slot. Slot 9 is
        /// skipped because it has no line.
        /// </summary>
        private void SetLineActive(int index, bool val)
        {
            if (index < 9)
            {
                this.LineGroupGray[index].SetActive(val);
            }
        }

        /// <summary>
        /// Changes only the width of starSlider's size and keeps its height.
        /// </summary>
        private void SetStarSlider(float val)
        {
            Vector2 sizeDelta = this.starSlider.sizeDelta;
            sizeDelta.x = val;
            this.starSlider.sizeDelta = sizeDelta;
        }

        /// <summary>
        /// Writes the player's remaining challenge count into the header text.
        /// </summary>
        private void UpdateChallengeCount()
        {
            AuditPlayer currentPlayer = AuditPlayerManager.Instance.currentPlayer;
            SetText(this.reMainChallengCount, currentPlayer.PlayerIntAttr_PlateauChallengeCount.ToString());
        }

        /// <summary>
        /// Full redraw: the right-hand slots and diamonds first, then the challenge count, the red
        /// point and the star reward.
        /// </summary>
        private void UpdatePanel()
        {
            this.RefreshRightRoundInfo();
            this.UpdateChallengeCount();
            this.UpdateRedPoint();
            this.RefreshStarReward();
        }

        private void UpdateRedPoint()
        {
        }

        /// <summary>
        /// Header and per-slot objects exposed for reading; they are set only in Awake.
        /// </summary>
        public GameObject AddChallengCountBtn { get; private set; }

        public GameObject DiamondAddBtn { get; private set; }

        public GameObject DiamondCount { get; private set; }

        /// <summary>
        /// Lock-state parts of each slot, laid out like the private per-slot arrays with one entry
        /// per slot.
        /// </summary>
        public GameObject[] LockRound { get; private set; }

        public GameObject[] LockRoundName { get; private set; }

        public GameObject[] LockText { get; private set; }

        public GameObject[] LockButton { get; private set; }

        public GameObject[] LockFrame { get; private set; }

        public GameObject[] LockIcon { get; private set; }

        public GameObject[] LockCount { get; private set; }

        /// <summary>
        /// Pass-state parts of each slot, laid out the same way, with AlreadyCleared holding each
        /// slot's cleared-round button.
        /// </summary>
        public GameObject[] PassRound { get; private set; }

        public GameObject[] PassStar1 { get; private set; }

        public GameObject[] PassStar2 { get; private set; }

        public GameObject[] PassStar3 { get; private set; }

        public GameObject[] PassStar1Light { get; private set; }

        public GameObject[] PassStar2Light { get; private set; }

        public GameObject[] PassStar3Light { get; private set; }

        public GameObject[] PassText { get; private set; }

        public GameObject[] PassFrame { get; private set; }

        public GameObject[] PassIcon { get; private set; }

        public GameObject[] AlreadyCleared { get; private set; }

        public GameObject[] PassCount { get; private set; }

        public GameObject ShopBtn { get; private set; }
    }
}
