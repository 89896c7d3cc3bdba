/*
 * Drives the game's navigation components through simulated touches and Lua calls and checks where
 * they end up. Finger turns one touch phase into a single frame, and Tap and Drag build on it.
 * Building makes tappable objects, and SceneRoot makes a root with a child camera. Each test
 * starts a ComponentGame run and wires components from Lua. It then steps frames and asserts
 * positions, parents and logged Lua prints. Touch input is global state in Input.touches, so
 * Finger clears it around its frame and the other touch helpers all go through Finger.
 */
using UnityEngine;
using Xunit;

/// <summary>Scene and camera navigation, driven by touches and by Lua.</summary>
public class NavigationTests
{
    static void Frames(GameRun run, int n) { ComponentGame.Frames(run, n); }

    /// <summary>One frame with the first finger in the given phase and moving by (dx, dy).</summary>
    static void Finger(GameRun run, TouchPhase phase, float dx = 0, float dy = 0)
    {
        // Clearing first drops any touch left by an earlier step, so each call is exactly one
        // frame of one finger.
        Input.touches.Clear();
        Input.touches.Add(new Touch { phase = phase, deltaPosition = new Vector2(dx, dy) });
        Frames(run, 1);
        // Without this the touch would still be present during frames run later, such as Tap's
        // 20-frame wait.
        Input.touches.Clear();
    }

    /// <summary>
    /// The touch carries only a phase and a delta, so the tap's screen point is given through
    /// Input.mousePosition. The Began and Ended frames are followed by 20 plain frames before the
    /// caller checks the log.
    /// </summary>
    internal static void Tap(GameRun run, float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Finger(run, TouchPhase.Began);
        Finger(run, TouchPhase.Ended);
        Frames(run, 20);
    }

    /// <summary>
    /// Every move frame adds the same (dx, dy). For example, Drag(run, 5, 10, 2) is one Began
    /// frame, two Moved frames of (5, 10) and one Ended frame.
    /// </summary>
    static void Drag(GameRun run, float dx, float dy, int moves)
    {
        Finger(run, TouchPhase.Began);
        for (int i = 0; i < moves; i++) Finger(run, TouchPhase.Moved, dx, dy);
        Finger(run, TouchPhase.Ended);
    }

    /// <summary>A tappable building on layer 9 with a box collider.</summary>
    internal static GameObject Building(string name, Vector3 at)
    {
        var go = new GameObject(name);
        // Layer 9 and a 10×10×1 box collider make the object hittable by a tap. The logged ids
        // show that screen points 640 and 952 at height 360 reach the buildings at x 0 and x 50,
        // 100 units ahead.
        go.layer = 9;
        go.transform.position = at;
        go.AddComponent<BoxCollider>().size = new Vector3(10, 10, 1);
        return go;
    }

    /// <summary>The scene's root with its child "Camera", looking along +z.</summary>
    internal static T SceneRoot<T>(string name) where T : Component
    {
        return StandIn.Build(() =>
        {
            var root = new GameObject(name);
            // Passing false keeps the camera's local position and rotation at identity, so it sits
            // at the root's origin looking along +z.
            new GameObject("Camera").AddComponent<Camera>().transform.SetParent(root.transform, false);
            return root.AddComponent<T>();
        });
    }

    /// <summary>
    /// Setup gives the mover speed 80 and clamps of -20 to 55. It registers two listeners whose
    /// handlers print the id from their table: one by the name 'Shop' (id 3) and one on the tower
    /// object under 'Building' (id 4). Lua's print joins its arguments with a tab, which is why the
    /// tests look for "Nav.Tap\t3".
    /// </summary>
    internal const string Listeners = @"
Nav = {}
function Nav.Setup(mover, tower)
    mover:SetSpeed(80)
    mover:SetMin(-20)
    mover:SetMax(55)
    mover:AddListener('Shop', function(go, t) print('Nav.Tap', t.id) end, { id = 3 })
    mover:AddListenerWithAttr(tower, 'Building', function(go, t) print('Nav.Tap', t.id) end, { id = 4 })
end
GuideManager = { OnClick = function(step) print('GuideManager.OnClick', step) end }";

    [Fact]
    public void ChangJingMove_pans_within_its_clamps_and_sends_taps_to_the_Lua_handler_of_the_name()
    {
        using (var run = ComponentGame.Start())
        {
            var move = SceneRoot<ChangJingMove>("ChangJing");
            GameObject shop = Building("Shop", new Vector3(0, 0, 100));
            // Step 7 is registered on the shop, so a tap on it is also expected to reach
            // GuideManager.OnClick with 7.
            MCGuideStep.Register(7, shop);
            GameObject tower = Building("Tower", new Vector3(50, 0, 100));
            ComponentGame.Lua("Nav", Listeners);
            ComponentGame.Call("Nav", "Setup", move, tower);

            Tap(run, 640, 360);
            Assert.True(run.Logged("[Lua] GuideManager.OnClick\t7"));
            Assert.True(run.Logged("[Lua] Nav.Tap\t3"));
            Tap(run, 952, 360);
            Assert.True(run.Logged("[Lua] Nav.Tap\t4"));

            Drag(run, 5, 10, 2);
            // Two moves of (5, 10) reach z 53.33, just short of the max of 55. The next drag stops
            // exactly on 55, and the -30 move stops on the min of -20.
            Assert.Equal(53.33f, move.transform.localPosition.z, 2);
            Drag(run, 5, 10, 1);
            Assert.Equal(new Vector3(0, 0, 55), move.transform.localPosition);
            Drag(run, 5, -30, 1);
            Assert.Equal(new Vector3(0, 0, -20), move.transform.localPosition);
            Assert.Empty(StandIn.Exceptions);
        }
    }

    [Fact]
    public void SceneMove_pans_along_its_mode_axis_within_its_clamps_and_sends_taps_to_Lua()
    {
        using (var run = ComponentGame.Start())
        {
            var move = SceneRoot<SceneMove>("Scene");
            // The shop is neither registered with a guide step nor tapped here, so its id 3 must
            // never appear in the log.
            Building("Shop", new Vector3(0, 0, 100));
            GameObject tower = Building("Tower", new Vector3(50, 0, 100));
            ComponentGame.Lua("Nav", Listeners);
            ComponentGame.Call("Nav", "Setup", move, tower);

            Tap(run, 952, 360);
            Assert.True(run.Logged("[Lua] Nav.Tap\t4"));
            // In the default mode the drag moves along y: two moves of (5, -6) give y 32. Two more
            // would pass the max of 55 and stop on it.
            Drag(run, 5, -6, 2);
            Assert.Equal(32f, move.transform.position.y, 2);
            Drag(run, 5, -6, 2);
            Assert.Equal(new Vector3(0, 55, 0), move.transform.position);
            Assert.False(run.Logged("[Lua] Nav.Tap\t3"));

            // In X and Z modes a drag past a limit stops at it on the mode's own axis.
            move.ChangeToXMove(true);
            move.SetMin(-12);
            Drag(run, 5, -6, 2);
            // y keeps the 55 it reached, showing that X mode moves only x.
            Assert.Equal(new Vector3(-12, 55, 0), move.transform.position);
            move.ChangeToXMove(false);
            move.ChangeToYMove(false);
            // The X and Y modes are turned off first, so the next drag moves only z, up to the new
            // max of 30.
            move.ChangeToZMove(true);
            move.SetMax(30);
            Drag(run, 5, -6, 2);
            Assert.Equal(new Vector3(-12, 55, 30), move.transform.position);
        }
    }

    [Fact]
    public void FollowCamera_eases_to_its_target_drags_along_z_and_returns_after_the_drag()
    {
        using (var run = ComponentGame.Start())
        {
            var root = new GameObject("CameraRoot");
            var cam = new GameObject("FightCamera").AddComponent<FollowCamera>();
            cam.transform.SetParent(root.transform, false);
            cam.transform.localPosition = new Vector3(0, 5, -10);
            var role = new GameObject("Role");
            role.transform.position = new Vector3(0, 0, 20);
            // One frame lets the camera and role start before Lua targets the role.
            Frames(run, 1);
            ComponentGame.Lua("Follow", @"
Follow = {}
function Follow.Target(cam, role) cam:SetMin(-20) cam:SetMax(40) cam:SetTarGet(role) end");
            ComponentGame.Call("Follow", "Target", cam, role);
            // SetTarGet reparents the camera to the role at local z -30, that is world z -10. Over
            // 32 frames it eases to world z 10, which is 10 behind the role.
            Assert.Same(role.transform, cam.transform.parent);
            Assert.Equal(-30f, cam.transform.localPosition.z, 3);
            Frames(run, 32);
            Assert.Equal(10f, cam.transform.position.z, 3);

            Finger(run, TouchPhase.Began);
            Finger(run, TouchPhase.Moved, 6, 1);
            Assert.Same(root.transform, cam.transform.parent);
            // The first Moved frame hands the camera back to its root at world z 0. A move of -30
            // would pass the max of 40 and is stopped on it.
            Assert.Equal(0f, cam.transform.position.z, 3);
            Finger(run, TouchPhase.Moved, -30, 1);
            Assert.Equal(40f, cam.transform.position.z, 3);
            Finger(run, TouchPhase.Ended);
            // Ending the drag gives the camera back to the role, and it eases to world z 10 again.
            Assert.Same(role.transform, cam.transform.parent);
            Frames(run, 32);
            Assert.Equal(10f, cam.transform.position.z, 3);

            // Touch shielded in the middle of a drag: the camera goes back to its target.
            Finger(run, TouchPhase.Began);
            Finger(run, TouchPhase.Moved, 6, 1);
            Assert.Same(root.transform, cam.transform.parent);
            cam.ShieldTouch(true);
            Assert.Same(role.transform, cam.transform.parent);
        }
    }

    [Fact]
    public void UI_and_cameras_follow_their_targets_and_the_scene_camera_is_found_by_tag()
    {
        using (var run = ComponentGame.Start())
        {
            var role = new GameObject("Zudomon(Clone)");
            role.transform.localPosition = new Vector3(-2.5f, 0.1f, -26f);
            var bar = new GameObject("HpBar").AddComponent<FollowUI>();
            bar.transform.position = new Vector3(0, 0, 7);
            ComponentGame.Lua("FollowBar", "FollowBar = { Set = function(bar, role) bar:SetTarget(role) end }");
            ComponentGame.Call("FollowBar", "Set", bar, role);
            var sceneCam = new GameObject("SceneCamera");
            sceneCam.tag = "SceneCamera";
            sceneCam.AddComponent<Camera>();
            sceneCam.transform.localPosition = new Vector3(0, 8, -40);
            sceneCam.AddComponent<TestCameraMove>();
            sceneCam.AddComponent<MCCameraManager>();
            // The role moves only after one frame, so both followers first see it at its starting
            // point.
            Frames(run, 1);

            role.transform.localPosition = new Vector3(3, 1, -20);
            Frames(run, 1);
            // The bar takes the role's x and y but keeps its own z of 7. The scene camera's z
            // moves by the 6 that the role's z moved, from -40 to -34, while its x and y stay.
            Assert.Equal(new Vector3(3, 1, 7), bar.transform.position);
            Assert.Equal(new Vector3(0, 8, -34), sceneCam.transform.localPosition);
            Assert.Same(sceneCam, MCCameraManager.GetSceneCamera());
            Assert.NotNull(MCCameraManager.Instance);
        }
    }
}
