/*
 * Drives a cutscene logic component inside a running game harness: Lua handler tables and asset
 * bundles are registered first, then the scene's root objects are built, and loading the models
 * fills the component's object array. The main test sends command strings and checks the dialogue
 * text, visibility, animation, lighting, time scale, movement, delay and scene loading, then
 * checks that skip and exit reach Lua. The other tests check that missing bundles end the cutscene
 * only once, and that malformed commands are logged instead of run.
 */
using System.Globalization;
using LuaFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Cutscenes: XUMU_AniEvent, its commands, XuMuUI.</summary>
public class CutsceneTests
{
    /// <summary>
    /// Lua globals the cutscene calls; each prints its own name, so a call shows in the log as
    /// "[Lua] Name.Method", and GetText returns "line " plus the id.
    /// </summary>
    const string Handlers = @"
LoadingPanel = { Show = function() print('LoadingPanel.Show') end, Close = function() print('LoadingPanel.Close') end }
TranslateTool = { GetText = function(id) return 'line ' .. id end }
NewbiePanel = { OnXuMuFinish = function() print('NewbiePanel.OnXuMuFinish') end }
SceneGuideManager = { OnSceneEnd = function() print('SceneGuideManager.OnSceneEnd') end }
AnimJuQingManager = { OnSceneEnd = function() print('AnimJuQingManager.OnSceneEnd') end }";

    /// <summary>The cutscene scene's roots: the overlay, the camera, a scene model and the logic
    /// object whose animation events send the commands.</summary>
    static XUMU_AniEvent BuildScene()
    {
        // These roots are made outside the Build callback, so they already exist when the logic
        // object is built.
        StandIn.MakePlaceholder("XuMuUI").AddComponent<XuMuUI>();
        StandIn.MakePlaceholder("XuMu01_Camera").AddComponent<Camera>();
        StandIn.MakePlaceholder("Ground");
        return StandIn.Build(() =>
        {
            var ev = StandIn.MakePlaceholder("logic").AddComponent<XUMU_AniEvent>();
            // Parallel arrays indexed by model: entry 0 is Hero at (1,0,0) playing idle, entry 1
            // has no animation, and entry 2 starts hidden because its ShowFalg is false.
            ev.ModeName = new[] { "Hero", "Fire_Effect", "Ground_Scene" };
            ev.Pos = new[] { new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0) };
            ev.Rotation = new Vector3[3];
            ev.Scale = new[] { Vector3.one, Vector3.one, Vector3.one };
            ev.Ani = new[] { "idle", "", "wave" };
            ev.ShowFalg = new[] { true, true, false };
            ev.Dialogue = new[] { "11", "12" };
            ev.m_CenterContent = new[] { "centre 0", "centre 1" };
            ev.AllObject = new GameObject[3];
            return ev;
        });
    }

    [Fact]
    public void Cutscene_loads_its_models_and_runs_its_commands_in_time()
    {
        // The culture is saved so it can be set back after the run.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // A device whose locale writes decimals with a comma: the commands' decimals keep the dot.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        using (var run = ComponentGame.Start())
        {
            ComponentGame.Lua("Cutscene", Handlers);
            ComponentGame.Bundle("role/hero.unity3d", "Hero");
            ComponentGame.Bundle("effect/fire.unity3d", "Fire");
            XUMU_AniEvent ev = BuildScene();
            Assert.True(run.Logged("[Lua] LoadingPanel.Close"));
            Assert.Equal(new[] { "Hero(Clone)", "Fire(Clone)", "Ground" }, System.Array.ConvertAll(ev.AllObject, o => o.name));
            Assert.Equal(new Vector3(1, 0, 0), ev.AllObject[0].transform.position);
            Assert.True(ev.AllObject[0].GetComponent<Animation>().IsPlaying("idle"));
            Assert.False(ev.AllObject[2].activeSelf);

            // A command is a verb followed by comma-separated arguments, here a dialogue index and
            // a yes/no visibility flag.
            ev.Commond("UI,1,yes");
            Transform ui = GameObject.Find("XuMuUI").transform;
            Assert.Equal("line 12", ui.Find("Bottom/Text").GetComponent<Text>().text);
            Assert.True(ui.Find("Bottom").gameObject.activeSelf);
            // The extra "centre" argument takes its text from m_CenterContent, so index 0 gives
            // "centre 0" in the Center panel.
            ev.Commond("UI,0,yes,centre");
            Assert.Equal("centre 0", ui.Find("Center/Text").GetComponent<Text>().text);
            ev.Commond("Active,2,yes");
            Assert.True(ev.AllObject[2].activeSelf);
            ev.Commond("playAni,0,idle");
            Assert.True(ev.AllObject[0].GetComponent<Animation>().IsPlaying("idle"));
            ev.Commond("playAni,0,attack,Once,1");
            Assert.True(ev.AllObject[0].GetComponent<Animation>().IsPlaying("attack"));
            ev.Commond("Light,no");
            Assert.Equal(new Color(0.09f, 0.09f, 0.14f), RenderSettings.ambientLight);

            // Moves model 0 to 1|0|6 over 2 with rotation 0|90|0; the vectors are pipe-separated
            // so they don't clash with the command's commas.
            ev.Commond("Move,0,1|0|6,2,0|90|0");
            ev.Commond("Slow,yes,0.5");
            Assert.Equal(0.5f, Time.timeScale);
            // The wait bound of 120 covers the return from the 0.5 slow-down to a time scale of 1.
            ev.Commond("Time,0.2,1,2");
            run.Until(() => Time.timeScale == 1f, 120);
            Assert.Equal(1f, Time.timeScale);
            run.Until(() => ev.AllObject[0].transform.localPosition.z == 6f, 120);
            Assert.Equal(new Vector3(1, 0, 6), ev.AllObject[0].transform.localPosition);

            // Delay sets the current animation's speed to 0 at once, then sets it back to 1 later.
            ev.Commond("Delay,1");
            Assert.Equal(0f, ev.AllObject[0].GetComponent<Animation>()["attack"].speed);
            run.Until(() => ev.AllObject[0].GetComponent<Animation>()["attack"].speed == 1f, 60);
            Assert.Equal(1f, ev.AllObject[0].GetComponent<Animation>()["attack"].speed);

            ComponentGame.Bundle("xumu02.unity3d", "Assets/Scenes/XuMu02.unity");
            bool loaded = false;
            // The hook marks the load when XuMu02 is built from its bundle.
            StandIn.SceneBuilders["XuMu02"] = scene => loaded = true;
            ev.Commond("Scene,XuMu02");
            Assert.True(run.Until(() => loaded, 5));

            // Skip reaches SceneGuideManager.OnSceneEnd, while Exit reaches
            // NewbiePanel.OnXuMuFinish and hides the overlay.
            ui.Find("Top/Skip").GetComponent<Button>().onClick.Invoke();
            Assert.True(run.Logged("[Lua] SceneGuideManager.OnSceneEnd"));
            ev.Commond("Exit");
            Assert.True(run.Logged("[Lua] NewbiePanel.OnXuMuFinish"));
            Assert.False(ui.gameObject.activeSelf);
            Assert.Empty(StandIn.Exceptions);
        }
        // Restores the culture saved before the run.
        CultureInfo.CurrentCulture = culture;
    }

    [Fact]
    public void Models_that_fail_to_load_end_the_cutscene_once()
    {
        using (var run = ComponentGame.Start())
        {
            ComponentGame.Lua("Cutscene", Handlers);
            // No bundles are registered, so model loading fails, and the finish handler must be
            // logged exactly once.
            BuildScene();
            Assert.Equal(1, ComponentGame.Count(run, "[Lua] NewbiePanel.OnXuMuFinish"));
        }
    }

    [Fact]
    public void A_bad_command_string_is_refused_and_logged()
    {
        using (var run = ComponentGame.Start())
        {
            ComponentGame.Lua("Cutscene", Handlers);
            ComponentGame.Bundle("role/hero.unity3d", "Hero");
            ComponentGame.Bundle("effect/fire.unity3d", "Fire");
            XUMU_AniEvent ev = BuildScene();
            // The first command has an unknown verb, and the next two use model index 7, but there
            // are only three models; each is logged as its own text followed by a fixed suffix.
            ev.Commond("Fly,0");
            Assert.True(run.Logged("Fly,0命令无效"));
            ev.Commond("stopAni,7,idle");
            Assert.True(run.Logged("stopAni,7,idle命令无效"));
            ev.Commond("Move,7,1|0|6,2,0|0|0");
            Assert.True(run.Logged("Move,7,1|0|6,2,0|0|0命令无效"));
        }
    }
}
