using System;
using System.Collections.Generic;
using DORROLIX.Reactive;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Plays the engine's part: builds what the game's scene holds, wires it as the inspector would,
/// presses play, swipes at falling items as a player would, and prints what happens.
/// </summary>
public static class Program
{
    private const int ITEM_LAYER = 8;
    private const float FRAME = 1.0f / 30.0f;

    private static readonly List<string> s_kinds = new List<string>();

    public static void Main()
    {
        UnityEngine.Random.InitState(2024);

        // Shared values and events (the scene's assets).
        var l_moveSpeed = Asset<DORROLIXReactiveFloat>();
        var l_dropRate = Asset<DORROLIXReactiveFloat>();
        var l_multiplier = Asset<DORROLIXReactiveFloat>();
        var l_score = Asset<DORROLIXReactiveInt>();
        var l_highScore = Asset<DORROLIXReactiveInt>();
        var l_health = Asset<DORROLIXReactiveInt>();
        var l_onStart = Asset<DORROLIXGameEvent>();
        var l_onGameOver = Asset<DORROLIXGameEvent>();
        var l_onHealthLoss = Asset<DORROLIXGameEvent>();
        var l_onCapReached = Asset<DORROLIXGameEvent>();
        var l_onSlowDown = Asset<DORROLIXGameEvent>();
        var l_onAddScore = Asset<DORROLIXReadOnlyIntEvent>();
        var l_onHealthAdjust = Asset<DORROLIXReadOnlyIntEvent>();
        var l_onMultiplier = Asset<ScoreMultiplierDataEvent>();
        var l_onDeflected = Asset<ThrowItemEvent>();
        var l_onLanded = Asset<ThrowItemEvent>();
        var l_onFlewOff = Asset<ThrowItemEvent>();
        var l_falling = Asset<DORROLIXTransformCollection>();
        var l_ten = Asset<DORROLIXReadOnlyInt>("m_value", 10);
        var l_lifeUp = Asset<DORROLIXReadOnlyInt>("m_value", 1);
        var l_lifeDown = Asset<DORROLIXReadOnlyInt>("m_value", -1);

        // Effects, each back in its pool a moment after it shows.
        var l_prefabs = new GameObject("Prefabs");
        l_prefabs.SetActive(false);
        var l_effect = new GameObject("Effect");
        l_effect.transform.SetParent(l_prefabs.transform);
        PoolObject l_poolObject = l_effect.AddComponent<PoolObject>();
        Add<TimedDisabler>(l_effect, "m_time", 0.3f);
        Add<DORROLIXOnDisable>(l_effect, "m_onDisable", Event(l_poolObject.Return));
        var l_deflectEffect = Asset<PoolEnum>();
        var l_swipeEffect = Asset<PoolEnum>();
        var l_destroyEffect = Asset<PoolEnum>();
        var l_effects = Asset<ScriptablePoolManager>("m_scriptablePools", new List<ScriptablePool>
        {
            Asset<ScriptablePool>("Type", l_deflectEffect, "Prefab", l_effect, "Count", 4),
            Asset<ScriptablePool>("Type", l_swipeEffect, "Prefab", l_effect, "Count", 4),
            Asset<ScriptablePool>("Type", l_destroyEffect, "Prefab", l_effect, "Count", 4),
        });

        // The items: what deflecting one or letting it land does.
        DORROLIXFloatReference l_deflectSpeed = Set(new DORROLIXFloatReference(), "m_default", 12.0f);
        var l_multiplierData = Asset<ScoreMultiplierData>("Time", 6.0f, "Multiplier", 2.0f);
        Poolhandler Items(string a_name, UnityAction a_onDeflect, UnityAction a_onLand)
        {
            var l_item = new GameObject(a_name) { layer = ITEM_LAYER };
            l_item.transform.SetParent(l_prefabs.transform);
            l_item.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            Add<DORROLIXTransformItem>(l_item, "m_collection", l_falling);
            Add<ThrowItem>(l_item, "m_moveSpeed", l_moveSpeed, "m_deflectMoveSpeed", l_deflectSpeed, "m_poolManager", l_effects,
                "m_destroyEffect", l_destroyEffect, "m_onDeflect", Event(a_onDeflect), "m_onLand", Event(a_onLand));
            var l_kind = Asset<ScriptableEnum>();
            l_kind.name = a_name;
            s_kinds.Add(a_name);
            return Set(new Poolhandler(), "Pairs", new List<DropItemPair> { Asset<DropItemPair>("Prefab", l_item, "Enum", l_kind) });
        }
        Poolhandler l_good = Items("Star", () => l_onAddScore.OnNext(l_ten), () => l_onHealthAdjust.OnNext(l_lifeDown));
        Poolhandler l_bad = Items("Bomb", () => l_onHealthAdjust.OnNext(l_lifeDown), () => { });
        Poolhandler l_lives = Items("Heart", () => l_onHealthAdjust.OnNext(l_lifeUp), () => { });
        Poolhandler l_multipliers = Items("Double", () => l_onMultiplier.OnNext(l_multiplierData), () => { });
        Poolhandler l_slowDowns = Items("Clock", l_onSlowDown.OnNext, () => { });

        // The scene's objects.
        var l_camera = Add<Camera>();
        l_camera.transform.position = new Vector3(0.0f, 0.0f, -10.0f);
        Add<CameraScaler>("m_orthoCamera", l_camera, "m_wantedWidth", 6.0f);
        var l_scoreKeeper = Asset<Score>("m_score", l_score, "m_highScore", l_highScore, "m_highScoreMultiplier", l_multiplier,
            "m_newHighScore", Asset<IntEvent>(), "m_onAddScore", l_onAddScore, "m_gameOverEvent", l_onGameOver,
            "m_scoreCollectActiveEvent", Asset<BoolEvent>());
        Add<ScriptableInitializer>("m_toInit", new List<ScriptableInitializeable> { l_effects, l_scoreKeeper });
        var l_dropper = Add<DropitemSpawner>("m_good", l_good, "m_bad", l_bad, "m_lives", l_lives, "m_multipiers", l_multipliers, "m_timeSlowdown", l_slowDowns);
        l_dropper.transform.position = new Vector3(0.0f, 5.0f, 0.0f);
        var l_slider = new PercentSlider();
        string[] l_bands = { "bad", "good", "life", "multiplier", "slowdown" };
        float[] l_percents = { 0.2f, 0.8f, 0.87f, 0.94f, 1.01f };
        for (int i = 0; i < l_bands.Length; i++)
        {
            l_slider.Parts.Add(new Part { Name = l_bands[i], Percent = l_percents[i] });
        }
        var l_spawner = Add<Spawner>("m_percentSlider", l_slider, "m_spawnRandomBad", Event(l_dropper.SpawnRandomBad),
            "m_spawnRandomGood", Event(l_dropper.SpawnRandomGood), "m_spawnRandomLife", Event(l_dropper.SpawnRandomLife),
            "m_spawnRandomMultiplier", Event(l_dropper.SpawnRandomMultipier), "m_spawnRandomTimeSlowdown", Event(l_dropper.SpawnRandomSlowDown));
        var l_progression = Add<Progression>("m_moveSpeed", l_moveSpeed, "m_droprate", l_dropRate, "m_onCapReached", l_onCapReached,
            "m_moveSpeedCurve", new AnimationCurve(new Keyframe(0.0f, 4.0f), new Keyframe(40.0f, 8.0f)),
            "m_moveDropRateCurve", new AnimationCurve(new Keyframe(0.0f, 1.0f), new Keyframe(40.0f, 0.3f)));
        Add<FloatMonoObserver>("m_implementer", l_dropRate, "m_response", Event<FloatUnityEvent, float>(l_spawner.OnDropRateValueChanged));
        var l_powerups = Add<PowerupManager>("m_scoreMultiplier", l_multiplier, "m_slowDownFraction", Asset<DORROLIXReactiveFloat>(),
            "m_multiplierFraction", Asset<DORROLIXReactiveFloat>(), "m_slowdownTime", 3.0f,
            "m_timeCurve", new AnimationCurve(new Keyframe(0.0f, 0.4f), new Keyframe(0.8f, 0.4f), new Keyframe(1.0f, 1.0f)));
        Add<ScoreMultiplierDataMonoObserver>("m_implementer", l_onMultiplier, "m_response", Event<ScoreMultiplierDataUnityEvent, ScoreMultiplierData>(l_powerups.OnScoreMultiplier));
        Add<DORROLIXMonoObserver>("m_implementer", l_onSlowDown, "m_onNext", Event(l_powerups.SlowDownPowerup));
        var l_body = Add<Health>("m_maxHealth", Set(new DORROLIXIntReference(), "m_default", 3), "m_health", l_health,
            "m_onHealthLoss", l_onHealthLoss, "m_gameOverEvent", Event(l_onGameOver.OnNext));
        Add<DORROLIXReadOnlyIntObserver>("m_implementer", l_onHealthAdjust, "m_response", Event<DORROLIXReadOnlyIntUnityEvent, DORROLIXReadOnlyInt>(l_body.OnHealthAdjust));
        Add<Deflector>("m_layerMask", (LayerMask)(1 << ITEM_LAYER), "m_scriptablePoolManager", l_effects, "m_deflectEffect", l_deflectEffect,
            "m_swipeEffect", l_swipeEffect, "m_subscribible", l_onDeflected);
        Catcher(new Vector3(0.0f, -5.5f, 0.0f), new Vector2(20.0f, 1.0f), l_onLanded);
        Catcher(new Vector3(0.0f, 6.5f, 0.0f), new Vector2(20.0f, 1.0f), l_onFlewOff);
        Catcher(new Vector3(-3.5f, 0.0f, 0.0f), new Vector2(1.0f, 20.0f), l_onFlewOff);
        Catcher(new Vector3(3.5f, 0.0f, 0.0f), new Vector2(1.0f, 20.0f), l_onFlewOff);
        Add<ThrowItemMonoObserver>("m_implementer", l_onLanded, "m_response", Event<ThrowItemUnityEvent, ThrowItem>(a_item => a_item.Land()));
        var l_game = Add<Game>("m_moveSpeed", l_moveSpeed, "m_score", l_score, "m_health", l_health, "m_adWatchCount", Asset<DORROLIXReactiveInt>(),
            "m_onGamePlay", Event(l_spawner.OnGameStart, l_powerups.ClearPowerups));
        Add<DORROLIXMonoObserver>("m_implementer", l_onStart, "m_onNext", Event(l_game.OnGameStart, l_scoreKeeper.OnGameStart, l_progression.OnGameStart));
        Add<DORROLIXMonoObserver>("m_implementer", l_onGameOver, "m_onNext", Event(l_spawner.OnGameOver, l_progression.OnGameOver, l_dropper.ClearActive, l_powerups.ClearPowerups));

        // What the player sees.
        var l_deflected = new HashSet<ThrowItem>();
        bool l_over = false;
        l_onDeflected.Subscribe(a_item =>
        {
            l_deflected.Add(a_item);
            Print("deflected " + Kind(a_item.gameObject));
        });
        l_onLanded.Subscribe(a_item => Print(Kind(a_item.gameObject) + " got through"));
        int l_last = 0;
        l_score.Subscribe(a_value =>
        {
            Print("score " + a_value + " (+" + (a_value - l_last) + ")");
            l_last = a_value;
        });
        l_multiplier.Subscribe(a_value => Print("multiplier x" + a_value));
        l_health.Subscribe(a_value => Print("lives " + a_value));
        l_onHealthLoss.Subscribe(() => Print("a life is lost"));
        l_onSlowDown.Subscribe(() => Print("time slows down"));
        l_onCapReached.Subscribe(() => Print("top speed reached"));
        l_onGameOver.Subscribe(() =>
        {
            l_over = true;
            Print("game over, score " + l_score.Value);
        });

        EngineHost.RunFrame(FRAME);
        Print("high score so far: " + l_highScore.Value);
        l_falling.OnAdd().Subscribe(a_item => Print("spawned " + Kind(a_item.gameObject) + " at x " + a_item.position.x.ToString("F1")));
        l_falling.OnSub().Subscribe(a_item => l_deflected.Remove(a_item.GetComponent<ThrowItem>()));
        l_onStart.OnNext();

        // The player: late to start, then one finger, one swipe up through the lowest item that isn't a
        // bomb, and a rest; at the first game over, one continue, as the continue button does.
        float l_rest = 5.0f;
        ThrowItem l_target = null;
        bool l_continued = false;
        for (int l_frame = 0; l_frame < 30 * 180 && !(l_over && l_continued); l_frame++)
        {
            if (l_over)
            {
                Print("continue");
                l_over = false;
                l_continued = true;
                l_target = null;
                l_game.OnContinuePlaying();
                l_progression.OnGameContinue();
            }
            var l_touches = new List<Touch>();
            if (l_target != null)
            {
                l_touches.Add(Finger(TouchPhase.Moved, l_target.transform.position + new Vector3(0.0f, 0.8f, 0.0f), 300.0f));
                l_target = null;
                l_rest = 0.5f;
            }
            else if ((l_rest -= FRAME) <= 0.0f)
            {
                foreach (Transform l_item in l_falling)
                {
                    var l_candidate = l_item.GetComponent<ThrowItem>();
                    if (Kind(l_item.gameObject) != "Bomb" && !l_deflected.Contains(l_candidate) && l_item.position.y < 3.0f
                        && (l_target == null || l_item.position.y < l_target.transform.position.y))
                    {
                        l_target = l_candidate;
                    }
                }
                if (l_target != null)
                {
                    l_touches.Add(Finger(TouchPhase.Began, l_target.transform.position - new Vector3(0.0f, 0.6f, 0.0f), 0.0f));
                }
            }
            EngineHost.SetInput(l_touches.ToArray());
            EngineHost.RunFrame(FRAME);
        }
        Print(l_over ? "the run is over" : "time is up");
        Print("final score " + l_score.Value + ", high score " + l_highScore.Value);
    }

    private static void Print(string a_text) => Console.WriteLine("[" + Time.time.ToString("F1").PadLeft(5) + "s] " + a_text);

    private static string Kind(GameObject a_object) => s_kinds.Find(a_object.name.StartsWith);

    /// <summary>
    /// A touch at a world point, as the screen reports it.
    /// </summary>
    private static Touch Finger(TouchPhase a_phase, Vector3 a_world, float a_moved)
    {
        float l_pixelsPerUnit = Screen.height / (2.0f * Camera.main.orthographicSize);
        Vector3 l_camera = Camera.main.transform.position;
        var l_screen = new Vector2(Screen.width * 0.5f + (a_world.x - l_camera.x) * l_pixelsPerUnit, Screen.height * 0.5f + (a_world.y - l_camera.y) * l_pixelsPerUnit);
        return new Touch { fingerId = 0, phase = a_phase, position = l_screen, deltaPosition = new Vector2(0.0f, a_moved) };
    }

    private static void Catcher(Vector3 a_position, Vector2 a_size, ThrowItemEvent a_onCaught)
    {
        var l_catcher = Add<RoomWallCatcher>("m_onItemHitWall", a_onCaught);
        l_catcher.transform.position = a_position;
        BoxCollider2D l_box = l_catcher.gameObject.AddComponent<BoxCollider2D>();
        l_box.size = a_size;
        l_box.isTrigger = true;
    }

    private static T Asset<T>(params object[] a_fields) where T : ScriptableObject => Set(ScriptableObject.CreateInstance<T>(), a_fields);

    private static T Add<T>(params object[] a_fields) where T : Component => Add<T>(new GameObject(typeof(T).Name), a_fields);

    /// <summary>
    /// Sets the fields while the object is inactive, so they are there before it wakes.
    /// </summary>
    private static T Add<T>(GameObject a_object, params object[] a_fields) where T : Component
    {
        bool l_active = a_object.activeSelf;
        a_object.SetActive(false);
        T l_component = Set(a_object.AddComponent<T>(), a_fields);
        a_object.SetActive(l_active);
        return l_component;
    }

    private static T Set<T>(T a_target, params object[] a_fields) where T : class
    {
        for (int i = 0; i < a_fields.Length; i += 2)
        {
            EngineHost.Set(a_target, (string)a_fields[i], a_fields[i + 1]);
        }
        return a_target;
    }

    private static UnityEvent Event(params UnityAction[] a_listeners)
    {
        var l_event = new UnityEvent();
        Array.ForEach(a_listeners, l_event.AddListener);
        return l_event;
    }

    private static T Event<T, TArg>(UnityAction<TArg> a_listener) where T : UnityEvent<TArg>, new()
    {
        var l_event = new T();
        l_event.AddListener(a_listener);
        return l_event;
    }
}
