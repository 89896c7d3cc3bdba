/*
 * Checks that the fight's speed managers scale animations and particles that are already playing.
 * Also checks that the HUD text factory builds floating texts whose look comes from a font config
 * loaded from a bundle. The speed test sets speeds directly on AnimationManager and
 * ParticleSystemManager and reads the clip and simulation speeds back. The text test loads
 * MCFontConfig and starts the factory from Lua, then steps frames to follow each popup's scale,
 * rise, fade and reuse.
 */
using LuaFramework;
using UiEffect;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Playback speed; floating text and text styles.</summary>
public class SpeedAndTextTests
{
    [Fact]
    public void Playback_speed_scales_the_animations_and_particles_that_play()
    {
        using (var run = ComponentGame.Start())
        {
            var managers = new GameObject("FightSpeed");
            AnimationManager anims = managers.AddComponent<AnimationManager>();
            ParticleSystemManager particles = managers.AddComponent<ParticleSystemManager>();
            // An effect as the fight code makes one: its clips and particles already playing.
            var fx = new GameObject("Fx");
            var anim = fx.AddComponent<Animation>();
            anim.AddClip(new AnimationClip { name = "spin", wrapMode = WrapMode.Loop }, "spin");
            anim.Play("spin");
            var ps = fx.AddComponent<ParticleSystem>();
            ps.loop = true;
            ps.Play();
            fx.AddComponent<ParticleSystemHelper>();
            fx.AddComponent<AnimationHelper>();
            // An AnimationHelper on an object with no Animation is expected to be gone after a
            // frame.
            var still = new GameObject("NoAnimation").AddComponent<AnimationHelper>();

            anims.SetSpeed(2);
            particles.SetSpeed(2);
            Assert.Equal(2f, anim["spin"].speed);
            Assert.Equal(2f, ps.main.simulationSpeed);
            anims.SetSpeed(1);
            Assert.Equal(1f, anim["spin"].speed);
            // Speed 0 followed by 1 checks that a pause does not stick to the clip.
            anims.SetSpeed(0);
            anims.SetSpeed(1);
            Assert.Equal(1f, anim["spin"].speed);
            // After a pause the clips and particles run at speed 1 again; a step up is capped at double.
            particles.SetSpeed(0);
            particles.SetSpeed(1);
            Assert.Equal(1f, ps.main.simulationSpeed);
            particles.SetSpeed(5);
            Assert.Equal(2f, ps.main.simulationSpeed);
            // A condition that never holds makes Until run out its count, here one frame. Unity's
            // == null then reports the helper on the object with no Animation as destroyed.
            run.Until(() => false, 1);
            Assert.True(still == null);
        }
    }

    /// <summary>
    /// Three styles: 'plain' with no id; 'damage' with id 1, red with a black outline offset (2,
    /// -2); and 'gold' with id 2, a gradient in direction 1 and four colors. The asserts below show
    /// that the number passed to Create picks the style by m_ID.
    /// </summary>
    const string FontConfig = "MCFontConfig|MCFontConfig|{\"m_Configs\":["
        + "{\"m_Name\":\"plain\",\"m_FontColor\":{\"r\":1,\"g\":1,\"b\":1,\"a\":1},\"m_GradientColor\":[],\"m_OutlineEffectDistance\":{\"x\":1,\"y\":1}},"
        + "{\"m_Name\":\"damage\",\"m_ID\":1,\"m_FontColor\":{\"r\":1,\"g\":0,\"b\":0,\"a\":1},\"m_OutlineColor\":{\"r\":0,\"g\":0,\"b\":0,\"a\":1},\"m_HasOutline\":true,\"m_OutlineEffectDistance\":{\"x\":2,\"y\":-2},\"m_GradientColor\":[]},"
        + "{\"m_Name\":\"gold\",\"m_ID\":2,\"m_HasGradient\":true,\"m_GradientDir\":1,\"m_GradientColor\":[{\"r\":1,\"g\":1,\"b\":1,\"a\":1},{\"r\":1,\"g\":1,\"b\":1,\"a\":1},{\"r\":1,\"g\":1,\"b\":0,\"a\":1},{\"r\":1,\"g\":0.5,\"b\":0,\"a\":1}],\"m_OutlineEffectDistance\":{\"x\":1,\"y\":1}}]}";

    [Fact]
    public void Floating_texts_pop_rise_fade_and_are_recycled_in_their_text_styles()
    {
        using (var run = ComponentGame.Start())
        {
            // The bundle is registered before Hud.Start asks the config manager for
            // 'MCFontConfig'.
            ComponentGame.Bundle("config/mcfontconfig.unity3d", FontConfig);
            GameObject prefab = StandIn.MakeAsset("HUDText", false);
            prefab.AddComponent<Text>();
            prefab.AddComponent<SMFontColor>();
            var hud = new GameObject("RoleHUD").AddComponent<HUDTextFactory>();
            // Popups are made from this prefab, which carries the Text and SMFontColor that the
            // styles are applied to.
            hud.mPrefab = prefab.transform;
            ComponentGame.Lua("Hud", @"
Hud = {}
function Hud.Start(factory, config)
    config:AddConfigName('MCFontConfig')
    config:Init()
    factory:InitFactory()
end
function Hud.Hit(factory) factory:Create('-120', 1) end
function Hud.Gold(factory) factory:CreateGoldHUD('+100', 2) end");
            ComponentGame.Call("Hud", "Start", hud, AppFacade.Instance.GetManager<ConfigManager>(ManagerName.Config));

            ComponentGame.Call("Hud", "Hit", hud);
            Transform first = hud.transform.GetChild(0);
            Text text = first.GetComponent<Text>();
            Assert.Equal("-120", text.text);
            Assert.Equal(Color.red, text.color);
            BetterOutline outline = first.GetComponent<BetterOutline>();
            Assert.True(outline.enabled);
            Assert.Equal(new Vector2(2, -2), outline.effectDistance);
            // A new popup starts at scale zero, grows past 1.5 within 7 frames and settles at 1
            // within 10 more.
            Assert.Equal(Vector3.zero, first.localScale);
            run.Until(() => false, 7);
            Assert.True(first.localScale.x > 1.5f);
            run.Until(() => false, 10);
            Assert.Equal(Vector3.one, first.localScale);

            float y = ((RectTransform)first).anchoredPosition.y;
            ComponentGame.Call("Hud", "Gold", hud);
            Transform gold = hud.transform.GetChild(1);
            // Creating the gold popup pushes the older one up by 3.
            Assert.Equal(y + 3f, ((RectTransform)first).anchoredPosition.y, 3);
            Assert.Equal(Color.white, gold.GetComponent<Text>().color);
            GradientColor gradient = gold.GetComponent<GradientColor>();
            Assert.True(gradient.enabled);
            Assert.Equal(GradientColor.DIRECTION.Horizontal, gradient.direction);
            Assert.Equal(new Color(1, 0.5f, 0, 1), gradient.colorRight);
            // Style 2 shows white text under a horizontal gradient whose right color is the
            // config's fourth, at font size 16.
            Assert.Equal(16, gold.GetComponent<Text>().fontSize);

            run.Until(() => false, 30);
            // Thirty frames later the first popup is partly faded and has kept rising.
            Assert.True(text.color.a < 1f && text.color.a > 0f);
            Assert.True(((RectTransform)first).anchoredPosition.y > y + 3f);
            run.Until(() => !first.gameObject.activeSelf, 120);
            Assert.False(first.gameObject.activeSelf);
            // The next hit reuses the gold object instead of making a third child, and it takes
            // the damage style in place of its gold look.
            ComponentGame.Call("Hud", "Hit", hud);
            Assert.True(gold.gameObject.activeSelf);
            Assert.Equal("-120", gold.GetComponent<Text>().text);
            Assert.Equal(Color.red, gold.GetComponent<Text>().color);
            Assert.Equal(2, hud.transform.childCount);

            // Released popups stop at once; those made next, from the pool, run their own full time.
            run.Until(() => false, 45);
            GameObjectTool.ReleaseHUDText(hud.gameObject);
            ComponentGame.Call("Hud", "Hit", hud);
            ComponentGame.Call("Hud", "Hit", hud);
            run.Until(() => false, 70);
            // GetComponentsInChildren skips inactive objects, so two means both popups drawn from
            // the pool are still showing 70 frames later.
            Assert.Equal(2, hud.GetComponentsInChildren<Text>().Length);
            Assert.Empty(StandIn.Exceptions);
        }
    }
}
