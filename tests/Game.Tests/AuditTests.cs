/*
 * Each test starts the audit scene in a GameRun, gets a player through login or role creation, and
 * then clicks panel buttons through the EventSystem, as a player would. Between clicks, time moves
 * in frame steps through run.Until or Wait. Helpers at the top find children by transform path and
 * read their Text or Image, so every assertion reads what the panels show or what is stored on the
 * current player. The player's state is shared across steps, and most tests set gold, diamonds or
 * level directly on it to reach the case under check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AuditGame;
using LuaFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The mini-game of the audit scene, from its start, driven through the panels'
/// click handlers, with time passing on the frame loop.
/// </summary>
public class AuditTests
{
    /// <summary>
    /// Panels and Player are read through the singletons on every access, so after a second Login
    /// in the same test they reach the new run's objects.
    /// </summary>
    static AuditPanelManager Panels { get { return AuditPanelManager.Instance; } }
    static AuditPlayer Player { get { return AuditPlayerManager.Instance.currentPlayer; } }
    /// <summary>
    /// Today and Yesterday use the yyyyMMdd form that the sign-in and month-card tests compare
    /// with, or write into, signDate and sendWhiteCardRewardDate.
    /// </summary>
    static string Today { get { return DateTime.Now.ToString("yyyyMMdd"); } }
    static string Yesterday { get { return DateTime.Now.AddDays(-1).ToString("yyyyMMdd"); } }

    /// <summary>Starts the audit scene; the SDK logs in and the first panel after login shows.</summary>
    static GameRun Login(string workDir = null)
    {
        // LoginSuccess is static, so it is cleared before each run so that a login from an earlier
        // run in the same process does not carry over.
        SDKManager.LoginSuccess = false;
        var run = new GameRun(audit: true, workDir: workDir);
        // Either panel ends the wait: a new account lands on the create-role panel and a saved one
        // on the main panel. The limit of 150 steps is five seconds at the 30 steps per second
        // that Wait uses.
        Assert.True(run.Until(() => Panels != null && (Shown(Panels.createPlayerPanel) || Shown(Panels.mainPanel)), 150));
        return run;
    }

    /// <summary>A new account through the create-role panel to the main panel.</summary>
    static GameRun NewPlayer(bool pastGuide = true)
    {
        GameRun run = Login();
        // The name goes through the real input field and the confirm button, so the same checks
        // run as for a player typing it.
        CreateRole("Tester", false);
        Assert.True(Shown(Panels.mainPanel));
        // The guide opens 3 s after the main panel and closes at once for a player past its level.
        if (pastGuide) Player.level = 2;
        return run;
    }

    static void CreateRole(string name, bool girl)
    {
        GameObject panel = Panels.createPlayerPanel.gameObject;
        // Only the girl choice needs a click. Leaving it out keeps the default, which the
        // main-panel test sees as the NanZJ head icon.
        if (girl) Click(panel, "AtlasLogin/ChoseBottomGirl");
        Child(panel, "PanelInputName/AtlasLogin/MingZiInput").GetComponent<InputField>().text = name;
        Click(panel, "PanelInputName/AtlasLogin/QueDingBtnItem");
    }

    /// <summary>
    /// Shown uses activeInHierarchy, so an object counts as hidden when any parent is off. Rows and
    /// many assertions use activeSelf instead, which reads only the object's own flag.
    /// </summary>
    static bool Shown(Component c) { return c != null && c.gameObject.activeInHierarchy; }
    static GameObject Child(Component c, string path) { return Child(c.gameObject, path); }
    /// <summary>
    /// Transform.Find returns null for a path that does not exist. A wrong path therefore ends the
    /// test with a NullReferenceException here rather than a failed assertion.
    /// </summary>
    static GameObject Child(GameObject go, string path) { return go.transform.Find(path).gameObject; }
    static string Text(Component c, string path) { return Child(c, path).GetComponent<Text>().text; }
    static string Text(GameObject go, string path) { return Child(go, path).GetComponent<Text>().text; }
    static string Sprite(GameObject go, string path) { return Child(go, path).GetComponent<Image>().sprite.name; }

    static bool TryClick(GameObject go)
    {
        // ExecuteEvents.Execute sends the pointer click straight to the object without a raycast.
        // It returns false when no handler on that object takes the event, which is how TryClick
        // checks a confirm button that no longer acts.
        return ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }
    static void Click(GameObject go) { Assert.True(TryClick(go), go.name + " took no click"); }
    static void Click(Component c, string path) { Click(Child(c, path)); }
    static void Click(GameObject go, string path) { Click(Child(go, path)); }

    /// <summary>The shown children of a list's container, in order.</summary>
    static List<GameObject> Rows(Component c, string container)
    {
        // Only direct children with activeSelf set count, in sibling order. Rows switched off by a
        // refresh drop out, so an index such as [4] refers to the fifth shown row.
        return Child(c, container).transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ToList();
    }

    /// <summary>
    /// Wait turns seconds into steps at 30 per second, rounding up, and passes a condition that
    /// never holds, so the full count always runs. One second is 30 steps. The Until limits across
    /// the tests use the same scale, so 900 steps is thirty seconds.
    /// </summary>
    static void Wait(GameRun run, float seconds) { run.Until(() => false, (int)Math.Ceiling(seconds * 30)); }

    [Fact]
    public void Login_creates_a_new_role_and_the_next_start_loads_it()
    {
        // Each test gets a fresh folder under the temp directory, named by a GUID. Both Login
        // calls share it, and the finally block deletes it even when an assertion fails.
        string work = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        try
        {
            using (GameRun run = Login(work))
            {
                // Logging in sends a login operate-type message to the device, and it is checked
                // before any panel is touched.
                Assert.Contains(AndroidDevice.Sent, m => m.Contains("enOperateType_AG_Login"));
                Assert.True(Shown(Panels.createPlayerPanel));
                Assert.True(Player.isNewPlayer);
                // The new account has account 90001 and already holds one mail before any role
                // exists.
                Assert.Equal("90001", Player.account);
                Assert.Single(Player.mailList);

                // An empty name is refused: a tip shows its text and the create-role panel stays
                // up.
                CreateRole(string.Empty, true);
                Assert.True(Shown(Panels.tipPopPanel));
                Assert.Equal("Please enter a name.", Text(Panels.tipPopPanel, "NormalPanel/AtlasText/Text"));
                Assert.True(Shown(Panels.createPlayerPanel));

                CreateRole("Alice", true);
                Assert.True(Shown(Panels.mainPanel));
                Assert.False(Shown(Panels.createPlayerPanel));
                Assert.False(Player.isNewPlayer);
                // The girl choice gives sex 2 and the NvZJ head icon.
                Assert.Equal(2, Player.sex);
                Assert.Equal("TX_NvZJ01_MoMoDa", Player.headIcon);
                AuditPet pet = Assert.Single(Player.petList);
                Assert.True(pet.isGoFight);
                Assert.Equal(5, pet.level);
                // A new role starts with three works, ids 0 to 2, all at level 0. It also has a
                // tower of two chapters with ten rounds each, matching the chapter*10+round
                // numbering in AuditTBFight.EndFight.
                Assert.Equal(new[] { 0, 1, 2 }, Player.workList.Select(w => w.workid));
                Assert.All(Player.workList, w => Assert.Equal(0, w.level));
                Assert.Equal(2, Player.fightTowerData.fightChapterDataList.Count);
                Assert.All(Player.fightTowerData.fightChapterDataList, c => Assert.Equal(10, c.roundDataList.Count));
                // The player is saved as JSON in PlayerPrefs under AuditPlayer_ followed by the
                // account, and the second Login reads it back.
                Assert.Contains("\"name\":\"Alice\"", PlayerPrefs.GetString("AuditPlayer_90001"));
            }
            // The same work folder is used again, so this run skips role creation and opens on the
            // main panel with the saved name.
            using (GameRun run = Login(work))
            {
                Assert.True(Shown(Panels.mainPanel));
                Assert.False(Player.isNewPlayer);
                Assert.Equal("Alice", Player.nickName);
                Assert.Single(Player.petList);
            }
        }
        finally { Directory.Delete(work, true); }
    }

    [Fact]
    public void Main_panel_shows_the_player_opens_each_popup_and_plays_the_level_up()
    {
        using (GameRun run = NewPlayer())
        {
            AuditMainPanel main = Panels.mainPanel;
            // A new player's gold, diamonds, experience and level counters all start at zero.
            // levelText is the line that the tower and real-time fight tests later see move to 1
            // and 2.
            Assert.Equal("0", Text(main, "AtlasText/gold"));
            Assert.Equal("0", Text(main, "AtlasText/diamond"));
            Assert.Equal("Tester", Text(main, "AtlasText/Name"));
            Assert.Equal("Lv.1", Text(main, "AtlasText/Level"));
            Assert.Equal("EXP：0%", Text(main, "AtlasText/EXP"));
            Assert.Equal("Level: 0", Text(main, "AtlasText/levelText"));
            Assert.Equal("TX_NanZJ01_MoMoDa", Sprite(main.gameObject, "AtlasCommon/headFrame/icon"));
            // The mail button's red point is on because the account's first mail is unclaimed. The
            // mail test sees it go off once every mail is claimed.
            Assert.True(Child(main, "AtlasCommon/mailButton/RedPoint").activeSelf);

            // Each entry pairs a main-panel button with the popup it must open and the record
            // point it must report. The ids run from 105 to 113 in button order.
            var buttons = new (string, Component, string)[]
            {
                ("actButton", Panels.activityPopPanel, "105"), ("sigButton", Panels.signPopPanel, "106"),
                ("ShopButton", Panels.shopPopPanel, "107"), ("chargeButton", Panels.vipPopPanel, "108"),
                ("mailButton", Panels.mailPopPanel, "109"), ("teamButton", Panels.lineupPopPanel, "110"),
                ("taskButton", Panels.taskPopPanel, "111"), ("backpackButton", Panels.backPackPanel, "112"),
                ("equipButton", Panels.equipPanel, "113"),
            };
            foreach (var (button, popup, record) in buttons)
            {
                // Each popup is closed before the next click, so only one popup is open at a time.
                // The record is awaited for up to 30 steps instead of being read at once.
                Click(main, "AtlasCommon/" + button);
                Assert.True(Shown(popup), button);
                popup.gameObject.SetActive(false);
                Assert.True(run.Until(() => run.Player.Servers.Records.Any(r => r.Contains("recordPoint=" + record)), 30), record);
            }
            // addGoldBtn opens the same VIP popup as the charge button.
            Click(main, "AtlasCommon/addGoldBtn");
            Assert.True(Shown(Panels.vipPopPanel));

            // 250 experience takes a level 1 player to level 3 with half of the next bar filled.
            // The level-up effect turns on and is off again within 2.1 s.
            ResourceTool.Instance.AddResource(Player, ResourceTypeEnum.Currency, (int)ResourceIDEnum.Exp, 250);
            Assert.Equal("Lv.3", Text(main, "AtlasText/Level"));
            Assert.Equal("EXP：50%", Text(main, "AtlasText/EXP"));
            GameObject effect = Child(main, "AtlasCommon/Player_ShengJiLa");
            Assert.True(effect.activeSelf);
            Wait(run, 2.1f);
            Assert.False(effect.activeSelf);

            // Opening the tower hides the main panel. StandIn.Exceptions stays empty across the
            // whole path.
            Click(main, "AtlasCommon/FightTowerButton");
            Assert.True(Shown(Panels.fightTowerPanel));
            Assert.False(Shown(main));
            Assert.Empty(StandIn.Exceptions);
        }
    }

    [Fact]
    public void Month_cards_and_recharge_go_to_the_sdk_which_answers_unpaid_unless_paid()
    {
        using (GameRun run = NewPlayer())
        {
            AuditAct1stPopPanel act = Panels.activityPopPanel;
            Click(Panels.mainPanel, "AtlasCommon/actButton");
            // The month-card popup shows two prices and a reward count of 300.
            Assert.Equal("$4.99", Text(act, "AtlasText/Text (3)"));
            Assert.Equal("$14.99", Text(act, "AtlasText/Text (4)"));
            Assert.Equal("x300", Text(act, "AtlasCommon/daoju1/DaoJu(Clone)/Count"));

            // button28 buys the silver card, and the device receives a message with product id
            // card_silver. While RechargePaid is false the answer is unpaid, so after 0.2 s no
            // diamonds arrive and the card is not marked as bought.
            Click(act, "AtlasCommon/button28");
            Assert.Contains("\"productId\":\"card_silver\"", AndroidDevice.Sent.Last());
            Wait(run, 0.2f);
            Assert.Equal(0, Player.diamonds);
            Assert.False(Player.isBuyWhiteCard);

            Click(Panels.mainPanel, "AtlasCommon/chargeButton");
            AuditVip1stPopPanel vip = Panels.vipPopPanel;
            // The charge button lists four offers, two of diamonds and two of gold, and the first
            // one costs $0.99. The unpaid gold_10000 purchase also leaves gold at 0.
            List<GameObject> offers = Rows(vip, "AtlasCommon/ChongZhiItem/Grid");
            Assert.Equal(new[] { "60 Diamonds", "330 Diamonds", "10000 Gold", "60000 Gold" }, offers.Select(o => Text(o, "ZuanShiText")));
            Assert.Equal("$0.99", Text(offers[0], "MoneyText"));
            Assert.Equal("Vip_Diamond1", Sprite(offers[0], "ZuanShiIcon"));
            Click(offers[2], "CZBtn");
            Assert.Contains("\"productId\":\"gold_10000\"", AndroidDevice.Sent.Last());
            Wait(run, 0.2f);
            Assert.Equal(0, Player.gold);
            // Opened through addGoldBtn, the same popup lists only the two gold offers.
            Click(Panels.mainPanel, "AtlasCommon/addGoldBtn");
            Assert.Equal(new[] { "10000 Gold", "60000 Gold" }, Rows(vip, "AtlasCommon/ChongZhiItem/Grid").Select(o => Text(o, "ZuanShiText")));

            // With RechargePaid set, the same purchase succeeds. The card is marked as bought and
            // 300 diamonds arrive and show on the main panel. The buy button hides, the bought
            // label and button88 show, and a card mail with a 300 reward is added.
            AndroidDevice.RechargePaid = true;
            Click(act, "AtlasCommon/button28");
            Wait(run, 0.2f);
            Assert.True(Player.isBuyWhiteCard);
            Assert.Equal(300, Player.diamonds);
            Assert.Equal("300", Text(Panels.mainPanel, "AtlasText/diamond"));
            Assert.False(Child(act, "AtlasCommon/button28").activeSelf);
            Assert.True(Child(act, "AtlasText/hasBuyN").activeSelf);
            Assert.True(Child(act, "AtlasCommon/button88").activeSelf);
            AuditMail cardMail = Player.mailList.Last();
            Assert.Equal("Today's reward of your Silver Month Card.", cardMail.mailContent);
            Assert.Equal(300, cardMail.rewards.Single().Num);

            // EnterGame on the same day sends no second card mail. Moving sendWhiteCardRewardDate
            // back to yesterday makes the next EnterGame add exactly one.
            int mails = Player.mailList.Count;
            AuditGameManager.Instance.EnterGame();
            Assert.Equal(mails, Player.mailList.Count);
            Player.sendWhiteCardRewardDate = Yesterday;
            AuditGameManager.Instance.EnterGame();
            Assert.Equal(mails + 1, Player.mailList.Count);
        }
    }

    [Fact]
    public void Sign_in_pays_day_n_once_a_day()
    {
        using (GameRun run = NewPlayer())
        {
            AuditLog1stPopPanel sign = Panels.signPopPanel;
            Click(Panels.mainPanel, "AtlasCommon/sigButton");
            // The first sign-in pays 1000 diamonds and sets progress to 1 and the date to today.
            // After that the confirm button takes no click at all, so the diamonds stay at 1000.
            Click(sign, "AtlasCommon/BtnConfirm");
            Assert.Equal(1000, Player.diamonds);
            Assert.Equal(1, Player.signProgress);
            Assert.Equal(Today, Player.signDate);
            Assert.True(Child(sign, "AtlasCommon/Scrollview/viewport/container/DangBan1").activeSelf);
            Assert.False(Child(sign, "AtlasCommon/Scrollview/viewport/container/DangBan2").activeSelf);
            Assert.True(Child(sign, "AtlasText/TiShiYiQianDao").activeSelf);
            Assert.False(TryClick(Child(sign, "AtlasCommon/BtnConfirm")));
            Assert.Equal(1000, Player.diamonds);

            // Dating the last sign-in yesterday opens signing again. With progress at 6, the next
            // confirm pays 7000 diamonds (1000 to 8000) and a second pet.
            Player.signDate = Yesterday;
            Player.signProgress = 6;
            // The panel is closed and opened again, so the click goes through its opening path
            // with the edited fields.
            sign.gameObject.SetActive(false);
            Click(Panels.mainPanel, "AtlasCommon/sigButton");
            Click(sign, "AtlasCommon/BtnConfirm");
            Assert.Equal(8000, Player.diamonds);
            Assert.Equal(2, Player.petList.Count);
            Assert.True(Child(sign, "AtlasCommon/Scrollview/viewport/container/DangBan8").activeSelf);
        }
    }

    [Fact]
    public void Shop_sells_gold_pets_and_equipment_and_refuses_too_little_currency()
    {
        using (GameRun run = NewPlayer())
        {
            // 750 diamonds cover the gold pack and leave 250, which is enough for the pet and the
            // sword but, as the refusal shows, not for the ring.
            Player.diamonds = 750;
            AuditShopPopPanel shop = Panels.shopPopPanel;
            Click(Panels.mainPanel, "AtlasCommon/ShopButton");
            List<GameObject> items = Rows(shop, "AtlasCommon/ShopPanel/viewport/container");
            Assert.Equal(new[] { "Gold", "Flame Pup", "Water Sprite", "Stone Golem", "Flame Sword", "Iron Shield", "Moon Ring" },
                items.Select(i => Text(i, "AtlasText/Name")));
            Assert.Equal("Icon_Diamond", Sprite(items[0], "AtlasCommon/costImage"));
            Assert.Equal("Icon_Gold", Sprite(items[0], "AtlasCommon/daojuPos/DaoJuPrefab/Icon"));

            // The gold pack takes 500 diamonds (750 to 250) and gives 5000 gold. It opens the
            // reward popup and marks its row as bought.
            Click(items[0], "AtlasCommon/Image");
            Assert.Equal(5000, Player.gold);
            Assert.Equal(250, Player.diamonds);
            Assert.True(Shown(Panels.getRewardPopPanel));
            items = Rows(shop, "AtlasCommon/ShopPanel/viewport/container");
            Assert.True(Child(items[0], "AtlasCommon/hasbuy").activeSelf);

            Click(items[1], "AtlasCommon/Image");
            Assert.Equal(2, Player.petList.Count);
            // The Flame Pup row adds a second pet with card id 0, and the Flame Sword row adds
            // equipment id 1.
            Assert.Equal(0, Player.petList[1].cardid);
            Click(Rows(shop, "AtlasCommon/ShopPanel/viewport/container")[4], "AtlasCommon/Image");
            Assert.Equal(1, Player.EquipList.Single().zbId);

            // The ring is refused at 50 diamonds: nothing is charged, no equipment is added and a
            // tip names the shortage.
            Click(Rows(shop, "AtlasCommon/ShopPanel/viewport/container")[6], "AtlasCommon/Image");
            Assert.Equal(50, Player.diamonds);
            Assert.Single(Player.EquipList);
            Assert.True(Shown(Panels.tipPopPanel));
            Assert.Equal("Not enough gold or diamonds.", Text(Panels.tipPopPanel, "NormalPanel/AtlasText/Text"));

            // Refresh clears every row's bought mark.
            Click(shop, "AtlasCommon/buttonfresh");
            Assert.All(Rows(shop, "AtlasCommon/ShopPanel/viewport/container"), i => Assert.False(Child(i, "AtlasCommon/hasbuy").activeSelf));
        }
    }

    [Fact]
    public void Mail_selects_claims_one_and_all_and_deletes_one_and_all()
    {
        using (GameRun run = NewPlayer())
        {
            // Two more new-player mails plus the one from account creation make three bars. The
            // first bar starts selected.
            AuditPlayerManager.Instance.SendNewPlayerMail();
            AuditPlayerManager.Instance.SendNewPlayerMail();
            AuditMai1stPopPanel mail = Panels.mailPopPanel;
            Click(Panels.mainPanel, "AtlasCommon/mailButton");
            List<GameObject> bars = Rows(mail, "AtlasCommon/Bg/ScrollView/Container");
            Assert.Equal(3, bars.Count);
            Assert.Equal("Welcome!", Text(bars[0], "DayDueText"));
            Assert.True(Child(bars[0], "SelectImage").activeSelf);

            // Selecting the second bar moves the selection and shows its text. Claiming it pays
            // 1000 gold and 500 diamonds, clears only that bar's red point and hides the claim
            // button.
            Click(bars[1], "NotReadBG");
            Assert.True(Child(bars[1], "SelectImage").activeSelf);
            Assert.False(Child(bars[0], "SelectImage").activeSelf);
            Assert.Equal("Welcome to the game. Here is a gift to start with.", Text(mail, "AtlasText/ScrollView/Viewport/Container/Text"));
            Click(mail, "AtlasCommon/Bg/ButtonGet");
            Assert.Equal(1000, Player.gold);
            Assert.Equal(500, Player.diamonds);
            Assert.True(Player.mailList[1].isGet);
            Assert.False(Child(bars[1], "RedPoint").activeSelf);
            Assert.True(Child(bars[0], "RedPoint").activeSelf);
            Assert.False(Child(mail, "AtlasCommon/Bg/ButtonGet").activeSelf);

            // One-key claim pays the two remaining mails, making 3000 gold and 1500 diamonds in
            // all, and turns off the main panel's mail red point. A second one-key claim pays
            // nothing, because every mail is already claimed.
            Click(mail, "AtlasCommon/Bg/ButtonOneKeyGet");
            Assert.Equal(3000, Player.gold);
            Assert.Equal(1500, Player.diamonds);
            Assert.All(Player.mailList, m => Assert.True(m.isGet));
            Assert.False(Child(Panels.mainPanel, "AtlasCommon/mailButton/RedPoint").activeSelf);
            Click(mail, "AtlasCommon/Bg/ButtonOneKeyGet");
            Assert.Equal(3000, Player.gold);

            // Delete removes only the selected mail. One-key delete empties the list, and the
            // panel shows its no-mail text.
            Click(mail, "AtlasCommon/Bg/ButtonDel");
            Assert.Equal(2, Player.mailList.Count);
            Assert.Equal(2, Rows(mail, "AtlasCommon/Bg/ScrollView/Container").Count);
            Click(mail, "AtlasCommon/Bg/ButtonOneKeyDel");
            Assert.Empty(Player.mailList);
            Assert.Empty(Rows(mail, "AtlasCommon/Bg/ScrollView/Container"));
            Assert.Equal("You have no mail.", Text(mail, "AtlasText/ScrollView/Viewport/Container/Text"));
        }
    }

    [Fact]
    public void Lineup_places_withdraws_and_levels_up_pets()
    {
        using (GameRun run = NewPlayer())
        {
            // 1000 gold pays for one 500-gold level-up. The card added here is the one pet the
            // picker offers later.
            Player.gold = 1000;
            ResourceTool.Instance.AddResource(Player, ResourceTypeEnum.Card, 1, 1, 1, false);
            AuditLin1stPopPanel lineup = Panels.lineupPopPanel;
            Click(Panels.mainPanel, "AtlasCommon/teamButton");
            List<GameObject> slots = Rows(lineup, "AtlasCommon/Bg/ScrollView/viewport/Container");
            // The lineup always shows six slots, and the count reads fighting pets out of six.
            // This matches the six-pet cap in AuditTBFight.CreateOneFight.
            Assert.Equal(6, slots.Count);
            Assert.Equal("1/6", Text(lineup, "AtlasText/count"));
            Assert.Equal("Flame Pup", Text(slots[0], "BgWeapon/AtlasText/Name"));
            Assert.Equal("180", Text(slots[0], "BgWeapon/AtlasText/Hp"));
            Assert.True(Child(slots[1], "AddCard").activeSelf);

            // Going from level 5 to 6 costs 500 gold and raises HP from 180 to 200. With 500 gold
            // left, the next level-up is refused with a tip and the level stays at 6.
            Click(slots[0], "BgWeapon/AtlasCommon/buttonUp");
            Assert.Equal(500, Player.gold);
            Assert.Equal(6, Player.petList[0].level);
            Assert.Equal("Lv.6", Text(slots[0], "BgWeapon/CommonPos/DaoJuPrefab/TianFuLv"));
            Assert.Equal("200", Text(slots[0], "BgWeapon/AtlasText/Hp"));
            Click(slots[0], "BgWeapon/AtlasCommon/buttonUp");
            Assert.Equal(6, Player.petList[0].level);
            Assert.True(Shown(Panels.tipPopPanel));

            // The picker lists only the pet that is not fighting. Sending it gives fightPos 1, and
            // with no pet left the all-fighting text shows.
            Click(slots[1], "AddCard");
            GameObject picker = Child(lineup, "AtlasCommon/AddCardPanel");
            Assert.True(picker.activeSelf);
            GameObject entry = Assert.Single(Rows(lineup, "AtlasCommon/AddCardPanel/ScrollView/viewport/Container"));
            Assert.Equal("Water Sprite", Text(entry, "AtlasText/Name"));
            Click(entry, "AtlasCommon/ButtonGoFight");
            Assert.True(Player.petList[1].isGoFight);
            Assert.Equal(1, Player.petList[1].fightPos);
            Assert.True(Child(lineup, "AtlasCommon/AddCardPanel/AllFightText").activeSelf);
            Click(lineup, "AtlasCommon/AddCardPanel/ButtonClose");
            Assert.Equal("2/6", Text(lineup, "AtlasText/count"));
            Assert.Equal("Water Sprite", Text(slots[1], "BgWeapon/AtlasText/Name"));

            // Opening the slot's info and pressing not-go-fight withdraws the pet. fightPos goes
            // to -1, the count drops to 1/6 and the slot shows AddCard again. Closing the panel
            // saves, as the stored JSON shows.
            Click(slots[1], "BgWeapon/ClickInfoArea");
            Click(slots[1], "BgWeapon/NotGoFightBtn");
            Assert.False(Player.petList[1].isGoFight);
            Assert.Equal(-1, Player.petList[1].fightPos);
            Assert.Equal("1/6", Text(lineup, "AtlasText/count"));
            Assert.True(Child(slots[1], "AddCard").activeSelf);
            Click(lineup, "AtlasCommon/Bg/ButtonClose");
            Assert.Contains("\"fightPos\":-1", PlayerPrefs.GetString("AuditPlayer_90001"));
        }
    }

    [Fact]
    public void Work_unlocks_levels_up_and_pays_its_gold_when_its_time_has_passed()
    {
        using (GameRun run = NewPlayer())
        {
            // 500 gold pays the 200 unlock and one 200 level-up, leaving 100. At this amount the
            // second work shows its not-enough button.
            Player.gold = 500;
            AuditTas1stPopPanel task = Panels.taskPopPanel;
            Click(Panels.mainPanel, "AtlasCommon/taskButton");
            List<GameObject> rows = Rows(task, "AtlasCommon/Panel/ScrollView/viewport/container");
            Assert.Equal(3, rows.Count);
            Assert.Equal("Berry Farm", Text(rows[0], "NotOpen/AtlasText/Name"));
            Assert.Equal("200", Text(rows[0], "NotOpen/NotGray/Cost"));
            Assert.True(Child(rows[1], "NotOpen/AtlasCommon/buttonNotEnough").activeSelf);

            // Unlocking the first work costs 200 and sets level 1. The level-up costs another 200,
            // and a level 2 work pays 60 gold a run.
            Click(rows[0], "NotOpen/buttonUp");
            Assert.Equal(300, Player.gold);
            Assert.Equal(1, Player.workList[0].level);
            Assert.True(Child(rows[0], "BgWeapon").activeSelf);
            Assert.Equal("200", Text(rows[0], "BgWeapon/buttonUp/buttonUp/Cost"));
            Click(rows[0], "BgWeapon/buttonUp");
            Assert.Equal(100, Player.gold);
            Assert.Equal("Lv.2", Text(rows[0], "BgWeapon/AtlasText/TaskLv"));
            Assert.Equal("60", Text(rows[0], "BgWeapon/AtlasText/GetGold"));

            // Starting the run hides the click area. After 3.1 s the timer reads 00:02 and no gold
            // has come, and at 4.5 s there is still none. Within one more second the 60 gold
            // arrive (100 to 160) and the click area returns.
            Click(rows[0], "BgWeapon/ClickArea");
            Assert.False(Child(rows[0], "BgWeapon/ClickArea").activeSelf);
            Wait(run, 3.1f);
            Assert.Equal("00:02", Text(rows[0], "BgWeapon/AtlasText/Time"));
            Assert.Equal(100, Player.gold);
            Wait(run, 1.4f);
            Assert.Equal(100, Player.gold);
            Assert.True(run.Until(() => Player.gold == 160, 30));
            Assert.True(Child(rows[0], "BgWeapon/ClickArea").activeSelf);
        }
    }

    [Fact]
    public void Backpack_tabs_show_the_equipment_and_pets_owned()
    {
        using (GameRun run = NewPlayer())
        {
            // Equipment id 2 in a stack of three shows in the first frame as the shield with x3.
            // The equip tab starts selected.
            ResourceTool.Instance.AddResource(Player, ResourceTypeEnum.Equip, 2, 3);
            ResourceTool.Instance.AddResource(Player, ResourceTypeEnum.Card, 2, 1, 4, false);
            AuditBP1stPopPanel bag = Panels.backPackPanel;
            Click(Panels.mainPanel, "AtlasCommon/backpackButton");
            Wait(run, 0.1f);
            const string equip = "AtlasCommon/EquipPanel/viewport/container/AtlasCommon/ZBFrame1 (";
            Assert.True(Child(bag, equip + "0)").activeSelf);
            Assert.False(Child(bag, equip + "1)").activeSelf);
            Assert.Equal("Equip_Shield", Sprite(bag.gameObject, equip + "0)/zb_img"));
            Assert.Equal("x3", Text(bag, equip + "0)/Number_Text"));
            Assert.True(Child(bag, "AtlasCommon/equipButtonSelect").activeSelf);

            // The pet tab swaps the two panels. The level 4 card added above shows in the third
            // frame with LV 4 and its sprite, while the second frame stays off.
            Click(bag, "AtlasCommon/elfButton");
            const string pets = "AtlasCommon/PetsPanel/viewport/container/AtlasCommon/Pet (";
            Assert.True(Child(bag, "AtlasCommon/PetsPanel").activeSelf);
            Assert.False(Child(bag, "AtlasCommon/EquipPanel").activeSelf);
            Assert.True(Child(bag, pets + "0)").activeSelf);
            Assert.False(Child(bag, pets + "1)").activeSelf);
            Assert.True(Child(bag, pets + "2)").activeSelf);
            Assert.Equal("LV 4", Text(bag, pets + "2)/Number_Text"));
            Assert.Equal("Pet_StoneGolem", Sprite(bag.gameObject, pets + "2)/zb_img"));
        }
    }

    [Fact]
    public void Equipment_bought_in_the_shop_levels_up_goes_to_battle_and_comes_back()
    {
        using (GameRun run = NewPlayer())
        {
            // 100 diamonds buy the sword. 300 gold pays for one 200-gold level-up and then falls
            // short.
            Player.diamonds = 100;
            Player.gold = 300;
            Click(Panels.mainPanel, "AtlasCommon/ShopButton");
            Click(Rows(Panels.shopPopPanel, "AtlasCommon/ShopPanel/viewport/container")[4], "AtlasCommon/Image");
            AuditEquip owned = Assert.Single(Player.EquipList);
            Assert.Equal(1, owned.zbId);
            Assert.Equal("Equip_Sword", Sprite(Panels.getRewardPopPanel.gameObject, "WuPinXiangItem(Clone)/ScrollRect/GridContent/JiangLiItem(Clone)/DaoJuPrefab/Icon"));

            AuditEquip1stPopPanel panel = Panels.equipPanel;
            Click(Panels.mainPanel, "AtlasCommon/equipButton");
            Wait(run, 0.1f);
            GameObject row = Assert.Single(Rows(panel, "AtlasCommon/EquipScrollView/viewport/container"));
            Assert.Equal("Equip_Sword", Sprite(row, "zb_img"));
            Assert.Equal("Flame Sword", Text(row, "Name_Text"));
            Assert.Equal("A sword that burns. Raises attack.", Text(row, "jieshao_Text"));
            Assert.Equal("LV.1", Text(row, "LV_Text"));
            // At LV.1 the level-up button is hidden, and it is clicked only after the sword goes
            // to battle.
            Assert.False(Child(row, "upLevelBtn").activeSelf);

            // A single owned sword goes to battle once, so its count becomes 1. A second press is
            // refused with a tip and the count stays at 1.
            Click(row, "goFightBtn");
            Assert.Equal(1, owned.gofightCount);
            // The row is fetched again after the click, so the checks read the row as it is shown
            // now.
            row = Rows(panel, "AtlasCommon/EquipScrollView/viewport/container").Single();
            Assert.Equal("1", Text(row, "goFight_Text"));
            Click(row, "goFightBtn");
            Assert.Equal(1, owned.gofightCount);
            Assert.Equal("All of this equipment is already in battle.", Text(Panels.tipPopPanel, "NormalPanel/AtlasText/Text"));

            // The level-up costs 200 gold (300 to 100), shows LV.2 and turns on the panel effect.
            // The next one is refused and the level stays at 2.
            Click(row, "upLevelBtn");
            Assert.Equal(2, owned.zbLV);
            Assert.Equal(100, Player.gold);
            Assert.Equal("LV.2", Text(row, "LV_Text"));
            Assert.True(Child(panel, "AtlasEffect").activeSelf);
            Click(row, "upLevelBtn");
            Assert.Equal(2, owned.zbLV);

            // Unloading takes the battle count back to 0 and hides the unload button. The sword
            // still shows in the backpack's first equipment frame.
            Click(row, "unLoadBtn");
            Assert.Equal(0, owned.gofightCount);
            Assert.False(Child(Rows(panel, "AtlasCommon/EquipScrollView/viewport/container").Single(), "unLoadBtn").activeSelf);

            Click(Panels.mainPanel, "AtlasCommon/backpackButton");
            Wait(run, 0.1f);
            Assert.Equal("Equip_Sword", Sprite(Panels.backPackPanel.gameObject, "AtlasCommon/EquipPanel/viewport/container/AtlasCommon/ZBFrame1 (0)/zb_img"));
        }
    }

    [Fact]
    public void Guide_steps_lead_to_a_work_and_the_tip_and_reward_popups_hide_in_time()
    {
        using (GameRun run = NewPlayer(pastGuide: false))
        {
            Player.gold = 500;
            AuditGuild1stPopPanel guide = Panels.guildPanel;
            Assert.False(Shown(guide));
            // With pastGuide false the player's level is left as it is, so the guide opens. It
            // opens about 3 s after the main panel, and the wait allows 120 steps, which is four
            // seconds.
            Assert.True(run.Until(() => Shown(guide) && Child(guide, "NormalPanel").activeSelf, 120));
            Assert.True(Time.time >= 3f);
            // The first touch opens the task panel and keeps the guide up. The second unlocks the
            // first work for 200 gold (500 to 300) and closes the guide.
            Click(guide, "NormalPanel/AtlasCommon/buttonTouch");
            Assert.True(Shown(Panels.taskPopPanel));
            Assert.True(Child(guide, "NormalPanel").activeSelf);
            Click(guide, "NormalPanel/AtlasCommon/buttonTouch");
            Assert.Equal(1, Player.workList[0].level);
            Assert.Equal(300, Player.gold);
            Assert.False(Child(guide, "NormalPanel").activeSelf);
            // At guildLevel a gold change no longer starts the guide, nor closes the open panel.
            Player.level = guide.guildLevel;
            ResourceTool.Instance.AddResource(Player, ResourceTypeEnum.Currency, 0, 40);
            Assert.False(Child(guide, "NormalPanel").activeSelf);
            Assert.True(Shown(Panels.taskPopPanel));

            // The tip hides by itself about one second after showing, checked as 1 to 1.1 s.
            Panels.tipPopPanel.Show(162);
            Assert.Equal("Please enter a name.", Text(Panels.tipPopPanel, "NormalPanel/AtlasText/Text"));
            float shown = Time.time;
            Assert.True(run.Until(() => !Shown(Panels.tipPopPanel), 60));
            Assert.InRange(Time.time - shown, 1f, 1.1f);

            // The reward popup takes parallel arrays of type, id and count, one entry per index:
            // gold id 0 with 100, then card id 1 with 1. The rows are read after a short wait, and
            // the popup hides 1.2 to 1.3 s after showing.
            Panels.getRewardPopPanel.Show(new[] { ResourceTypeEnum.Currency, ResourceTypeEnum.Card }, new[] { 0, 1 }, new[] { 100, 1 });
            shown = Time.time;
            GameObject popup = Child(Panels.getRewardPopPanel, "WuPinXiangItem(Clone)");
            Assert.True(popup.activeSelf);
            Wait(run, 0.1f);
            List<GameObject> items = Rows(popup.transform, "ScrollRect/GridContent");
            Assert.Equal(new[] { "x100", "x1" }, items.Select(i => Text(i, "DaoJuPrefab/Count")));
            Assert.Equal(new[] { "Icon_Gold", "Pet_WaterSprite" }, items.Select(i => Sprite(i, "DaoJuPrefab/Icon")));
            Assert.True(run.Until(() => !popup.activeSelf, 60));
            Assert.InRange(Time.time - shown, 1.2f, 1.3f);
            Assert.Empty(StandIn.Exceptions);
        }
    }

    [Fact]
    public void Tower_round_is_fought_turn_by_turn_and_attempts_are_bought_with_diamonds()
    {
        using (GameRun run = NewPlayer())
        {
            FightTowerPanel tower = Panels.fightTowerPanel;
            const string rounds = "AtlasCommon/MapImage/ScrollView/viewPort/container/LevelPos";
            Click(Panels.mainPanel, "AtlasCommon/FightTowerButton");
            // A new player has five attempts, round 1 is open and round 2 is locked.
            Assert.Equal("5", Text(tower, "AtlasText/challenge/Text"));
            Assert.True(Child(tower, rounds + "1/levelPrefab(Clone)/YiKaiQi").activeSelf);
            Assert.True(Child(tower, rounds + "2/levelPrefab(Clone)/WeiKaiQi").activeSelf);
            Assert.Equal("Chapter 1", Text(Rows(tower, "AtlasCommon/ScrollView/viewport/container")[0], "XuanZhong/AtlasText/Text"));

            // Pressing round 1 hides the tower and shows the fight panel, titled with chapter and
            // round.
            Click(tower, rounds + "1/levelPrefab(Clone)/YiKaiQi/Button");
            CommonFightPanel fight = Panels.commonFightPanel;
            Assert.False(Shown(tower));
            Assert.True(Shown(fight));
            Assert.Equal("- Tower 1-1 -", Text(fight, "RoundPart/roundTTT"));
            Assert.Equal("Flame Pup", Text(fight, "AtlasCommon/EmyInfo/PlayerName"));
            // The HP bars add each side's 1-HP boss to its pets, as SendRoleHPChanged sums them.
            // The player side reads 180 pet HP plus 1 for the boss, 181, and the enemy's 101 is
            // also pets plus boss.
            Assert.Equal("(181/181)", Text(fight, "AtlasCommon/PlayerInfo/value"));
            Assert.Equal("(101/101)", Text(fight, "AtlasCommon/EmyInfo/value"));
            // Attacks run one at a time from Update, so the enemy total changes only after some
            // frames. By then the round clock still shows under ten seconds.
            Assert.True(run.Until(() => Text(fight, "AtlasCommon/EmyInfo/value") != "(101/101)", 300));
            Assert.Matches(@"^00:00:0\d$", Text(fight, "RoundPart/round"));
            // The result popup replaces the fight panel. The enemy bar ends at 0, because the
            // fight ends when a boss dies.
            Assert.True(run.Until(() => Shown(Panels.FightResultPopPanel), 900));
            Assert.False(Shown(fight));
            Assert.Equal("(0/101)", Text(fight, "AtlasCommon/EmyInfo/value"));
            Assert.True(Child(Panels.FightResultPopPanel, "Win").activeSelf);
            Assert.Equal("Chapter 1 - Round 1", Text(Panels.FightResultPopPanel, "Win/AtlasText/DungeonName"));
            // GetFightTowerData(0, 0) is chapter 1 round 1, the round this win marked as cleared.
            FightTowerRoundData round = Player.GetFightTowerData(0, 0);
            Assert.True(round.Clear);
            // More pet HP left gives more stars: 80% and up 3, above 50% 2, else 1.
            string[] hp = Text(fight, "AtlasCommon/PlayerInfo/value").Trim('(', ')').Split('/');
            // The ratio is taken from the panel text, which includes the player boss's 1 HP, so it
            // uses totals like 181 rather than the pet-only sum that EndFight uses.
            float left = float.Parse(hp[0]) / float.Parse(hp[1]);
            Assert.Equal(left >= 0.8f ? 3 : left > 0.5f ? 2 : 1, round.Stars);
            // For chapter 0 round 0 the flat round is 0*10+0 = 0, so PlateauTop becomes 1.
            // Attempts drop from 5 to 4, and the enemy's award adds 100 gold and 10 diamonds.
            Assert.Equal(1, Player.PlayerIntAttr_PlateauTop);
            Assert.Equal(4, Player.PlayerIntAttr_PlateauChallengeCount);
            Assert.Equal(100, Player.gold);
            Assert.Equal(10, Player.diamonds);
            Assert.Equal("Level: 1", Text(Panels.mainPanel, "AtlasText/levelText"));

            Click(Panels.FightResultPopPanel, "Bg");
            Assert.True(Shown(tower));
            GameObject passed = Child(tower, rounds + "1/levelPrefab(Clone)/YiTongGuan");
            Assert.True(passed.activeSelf);
            // The lit stars on the passed round match the stored Stars. Round 2 is now open, and
            // the panel shows 4 attempts.
            Assert.Equal(round.Stars, new[] { 1, 2, 3 }.Count(i => Child(passed, "star" + i + "light").activeSelf));
            Assert.True(Child(tower, rounds + "2/levelPrefab(Clone)/YiKaiQi").activeSelf);
            Assert.Equal("4", Text(tower, "AtlasText/challenge/Text"));

            // With zero attempts, pressing a round shows a tip and the tower stays open.
            Player.PlayerIntAttr_PlateauChallengeCount = 0;
            Click(tower, rounds + "2/levelPrefab(Clone)/YiKaiQi/Button");
            Assert.True(Shown(tower));
            Assert.Equal("No challenge attempts left today.", Text(Panels.tipPopPanel, "NormalPanel/AtlasText/Text"));

            BuyCountPopPanel buy = Panels.buyCountPopPanel;
            Click(tower, "AtlasCommon/challengeCount/ButtonAdd");
            Assert.Equal("Buy challenge attempts", Text(buy, "AtlasText/systemName"));
            // state joins the chosen count and its total cost. +1 gives 1 for 100, +10 gives 11
            // for 3000, -1 gives 10 for 2700 and -10 gives 0 for 0. Since the totals are not count
            // times 100, each step is checked on its own.
            Func<string> state = () => Text(buy, "AtlasText/CurNumText") + " " + Text(buy, "AtlasText/total/count");
            Click(buy, "AtlasCommon/JiaOneBtn");
            Assert.Equal("1 100", state());
            Click(buy, "AtlasCommon/JiaTenBtn");
            Assert.Equal("11 3000", state());
            Click(buy, "AtlasCommon/JianOnBtn");
            Assert.Equal("10 2700", state());
            Click(buy, "AtlasCommon/JianShiBtn");
            Assert.Equal("0 0", state());
            // With only the 10 diamonds from the win, the 100-diamond buy is refused and the
            // attempts stay at 0.
            Click(buy, "AtlasCommon/JiaOneBtn");
            Click(buy, "AtlasCommon/ConfirmBtn");
            Assert.Equal(0, Player.PlayerIntAttr_PlateauChallengeCount);
            Assert.Equal("Not enough gold or diamonds.", Text(Panels.tipPopPanel, "NormalPanel/AtlasText/Text"));

            // 150 diamonds pay for one attempt, leaving 50. The popup closes and the tower shows
            // both new numbers.
            Player.diamonds = 150;
            Click(tower, "AtlasCommon/challengeCount/ButtonAdd");
            Click(buy, "AtlasCommon/JiaOneBtn");
            Click(buy, "AtlasCommon/ConfirmBtn");
            Assert.False(Shown(buy));
            Assert.Equal(1, Player.PlayerIntAttr_PlateauChallengeCount);
            Assert.Equal(50, Player.diamonds);
            Assert.Equal("1", Text(tower, "AtlasText/challenge/Text"));
            Assert.Equal("50", Text(tower, "AtlasText/Count"));

            foreach (AuditPet pet in Player.petList) pet.level = 10;
            Click(tower, rounds + "2/levelPrefab(Clone)/YiKaiQi/Button");
            Assert.True(run.Until(() => Shown(Panels.FightResultPopPanel), 900));
            // Stronger pets win round 1-2 with little HP left: 1 star.
            Assert.Equal("(105/281)", Text(fight, "AtlasCommon/PlayerInfo/value"));
            // 105/281 is about 0.37, which is at or below 0.5, so round 1-2 gets 1 star.
            Assert.Equal(1, Player.GetFightTowerData(0, 1).Stars);

            // With the last round of chapter 1 to fight, the panel opens on chapter 1 with it open.
            Player.PlayerIntAttr_PlateauTop = 9;
            // 9 is chapter 0 round 9 in the chapter*10+round numbering, so round 10 of chapter 1
            // shows as open.
            Click(Panels.FightResultPopPanel, "Bg");
            Assert.True(Child(tower, rounds + "10/levelPrefab(Clone)/YiKaiQi").activeSelf);

            // With no living pet on either side nobody can attack: the fight ends as a loss.
            foreach (AuditPet pet in Player.petList) pet.isGoFight = false;
            // With every pet off the lineup and the first enemy config's pets cleared,
            // AuditTBFight.NextTurn finds no living pet on either side and calls EndFight(false).
            // The callback is stored after the fight is created, but the end comes from Update on
            // a later frame, so the callback is already in place. EndFight writes to chapter 0
            // round 0, as given here.
            AuditFightManager.Instance.enemyConfList[0].petList.Clear();
            bool? won = null;
            AuditTBFight.Instance.StartOneFightTowerWar(0, 0, 0, 0, args => won = args.isPlayerWin);
            Assert.True(run.Until(() => won != null, 30));
            Assert.False(won.Value);
            Assert.Empty(StandIn.Exceptions);
        }
    }

    [Fact]
    public void Real_time_fight_moves_attacks_shoots_and_pays_for_the_fallen_boss()
    {
        using (GameRun run = NewPlayer())
        {
            ResourceTool.Instance.AddResource(Player, ResourceTypeEnum.Card, 1, 1, 5, true);
            // The scene's role prefabs are set up for the tower's turn-based fight; this fight needs real-time ones.
            var roles = (List<GameObject>)typeof(AuditFightManager).GetField("roleList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AuditFightManager.Instance);
            foreach (GameObject role in roles) role.GetComponent<AuditFightRole>().fightType = AuditGameFightType.RTGame;

            Object.FindObjectOfType<AuditRTFight>().StartGameFight();
            Assert.Equal("Level: 1", Text(Panels.mainPanel, "AtlasText/levelText"));
            Transform pool = GameObject.Find("AuditGameManager/RolePool").transform;
            // Only active children of RolePool are counted.
            Assert.Equal(5, pool.Cast<Transform>().Count(t => t.gameObject.activeSelf));
            Transform warrior = pool.Find("Warrior001");
            Vector3 start = warrior.position;
            bool moved = false, shot = false;
            // The loop records whether the warrior ever left its start and whether a water ball
            // appeared in the fly-item pool. It ends when lastEnemyId reaches 1, after the first
            // enemy is beaten, and 1500 steps is fifty seconds.
            Assert.True(run.Until(() =>
            {
                moved |= warrior.position != start;
                shot |= GameObject.Find("AuditGameManager/FlyItemPool/WaterBall001") != null;
                return Player.lastEnemyId == 1;
            }, 1500));
            Assert.True(moved);
            Assert.True(shot);
            // The win pays 100 gold and 10 diamonds, levelText moves to 2 and six pool roles are
            // active afterwards.
            Assert.Equal(100, Player.gold);
            Assert.Equal(10, Player.diamonds);
            Assert.Equal("Level: 2", Text(Panels.mainPanel, "AtlasText/levelText"));
            Assert.Equal(6, pool.Cast<Transform>().Count(t => t.gameObject.activeSelf));
            Assert.Empty(StandIn.Exceptions);
        }
    }

    [Fact]
    public void Sound_sprites_translated_text_and_config_tables_serve_the_scene()
    {
        using (GameRun run = Login())
        {
            GameObject title = Child(Panels.createPlayerPanel, "AtlasText/Title");
            Assert.Equal("Create your role", title.GetComponent<Text>().text);
            // Clearing the title and calling UpdateText(1) writes the translated text back.
            title.GetComponent<Text>().text = string.Empty;
            AuditLanguageSetting.UpdateText(1);
            Assert.Equal("Create your role", title.GetComponent<Text>().text);
            CreateRole("Tester", false);

            AuditSoundManager sound = AuditSoundManager.Instance;
            AudioSource[] sources = sound.GetComponents<AudioSource>();
            // The sound manager holds six sources, and the first plays the battle music on loop.
            // SwitchBGM(false) stops it.
            Assert.Equal(6, sources.Length);
            sound.PlayBattleBGM();
            Assert.Equal("bgm_battle", sources[0].clip.name);
            Assert.True(sources[0].isPlaying && sources[0].loop);
            sound.SwitchBGM(false);
            Assert.False(sources[0].isPlaying);
            // One physics hit at volume 0.6 is followed by five magic hits. Source 1 keeps the
            // physics clip and its volume, and exactly four sources end up playing hit_magic.
            sound.PlayHurtEffect(AuditDamageType.physics, 0.6f);
            for (int i = 0; i < 5; i++) sound.PlayHurtEffect(AuditDamageType.magic, 1f);
            Assert.Equal("hit_physics", sources[1].clip.name);
            Assert.Equal(0.6f, sources[1].volume);
            Assert.Equal(4, sources.Count(s => s.clip != null && s.clip.name == "hit_magic" && s.isPlaying));

            GameObject icon = Child(Panels.mainPanel, "AtlasCommon/headFrame/icon");
            // The Head tag finds the pet sprite by name. The Vip tag with another name finds
            // nothing, so the image keeps its sprite and the failure is logged.
            AuditSpriteManager.Instance.SetImage(icon, TextureTag.Head, "Pet_WaterSprite");
            Assert.Equal("Pet_WaterSprite", icon.GetComponent<Image>().sprite.name);
            AuditSpriteManager.Instance.SetImage(icon, TextureTag.Vip, "Pet_StoneGolem");
            Assert.Equal("Pet_WaterSprite", icon.GetComponent<Image>().sprite.name);
            Assert.True(run.Logged("获取贴图失败，没有对应的贴图，name:Pet_StoneGolem"));

            // The font config holds the Normal and Name entries, and the main panel's name text
            // uses the Name entry's colour.
            var fonts = (MCFontConfig)AuditConfigManager.Instance.GetConfig("MCFontConfig");
            Assert.Equal(new[] { "Normal", "Name" }, fonts.Configs.Select(c => c.Name));
            Assert.Equal(fonts[1].FontColor, Child(Panels.mainPanel, "AtlasText/Name").GetComponent<Text>().color);
            // A missing config gives null and a log line rather than an exception.
            Assert.Null(AuditConfigManager.Instance.GetConfig("MCMissing"));
            Assert.True(run.Logged("获取配置表失败，name:MCMissing"));
        }
    }

    [Fact]
    public void Resources_give_a_pet_for_each_card_and_keep_an_equipment_level_on_a_second_buy()
    {
        using (GameRun run = NewPlayer())
        {
            // Card id 1 with count 2 adds two pets, for three in all, and a new pet starts at
            // level 1.
            ResourceTool.Instance.AddResource(Player, ResourceTypeEnum.Card, 1, 2);
            Assert.Equal(3, Player.petList.Count);
            // Raising the second pet's level leaves the third at 1, so each card made its own pet
            // object.
            Player.petList[1].level = 4;
            Assert.Equal(1, Player.petList[2].level);

            // Equipment ids 3 and 1 make two entries. After id 1 is raised to level 3, buying it
            // again adds to its count, making 2, keeps level 3 and creates no third entry.
            ResourceTool.Instance.AddResource(Player, ResourceTypeEnum.Equip, 3, 1);
            ResourceTool.Instance.AddResource(Player, ResourceTypeEnum.Equip, 1, 1);
            Player.EquipList[1].zbLV = 3;
            ResourceTool.Instance.AddResource(Player, ResourceTypeEnum.Equip, 1, 1);
            Assert.Equal(2, Player.EquipList.Count);
            Assert.Equal(2, Player.EquipList[1].zbCount);
            Assert.Equal(3, Player.EquipList[1].zbLV);
        }
    }

    [Fact]
    public void A_click_registered_again_on_each_refresh_acts_once()
    {
        using (GameRun run = NewPlayer())
        {
            // After two refreshes one purchase still takes 500 diamonds (1000 to 500) and gives
            // 5000 gold, the same single charge as in the shop test.
            Player.diamonds = 1000;
            Click(Panels.mainPanel, "AtlasCommon/ShopButton");
            Click(Panels.shopPopPanel, "AtlasCommon/buttonfresh");
            Click(Panels.shopPopPanel, "AtlasCommon/buttonfresh");
            Click(Rows(Panels.shopPopPanel, "AtlasCommon/ShopPanel/viewport/container")[0], "AtlasCommon/Image");
            Assert.Equal(5000, Player.gold);
            Assert.Equal(500, Player.diamonds);
        }
    }

    [Fact]
    public void Fight_scenes_are_picked_from_the_whole_list()
    {
        using (GameRun run = NewPlayer())
        {
            // The set drops repeats and OrderBy sorts the names, so after twenty calls the check
            // passes only if both scenes, and no other, were returned.
            var picked = new HashSet<string>();
            for (int i = 0; i < 20; i++) picked.Add(AuditFightManager.Instance.CreateFightScene().name);
            Assert.Equal(new[] { "Scene1", "Scene2" }, picked.OrderBy(n => n));
        }
    }
}
