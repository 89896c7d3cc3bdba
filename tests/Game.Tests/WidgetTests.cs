using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static ComponentGame;

/// <summary>Job 6 of the components: the UI widgets, each its own job.</summary>
public class WidgetTests
{
    static RectTransform Rect(string name, Transform parent, float x, float y, float w = 100, float h = 100)
    {
        var rt = new GameObject(name).AddComponent<RectTransform>();
        if (parent != null) rt.SetParent(parent, false);
        rt.anchoredPosition = new Vector2(x, y);
        rt.sizeDelta = new Vector2(w, h);
        return rt;
    }

    static void Press(GameObject go, float x = 0, float y = 0) { ExecuteEvents.Execute(go, Pointer(x, y), ExecuteEvents.pointerDownHandler); }
    static void Release(GameObject go, float x = 0, float y = 0) { ExecuteEvents.Execute(go, Pointer(x, y), ExecuteEvents.pointerUpHandler); }

    [Fact]
    public void ButtonPressTool_tells_Lua_of_a_tap_a_long_press_and_a_double_tap()
    {
        using (var run = Start())
        {
            var panel = new GameObject("ShopPanel").AddComponent<LuaBehaviour>();
            var button = new GameObject("_btnBuy");
            button.AddComponent<ButtonPressTool>();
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
        }
    }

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
            EventTriggerListener.Get(button).onDrag = (go, delta) => dragged = delta;
            Press(button);
            Assert.True(run.Logged("[Lua] Btn.Down"));
            Assert.False(run.Logged("[Lua] Btn.Up"));
            ExecuteEvents.Execute(button, new PointerEventData(EventSystem.current) { delta = new Vector2(3, 4) }, ExecuteEvents.dragHandler);
            Assert.Equal(new Vector2(3, 4), dragged);
            Release(button);
            Assert.True(run.Logged("[Lua] Btn.Up"));
            Assert.Same(EventTriggerListener.Get(button), button.GetComponent<EventTriggerListener>());
        }
    }

    [Fact]
    public void DragImagePosTool_swaps_a_dragged_card_with_the_card_in_its_slot_and_tells_Lua()
    {
        using (var run = Start())
        {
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
            Call("Cards", "Setup", tool, GameObject.Find("Canvas"), dragLayer, cardsParent.gameObject, slots);
            Frames(run, 1);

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
            Mouse(run, 100, 300, false, false);
            Mouse(run, 100, 300, false, true);
            Assert.Equal(new Vector2(100, 0), tool.cds[1].CardRectTransform.anchoredPosition);
            Mouse(run, 400, 46, true, false);
            Mouse(run, 400, 46, false, true);
            Assert.Equal(2, tool.cds[1].CardPositionNum);
            Assert.Equal(new Vector2(100, 0), tool.cds[1].CardRectTransform.anchoredPosition);
            Assert.Equal(1, Count(run, "[Lua] Cards.Swap"));
        }
    }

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
}
