/*
 * Tests the game's UI widget components one at a time. Each test opens a run with the statically
 * imported ComponentGame helpers and builds the GameObjects the widget needs. It loads small Lua
 * chunks whose handlers print tagged lines, then drives the widget with pointer events, mouse
 * input or advanced frames. Results come back either from component state or from the run's log,
 * where a Lua print shows as "[Lua] " followed by its tab-separated arguments. Several tests share
 * the Rect, Press and Release helpers and the popup helpers near the end; the two UpdateUI tests
 * use a full GameRun instead of Start.
 */
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static ComponentGame;

/// <summary>The UI widgets, each in its own test.</summary>
public class WidgetTests
{
    /// <summary>
    /// Builds a new GameObject with a RectTransform, optionally parents it, and sets its anchored
    /// position and size. Width and height default to 100, so cards, slots and cells built with the
    /// defaults are 100 by 100, and the spacing of their positions decides the gaps between them.
    /// </summary>
    static RectTransform Rect(string name, Transform parent, float x, float y, float w = 100, float h = 100)
    {
        var rt = new GameObject(name).AddComponent<RectTransform>();
        // Passing false keeps the local values, so the anchored position set next is measured in
        // the parent and is not shifted to preserve a world position; a null parent leaves the
        // object at the scene root.
        if (parent != null) rt.SetParent(parent, false);
        rt.anchoredPosition = new Vector2(x, y);
        rt.sizeDelta = new Vector2(w, h);
        return rt;
    }

    /// <summary>
    /// Both helpers hand the pointer event straight to the object through ExecuteEvents, with no
    /// raycast, so the target receives it wherever it sits; the coordinates reach the handler only
    /// through the event data built by Pointer.
    /// </summary>
    static void Press(GameObject go, float x = 0, float y = 0) { ExecuteEvents.Execute(go, Pointer(x, y), ExecuteEvents.pointerDownHandler); }
    static void Release(GameObject go, float x = 0, float y = 0) { ExecuteEvents.Execute(go, Pointer(x, y), ExecuteEvents.pointerUpHandler); }

    /// <summary>
    /// The first press, one frame in, is a plain tap. The second, three frames later, logs a second
    /// tap and the first Press.Long line, which the test name reads as a double tap. After 40 idle
    /// frames, a press held for 5 frames logs Press.Long again before release, and that release
    /// adds no tap. The table { n = 1 } passed last to AddPressClick reaches both callbacks as t,
    /// hence the "\t1" in each line.
    /// </summary>
    [Fact]
    public void ButtonPressTool_tells_Lua_of_a_tap_a_long_press_and_a_double_tap()
    {
        using (var run = Start())
        {
            var panel = new GameObject("ShopPanel").AddComponent<LuaBehaviour>();
            var button = new GameObject("_btnBuy");
            var tool = button.AddComponent<ButtonPressTool>();
            int held = 0;
            // m_OnLongpress is private, so reflection fetches the UnityEvent, and a listener
            // counts its invocations in held.
            var onLongpress = typeof(ButtonPressTool).GetField("m_OnLongpress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            ((UnityEngine.Events.UnityEvent)onLongpress.GetValue(tool)).AddListener(() => held++);
            Lua("Press", @"
Press = {}
function Press.Setup(lb, btn)
    lb:AddPressClick(btn, function() print('Press.Down') end,
        function(go, t) print('Press.Long', t.n) end, function(go, t) print('Press.Tap', t.n) end, { n = 1 })
end");
            Call("Press", "Setup", panel, button);
            Frames(run, 1);
            Press(button); Release(button);
            Assert.Equal(1, Count(run, "[Lua] Press.Tap\t1"));
            Assert.Equal(0, Count(run, "[Lua] Press.Long"));
            Frames(run, 3);
            Press(button); Release(button);
            Assert.Equal(2, Count(run, "[Lua] Press.Tap\t1"));
            Assert.Equal(1, Count(run, "[Lua] Press.Long\t1"));
            Frames(run, 40);
            Press(button);
            Frames(run, 5);
            Assert.Equal(2, Count(run, "[Lua] Press.Long\t1"));
            Release(button);
            Assert.Equal(2, Count(run, "[Lua] Press.Tap\t1"));
            // The scene's long-press event fires for the hold alone, not for each press.
            Assert.Equal(1, held);
        }
    }

    /// <summary>
    /// A press alone logs Btn.Down but not Btn.Up, so each Lua handler is tied to its own pointer
    /// phase. The drag handler is set from C# on the same listener that the Lua calls registered
    /// through.
    /// </summary>
    [Fact]
    public void EventTriggerListener_hands_pointer_events_to_the_Lua_handlers_of_a_button()
    {
        using (var run = Start())
        {
            var panel = new GameObject("ShopPanel").AddComponent<LuaBehaviour>();
            var button = new GameObject("_btnOk");
            button.AddComponent<Button>();
            Lua("Btn", @"
Btn = {}
function Btn.Setup(lb, btn)
    lb:OnBtnDown(btn, function() print('Btn.Down') end)
    lb:OnBtnUp(btn, function() print('Btn.Up') end)
end");
            Call("Btn", "Setup", panel, button);
            Vector2 dragged = Vector2.zero;
            // The final assertion checks that Get hands back the very component GetComponent finds
            // on the button, so the Lua and C# registrations share one listener.
            EventTriggerListener.Get(button).onDrag = (go, delta) => dragged = delta;
            Press(button);
            Assert.True(run.Logged("[Lua] Btn.Down"));
            Assert.False(run.Logged("[Lua] Btn.Up"));
            // The drag event carries an explicit delta of (3, 4), since onDrag receives the
            // event's delta and the test expects that exact vector.
            ExecuteEvents.Execute(button, new PointerEventData(EventSystem.current) { delta = new Vector2(3, 4) }, ExecuteEvents.dragHandler);
            Assert.Equal(new Vector2(3, 4), dragged);
            Release(button);
            Assert.True(run.Logged("[Lua] Btn.Up"));
            Assert.Same(EventTriggerListener.Get(button), button.GetComponent<EventTriggerListener>());
        }
    }

    /// <summary>
    /// Six 100-wide cards sit under Cards at x = 0, 100, ..., 500, and six root-level slots sit at
    /// the same x positions. Pressing at (0, 0) lifts Card1 onto the drag layer, where it follows
    /// the pointer. Releasing at (200, 0) over Slot3 swaps it with Card3: Card1 returns under Cards
    /// at (200, 0) with position number 3, Card3 moves to (0, 0) with number 1, and Lua gets 1 and
    /// 3. cds keeps the build order, so cds[0] is Card1 and cds[2] is Card3 even after the swap.
    /// </summary>
    [Fact]
    public void DragImagePosTool_swaps_a_dragged_card_with_the_card_in_its_slot_and_tells_Lua()
    {
        using (var run = Start())
        {
            // The panel is built inside StandIn.Build, which returns the DragImagePosTool the
            // lambda creates.
            var tool = StandIn.Build(() =>
            {
                var root = new GameObject("CardPanel");
                RectTransform cards = Rect("Cards", root.transform, 0, 0);
                for (int i = 0; i < 6; i++) Rect("Card" + (i + 1), cards, i * 100, 0);
                return root.AddComponent<DragImagePosTool>();
            });
            var slots = new GameObject[6];
            for (int i = 0; i < 6; i++) slots[i] = Rect("Slot" + (i + 1), null, i * 100, 0).gameObject;
            GameObject dragLayer = Rect("DragLayer", null, 0, 0).gameObject;
            Lua("Cards", @"
Cards = {}
function Cards.Setup(tool, canvas, layer, back, slots)
    tool:AddVariables(canvas, layer, back, slots)
    tool:AddListener(function(from, to) print('Cards.Swap', from, to) end)
end");
            Transform cardsParent = tool.transform.Find("Cards");
            // Canvas is looked up by name in the running scene, and the Cards transform is passed
            // as the parent that dropped cards return to.
            Call("Cards", "Setup", tool, GameObject.Find("Canvas"), dragLayer, cardsParent.gameObject, slots);
            Frames(run, 1);

            // Mouse's two flags mark a press and a release; with both false the call only moves
            // the pointer.
            Mouse(run, 0, 0, true, false);
            Assert.Same(dragLayer.transform, tool.cds[0].CardRectTransform.parent);
            Mouse(run, 150, 10, false, false);
            Assert.Equal(new Vector2(150, 10), tool.cds[0].CardRectTransform.anchoredPosition);
            Mouse(run, 200, 0, false, false);
            Mouse(run, 200, 0, false, true);
            Assert.True(run.Logged("[Lua] Cards.Swap\t1\t3"));
            Assert.Same(cardsParent, tool.cds[0].CardRectTransform.parent);
            Assert.Equal(3, tool.cds[0].CardPositionNum);
            Assert.Equal(new Vector2(200, 0), tool.cds[0].CardRectTransform.anchoredPosition);
            Assert.Equal(1, tool.cds[2].CardPositionNum);
            Assert.Equal(Vector2.zero, tool.cds[2].CardRectTransform.anchoredPosition);

            // A card dropped away from every slot goes back; a later press that picks no card moves none.
            Mouse(run, 100, 0, true, false);
            // Card2, picked at (100, 0), is dropped 300 up where no slot lies, and it ends back at
            // (100, 0).
            Mouse(run, 100, 300, false, false);
            Mouse(run, 100, 300, false, true);
            Assert.Equal(new Vector2(100, 0), tool.cds[1].CardRectTransform.anchoredPosition);
            // The press at (400, 46) picks no card, so the release leaves Card2's number and
            // position as they were, and no second Swap line appears.
            Mouse(run, 400, 46, true, false);
            Mouse(run, 400, 46, false, true);
            Assert.Equal(2, tool.cds[1].CardPositionNum);
            Assert.Equal(new Vector2(100, 0), tool.cds[1].CardRectTransform.anchoredPosition);
            Assert.Equal(1, Count(run, "[Lua] Cards.Swap"));
        }
    }

    /// <summary>
    /// Three 100-wide slots at x = 0, 100 and 200 each hold a hero. A press and release at (5, 0)
    /// is a tap on slot 0. Pressing at (100, 0) and holding 30 frames moves Hero1 under tempparent,
    /// after which drags move it; releasing at (195, 0), nearest slot 2 at 200, reports a move from
    /// 1 to 2. A held press on slot 0 released 300 up reports target -1, and Hero0 goes back to its
    /// own slot. Indices here start at 0, unlike DragImagePosTool's.
    /// </summary>
    [Fact]
    public void MCDragObjectTool_reports_a_tap_and_a_long_press_drag_to_another_slot()
    {
        using (var run = Start())
        {
            RectTransform viewport = Rect("Viewport", null, 0, 0, 400, 100);
            var tool = viewport.gameObject.AddComponent<MCDragObjectTool>();
            tool.viewport = viewport;
            tool.tempparent = Rect("Temp", viewport, 0, 0);
            tool.originparent = new RectTransform[3];
            tool.objRect = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                tool.originparent[i] = Rect("Slot" + i, viewport, i * 100, 0);
                tool.objRect[i] = Rect("Hero" + i, tool.originparent[i], 0, 0);
            }
            Lua("Team", @"
Team = {}
function Team.Handlers()
    return function(go, i) print('Team.Tap', i) end, function(go, from, to) print('Team.Move', from, to) end
end");
            // Call returns the Lua function's results as an object array; Handlers returns the tap
            // and move functions, which are cast to LuaFunction for AddDragToolEvent.
            object[] handlers = Call("Team", "Handlers");
            tool.AddDragToolEvent(viewport.gameObject, (LuaFunction)handlers[0], (LuaFunction)handlers[1], null);
            Frames(run, 1);

            Press(viewport.gameObject, 5, 0);
            Release(viewport.gameObject, 5, 0);
            Assert.True(run.Logged("[Lua] Team.Tap\t0"));
            Press(viewport.gameObject, 100, 0);
            Frames(run, 30);
            Assert.Same(tool.tempparent, tool.objRect[1].parent);
            ExecuteEvents.Execute(viewport.gameObject, Pointer(150, 10), ExecuteEvents.dragHandler);
            Assert.Equal(new Vector2(150, 10), ((RectTransform)tool.objRect[1]).anchoredPosition);
            Release(viewport.gameObject, 195, 0);
            Assert.True(run.Logged("[Lua] Team.Move\t1\t2"));
            Press(viewport.gameObject, 0, 0);
            Frames(run, 30);
            Release(viewport.gameObject, 0, 300);
            Assert.True(run.Logged("[Lua] Team.Move\t0\t-1"));
            Assert.Same(tool.originparent[0], tool.objRect[0].parent);
        }
    }

    /// <summary>
    /// The panel is 0 by 0 at the origin, the 100 by 100 cloud sits at its centre, and the anchors
    /// mark (300, 200) and (-300, -200). A quick press and release is one click; a press held 6
    /// frames adds no click but raises onPress at least twice. Dragging to (1000, -40) leaves x at
    /// 250, the right anchor less half the cloud's width, with y free. Ending the drag at (-20,
    /// -900) leaves y at -150, the bottom anchor plus half the height, with x free.
    /// </summary>
    [Fact]
    public void UIBtnCloud_clicks_presses_and_is_dragged_within_its_anchors()
    {
        using (var run = Start())
        {
            RectTransform panel = Rect("Panel", null, 0, 0, 0, 0);
            var cloud = Rect("Cloud", panel, 0, 0).gameObject.AddComponent<UIBtnCloud>();
            cloud._TopRight = Rect("TopRight", panel, 300, 200, 0, 0);
            cloud._BottomLeft = Rect("BottomLeft", panel, -300, -200, 0, 0);
            int clicks = 0, presses = 0;
            cloud.onClick.AddListener(() => clicks++);
            cloud.onPress.AddListener(() => presses++);
            Frames(run, 1);
            Press(cloud.gameObject); Release(cloud.gameObject);
            Assert.Equal(1, clicks);
            Press(cloud.gameObject);
            Frames(run, 6);
            Release(cloud.gameObject);
            Assert.Equal(1, clicks);
            Assert.True(presses >= 2);
            ExecuteEvents.Execute(cloud.gameObject, Pointer(1000, -40), ExecuteEvents.dragHandler);
            Assert.Equal(new Vector2(250, -40), ((RectTransform)cloud.transform).anchoredPosition);
            ExecuteEvents.Execute(cloud.gameObject, Pointer(-20, -900), ExecuteEvents.endDragHandler);
            Assert.Equal(new Vector2(-20, -150), ((RectTransform)cloud.transform).anchoredPosition);
        }
    }

    /// <summary>
    /// Thirty rows, each with an ItemInfo child, go under the content; the prefab only carries the
    /// LayoutElement height of 90. With the content scrolled to 350, rows 3 to 8 show their
    /// ItemInfo and rows 2 and 9 do not. Scrolled back to 0, rows 0 to 6 show and row 7 does not.
    /// </summary>
    [Fact]
    public void MCListManager_shows_only_the_rows_in_view_of_a_long_list()
    {
        using (var run = Start())
        {
            var list = new GameObject("List").AddComponent<MCListManager>();
            // The view sits 200 up in its parent; the rows in view depend on the content alone.
            list.ScrollView = Rect("ScrollView", null, 0, 200, 400, 500).gameObject;
            RectTransform content = Rect("Content", list.ScrollView.transform, 0, 0);
            list.group = content.gameObject.AddComponent<VerticalLayoutGroup>();
            list.prefab_item = StandIn.MakeAsset("Item", false);
            list.prefab_item.AddComponent<LayoutElement>().preferredHeight = 90;
            for (int i = 0; i < 30; i++) Rect("ItemInfo", Rect("Item" + i, content, 0, 0), 0, 0);
            content.anchoredPosition = new Vector2(0, 350);
            Frames(run, 12);
            // Visibility is read from ItemInfo's activeSelf, so rows stay in the layout and only
            // their content is switched.
            System.Func<int, bool> shown = i => content.GetChild(i).Find("ItemInfo").gameObject.activeSelf;
            Assert.False(shown(2));
            Assert.True(shown(3));
            Assert.True(shown(8));
            Assert.False(shown(9));
            content.anchoredPosition = new Vector2(0, 0);
            // VCValueChanged is invoked directly after moving the content, so the second check
            // runs with no frame advanced.
            list.VCValueChanged();
            Assert.True(shown(0) && shown(6));
            Assert.False(shown(7));
        }
    }

    /// <summary>
    /// The scroll view is 600 high and each row is 250. With two rows, 500 in all, the content
    /// pivot goes to the top, (0.5, 1). A third row brings the total to 750, more than the view,
    /// and one frame later the pivot is at the bottom, (0.5, 0). The content starts with a centre
    /// pivot, so each change shows.
    /// </summary>
    [Fact]
    public void MCAutoFill_pins_short_content_to_the_top_and_long_content_to_the_bottom()
    {
        using (var run = Start())
        {
            var fill = new GameObject("Fill").AddComponent<MCAutoFill>();
            fill.vertical = true;
            fill.scrollRect = Rect("Scroll", null, 0, 0, 300, 600).gameObject.AddComponent<ScrollRect>();
            fill.content = Rect("Content", fill.scrollRect.transform, 0, 0);
            fill.content.pivot = new Vector2(0.5f, 0.5f);
            Rect("Row1", fill.content, 0, 0, 300, 250);
            Rect("Row2", fill.content, 0, 0, 300, 250);
            Frames(run, 2);
            Assert.Equal(new Vector2(0.5f, 1), fill.content.pivot);
            Rect("Row3", fill.content, 0, 0, 300, 250);
            Frames(run, 1);
            Assert.Equal(new Vector2(0.5f, 0), fill.content.pivot);
        }
    }

    /// <summary>
    /// Pages are given as the normalized positions 0, 0.5 and 1. Between begin and end drag, the
    /// position set by SetRectPos stays at 0.65 over 3 frames. On end drag, the nearest page, 0.5
    /// (0.15 away, against 0.35 to 1), is reported through OnEndDragHandle by its index 1, and
    /// within 60 frames the scroll settles at 0.5.
    /// </summary>
    [Fact]
    public void ADragLuaBehaviour_snaps_a_released_drag_to_the_nearest_page()
    {
        using (var run = Start())
        {
            RectTransform view = Rect("Pages", null, 0, 0, 200, 100);
            var scroll = view.gameObject.AddComponent<ScrollRect>();
            scroll.content = Rect("Content", view, 0, 0, 1000, 100);
            var pages = view.gameObject.AddComponent<ADragLuaBehaviour>();
            int page = -1;
            pages.OnEndDragHandle += i => page = i;
            pages.AddPagePos(new[] { 0f, 0.5f, 1f });
            ExecuteEvents.Execute(view.gameObject, Pointer(0, 0), ExecuteEvents.beginDragHandler);
            pages.SetRectPos(0.65f);
            Frames(run, 3);
            Assert.Equal(0.65f, scroll.horizontalNormalizedPosition, 3);
            ExecuteEvents.Execute(view.gameObject, Pointer(0, 0), ExecuteEvents.endDragHandler);
            Assert.Equal(1, page);
            Frames(run, 60);
            Assert.Equal(0.5f, scroll.horizontalNormalizedPosition, 2);
        }
    }

    /// <summary>
    /// The Animator's ButtonDown bool is true from pointer down and false again after pointer up.
    /// </summary>
    [Fact]
    public void ButtonScaleAnim_holds_the_ButtonDown_flag_while_pressed()
    {
        using (var run = Start())
        {
            var button = new GameObject("Button");
            var animator = button.AddComponent<Animator>();
            button.AddComponent<ButtonScaleAnim>();
            Frames(run, 1);
            Press(button);
            Assert.True(animator.GetBool("ButtonDown"));
            Release(button);
            Assert.False(animator.GetBool("ButtonDown"));
        }
    }

    /// <summary>
    /// Bundle provides sound.unity3d holding both clips. After a press and release with audioName
    /// set to Swith, some playing AudioSource carries the clip named "Swith", the one matching the
    /// chosen SoundName.
    /// </summary>
    [Fact]
    public void ButtonSoundPlay_plays_the_sound_of_its_type_on_a_press()
    {
        using (var run = Start())
        {
            Bundle("sound.unity3d", "IconPress.mp3", "Swith.mp3");
            var tab = new GameObject("Tab").AddComponent<ButtonSoundPlay>();
            tab.audioName = SoundName.Swith;
            Frames(run, 1);
            Press(tab.gameObject);
            Release(tab.gameObject);
            // The search accepts any playing source that has a clip, since the test holds no
            // reference to the source the widget uses.
            AudioSource playing = System.Array.Find(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying && a.clip != null);
            Assert.NotNull(playing);
            Assert.Equal("Swith", playing.clip.name);
        }
    }

    /// <summary>
    /// The 460-wide bar sits at -360 after 36 frames, an average of 10 a frame to the left. On the
    /// next frame it is at -180 rather than -370, and the Lua listener logs Broadcast.Next.
    /// </summary>
    [Fact]
    public void MCBroadBarScroll_scrolls_left_wraps_and_tells_Lua()
    {
        using (var run = Start())
        {
            RectTransform bar = Rect("Broadcast", null, 0, 0, 460, 40);
            var scroll = bar.gameObject.AddComponent<MCBroadBarScroll>();
            Lua("Broadcast", "Broadcast = { Handler = function() return function() print('Broadcast.Next') end end }");
            // Handler returns the listener function, taken from the first result of Call.
            scroll.AddListener((LuaFunction)Call("Broadcast", "Handler")[0]);
            Frames(run, 36);
            Assert.Equal(-360f, bar.anchoredPosition.x);
            Frames(run, 1);
            Assert.Equal(-180f, bar.anchoredPosition.x);
            Assert.True(run.Logged("[Lua] Broadcast.Next"));
        }
    }

    /// <summary>
    /// The root has seven children named 1 to 7 and is inactive as soon as MCAutoMove is added.
    /// SetModel puts clones of the two models under child 2, with Knight at x = -30. Show(2)
    /// activates that child. The root is at x = 20 after 2 frames and at 0 one frame later, and the
    /// Lua table named by nameFuc has logged ShowName with 20. Close deactivates the root again.
    /// </summary>
    [Fact]
    public void MCAutoMove_loops_its_models_and_reports_the_position_to_Lua()
    {
        using (var run = Start())
        {
            var root = new GameObject("Parade");
            for (int i = 1; i <= 7; i++) new GameObject(i.ToString()).transform.SetParent(root.transform, false);
            var move = root.AddComponent<MCAutoMove>();
            Assert.False(root.activeSelf);
            Lua("Parade", "Parade = { ShowName = function(x) print('Parade.ShowName', x) end }");
            move.nameFuc = "Parade";
            move.SetSpeed(300);
            move.SetModel(new[] { new GameObject("Knight"), new GameObject("Mage") }, 2);
            Assert.Equal(new Vector3(-30, 0, 0), root.transform.Find("2/Knight(Clone)").localPosition);
            move.Show(2);
            Assert.True(root.transform.Find("2").gameObject.activeSelf);
            Frames(run, 2);
            Assert.Equal(20f, root.transform.localPosition.x, 3);
            Frames(run, 1);
            Assert.Equal(0f, root.transform.localPosition.x, 3);
            Assert.True(run.Logged("[Lua] Parade.ShowName\t20"));
            move.Close();
            Assert.False(root.activeSelf);
        }
    }

    /// <summary>
    /// The panel is named ShopPanel(Clone) and the Lua table ShopPanel, which is its name without
    /// the suffix; the finish callback on that table is logged by the time the build returns.
    /// Effect 0 is placed under Top/FxRoot at its entry in poss, (1, 2, 0), on the UI layer, with
    /// an empty orderDelta. UIDepthManager keeps the depth it is given, and the panel has a Canvas
    /// with overrideSorting on.
    /// </summary>
    [Fact]
    public void AutoLoadEffect_places_its_effects_tells_Lua_and_UIDepthManager_orders_them()
    {
        using (var run = Start())
        {
            Bundle("fx_star.unity3d", "fx_star");
            Lua("ShopPanel", "ShopPanel = { AutoLoadEffectFinished = function(go) print('ShopPanel.AutoLoadEffectFinished') end }");
            var fx = StandIn.Build(() =>
            {
                var panel = new GameObject("ShopPanel(Clone)");
                new GameObject("FxRoot").transform.SetParent(Rect("Top", panel.transform, 0, 0), false);
                panel.AddComponent<UIDepthManager>();
                var auto = panel.AddComponent<AutoLoadEffect>();
                auto.effectName = new[] { "fx_star" };
                auto.parentPaths = new[] { "Top/FxRoot" };
                auto.poss = new[] { new Vector3(1, 2, 0) };
                auto.orderDelta = new int[0];
                return auto;
            });
            Assert.True(run.Logged("[Lua] ShopPanel.AutoLoadEffectFinished"));
            GameObject star = fx.GetObj(0);
            Assert.Same(fx.transform.Find("Top/FxRoot"), star.transform.parent);
            Assert.Equal(new Vector3(1, 2, 0), star.transform.localPosition);
            Assert.Equal(LayerMask.NameToLayer("UI"), star.layer);
            // The renderer is added before SetPanelOrder, which sets its sortingOrder to 21, one
            // above the panel's 20.
            var renderer = star.AddComponent<ParticleSystemRenderer>();
            fx.SetPanelOrder(20);
            Assert.Equal(21, renderer.sortingOrder);
            UIDepthManager depth = fx.GetComponent<UIDepthManager>();
            depth.SetUIDepth(20);
            Assert.Equal(20, depth.GetUIDepth());
            Assert.True(fx.GetComponent<Canvas>().overrideSorting);
        }
    }

    [Fact]
    public void Raycast4Response_is_an_invisible_blocker_that_takes_the_taps()
    {
        using (var run = Start())
        {
            // Uses the scene root, building and Lua listeners from NavigationTests. A 1280 by 720
            // blocker with Raycast4Response, centred on the tap point (640, 360), keeps the tap
            // from the navigation listener. With the blocker inactive, the same tap logs Nav.Tap.
            var move = NavigationTests.SceneRoot<ChangJingMove>("ChangJing");
            GameObject tower = NavigationTests.Building("Tower", new Vector3(0, 0, 100));
            Lua("Nav", NavigationTests.Listeners);
            Call("Nav", "Setup", move, tower);
            RectTransform blocker = Rect("Blocker", null, 0, 0, 1280, 720);
            blocker.position = new Vector3(640, 360, 0);
            blocker.gameObject.AddComponent<Raycast4Response>();
            NavigationTests.Tap(run, 640, 360);
            Assert.False(run.Logged("[Lua] Nav.Tap"));
            blocker.gameObject.SetActive(false);
            NavigationTests.Tap(run, 640, 360);
            Assert.True(run.Logged("[Lua] Nav.Tap\t4"));
        }
    }

    /// <summary>
    /// The Image makes the 100 by 100 rect at (50, 50) a UI hit target. A click at (500, 500)
    /// misses it and logs nothing, while a click at (50, 50) logs the "Log: EventSystem" line.
    /// </summary>
    [Fact]
    public void DebugUILine_names_the_event_system_on_a_click_over_UI()
    {
        using (var run = Start())
        {
            RectTransform image = Rect("Image", null, 0, 0, 100, 100);
            image.position = new Vector3(50, 50, 0);
            image.gameObject.AddComponent<Image>();
            new GameObject("Debug").AddComponent<DebugUILine>().isCheckPointOverGameObject = true;
            Mouse(run, 500, 500, true, false);
            Assert.False(run.Logged("Log: EventSystem"));
            Mouse(run, 50, 50, true, false);
            Assert.True(run.Logged("Log: EventSystem"));
        }
    }

    /// <summary>
    /// Step 12 is set on an MCGuideStep built inside StandIn.Build, and GetRT(12) finds its object.
    /// Register(13, button) adds an MCGuideStep to the button, whose OnClick passes 13 to
    /// GuideManager.NextStep in Lua. Remove(13) clears the lookup at once, but the button's
    /// component is gone only after a frame. Destroying the Arena object clears step 12 one frame
    /// later.
    /// </summary>
    [Fact]
    public void MCGuideStep_registers_steps_and_reports_a_click_to_the_Lua_guide()
    {
        using (var run = Start())
        {
            Lua("Guide", "GuideManager = { NextStep = function(id) print('GuideManager.NextStep', id) end }");
            var scene = StandIn.Build(() =>
            {
                var step = new GameObject("Arena").AddComponent<MCGuideStep>();
                step.stepID = 12;
                return step;
            });
            Assert.Same(scene.gameObject, MCGuideStep.GetRT(12));
            var button = new GameObject("Go");
            MCGuideStep.Register(13, button);
            button.GetComponent<MCGuideStep>().OnClick();
            Assert.True(run.Logged("[Lua] GuideManager.NextStep\t13"));
            MCGuideStep.Remove(13);
            Assert.Null(MCGuideStep.GetRT(13));
            // Registered again on another object in the same frame, the step outlives the removed one.
            var next = new GameObject("Next");
            MCGuideStep.Register(13, next);
            Frames(run, 1);
            Assert.Null(button.GetComponent<MCGuideStep>());
            Assert.Same(next, MCGuideStep.GetRT(13));
            Object.Destroy(scene.gameObject);
            Frames(run, 1);
            Assert.Null(MCGuideStep.GetRT(12));
        }
    }

    /// <summary>
    /// TranslateTool answers any id with "text " plus the id, size 30 and offset 5. One frame after
    /// TextId 42 is set, the label reads "text 42" at size 30 and has moved from x = 100 to 105 by
    /// the offset. The static GetText goes through the same Lua function, and after GetText is
    /// redefined, ChangeLanguage sets the label's text again through it.
    /// </summary>
    [Fact]
    public void MCLanguageSetting_sets_the_translated_text_size_and_offset_of_its_label()
    {
        using (var run = Start())
        {
            Lua("Translate", @"
TranslateTool = {
    GetText = function(id) return 'text ' .. id end,
    GetTextFontSize = function(id) return 30 end,
    GetTextFontOffset = function(id) return 5 end }");
            RectTransform label = Rect("Title", null, 100, 0);
            label.gameObject.AddComponent<Text>();
            label.gameObject.AddComponent<MCLanguageSetting>().TextId = 42;
            Frames(run, 1);
            Text text = label.GetComponent<Text>();
            Assert.Equal("text 42", text.text);
            Assert.Equal(30, text.fontSize);
            Assert.Equal(new Vector2(105, 0), label.anchoredPosition);
            Assert.Equal("text 7", MCLanguageSetting.GetText(7));
            // A language switch sets the label's text again.
            Lua("Translate2", "TranslateTool.GetText = function(id) return 'lang ' .. id end");
            // The finally block puts AppConst.Language back to 4, because ChangeLanguage changes a
            // static setting that would otherwise carry into later tests.
            try
            {
                MCLanguageSetting.ChangeLanguage(MCLanguageSetting.LanguageType.English);
                Assert.Equal("lang 42", text.text);
            }
            finally { AppConst.Language = 4; }
        }
    }

    /// <summary>
    /// ChangeLanguage to English sets AppConst.Language to 2. A label built afterwards with
    /// TextFontSwitch ends with customFont as its font and its Outline disabled, and the finally
    /// block restores the language value.
    /// </summary>
    [Fact]
    public void TextFontSwitch_swaps_the_font_and_drops_the_outline_in_language_2()
    {
        using (var run = Start())
        {
            var font = new Font("Thai");
            try
            {
                MCLanguageSetting.ChangeLanguage(MCLanguageSetting.LanguageType.English);
                Assert.Equal(2, AppConst.Language);
                Text text = StandIn.Build(() =>
                {
                    var go = new GameObject("Label");
                    go.AddComponent<Text>();
                    go.AddComponent<Outline>();
                    go.AddComponent<TextFontSwitch>().customFont = font;
                    return go.GetComponent<Text>();
                });
                Assert.Same(font, text.font);
                Assert.False(text.GetComponent<Outline>().enabled);
            }
            finally { AppConst.Language = 4; }
        }
    }

    /// <summary>
    /// With delayTime 0.5, the object is inactive after 10 frames, and Until waits up to its limit
    /// of 10 for it to become active.
    /// </summary>
    [Fact]
    public void Delay_hides_its_object_and_shows_it_after_the_delay()
    {
        using (var run = Start())
        {
            var delay = new GameObject("Banner").AddComponent<Delay>();
            delay.delayTime = 0.5f;
            Frames(run, 10);
            Assert.False(delay.gameObject.activeSelf);
            Assert.True(run.Until(() => delay.gameObject.activeSelf, 10));
        }
    }

    /// <summary>
    /// Loading the bundle file from Util.DataPath makes the Town scene available to LoadScene by
    /// name. After 2 frames, Unity's overloaded == reports the plain object destroyed and the
    /// DontDestroyOnLoad one still alive.
    /// </summary>
    [Fact]
    public void DontDestroyOnLoad_keeps_its_object_through_a_scene_load()
    {
        using (var run = Start())
        {
            var kept = new GameObject("Music").AddComponent<DontDestroyOnLoad>();
            var other = new GameObject("Other");
            Bundle("town.unity3d", "Assets/Scenes/Town.unity");
            AssetBundle.LoadFromFile(Util.DataPath + "town.unity3d");
            UnityEngine.SceneManagement.SceneManager.LoadScene("Town");
            Frames(run, 2);
            Assert.True(other == null);
            Assert.True(kept != null);
        }
    }

    /// <summary>
    /// The model starts at y = 30 with span speed 2, and a drag delta of 5 along x leaves it at 20
    /// after a frame, which is 30 - 5 × 2. After end drag the model is reset to 0 and stays there
    /// through the next frame, so no turn continues once the drag ends.
    /// </summary>
    [Fact]
    public void SpanLuaBehaviour_turns_its_model_while_dragged()
    {
        using (var run = Start())
        {
            var model = new GameObject("Hero");
            model.transform.localEulerAngles = new Vector3(0, 30, 0);
            var span = new GameObject("Stage").AddComponent<SpanLuaBehaviour>();
            span.SetOffModel(model);
            span.SetSpanSpeed(2);
            ExecuteEvents.Execute(span.gameObject, Pointer(0, 0), ExecuteEvents.beginDragHandler);
            ExecuteEvents.Execute(span.gameObject, new PointerEventData(EventSystem.current) { delta = new Vector2(5, 0) }, ExecuteEvents.dragHandler);
            Frames(run, 1);
            Assert.Equal(20f, model.transform.localEulerAngles.y, 3);
            ExecuteEvents.Execute(span.gameObject, Pointer(0, 0), ExecuteEvents.endDragHandler);
            model.transform.localEulerAngles = Vector3.zero;
            Frames(run, 1);
            Assert.Equal(0f, model.transform.localEulerAngles.y, 3);
        }
    }

    /// <summary>
    /// The popup is the Popup child of the object tagged UpdataPanel. PopupText reads a Text under
    /// it, and Click fires a Button's onClick directly, without pointer events.
    /// </summary>
    static Transform Popup() { return GameObject.FindWithTag("UpdataPanel").transform.Find("Popup"); }
    static string PopupText(string path) { return Popup().Find(path).GetComponent<Text>().text; }
    static void Click(string path) { Popup().Find(path).GetComponent<Button>().onClick.Invoke(); }

    /// <summary>
    /// Once run.Player.Servers is disposed, the popup appears within Until's limit of 900 with the
    /// left QuXiaoBtn shown, the centre button hidden, and translation 6 as QueDingText. Clicking
    /// QuXiaoBtn hides the popup, which then comes back without a quit request; clicking QueDingBtn
    /// then requests the quit.
    /// </summary>
    [Fact]
    public void UpdateUI_two_button_popup_retries_with_the_left_button_and_quits_with_the_right()
    {
        using (var run = new GameRun())
        {
            run.Player.Servers.Dispose();
            Assert.True(run.Until(() => GameObject.FindWithTag("UpdataPanel") != null && Popup().gameObject.activeSelf, 900));
            Assert.True(Popup().Find("AtlasCommon/QuXiaoBtn").gameObject.activeSelf);
            Assert.False(Popup().Find("AtlasCommon/CenterQueDingBtn").gameObject.activeSelf);
            Assert.Equal(MCTranslator.GetTranslateContent(6), PopupText("AtlasText/QueDingText"));
            Click("AtlasCommon/QuXiaoBtn");
            Assert.False(Popup().gameObject.activeSelf);
            Assert.True(run.Until(() => Popup().gameObject.activeSelf, 900));
            Assert.False(StandIn.QuitRequested);
            Click("AtlasCommon/QueDingBtn");
            Assert.True(StandIn.QuitRequested);
        }
    }

    /// <summary>
    /// A JSON result string is fed to SDKManager's ReceiveMsgFromSDK through SendMessage. The popup
    /// then shows translation 12 as its message and translation 6 on the centre button, with no
    /// left button. Clicking the centre button hides the popup and requests the quit.
    /// </summary>
    [Fact]
    public void UpdateUI_one_button_popup_tells_of_a_failed_sdk_start_and_quits()
    {
        using (var run = new GameRun())
        {
            Assert.True(run.Until(() => Object.FindObjectOfType<SDKManager>() != null, 60));
            Object.FindObjectOfType<SDKManager>().gameObject.SendMessage("ReceiveMsgFromSDK", "{\"enSDKOperateType\":\"1\",\"enSDKOperateResult\":\"0\"}");
            Assert.True(run.Until(() => Popup().gameObject.activeSelf, 60));
            Assert.Equal(MCTranslator.GetTranslateContent(12), PopupText("AtlasText/TiShiText"));
            Assert.Equal(MCTranslator.GetTranslateContent(6), PopupText("AtlasText/CenterQueDingText"));
            Assert.False(Popup().Find("AtlasCommon/QuXiaoBtn").gameObject.activeSelf);
            Click("AtlasCommon/CenterQueDingBtn");
            Assert.False(Popup().gameObject.activeSelf);
            Assert.True(StandIn.QuitRequested);
        }
    }

    /// <summary>
    /// The theory runs once for a vertical list and once for a horizontal one. Cells are 100 long
    /// with spacing 20, a pitch of 120, and five cells serve twelve items. SetmaxIndex(12) fills
    /// items 1 to 5. Eight drags of one pitch each refresh items 6 to 11 as cells recycle, and
    /// after end drag and 10 frames the cells are refreshed as 11, 7, 8, 9 and 10.
    /// UpdateCurrentPanel refreshes the shown items up to its argument: 7 to 10 for 10, and 1 to 3
    /// for 3 once SetmaxIndex(12) has reset the list to 1 to 5.
    /// </summary>
    [Theory]
    [InlineData(MCLoopDrag.ArrangeType.Vertical)]
    [InlineData(MCLoopDrag.ArrangeType.Horizontal)]
    public void MCLoopDrag_recycles_five_cells_over_twelve_items_and_refreshes_them_for_Lua(MCLoopDrag.ArrangeType type)
    {
        using (var run = Start())
        {
            bool hor = type == MCLoopDrag.ArrangeType.Horizontal;
            RectTransform view = Rect("ScrollView", null, 0, 0, 300, 300), mask = Rect("viewport", view, 0, 0, 300, 300);
            RectTransform content = Rect("container", mask, 0, 0);
            var scroll = view.gameObject.AddComponent<MCScrollRect>();
            scroll.content = content;
            // The assignment sets horizontal to hor and vertical to its opposite in one statement.
            scroll.vertical = !(scroll.horizontal = hor);
            var loop = view.gameObject.AddComponent<MCLoopDrag>();
            loop.arrangeType = type; loop.mask = mask.gameObject; loop.container = content.gameObject; loop.spacing = 20;
            RectTransform cell = Rect("Cell", null, 0, 0);
            // ItemInfo/XiaLaToggle gives each cell the toggle that OnPanelBack later sets.
            Rect("XiaLaToggle", Rect("ItemInfo", cell, 0, 0), 0, 0).gameObject.AddComponent<Toggle>();
            loop.LoadPrefab(cell.gameObject);
            // Loop.Item remembers, for each cell object, the item it last showed, so Shown can
            // report which item a cell holds.
            Lua("Loop", @"Loop = { shown = {} } function Loop.Item(go, i) Loop.shown[go] = i print('Loop.Item', i) end
function Loop.Get() return Loop.Item end
function Loop.Shown(go) return Loop.shown[go] end");
            loop.AddUpdateItemInfo((LuaFunction)Call("Loop", "Get")[0]);
            int seen = 0;
            // calls returns the item numbers logged since its previous call, joined with commas,
            // and seen counts how many were already returned. The Log list is read under a lock on
            // itself, and Split('\t')[1] takes the number printed after the tab.
            System.Func<string> calls = () =>
            {
                System.Collections.Generic.List<string> items;
                lock (run.Log) items = run.Log.FindAll(l => l.Contains("[Lua] Loop.Item")).ConvertAll(l => l.Split('\t')[1]);
                string got = string.Join(",", items.GetRange(seen, items.Count - seen));
                seen = items.Count;
                return got;
            };
            // Each cell shows the item of the slot it sits in: item k is centred at (k-1)*120 + 50 along the list.
            System.Action eachCellShowsItsSlot = () =>
            {
                // Position is measured along the list, x for horizontal and -y for vertical. A
                // cell at 530 gives (530 - 50) / 120 = 4, so item 5. The cast to long matches how
                // numbers come back from Lua, as the 10L check below also relies on.
                foreach (Transform t in content)
                    Assert.Equal((long)Mathf.Round(((hor ? t.localPosition.x : -t.localPosition.y) - 50) / 120) + 1, Call("Loop", "Shown", t.gameObject)[0]);
            };
            loop.SetmaxIndex(12);
            Assert.Equal(5, content.childCount);
            Assert.Equal("1,2,3,4,5", calls());
            for (int d = 0; d < 8; d++)
                ExecuteEvents.Execute(view.gameObject, new PointerEventData(EventSystem.current) { delta = new Vector2(hor ? -120 : 0, hor ? 0 : 120) }, ExecuteEvents.dragHandler);
            Assert.Equal("6,7,8,9,10,11", calls());
            eachCellShowsItsSlot();
            ExecuteEvents.Execute(view.gameObject, Pointer(0, 0), ExecuteEvents.endDragHandler);
            Frames(run, 10);
            Assert.Equal("11,7,8,9,10", calls());
            loop.UpdateCurrentPanel(10);
            Assert.Equal("7,8,9,10", calls());
            loop.SetmaxIndex(12);
            Assert.Equal("1,2,3,4,5", calls());
            eachCellShowsItsSlot();
            loop.UpdateCurrentPanel(3);
            Assert.Equal("1,2,3", calls());

            // Back on item 10 of 12, where the layout starts one row higher: item 10's toggle is on.
            loop.ListHasToggle = true;
            loop.OnPanelBack(10, 12);
            // Comparing whether Shown equals 10 with isOn checks that every cell's toggle is on
            // exactly when that cell shows item 10.
            foreach (Transform t in content)
                Assert.Equal(Call("Loop", "Shown", t.gameObject)[0].Equals(10L), t.Find("ItemInfo/XiaLaToggle").GetComponent<Toggle>().isOn);
        }
    }
}
