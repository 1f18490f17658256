/*
 * Tests game UI, timers and pools by stepping time through Scene.Frames, 0.1 s per frame by
 * default, and asserting on logs, activity, colours and transforms. Each test starts from
 * Scene.New and builds components with serialized fields set before they wake. Log turns a list
 * entry into a UnityEvent. Prefab builds an inactive-parented prefab tagged with PoolObject, and
 * EffectPool builds on it a one-object ScriptablePool whose effect returns itself when disabled.
 * The DPI test restores the global Screen.dpi in a finally block.
 */
using System.Collections.Generic;
using DG.Tweening;
using DORROLIX.Reactive;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    /// <summary>
    /// Authored scale of the powerup rect: the animation is expected to collapse it to zero and
    /// grow it back to exactly this.
    /// </summary>
    private static readonly Vector3 s_authored = new Vector3(2, 2, 1);

    private static UnityEvent Log(List<string> a_log, string a_entry) => Scene.Event(() => a_log.Add(a_entry));

    private static GameObject Prefab(string a_name)
    {
        GameObject l_prefab = Scene.Prefab(a_name);
        // PoolObject is the tag the pool tests read back (Pool, Type) and whose Return the
        // effect's disable relay calls.
        l_prefab.AddComponent<PoolObject>();
        return l_prefab;
    }

    // One-object pool of an effect that switches off 0.3 s after enable; OnDisable returns it.
    private static ScriptablePool EffectPool()
    {
        var l_effect = Prefab("Effect");
        Scene.Add<TimedDisabler>(l_effect, "m_time", 0.3f);
        // Closes the loop: the timed disabler switches the effect off, and OnDisable then hands it
        // back to its pool.
        Scene.Add<DORROLIXOnDisable>(l_effect, "m_onDisable", Scene.Event(l_effect.GetComponent<PoolObject>().Return));
        var l_pool = Scene.Asset<ScriptablePool>("Type", Scene.Asset<PoolEnum>(), "Prefab", l_effect, "Count", 1);
        l_pool.Setup();
        return l_pool;
    }

    [Fact]
    public void TimerFiresOnceAfterItsTimeAndPausesStopsAndRetimes()
    {
        Scene.New();
        var l_log = new List<string>();
        // Timer set to 0.45 s. Three frames reach 0.3 s, the five paused frames add nothing, and
        // Continue plus one frame reaches 0.4 s, so it has not fired yet. The next frames cross
        // 0.45 s and it fires once.
        var l_timer = Scene.Add<MonoTimer>("m_time", 0.45f, "m_onDone", Log(l_log, "done"));
        l_timer.StartTimer();
        Scene.Frames(3);
        l_timer.PauseTimer();
        Scene.Frames(5);
        l_timer.Continue();
        Scene.Frames(1);
        Assert.Empty(l_log);
        Scene.Frames(4);
        Assert.Single(l_log);

        l_timer.StartTimer();
        Scene.Frames(4);
        // Stop discards the 0.4 s already run, so Continue starts from zero. Four frames (0.4 s)
        // do not fire, and the fifth (0.5 s) does.
        l_timer.StopTimer();
        l_timer.Continue();
        Scene.Frames(4);
        Assert.Single(l_log);
        Scene.Frames(1);
        Assert.Equal(2, l_log.Count);

        // Restarting with 0.15 s fires after two frames (0.2 s). The following StartTimer() with
        // no argument also fires after two frames, so it keeps 0.15 s rather than going back to
        // 0.45 s.
        l_timer.StartTimer(0.15f);
        Scene.Frames(2);
        l_timer.StartTimer();
        Scene.Frames(2);
        Assert.Equal(4, l_log.Count);
    }

    [Fact]
    public void RelaysRaiseOnStartAndOnDisable()
    {
        Scene.New();
        var l_log = new List<string>();
        var l_object = new GameObject("Relays");
        Scene.Add<OnStart>(l_object, "m_onStart", Log(l_log, "start"));
        Scene.Add<DORROLIXOnDisable>(l_object, "m_onDisable", Log(l_log, "disable"));
        // The frames let Start run; deactivating then raises the disable relay, so the log ends
        // with start before disable.
        Scene.Frames(2);
        l_object.SetActive(false);
        Assert.Equal(new[] { "start", "disable" }, l_log);
    }

    [Fact]
    public void TimedEffectSwitchesOffAfterEachEnableAndGoesBackToItsPool()
    {
        Scene.New();
        ScriptablePool l_pool = EffectPool();
        GameObject l_effect = l_pool.GetObject();
        for (int i = 0; i < 2; i++)
        {
            l_effect.SetActive(true);
            // The disabler is set to 0.3 s: the effect is still on after 0.2 s and off after 0.4
            // s. It is then back in the pool, and the loop checks that this holds for a second
            // enable too.
            Scene.Frames(2);
            Assert.True(l_effect.activeSelf);
            Scene.Frames(2);
            Assert.False(l_effect.activeSelf);
            Assert.Same(l_effect, l_pool.GetObject());
        }
    }

    [Fact]
    public void PoolNeverHandsOutOneObjectTwice()
    {
        Scene.New();
        ScriptablePool l_pool = EffectPool();
        // The pool holds one object, so the second request must not return the one already handed
        // out.
        Assert.NotSame(l_pool.GetObject(), l_pool.GetObject());
    }

    [Fact]
    public void PoolsSetUpByEnumGrowWhenEmptyAndTellSubscribers()
    {
        Scene.New();
        var l_prefab = Prefab("Spark");
        l_prefab.AddComponent<SpriteRenderer>();
        var l_type = Scene.Asset<PoolEnum>();
        var l_pool = Scene.Asset<ScriptablePool>("Type", l_type, "Prefab", l_prefab, "Count", 2);
        var l_manager = Scene.Asset<ScriptablePoolManager>("m_scriptablePools", new List<ScriptablePool> { l_pool });
        var l_created = new List<GameObject>();
        // Subscribes to the pool's OnCreate, which is expected to report only objects made by
        // growth, not the initial Count.
        var l_subscription = new ScriptablePoolSubscriber.SubscribePool { OnCreate = new GameObjectEvent(), Pools = { l_pool } };
        l_subscription.OnCreate.AddListener(l_created.Add);
        Scene.Add<ScriptablePoolSubscriber>("m_pools", new List<ScriptablePoolSubscriber.SubscribePool> { l_subscription });

        l_manager.Initialize();
        Scene.Frames(1);
        // Both initial objects come out distinct and inactive, and each is tagged with its pool
        // and type.
        GameObject l_first = l_manager.GetObject(l_type);
        Assert.NotSame(l_first, l_manager.GetObject(l_type));
        Assert.False(l_first.activeSelf);
        var l_tag = l_first.GetComponent<PoolObject>();
        Assert.True(l_tag.Pool == l_pool && l_tag.Type == l_type);
        Assert.Empty(l_created);

        // The third request exceeds Count 2 and grows the pool. OnCreate reports the new object,
        // which comes back active with true, while default requests give inactive objects.
        SpriteRenderer l_grown = l_manager.GetObject<SpriteRenderer>(l_type, true);
        Assert.Equal(new[] { l_grown.gameObject }, l_created);
        Assert.True(l_grown.gameObject.activeSelf);
        // An enum with no registered pool yields null.
        Assert.Null(l_manager.GetObject(Scene.Asset<PoolEnum>()));

        // A returned object is handed out again on the next request, still inactive.
        l_pool.Return(l_first);
        Assert.Same(l_first, l_manager.GetObject<SpriteRenderer>(l_type).gameObject);
        Assert.False(l_first.activeSelf);
    }

    [Fact]
    public void TextPartsWriteValuesWithAffixesAndMultiplier()
    {
        Scene.New();
        var l_label = Scene.Add<TextMeshProUGUI>();
        var l_setter = Scene.Add<MonoTextSetter>("m_text", l_label, "m_Before", "x", "m_After", " pts");
        var l_strings = new StringUnityEvent();
        l_strings.AddListener(l_setter.SetText);
        // Each converter formats its number and passes the string to the setter, which wraps it as
        // "x" + value + " pts".
        Scene.Add<IntConverter>("m_unityEvent", l_strings).TakeInt(42);
        Assert.Equal("x42 pts", l_label.text);
        Scene.Add<FloatConverter>("m_unityEvent", l_strings).TakeFloat(2.5f);
        Assert.Equal("x2.5 pts", l_label.text);

        var l_multiplier = Scene.Asset<DORROLIXReactiveFloat>();
        Scene.Add<ScoreMultiplierGUI>("m_scoreMultiplier", l_multiplier, "m_text", l_label);
        // A multiplier of 0 or 1 shows empty text; at 2 the text shows the sprite tag and "x2".
        Scene.Frames(1);
        Assert.Equal(string.Empty, l_label.text);
        l_multiplier.Value = 2f;
        Assert.Equal("<sprite=0>POINTS x2", l_label.text);
        l_multiplier.Value = 1f;
        Assert.Equal(string.Empty, l_label.text);
    }

    [Fact]
    public void TogglesAndColourPartsFollowTheirValues()
    {
        Scene.New();
        var l_sound = Scene.Asset<DORROLIXReactiveBool>();
        l_sound.Value = true;
        GameObject l_on = new GameObject("On"), l_off = new GameObject("Off");
        var l_toggle = Scene.Add<SoundToggle>("m_onSprite", l_on, "m_offSprite", l_off, "m_toggleValue", l_sound);
        // The first frame shows the on object for true. Toggle flips the bool and swaps which
        // object is active.
        Scene.Frames(1);
        Assert.True(l_on.activeSelf && !l_off.activeSelf);
        l_toggle.Toggle();
        Assert.False(l_sound.Value);
        Assert.True(!l_on.activeSelf && l_off.activeSelf);

        var l_image = Scene.Add<Image>();
        Color l_green = new Color(0, 1, 0), l_red = new Color(1, 0, 0);
        var l_lerper = Scene.Add<ColorLerper>("m_image", l_image, "m_startColor", l_green, "m_endColor", l_red,
            "m_max", Scene.Asset<DORROLIXReadOnlyInt>("m_value", 10));
        // The lerp runs from end to start colour as the value rises: 0 gives red and the max of 10
        // gives green.
        l_lerper.Lerp(0);
        Assert.Equal(l_red, l_image.color);
        l_lerper.Lerp(10);
        Assert.Equal(l_green, l_image.color);

        // The seed fixes the sequence, and twenty re-enables are expected to hit every listed
        // sprite and colour.
        Random.InitState(7);
        var l_sprites = new List<Sprite> { new Sprite(), new Sprite() };
        var l_colors = new List<Color> { l_green, l_red };
        var l_renderer = Scene.Add<SpriteRenderer>();
        Scene.Add<RandomSpriteOnEnable>(l_renderer.gameObject, "m_sprites", l_sprites, "m_setSprite", l_renderer);
        Scene.Add<RandomSpriteColorOnEnable>(l_renderer.gameObject, "m_colors", l_colors, "m_sprite", l_renderer);
        var l_seenSprites = new HashSet<Sprite>();
        var l_seenColors = new HashSet<Color>();
        for (int i = 0; i < 20; i++)
        {
            l_renderer.gameObject.SetActive(false);
            l_renderer.gameObject.SetActive(true);
            l_seenSprites.Add(l_renderer.sprite);
            l_seenColors.Add(l_renderer.color);
        }
        Assert.True(l_seenSprites.SetEquals(l_sprites));
        Assert.True(l_seenColors.SetEquals(l_colors));
    }

    [Fact]
    public void BlinkLoopsAlphaAndRewindsWhileDisabled()
    {
        Scene.New();
        var l_image = Scene.Add<Image>();
        var l_blink = Scene.Add<BlinkAnimation>(l_image.gameObject, "m_image", l_image, "m_interval", 0.2f, "m_startAlpha", 0.2f, "m_endAlpha", 1f);
        Assert.Equal(0.2f, l_image.color.a);
        // Interval 0.2 s from alpha 0.2 to 1: two frames reach 1, two more bring it back to 0.2,
        // and one more lands halfway at 0.6.
        Scene.Frames(2);
        Assert.Equal(1f, l_image.color.a, 3);
        Scene.Frames(2);
        Assert.Equal(0.2f, l_image.color.a, 3);
        Scene.Frames(1);
        Assert.Equal(0.6f, l_image.color.a, 3);

        // While disabled, the blink rewinds to the start alpha and does not advance. After
        // re-enabling, one frame gives 0.6 again.
        l_blink.gameObject.SetActive(false);
        Scene.Frames(2);
        Assert.Equal(0.2f, l_image.color.a, 3);
        l_blink.gameObject.SetActive(true);
        Scene.Frames(1);
        Assert.Equal(0.6f, l_image.color.a, 3);
    }

    [Fact]
    public void PowerupUIStartsCollapsedThenShowsAndHidesWithEvents()
    {
        Scene.New();
        var l_log = new List<string>();
        var l_rect = new GameObject("Powerup").AddComponent<RectTransform>();
        l_rect.localScale = s_authored;
        var l_animation = Scene.Add<PowerupUIAnimation>(l_rect.gameObject, "m_transform", l_rect, "m_animationMoveTime", 0.2f,
            "m_inEase", Ease.Linear, "m_outEase", Ease.InElastic, "m_onShowDone", Log(l_log, "shown"), "m_onHideDone", Log(l_log, "hidden"));
        // The first frame collapses the authored scale to zero.
        Scene.Frames(1);
        Assert.Equal(Vector3.zero, l_rect.localScale);

        l_animation.Show();
        // With a linear ease over 0.2 s, one frame reaches half scale; the second completes it and
        // raises "shown".
        Scene.Frames(1);
        Assert.Empty(l_log);
        Assert.Equal(s_authored * 0.5f, l_rect.localScale);
        Scene.Frames(1);
        Assert.Equal(new[] { "shown" }, l_log);
        Assert.Equal(s_authored, l_rect.localScale);

        l_animation.Hide();
        // Hiding takes two frames to return to zero and then logs "hidden".
        Scene.Frames(2);
        Assert.Equal(new[] { "shown", "hidden" }, l_log);
        Assert.Equal(Vector3.zero, l_rect.localScale);
    }

    [Fact]
    public void CameraFitsWantedWidthAndDragThresholdFollowsDpi()
    {
        Scene.New();
        float l_dpi = Screen.dpi;
        try
        {
            var l_camera = Scene.Add<Camera>();
            Scene.Add<CameraScaler>("m_orthoCamera", l_camera, "m_wantedWidth", 6f);
            var l_events = Scene.Add<EventSystem>();
            Scene.Add<DragThresholdAdapter>();
            Screen.dpi = 480f;
            Scene.Frames(1);
            // orthographicSize is set so that the visible width, 2 * size * aspect, equals the
            // wanted 6.
            Assert.Equal(6f, 2f * l_camera.orthographicSize * Screen.width / Screen.height, 3);
            // At 480 dpi the threshold is expected to be 30; with a fresh EventSystem and adapter
            // at 80 dpi it is expected to be 10.
            Assert.Equal(30, l_events.pixelDragThreshold);

            l_events = Scene.Add<EventSystem>();
            Scene.Add<DragThresholdAdapter>();
            Screen.dpi = 80f;
            Scene.Frames(1);
            Assert.Equal(10, l_events.pixelDragThreshold);
        }
        finally
        {
            Screen.dpi = l_dpi;
        }
    }

    [Fact]
    public void SpySitsAtTheWorldPointOfItsRectOnScreen()
    {
        Scene.New();
        Scene.Add<Camera>();
        // Assumes a view 10 world units tall (2 * 5) spread over Screen.height pixels, giving
        // world units per pixel.
        float l_unit = 2f * 5f / Screen.height;
        var l_rect = new GameObject("Spy").AddComponent<RectTransform>();
        // The rect sits 60 px right of and 30 px below the screen centre, so the target should
        // land at 60 * unit and -30 * unit, at z 3.
        l_rect.position = new Vector3(Screen.width * 0.5f + 60f, Screen.height * 0.5f - 30f, 0f);
        var l_target = new GameObject("Target").transform;
        Scene.Add<SpyPosititonSetter>("m_spy", l_rect, "m_transform", l_target);
        Scene.Frames(1);
        Assert.Equal(60f * l_unit, l_target.position.x, 3);
        Assert.Equal(-30f * l_unit, l_target.position.y, 3);
        Assert.Equal(3f, l_target.position.z);
    }
}
