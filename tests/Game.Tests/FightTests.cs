using System;
using System.IO;
using System.Linq;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The fight presentation: fight objects, combat units, projectiles, the rotating picker and
/// ShowFPS. FightGameObjectManager and BehaviorFlyItemManager have no wrap, so the test makes the
/// public calls the Lua game's fight code makes; the bound classes are driven from Lua.
/// </summary>
public class FightTests
{
    const string UI = "hero/root/Boold/FightRoleUIPanel/UI";

    // The fight scene's object with the managers and the roots for models and effects, after the
    // game has started Lua; the models and effects come from stand-in bundles, and their prefab
    // content (bones, the parts of the role UI) is looked up in the loaded placeholders.
    sealed class FightScene : IDisposable
    {
        public readonly GameRun Run = new GameRun();
        public readonly FightGameObjectManager Mgr;
        public readonly GameObject Camera = new GameObject("SceneCamera");
        readonly float fixedStep = Time.fixedDeltaTime;
        readonly int effectCount = FightGameObjectManager.mEffectCacheCount;

        public FightScene()
        {
            Assert.True(Run.Until(() => Run.Logged("Game.OnInitOK")));
            // One fixed step a frame (the fixed step set to the frame time) keeps the checked counts exact.
            Time.fixedDeltaTime = StandIn.FrameTime;
            foreach (string b in new[] { "FightRoleUIPanel", "hero", "fx_hit", "arrow" })
                File.WriteAllText(Run.DataPath + b.ToLower() + ".unity3d", "UnityFS\n" + b + "\n");
            var root = new GameObject("Fight");
            Mgr = root.AddComponent<FightGameObjectManager>();
            root.AddComponent<BehaviorFlyItemManager>();
            Mgr.modelRoot = new GameObject("Models").transform;
            Mgr.effectRoot = new GameObject("Effects").transform;
            Mgr.Init();
            Lua("FightLoad", "FightLoad = {} function FightLoad.Done(id) print('loaded ' .. tostring(id)) end function FightLoad.Get() return FightLoad.Done end");
            var done = (LuaFunction)Util.CallMethod("FightLoad", "Get")[0];
            Mgr.LoadModel(new[] { "hero" }, done, 7);
            Mgr.LoadEffect(new[] { "fx_hit", "arrow" }, done, 8);
            ResourceManager res = LuaHelper.GetResManager();
            foreach (string p in new[] { "root/Hit", "root/Head", "root/Bip01/Qua" }) res.GetModelAsset("hero").transform.Find(p);
            res.GetModelAsset("hero").transform.Find("body").gameObject.AddComponent<SkinnedMeshRenderer>().material = new Material(Shader.Find("Toon/Lit"));
            res.LoadPrefab("FightRoleUIPanel", "FightRoleUIPanel", (objs) =>
            {
                Transform t = ((GameObject)objs[0]).transform;
                t.Find("UI").gameObject.AddComponent<LookAt>();
                foreach (string p in new[] { "UI/Blood", "UI/EnemyBlood", "UI/HUD" }) t.Find(p);
            });
        }

        public void Lua(string name, string code)
        {
            File.WriteAllText(Run.DataPath + "Lua/" + name + ".lua", code);
            AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua).DoFile(name);
        }

        // A unit born at (x, 0, z): camp 2 is the enemy side.
        public int Unit(int camp, float x, float z)
        {
            int id = Mgr.SpawnModel("hero");
            Mgr.AddFightRoleObj(id, camp, "hero", "hero/root/Hit", "hero/root/Head", UI, UI + "/Blood", UI + "/EnemyBlood", UI + "/HUD");
            Mgr.SetFightRoleBorn(id, camp, x, 0, z, Camera, "fx_hit", (int)FightRolePathType.Head, 1f, 0.5f);
            return id;
        }

        public Transform Part(int id, FightRolePathType part) { return Mgr.GetFightRoleObj(id, part).transform; }

        public void Dispose()
        {
            Time.fixedDeltaTime = fixedStep;
            FightGameObjectManager.mEffectCacheCount = effectCount;
            Run.Dispose();
        }
    }

    static void Near(Vector3 expected, Vector3 actual, float within = 1e-3f)
    {
        Assert.True(Vector3.Distance(expected, actual) <= within, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void Fight_objects_load_spawn_carry_effects_on_body_parts_born_attack_move_die_and_release_all()
    {
        using (var f = new FightScene())
        {
            Assert.True(f.Run.Logged("[Lua] loaded 7"));
            Assert.True(f.Run.Logged("[Lua] loaded 8"));
            FightGameObjectManager mgr = f.Mgr;
            int a = f.Unit(1, 0, 0), b = f.Unit(2, 0, 10);
            Assert.NotEqual(a, b);
            Transform ra = f.Part(a, FightRolePathType.Role), rb = f.Part(b, FightRolePathType.Role);
            Assert.Equal(new Vector3(0, 0, 10), f.Part(b, FightRolePathType.Parent).position);
            Assert.Equal(180f, rb.eulerAngles.y, 3);
            Assert.Equal(LayerMask.NameToLayer("Role"), f.Part(a, FightRolePathType.Hit).gameObject.layer);
            // Born: the unit grows from nothing in 0.5 s, its UI faces the camera, each side shows
            // its own blood bar, the born effect sits on the head for 1 s.
            Assert.Equal(Vector3.zero, ra.localScale);
            Transform bornFx = f.Part(a, FightRolePathType.Head).GetChild(0);
            Assert.True(bornFx.gameObject.activeInHierarchy);
            Assert.Same(f.Camera, f.Part(a, FightRolePathType.UI).GetComponent<LookAt>().target);
            Assert.True(f.Run.Until(() => ra.localScale == Vector3.one, 20));
            Assert.Equal("EnemyBlood", f.Part(b, FightRolePathType.Blood).name);
            Assert.False(f.Part(a, FightRolePathType.Parent).Find(UI + "/EnemyBlood").gameObject.activeSelf);
            mgr.SetFightRoleHP(b, 0.35f);
            Image bar = f.Part(b, FightRolePathType.Blood).GetComponent<Image>();
            Assert.Equal(Image.Type.Filled, bar.type);
            Assert.Equal(0.35f, bar.fillAmount);
            Assert.True(f.Run.Until(() => !bornFx.gameObject.activeSelf, 30));

            // Effects by EffectRootType: on a part they follow it, the world kinds take its place.
            int onHit = mgr.SpwanEffectInFightRoleByLua(a, "fx_hit", (int)EffectRootType.Hit, 0, false, 0, 0, 0);
            Assert.Same(f.Part(a, FightRolePathType.Hit), mgr.GetEffect(onHit).transform.parent);
            f.Part(a, FightRolePathType.Hit).localPosition = new Vector3(0, 1.5f, 0);
            Transform atHit = mgr.GetEffect(mgr.SpwanEffectInFightRole(a, "fx_hit", EffectRootType.HitWorld, 0.5f, true, 0, 90, 0)).transform;
            Near(new Vector3(0, 1.5f, 0), atHit.position);
            Assert.Equal(90f, atHit.localEulerAngles.y, 3);
            Assert.Equal(-1, mgr.SpwanEffectInFightRole(99, "fx_hit", EffectRootType.Head, 0, false, 0, 0, 0));
            // An effect on the hand bone is found there.
            GameObject hand = mgr.GetEffect(mgr.SpawnEffect("fx_hit"));
            hand.transform.SetParent(f.Part(a, FightRolePathType.Parent).Find("hero/root/Bip01/Qua"));
            Assert.True(GameObjectTool.CheckExistEffectInFightRole(f.Part(a, FightRolePathType.Parent).gameObject, hand.name));

            // See-through and back: the body's toon shader swaps for a transparent one.
            Material body = f.Part(a, FightRolePathType.Role).Find("body").GetComponent<Renderer>().material;
            mgr.SetFightRoleTransparent(a, true);
            Assert.Equal("Legacy Shaders/Transparent/Diffuse", body.shader.name);
            Assert.Equal(100 / 255f, body.color.a, 4);
            mgr.SetFightRoleTransparent(a, false);
            Assert.Equal("Toon/Lit", body.shader.name);

            // Attack: turn to the target, play the clip, the effect at the unit's hit point.
            mgr.SetFightRoleAttackBehavior(a, true, b, "attack", 1, WrapMode.Once, "fx_hit", 0.5f, (int)EffectRootType.HitWorld, null);
            Assert.True(mgr.IsFightRolePlaying(a, "attack"));
            // Move one run step (speed 5 for 200 ms) towards the target at speed 5.
            mgr.SetFightRoleMoveBehaviorRun(a, 5, 200, 5, 0, 0, 10);
            Assert.True(f.Run.Until(() => f.Part(a, FightRolePathType.Parent).position == new Vector3(0, 0, 1), 20));
            // Die: the death clip plays, after 1 s the unit leaves the field.
            Assert.Equal(-1, mgr.SetFightRoleDieBehavior(b, "fx_hit", false, (int)EffectRootType.RootWorld, 0.5f, 1f, "die", null, 1, WrapMode.Once, null));
            Assert.True(mgr.IsFightRolePlaying(b, "die"));
            Assert.True(f.Run.Until(() => f.Part(b, FightRolePathType.Parent).position == new Vector3(-200, -200, -200), 40));

            // A reward flies from the unit to a UI slot, then hides.
            var canvas = StandIn.MakePlaceholder("Canvas");
            canvas.AddComponent<Canvas>();
            var uiCamera = new GameObject("UICamera", typeof(Camera));
            f.Camera.AddComponent<Camera>();
            f.Camera.transform.position = new Vector3(0, 5, -10);
            GameObject reward = StandIn.MakePlaceholder("Reward", canvas.transform), slot = StandIn.MakePlaceholder("Slot", canvas.transform);
            ((RectTransform)slot.transform).anchoredPosition = new Vector2(300, 200);
            UIMoveTo.AddMoveTo(reward, a, canvas, uiCamera, f.Camera, 0.2f, 0.5f, slot);
            Assert.NotEqual(new Vector2(300, 200), ((RectTransform)reward.transform).anchoredPosition);
            Assert.True(f.Run.Until(() => !reward.activeSelf, 30));
            Assert.Equal(new Vector2(300, 200), ((RectTransform)reward.transform).anchoredPosition);

            // ReleaseAll: every unit leaves the field unused, every effect goes back hidden.
            mgr.ReleaseAll();
            Assert.Equal(new Vector3(-200, -200, -200), f.Part(a, FightRolePathType.Parent).position);
            Assert.False(mgr.GetEffect(onHit).activeSelf);
            Assert.Same(mgr.effectRoot, mgr.GetEffect(onHit).transform.parent);
            Assert.Contains(mgr.SpawnModel("hero"), new[] { a, b });
        }
    }

    const string UnitScript = @"
Unit = {}
function Unit.Move(role) role:MoveTo(0, 0, 3, 6) print('moving ' .. tostring(role:IsMoveEnd())) end
function Unit.Repel(role) role:Repel(2, 4, 0.5) end
function Unit.Teleport(role) role:Teleport(0.2, 5, 0, 5, 'fx_hit', 2, 0.5) end
function Unit.Rotate(role) role:RotateTo({x = 0, y = 90, z = 0}, 15) end
function Unit.Play(role)
  role:PlayAni('attack', 1, 3)
  print('clip ' .. role:GetAniTime('attack') .. ' ' .. tostring(role:IsPlayAniEnd('attack')))
end
function Unit.Observe(role)
  local seen = {}
  local function saw(tag) return function(n) seen[#seen + 1] = tag .. n end end
  role.Funcs = { saw('f'), saw('g'), saw('h') }
  local three = role.Funcs
  role.Funcs = { saw('a') }
  role.Functions = three
  role:Oberver()
  role:Oberver2()
  print('observers ' .. table.concat(seen, ' '))
end
function Unit.Die(role)
  role.FightRoleType = 3
  print('die ' .. role:Die('fx_hit', false, 2, 0.5, 1, 'die', '', 1, 1, ''))
end";

    [Fact]
    public void Lua_drives_a_combat_unit_to_move_be_repelled_teleport_turn_play_tell_its_observers_and_die()
    {
        using (var f = new FightScene())
        {
            int id = f.Unit(1, 0, 0);
            RoleBehaviour role = f.Mgr.GetFightRoleBehaviour(id);
            Transform unit = f.Part(id, FightRolePathType.Parent), shadow = unit.Find("hero/root/shadow");
            f.Lua("Unit", UnitScript);

            Util.CallMethod("Unit", "Move", role);
            Assert.True(f.Run.Logged("[Lua] moving true"));
            StandIn.Step(5);
            Near(new Vector3(0, 0, 1), unit.position);
            Assert.True(f.Run.Until(() => !role.IsMoveEnd(), 20));
            Near(new Vector3(0, 0, 3), unit.position);
            // A target above the unit: it keeps its height, and the move ends where it stands.
            role.MoveTo(0, 1, 3, 6);
            Assert.True(f.Run.Until(() => !role.IsMoveEnd(), 5));
            Near(new Vector3(0, 0, 3), unit.position);

            // Knocked back 4 along z over an arc 2 high; the shadow stays on the ground.
            Util.CallMethod("Unit", "Repel", role);
            float top = 0;
            Assert.True(f.Run.Until(() => { top = Mathf.Max(top, unit.position.y); Assert.Equal(0f, shadow.position.y); return unit.position == new Vector3(0, 0, 7); }, 30));
            Assert.True(top > 1f, "top " + top);

            // Teleport: after 0.2 s the unit is there, with an effect where it left and where it lands.
            Util.CallMethod("Unit", "Teleport", role);
            StandIn.Step(3);
            Near(new Vector3(0, 0, 7), unit.position);
            StandIn.Step(4);
            Near(new Vector3(5, 0, 5), unit.position);
            Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<AutoDestroy>().Count(d => d.gameObject.activeInHierarchy && d.transform.position == unit.position));

            // Each step turns half the remaining angle, so the turn ends at the target.
            Util.CallMethod("Unit", "Rotate", role);
            StandIn.Step(2);
            Assert.Equal(67.5f, role.transform.eulerAngles.y, 2);
            Assert.True(f.Run.Until(() => !role.IsRotateEnd(), 40));
            Assert.Equal(90f, role.transform.eulerAngles.y, 2);

            // The clip plays at the capped speed 2, so its 1 s ends after 0.5 s.
            Util.CallMethod("Unit", "Play", role);
            Assert.True(f.Run.Logged("[Lua] clip 1 true"));
            StandIn.Step(13);
            Assert.True(role.IsPlayAniEnd("attack"));
            StandIn.Step(3);
            Assert.False(role.IsPlayAniEnd("attack"));

            // Oberver calls each of Funcs, Oberver2 each of Functions, with its index.
            Util.CallMethod("Unit", "Observe", role);
            Assert.True(f.Run.Logged("[Lua] observers a0 f0 g1 h2"));

            // A summoner's death: off the field after 1 s, and its model free for the next spawn.
            Util.CallMethod("Unit", "Die", role);
            Assert.True(f.Run.Logged("[Lua] die -1"));
            Assert.True(f.Mgr.IsFightRolePlaying(id, "die"));
            Assert.True(f.Run.Until(() => unit.position == new Vector3(-200, -200, -200), 40));
            Assert.Equal(id, f.Mgr.SpawnModel("hero"));
        }
    }

    [Fact]
    public void Fly_items_of_each_kind_travel_from_the_source_to_the_target_over_frames_and_are_released()
    {
        using (var f = new FightScene())
        {
            int a = f.Unit(1, 0, 0), b = f.Unit(2, 4, 10);
            Vector3 start = new Vector3(0, 1, 0), target = new Vector3(4, 0, 10);
            f.Mgr.CreateFlyItem(a, b, "0|1|0", 1, "arrow", (int)FlyItemType.Line, 500);
            f.Mgr.CreateFlyItem(a, b, "0|1|0", 2, "arrow", (int)FlyItemType.Parabola, 1000);
            f.Mgr.CreateFlyItem(a, b, "0|1|0", 3, "arrow", (int)FlyItemType.Chain, 500);
            f.Mgr.CreateCrossFlyItem(a, 4, "0|1|0", 10, "arrow", 0, 5);
            f.Mgr.CreateTrailFlyItem(a, b, "0|1|0", "arrow", 600, 0.3f, 0.2f);
            BaseFlyItem[] items = BehaviorFlyItemManager.GetInstance().m_TotalFlyItem.ToArray();
            Assert.Equal(5, items.Select(i => i.gameObject).Distinct().Count());
            Assert.All(items, i => Assert.Equal(start, i.transform.position));
            // The line covers its distance in its 0.5 s; the parabola starts with the velocity
            // that lands on the target after 1 s under gravity -10.
            f.Lua("Fly", "Fly = {} function Fly.Speed(item) print(string.format('line speed %.2f', item.mSpeed)) end");
            Util.CallMethod("Fly", "Speed", items[0]);
            Assert.True(f.Run.Logged("[Lua] line speed " + (Vector3.Distance(start, target) / 0.5f).ToString("f2")));
            Near(new Vector3(4, -1 + 5, 10), ((ParabolaFlyItem)items[1]).mSpeed);

            var released = new int[5];
            Assert.True(f.Run.Until(() =>
            {
                for (int i = 0; i < 5; i++) if (released[i] == 0 && !items[i].gameObject.activeSelf) released[i] = Time.frameCount;
                return released.All(r => r > 0);
            }, 60));
            Assert.True(Vector3.Distance(items[0].transform.position, target) <= 1, "line " + items[0].transform.position);
            Assert.True(Vector3.Distance(items[2].transform.position, target) <= 1, "chain " + items[2].transform.position);
            Assert.True(Vector3.Distance(items[4].transform.position, target) <= 1, "trail " + items[4].transform.position);
            Assert.True(Vector3.Distance(items[1].transform.position, target) <= 1, "parabola " + items[1].transform.position);
            Near(new Vector3(0, 1, 5), items[3].transform.position, 0.34f);
            Assert.True(released[1] > released[0] && released[1] > released[4] && released[4] > released[0], string.Join(",", released));
            BehaviorFlyItemManager.GetInstance().Release();
            Assert.Empty(BehaviorFlyItemManager.GetInstance().m_TotalFlyItem);
        }
    }


    const string PoolScript = @"
Pool = {}
function Pool.Spawn(prefab)
  Pool.list = Pool.list or FightSpawnList.New('fx_hit', 2, prefab)
  return Pool.list:Spawn()
end
function Pool.Despawn(go) Pool.list:Despawn(go) end";

    [Fact]
    public void Caches_hand_an_idle_entry_out_once_forget_removed_entries_and_pools_skip_destroyed_clones()
    {
        using (var f = new FightScene())
        {
            // The effect cache: a released effect is reused once; past its capacity ReleaseAll
            // destroys the least recently used.
            FightGameObjectManager mgr = f.Mgr;
            GameObject prefab = LuaHelper.GetResManager().GetEffectAsset("fx_hit");
            int first = mgr.SpawnEffect("fx_hit");
            GameObject firstObj = mgr.GetEffect(first);
            mgr.ReleaseEffect(first);
            int again = mgr.SpawnEffect("fx_hit"), other = mgr.SpawnEffect("fx_hit");
            Assert.Equal(first, again);
            Assert.NotEqual(first, other);
            GameObject otherObj = mgr.GetEffect(other);
            mgr.SetEffectCacheCount(1);
            mgr.ReleaseAll();
            StandIn.Step();
            Assert.True(firstObj == null);
            Assert.True(otherObj != null);

            // An entry whose object was destroyed is removed, so it takes no room from live ones.
            var buff = new ResBuff(2);
            GameObject x = new GameObject("x"), y = new GameObject("y");
            buff.AddRes("x", x);
            buff.AddRes("y", y);
            UnityEngine.Object.Destroy(x);
            StandIn.Step();
            Assert.False(buff.HaveRes("x"));
            buff.AddRes("z", new GameObject("z"));
            Assert.Empty(buff.Check());
            Assert.True(buff.HaveRes("y"));

            // A pooled clone that was shown is destroyed by its AutoDestroy when despawned; the
            // pool then makes a new one. One never shown comes back as it is.
            f.Lua("Pool", PoolScript);
            var shown = (GameObject)Util.CallMethod("Pool", "Spawn", prefab)[0];
            shown.transform.SetParent(new GameObject("Stage").transform);
            StandIn.Step();
            Util.CallMethod("Pool", "Despawn", shown);
            StandIn.Step();
            var next = (GameObject)Util.CallMethod("Pool", "Spawn", prefab)[0];
            Assert.True(next != null);
            Util.CallMethod("Pool", "Despawn", next);
            Assert.Same(next, Util.CallMethod("Pool", "Spawn", prefab)[0]);
        }
    }


    // A tap that ends this frame at x, y (GUI space: y from the top).
    static void Tap(float x, float y)
    {
        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        Input.mouseButtonsUp[0] = true;
        StandIn.Step();
        Input.mouseButtonsUp[0] = false;
    }

    [Fact]
    public void ShowFPS_shake_turns_on_the_fps_view_and_its_test_buttons_switch_the_big_number_caches()
    {
        using (var run = new GameRun())
        {
            Assert.True(run.Until(() => run.Logged("Game.OnInitOK")));
            var tool = new GameObject("Debug").AddComponent<ShowFPS>();
            StandIn.Step();
            int vibrations = Handheld.vibrations;
            Input.acceleration = new Vector3(0, 3, 0);
            StandIn.Step();
            Input.acceleration = Vector3.zero;
            Assert.Equal(vibrations + 1, Handheld.vibrations);
            Assert.True(tool.OnFPSGUI && tool.OnTestToolGUI && !tool.OnErrorGUI && !tool.Nothing);
            StandIn.Step(16);
            Assert.Contains("FPS: 30.00", GUI.shown);
            try
            {
                Tap(250, 50);
                Assert.False(BigNumber.Enable);
                Tap(350, 50);
                Assert.True(BigNumber.Enable);
            }
            finally
            {
                BigNumber.Enable = true;
            }
        }
    }


    const string PickerScript = @"
XuanZhuanJYPanel = {}
function XuanZhuanJYPanel.OnXuanZhuanJingLing(index) print('selected ' .. index) end
function XuanZhuanJYPanel.Click(slot) slot:OnClick() end
function XuanZhuanJYPanel.Show(control, a, b, c)
  print('picker ' .. tostring(control.isMove) .. ' ' .. tostring(a.moveType) .. ' ' .. tostring(b.moveType) .. ' ' .. tostring(c.moveType))
end";

    [Fact]
    public void Lua_turns_the_rotating_picker_and_hears_which_slot_is_selected()
    {
        using (var run = new GameRun())
        {
            Assert.True(run.Until(() => run.Logged("Game.OnInitOK")));
            File.WriteAllText(run.DataPath + "Lua/Picker.lua", PickerScript);
            AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua).DoFile("Picker");
            var control = new GameObject("Picker").AddComponent<ControlXZMove>();
            var slots = new XuanZhuanJYMove[3];
            for (int i = 0; i < 3; i++)
            {
                var go = new GameObject((i + 1).ToString());
                go.transform.SetParent(control.transform);
                go.transform.position = new Vector3(-20 + 20 * i, 0, 0);
                slots[i] = go.AddComponent<XuanZhuanJYMove>();
                slots[i].moveType = (MoveType)i;
                control.sphereList.Add(slots[i]);
            }
            // The selected slot does not turn the picker; the right one turns it left to right.
            Util.CallMethod("XuanZhuanJYPanel", "Click", slots[1]);
            Assert.False(control.isMove);
            Util.CallMethod("XuanZhuanJYPanel", "Click", slots[2]);
            Assert.True(run.Logged("[Lua] selected 3"));
            Assert.False(run.Logged("[Lua] selected 1") || run.Logged("[Lua] selected 2"));
            StandIn.Step(30);
            Near(new Vector3(0, 0, 0), slots[2].transform.position);
            Assert.True(slots[0].transform.position.x < 20);
            Assert.True(run.Until(() => slots[0].transform.position == new Vector3(20, 0, 0), 40));
            Near(new Vector3(-20, 0, 0), slots[1].transform.position);
            Util.CallMethod("XuanZhuanJYPanel", "Show", control, slots[0], slots[1], slots[2]);
            Assert.True(run.Logged("[Lua] picker true Right Left Selct"));
        }
    }


    [Fact]
    public void GameObjectTool_sets_transforms_plays_clips_changes_layers_parses_strings_and_moves_the_guide_finger()
    {
        using (var run = new GameRun())
        {
            Assert.True(run.Until(() => run.Logged("Game.OnInitOK")));
            GameObject model = StandIn.MakePlaceholder("Model"), bone = new GameObject("Bone");
            bone.transform.SetParent(model.transform);
            float x, y, z, w;
            GameObjectTool.SetVector(model, TransformOperateType.RTSizeDelta, 40, 30, 9, 0);
            GameObjectTool.GetVector(model, TransformOperateType.RTSizeDelta, out x, out y, out z, out w);
            Assert.Equal(new[] { 40f, 30f, 0f, 0f }, new[] { x, y, z, w });
            GameObjectTool.ChangeTotalLayer(model, "Role");
            Assert.Equal(LayerMask.NameToLayer("Role"), bone.layer);
            // Clips play at most at speed 2; a missing clip has no length.
            GameObjectTool.PlayAni(model, "walk", 3, WrapMode.Once);
            Assert.Equal(2f, model.GetComponent<Animation>()["walk"].speed);
            StandIn.Step(14);
            Assert.True(GameObjectTool.IsPlayingAni(model, "walk"));
            StandIn.Step(2);
            Assert.False(GameObjectTool.IsPlayingAni(model, "walk"));
            Assert.Equal(0f, GameObjectTool.GetAniTime(bone, "walk"));
            Assert.True(run.Logged("BoneGetAniTime不存在动画：walk"));

            GameObjectTool.SplitStringToVector("1|2.5|0", out x, out y, out z);
            Assert.Equal(new[] { 1f, 2.5f, 0f }, new[] { x, y, z });
            GameObjectTool.SplitStringToVector("1|2", out x, out y, out z);
            Assert.Equal(new[] { 0f, 0f, 0f }, new[] { x, y, z });
            float[] times;
            int count;
            GameObjectTool.SplitTime("1||3", out times, out count);
            Assert.Equal(new[] { 1f, 0f, 3f }, times);
            GameObjectTool.SplitTime("", out times, out count);
            Assert.Equal(1, count);
            GameObjectTool.CalMovePos(5, 200, 0, 0, 0, 10, out x, out z);
            Assert.Equal(new[] { 0f, 1f }, new[] { x, z });

            // The guide finger jumps to the origin and moves at 5 a second until it is on the target.
            var finger = new GameObject("Finger").AddComponent<GuideFingerMove>();
            GameObjectTool.GuideStartMove(finger.gameObject, 0, 0, 0, 10, 0, 0);
            StandIn.Step(30);
            Near(new Vector3(5, 0, 0), finger.transform.position, 0.2f);
            Assert.True(run.Until(() => !finger.mUpdate, 40));
            Assert.Equal(new Vector3(10, 0, 0), finger.transform.position);
        }
    }

}
