/*
 * Exercises the game's tools one at a time, each inside a run from ComponentGame.Start: random
 * number generators, the step timer, the Lua class-name mapping file, the UI code generator, depth
 * sorting of effects and the hot-update label. Several tests build GameObjects by hand and then
 * let frames pass with Frames so component updates run. Where Lua is involved, the test runs a Lua
 * chunk and checks the lines it prints through run.Logged.
 */
using System.IO;
using System.Text;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ComponentGame;

/// <summary>The tools.</summary>
public class ToolTests
{
    [Fact]
    public void Rand_is_the_Mersenne_Twister_and_Random_gives_1_to_max()
    {
        // 5489 is the default MT19937 seed, and 3499211612 and 581869302 are its first two
        // outputs.
        Rand.Init(5489);
        Assert.Equal(3499211612u, Rand.Next());
        Assert.Equal(581869302u, Rand.Next());
        Rand.Init(5489);
        // Random(max) is next % max + 1: 3499211612 % 6 = 2, giving 3. The loop checks that every
        // result for max 3 stays in 1..3.
        Assert.Equal((int)(3499211612u % 6) + 1, Rand.Random(6));
        for (int i = 0; i < 1000; i++)
        {
            int r = Rand.Random(3);
            Assert.InRange(r, 1, 3);
        }
    }

    [Fact]
    public void RandomUtil_keeps_one_sequence_a_seed_and_restarts_it_when_made_again()
    {
        using (var run = Start())
        {
            RandomUtil.CreateRandom(7);
            var expected = new System.Random(7);
            // Seed 7's sequence matches System.Random(7) through Next(), Next(max) and Next(min,
            // max) in turn.
            Assert.Equal(expected.Next(), RandomUtil.Next(7));
            Assert.Equal(expected.Next(10), RandomUtil.Next(7, 10));
            Assert.Equal(expected.Next(5, 9), RandomUtil.Next(7, 5, 9));
            // Creating seed 7 again restarts its sequence from the first value.
            RandomUtil.CreateRandom(7);
            Assert.Equal(new System.Random(7).Next(), RandomUtil.Next(7));
            // An unknown seed logs a message and still returns the first value of a new
            // System.Random for that seed.
            Assert.Equal(new System.Random(99).Next(), RandomUtil.Next(99));
            Assert.True(run.Logged("当前不存在这个随机种子:99"));
        }
    }

    [Fact]
    public void PerformanceTool_times_the_steps_of_an_operation_and_prints_them()
    {
        using (var run = Start())
        {
            string name = PerformanceTool.Start("LoadFight");
            Assert.StartsWith("LoadFight", name);
            PerformanceTool.Step(name);
            PerformanceTool.Step(name);
            // End removes the entry, so the later Step on the same name throws
            // KeyNotFoundException. Print takes the base name, not the one Start returned.
            PerformanceTool.End(name);
            PerformanceTool.Print("LoadFight");
            Assert.True(run.Logged("耗时1(毫秒):"));
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => PerformanceTool.Step(name));
        }
    }

    [Fact]
    public void ClassNameMappingManager_reads_its_encrypted_mapping_file_for_Lua()
    {
        using (var run = Start())
        {
            byte[] file = Encoding.UTF8.GetBytes("LuaBehaviour a1b\nSoundManager c2d\n");
            // XOREncryptionData changes the array in place, so the bytes written are the encrypted
            // form that ReadNameMappingFile must decrypt.
            Util.XOREncryptionData(file, "ENCRYPTION_KEY_PLACEHOLDER");
            File.WriteAllBytes(Util.DataPath + "com_example_app.data", file);
            Lua("Mapping", @"
local mgr = ClassNameMappingManager.Instance
mgr:Clear()
mgr:ReadNameMappingFile()
print('Mapping', mgr:GetClassMappingName('SoundManager', nil))
print('Mapping', mgr:GetClassMappingName('Main', nil))");
            // A mapped class gives true and its short name; an unmapped one, Main, gives false and
            // an empty name.
            Assert.True(run.Logged("[Lua] Mapping\ttrue\tc2d"));
            Assert.True(run.Logged("[Lua] Mapping\tfalse\t"));
        }
    }

    [Fact]
    public void CreateUICodeAuto_writes_the_CSharp_and_the_Lua_binding_of_the_underscore_widgets()
    {
        using (var run = Start())
        {
            var root = new GameObject("ShopPanel");
            var bg = new GameObject("Bg");
            bg.transform.SetParent(root.transform, false);
            // Only children whose names start with an underscore become fields. Bg becomes a node
            // because it holds such children, and Deco, with no underscore, is left out.
            foreach (string n in new[] { "_imgIcon", "_imgLine", "_btnOk" })
                new GameObject(n).AddComponent<Image>().transform.SetParent(bg.transform, false);
            new GameObject("_txtTitle").AddComponent<Text>().transform.SetParent(bg.transform, false);
            bg.transform.Find("_btnOk").gameObject.AddComponent<Button>();
            new GameObject("_tgSound").AddComponent<Toggle>().transform.SetParent(bg.transform, false);
            new GameObject("_txtGold").AddComponent<Text>().transform.SetParent(root.transform, false);
            new GameObject("Deco").AddComponent<Image>().transform.SetParent(root.transform, false);
            string dir = Util.DataPath + "Lua/Test/";
            Directory.CreateDirectory(dir);
            string cwd = Directory.GetCurrentDirectory();
            // The generator runs from the run's working folder, and the finally block restores the
            // old directory even if generation throws.
            Directory.SetCurrentDirectory(run.WorkDir);
            try
            {
                CreateUICodeAuto.CreateAutoClass(enCreateCodeType.CSharpCode, dir, root.transform, "ShopPanel");
                CreateUICodeAuto.CreateAutoClass(enCreateCodeType.LuaCode, dir, root.transform, "ShopPanel");
            }
            finally { Directory.SetCurrentDirectory(cwd); }

            string cs = File.ReadAllText(dir + "ShopPanel.cs");
            Assert.Contains("GameObject Bg = gameObject.transform.FindChild(\"Bg\").gameObject;", cs);
            Assert.Contains("m_imgIcon = Bg.transform.FindChild(\"_imgIcon\").GetComponent<Image>();", cs);
            Assert.Contains("m_txtGold = gameObject.transform.FindChild(\"_txtGold\").GetComponent<Text>();", cs);
            Assert.DoesNotContain("Deco", cs);
            AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua).DoFile("Test/ShopPanel");
            // Stubs the lookups the generated Lua calls. PanleFindChild returns the path itself,
            // so each field ends up holding its path, and the fake behaviour prints the clicks it
            // is given.
            Lua("Generated", @"
function PanleFindChild(root, path) return path end
function PanleFindChildComponent(root, path, kind) print('Generated.Toggle', root, path, kind) return { isOn = true } end
local behaviour = { AddClick = function(self, go, handler) print('Generated.AddClick', go, type(handler)) end, AddToggle = function() end }
ShopPanel.Awake({ transform = { GetComponent = function() return behaviour end } })
print('Generated.Fields', ShopPanel.Bg, ShopPanel._imgIcon, ShopPanel._txtGold)");
            Assert.True(run.Logged("[Lua] Generated.AddClick\t_btnOk\tfunction"));
            Assert.True(run.Logged("[Lua] Generated.Fields\tBg\t_imgIcon\t_txtGold"));
            // A toggle inside a node folder is looked up through that node's field.
            Assert.True(run.Logged("[Lua] Generated.Toggle\tBg\t_tgSound\tToggle"));
        }
    }

    [Fact]
    public void AutoSortEffect_spreads_its_children_in_depth_and_skips_the_sheltered()
    {
        using (var run = Start())
        {
            var root = new GameObject("Head").AddComponent<AutoSortEffect>();
            root.needShelter = new[] { "Halo" };
            foreach (string n in new[] { "fx1", "FightRoleUIPanel", "fx2", "Halo", "fx3", "fx4" })
            {
                var c = new GameObject(n);
                c.transform.SetParent(root.transform, false);
                c.transform.localPosition = new Vector3(1, 2, 9);
            }
            // One frame lets AutoSortEffect sort its children.
            Frames(run, 1);
            System.Func<string, float> z = n => root.transform.Find(n).localPosition.z;
            // Unsheltered children alternate around zero in order, 0, -1, 1, -2, while x and y are
            // kept. Halo, named in needShelter, and FightRoleUIPanel keep their z of 9.
            Assert.Equal(new[] { 0f, -1f, 1f, -2f }, new[] { z("fx1"), z("fx2"), z("fx3"), z("fx4") });
            Assert.Equal(9f, z("Halo"));
            Assert.Equal(9f, z("FightRoleUIPanel"));
            Assert.Equal(new Vector3(1, 2, 0), root.transform.Find("fx1").localPosition);
        }
    }

    [Fact]
    public void HotUpdate_labels_a_hot_update_test_package()
    {
        using (var run = Start())
        {
            new GameObject("HotUpdate").AddComponent<HotUpdate>().fontSize = 30;
            // Two frames let the label be drawn; GUI.shown collects the drawn text and the label
            // skin takes the component's fontSize.
            Frames(run, 2);
            Assert.Contains("热更测试包", GUI.shown);
            Assert.Equal(30, GUI.skin.label.fontSize);
        }
    }
}
