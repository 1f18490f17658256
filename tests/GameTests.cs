/*
 * Each test calls Scene.New, builds assets and components through Scene with private fields set by
 * name, then drives them by direct calls, raised events, injected touches and Scene.Frames. It
 * then asserts on reactive values, collections and event counts. Prefab, Speed and Constant are
 * shared builders, and items go on ITEM_LAYER so that both the physics layer filter and the
 * Deflector's mask include them. Several tests depend on call order: the spawner only drops after
 * OnGameStart, and a pause has to come before its unpause.
 */
using System;
using System.Collections.Generic;
using DORROLIX.Reactive;
using DORROLIX.Reactive.Pooling;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class GameTests
{
    private const int ITEM_LAYER = 8;

    /// <summary>
    /// Builds an Item prefab on the item layer with a 1 × 1 box, which is the BoxCollider2D default
    /// size. Its ThrowItem falls at a_speed, and its deflect speed reference defaults to 10.
    /// </summary>
    private static ThrowItem Prefab(DORROLIXReactiveFloat a_speed)
    {
        GameObject l_object = Scene.Prefab("Item");
        l_object.layer = ITEM_LAYER;
        l_object.AddComponent<BoxCollider2D>();
        return Scene.Add<ThrowItem>(l_object, "m_moveSpeed", a_speed, "m_deflectMoveSpeed", Scene.Set(new DORROLIXFloatReference(), "m_default", 10.0f));
    }

    private static DORROLIXReactiveFloat Speed(float a_value)
    {
        var l_speed = Scene.Asset<DORROLIXReactiveFloat>();
        l_speed.Value = a_value;
        return l_speed;
    }

    private static DORROLIXReadOnlyInt Constant(int a_value) => Scene.Asset<DORROLIXReadOnlyInt>("m_value", a_value);

    [Fact]
    public void GameStartResetsTheRunAndContinueRestoresOnlyLives()
    {
        Scene.New();
        var l_score = Scene.Asset<DORROLIXReactiveInt>();
        var l_health = Scene.Asset<DORROLIXReactiveInt>();
        var l_ads = Scene.Asset<DORROLIXReactiveInt>();
        DORROLIXReactiveFloat l_speed = Speed(1.0f);
        int l_plays = 0;
        l_score.Value = 40;
        l_ads.Value = 2;
        var l_game = Scene.Add<Game>("m_moveSpeed", l_speed, "m_score", l_score, "m_health", l_health, "m_adWatchCount", l_ads,
            "m_onGamePlay", Scene.Event(() => l_plays++));

        // OnGameStart is expected to clear score and ad count, refill health to 3, set speed to 5
        // and raise the play event once.
        l_game.OnGameStart();
        Assert.Equal((0, 3, 0, 5.0f, 1), (l_score.Value, l_health.Value, l_ads.Value, l_speed.Value, l_plays));

        l_score.Value = 25;
        l_health.Value = 0;
        // Continuing after health reached 0 refills it to 3, but keeps the score of 25 and does
        // not raise the play event again.
        l_game.OnContinuePlaying();
        Assert.Equal((25, 3, 2), (l_score.Value, l_health.Value, l_plays));
    }

    [Fact]
    public void SpawnerDropsItemsByTheSliderBandsIntoPoolsThatClearTogether()
    {
        Scene.New();
        // A fixed seed keeps band picks and drop positions the same on every run, and the range
        // checks below rely on that.
        UnityEngine.Random.InitState(7);
        var l_good = Scene.Asset<ScriptableEnum>();
        var l_bad = Scene.Asset<ScriptableEnum>();
        var l_goodItems = Scene.Asset<DORROLIXTransformCollection>();
        var l_badItems = Scene.Asset<DORROLIXTransformCollection>();
        // Makes one pool per kind: a still item (speed 0) that adds itself to a_listed, paired
        // with its enum.
        Poolhandler Handler(ScriptableEnum a_enum, DORROLIXTransformCollection a_listed)
        {
            ThrowItem l_prefab = Prefab(Speed(0.0f));
            Scene.Add<DORROLIXTransformItem>(l_prefab.gameObject, "m_collection", a_listed);
            var l_pair = Scene.Asset<DropItemPair>("Prefab", l_prefab.gameObject, "Enum", a_enum);
            return new Poolhandler { Pairs = new List<DropItemPair> { l_pair } };
        }
        var l_dropper = Scene.Add<DropitemSpawner>("m_good", Handler(l_good, l_goodItems), "m_bad", Handler(l_bad, l_badItems));
        var l_slider = new PercentSlider();
        l_slider.Parts.Add(new Part { Name = "bad", Percent = 0.5f });
        l_slider.Parts.Add(new Part { Name = "good", Percent = 1.01f });
        // Each band runs up to its Percent, so exactly 0.5 is good, and 1.01 or more falls in no
        // band: an empty string, or index −1.
        Assert.Equal("good", l_slider.GetString(0.5f));
        Assert.Equal(string.Empty, l_slider.GetString(1.01f));
        var l_spawner = Scene.Add<Spawner>("m_percentSlider", l_slider,
            "m_spawnRandomBad", Scene.Event(l_dropper.SpawnRandomBad), "m_spawnRandomGood", Scene.Event(l_dropper.SpawnRandomGood));

        Scene.Frames(1);
        // Setting the rate before OnGameStart must not start drops.
        l_spawner.OnDropRateValueChanged(0.25f);
        Scene.Frames(4);
        Assert.Equal(0, l_goodItems.Count + l_badItems.Count);

        l_spawner.OnGameStart();
        // At 0.25 s per frame and a rate of 0.25, each frame drops one item. The bad band covers
        // half the slider, so about 20 should be bad, and the range 10 to 30 allows for the seeded
        // draw.
        Scene.Frames(40, 0.25f);
        Assert.Equal(40, l_goodItems.Count + l_badItems.Count);
        Assert.InRange(l_badItems.Count, 10, 30);
        Assert.All(l_goodItems, a_item => Assert.InRange(a_item.position.x, -2.0f, 2.0f));

        // An enum that no pool pairs with spawns nothing, while the good one adds one item, which
        // gives 41.
        l_dropper.Spawn(Scene.Asset<ScriptableEnum>());
        l_dropper.Spawn(l_good);
        Assert.Equal(41, l_goodItems.Count + l_badItems.Count);

        l_spawner.OnGameOver();
        l_dropper.ClearActive();
        Scene.Frames(2);
        Assert.Equal(0, l_goodItems.Count + l_badItems.Count);
        Assert.Equal(-1, l_slider.GetIndex(1.5f));
    }

    [Fact]
    public void PooledItemFallsBySpeedThenFliesOffOnceDeflected()
    {
        Scene.New();
        ThrowitemPool l_pool = DORROLIXPool<ThrowItem>.Instantiate<ThrowitemPool>(Prefab(Speed(5.0f))).WithInitSize(2).Create();

        ThrowItem l_item = l_pool.Spawn(new Vector3(1.0f, 4.0f, 0.0f));
        // At speed 5 the item falls half a unit per default frame, so it goes from y 4 to 3 in two
        // frames with x unchanged.
        Scene.Frames(2);
        Assert.True(l_item.gameObject.activeInHierarchy);
        Assert.Equal(1.0f, l_item.transform.position.x, 3);
        Assert.Equal(3.0f, l_item.transform.position.y, 3);

        // Once deflected along +x, the item stops falling and moves a whole unit in one frame,
        // twice its fall rate, matching the deflect speed of 10.
        l_item.Deflect(new Vector3(1.0f, 0.0f, 0.0f));
        Scene.Frames(1);
        Assert.Equal(2.0f, l_item.transform.position.x, 3);
        Assert.Equal(3.0f, l_item.transform.position.y, 3);
    }

    [Fact]
    public void ProgressionFollowsItsCurvesPausesAndReachesTheCapOnce()
    {
        Scene.New();
        DORROLIXReactiveFloat l_speed = Speed(0.0f);
        DORROLIXReactiveFloat l_rate = Speed(0.0f);
        var l_cap = Scene.Asset<DORROLIXGameEvent>();
        int l_caps = 0;
        l_cap.Subscribe(() => l_caps++);
        var l_progression = Scene.Add<Progression>("m_moveSpeed", l_speed, "m_droprate", l_rate, "m_onCapReached", l_cap,
            "m_moveSpeedCurve", new AnimationCurve(new Keyframe(0.0f, 5.0f), new Keyframe(1.0f, 10.0f)),
            "m_moveDropRateCurve", new AnimationCurve(new Keyframe(0.0f, 1.0f), new Keyframe(2.0f, 0.5f)));

        l_progression.OnGameStart();
        // The test expects 7.5, halfway from 5 to 10, and 0.875, a quarter of the way from 1 to
        // 0.5. Both are straight-line readings of their curves at 0.5.
        Scene.Frames(5);
        Assert.Equal((7.5f, 0.875f, 0), (l_speed.Value, l_rate.Value, l_caps));

        l_progression.OnPause();
        Scene.Frames(5);
        // Unpausing gives back 7.5 at once, so the five paused frames did not move along the
        // curve.
        Assert.Equal(0.0f, l_speed.Value);
        l_progression.OnUnPause();
        Assert.Equal(7.5f, l_speed.Value);

        Scene.Frames(20);
        // Both values are expected at their end keys, and the cap event is expected to have fired
        // once rather than on every frame past the cap.
        Assert.Equal((10.0f, 0.5f, 1), (l_speed.Value, l_rate.Value, l_caps));
    }

    [Fact]
    public void SwipeAcrossAnItemDeflectsItWithEffectsAndTellsTheDeflectedEvent()
    {
        Scene.New();
        var l_camera = Scene.Add<Camera>();
        // Default orthographic size 5 on a screen 1920 pixels high gives 2 × 5 / 1920, which is
        // 1/192 unit per pixel.
        l_camera.transform.position = new Vector3(0.0f, 0.0f, -10.0f);
        var l_shown = Scene.Asset<DORROLIXTransformCollection>();
        GameObject l_effect = Scene.Prefab("Effect");
        l_effect.AddComponent<PoolObject>();
        Scene.Add<DORROLIXTransformItem>(l_effect, "m_collection", l_shown);
        var l_deflectEffect = Scene.Asset<PoolEnum>();
        var l_swipeEffect = Scene.Asset<PoolEnum>();
        var l_effects = Scene.Asset<ScriptablePoolManager>("m_scriptablePools", new List<ScriptablePool>
        {
            Scene.Asset<ScriptablePool>("Type", l_deflectEffect, "Prefab", l_effect, "Count", 1),
            Scene.Asset<ScriptablePool>("Type", l_swipeEffect, "Prefab", l_effect, "Count", 1),
        });
        l_effects.Initialize();
        var l_deflected = Scene.Asset<ThrowItemEvent>();
        var l_told = new List<ThrowItem>();
        l_deflected.Subscribe(l_told.Add);
        int l_swipes = 0;
        // The mask holds only the item layer, so the swipe's query sees the items and nothing
        // else.
        Scene.Add<Deflector>("m_layerMask", (LayerMask)(1 << ITEM_LAYER), "m_scriptablePoolManager", l_effects,
            "m_deflectEffect", l_deflectEffect, "m_swipeEffect", l_swipeEffect, "m_subscribible", l_deflected, "m_onSwipe", Scene.Event(() => l_swipes++));
        ThrowitemPool l_pool = DORROLIXPool<ThrowItem>.Instantiate<ThrowitemPool>(Prefab(Speed(0.0f))).Create();
        ThrowItem l_item = l_pool.Spawn(Vector3.zero);
        ThrowItem l_aside = l_pool.Spawn(new Vector3(3.0f, 0.0f, 0.0f));
        Scene.Frames(1);

        // 192 pixels are one world unit: a slow move, a lift, then a fast swipe up through the item.
        Touch(TouchPhase.Began, -192.0f, 0.0f);
        Touch(TouchPhase.Moved, -180.0f, 12.0f);
        Touch(TouchPhase.Ended, -180.0f, 0.0f);
        Assert.Equal(0, l_swipes);
        Touch(TouchPhase.Began, -192.0f, 0.0f);
        // The finger goes from world y −1 to +1 in one frame, 384 pixels or two units, crossing
        // the item at the origin. The item at x 3 is off the path.
        Touch(TouchPhase.Moved, 192.0f, 384.0f);
        EngineHost.SetInput(null);
        Scene.Frames(1);

        Assert.Equal(new[] { l_item }, l_told);
        Assert.Equal(1, l_swipes);
        Assert.True(l_item.transform.position.y > 0.5f);
        Assert.Equal(0.0f, l_aside.transform.position.y);
        Assert.Equal(2, l_shown.Count);
        // Only the crossed item is deflected, upward past y 0.5, and two effects are shown. The
        // second one sits at y 0 with its up axis along +y, the swipe's direction.
        Assert.Equal((0.0f, 1.0f), (l_shown[1].position.y, l_shown[1].up.y));
    }

    /// <summary>
    /// Puts one finger at the screen's horizontal centre (540 of 1080) and a_y pixels off the
    /// vertical centre, then runs one frame.
    /// </summary>
    private static void Touch(TouchPhase a_phase, float a_y, float a_deltaY)
    {
        EngineHost.SetInput(new[] { new Touch { fingerId = 0, phase = a_phase, position = new Vector2(540.0f, 960.0f + a_y), deltaPosition = new Vector2(0.0f, a_deltaY) } });
        Scene.Frames(1);
    }

    [Fact]
    public void WallCatchesAFallingItemAndTellsTheWallEvent()
    {
        Scene.New();
        var l_hits = Scene.Asset<ThrowItemEvent>();
        var l_told = new List<ThrowItem>();
        l_hits.Subscribe(l_told.Add);
        var l_wall = Scene.Add<RoomWallCatcher>("m_onItemHitWall", l_hits);
        // A trigger box 20 wide and 1 high at y −6 spans y −6.5 to −5.5.
        Scene.Set(l_wall.gameObject.AddComponent<BoxCollider2D>(), "m_size", new Vector2(20.0f, 1.0f), "m_isTrigger", true);
        l_wall.transform.position = new Vector3(0.0f, -6.0f, 0.0f);
        int l_wallHits = 0;
        ThrowItem l_item = DORROLIXPool<ThrowItem>.Instantiate<ThrowitemPool>(Prefab(Speed(10.0f))).Create().Spawn(Vector3.zero);
        l_item.AddOnWallHit(() => l_wallHits++);

        // At speed 10 the item falls one unit a frame. At y −4 its bottom is at −4.5, above the
        // wall's top of −5.5. At −5 the edges only touch, which the strict overlap test ignores,
        // so the hit comes at −6.
        Scene.Frames(4);
        Assert.True(l_item.gameObject.activeSelf);
        Scene.Frames(3);

        // The hit is expected to deactivate the item, tell the wall event once and run the
        // AddOnWallHit callback once.
        Assert.False(l_item.gameObject.activeSelf);
        Assert.Equal(new[] { l_item }, l_told);
        Assert.Equal(1, l_wallHits);
    }

    [Fact]
    public void ScoreCountsTimesTheMultiplierAndTheHighScoreOutlivesTheRun()
    {
        Scene.New();
        // The id is new on every run, because the best score is expected to outlive the Score
        // asset (see l_next) and must not carry over from earlier runs.
        string l_id = "highscore_" + Guid.NewGuid().ToString("N");
        var l_addScore = Scene.Asset<DORROLIXReadOnlyIntEvent>();
        var l_collecting = Scene.Asset<BoolEvent>();
        var l_gameOver = Scene.Asset<DORROLIXGameEvent>();
        var l_newBest = Scene.Asset<IntEvent>();
        var l_bests = new List<int>();
        l_newBest.Subscribe(l_bests.Add);
        DORROLIXReactiveFloat l_multiplier = Speed(1.5f);
        Score NewScore() => Scene.Asset<Score>("m_score", Scene.Asset<DORROLIXReactiveInt>(), "m_highScore", Scene.Asset<DORROLIXReactiveInt>(),
            "m_highScoreMultiplier", l_multiplier, "m_newHighScore", l_newBest, "m_onAddScore", l_addScore, "m_gameOverEvent", l_gameOver,
            "m_scoreCollectActiveEvent", l_collecting, "SCORE_IDENTIFIER", l_id);
        Score l_score = NewScore();
        Scene.Add<ScriptableInitializer>("m_toInit", new List<ScriptableInitializeable> { l_score });
        Scene.Frames(1);
        Assert.Equal(0, l_score.m_highScore.Value);

        l_score.OnGameStart();
        l_addScore.OnNext(Constant(15));
        l_collecting.OnNext(false);
        l_addScore.OnNext(Constant(15));
        // 15 at multiplier 1.5 is 22.5, counted as 22. With collecting switched off, the second 15
        // adds nothing, and the new best is announced once.
        Assert.Equal((22, 22), (l_score.m_score.Value, l_score.m_highScore.Value));
        Assert.Equal(new[] { 22 }, l_bests);
        l_gameOver.OnNext();

        Score l_next = NewScore();
        l_next.Initialize();
        // A new Score with the same identifier reads 22 back. Then 10 × 1.5 gives 15, which is
        // below the best.
        Assert.Equal(22, l_next.m_highScore.Value);
        l_next.OnGameStart();
        l_addScore.OnNext(Constant(10));
        Assert.Equal((15, 22), (l_next.m_score.Value, l_next.m_highScore.Value));
    }

    [Fact]
    public void HealthIsCappedLosesLivesAndEndsTheGameAtZero()
    {
        Scene.New();
        var l_health = Scene.Asset<DORROLIXReactiveInt>();
        var l_loss = Scene.Asset<DORROLIXGameEvent>();
        int l_losses = 0;
        int l_overs = 0;
        l_loss.Subscribe(() => l_losses++);
        var l_body = Scene.Add<Health>("m_maxHealth", Scene.Set(new DORROLIXIntReference(), "m_default", 3), "m_health", l_health,
            "m_onHealthLoss", l_loss, "m_gameOverEvent", Scene.Event(() => l_overs++));
        l_health.Value = 2;
        var l_heard = new List<int>();
        l_health.Subscribe(l_heard.Add);

        l_body.OnHealthAdjust(Constant(2));
        Assert.Equal((3, 0), (l_health.Value, l_losses));
        // 2 + 2 would be 4, but subscribers only ever see the capped 3, and a gain is not counted
        // as a loss.
        Assert.DoesNotContain(4, l_heard);
        Assert.Contains(3, l_heard);
        l_body.OnHealthAdjust(Constant(-1));
        Assert.Equal((2, 1, 0), (l_health.Value, l_losses, l_overs));
        l_body.OnHealthAdjust(Constant(-2));
        // Reaching 0 counts as a loss and raises game over once.
        Assert.Equal((0, 2, 1), (l_health.Value, l_losses, l_overs));

        l_body.SetHealthLossActive(false);
        l_body.OnHealthAdjust(Constant(-1));
        // With loss switched off, a further −1 changes nothing.
        Assert.Equal((0, 2, 1), (l_health.Value, l_losses, l_overs));
    }

    [Fact]
    public void LifeChecksRaiseExactlyOneEventAndTheBarShowsTheFraction()
    {
        Scene.New();
        var l_heard = new List<string>();
        // Maps the three field names to events that log lower, higher or same, so both checkers
        // write to one log.
        object[] Three(string a_lower, string a_higher, string a_same) => new object[]
        {
            a_lower, Scene.Event(() => l_heard.Add("lower")), a_higher, Scene.Event(() => l_heard.Add("higher")), a_same, Scene.Event(() => l_heard.Add("same"))
        };
        var l_item = Scene.Add<HealthItem>(Three("m_onValueLower", "m_onValueHigher", "m_onValueSame"));
        Scene.Set(l_item, "m_checkValue", 2);
        var l_checker = Scene.Add<ReactiveIntChecker>(Three("m_onLower", "m_onHigher", "m_onSame"));
        Scene.Set(l_checker, "m_checkValue", Scene.Set(new DORROLIXIntReference(), "m_default", 2));
        foreach (int l_value in new[] { 1, 2, 3 })
        {
            l_item.OnValueChanged(l_value);
            l_checker.CheckValue(l_value);
        }
        // Against 2, each of the values 1, 2 and 3 raises exactly one event per checker, which
        // gives each word twice in a row.
        Assert.Equal(new[] { "lower", "lower", "same", "same", "higher", "higher" }, l_heard);

        int l_triggers = 0;
        var l_above = Scene.Add<ReactiveFloatChecker>("m_value", 1.0f, "m_CheckAbove", true, "m_onTriggered", Scene.Event(() => l_triggers++));
        var l_below = Scene.Add<ReactiveFloatChecker>("m_value", 1.0f, "m_onTriggered", Scene.Event(() => l_triggers += 10));
        l_above.Check(1.0f);
        l_above.Check(0.5f);
        l_below.Check(1.0f);
        l_below.Check(1.5f);
        // 11 is 1 + 10: each float checker fires for just one of its two values.
        Assert.Equal(11, l_triggers);

        var l_lives = Scene.Asset<DORROLIXReactiveInt>();
        Scene.Add<ReactiveIntAdder>("m_reactiveInt", l_lives).Add();
        Assert.Equal(1, l_lives.Value);

        var l_fill = Scene.Add<UnityEngine.UI.Image>();
        Scene.Add<HealthBar>("m_fillerImage", l_fill).OnHit(null);
        // One hit with null data is expected to leave the bar 0.9 full.
        Assert.Equal(0.9f, l_fill.fillAmount, 4);
    }

    [Fact]
    public void PowerupsApplyTheStrongestMultiplierAndSlowTimeForAWhile()
    {
        Scene.New();
        DORROLIXReactiveFloat l_multiplier = Speed(0.0f);
        DORROLIXReactiveFloat l_slowFraction = Speed(0.0f);
        DORROLIXReactiveFloat l_multiplierFraction = Speed(0.0f);
        var l_manager = Scene.Add<PowerupManager>("m_scoreMultiplier", l_multiplier, "m_slowDownFraction", l_slowFraction,
            "m_multiplierFraction", l_multiplierFraction, "m_slowdownTime", 1.0f,
            "m_timeCurve", new AnimationCurve(new Keyframe(0.0f, 0.5f), new Keyframe(1.0f, 1.0f)));
        Scene.Frames(1);
        Assert.Equal(1.0f, l_multiplier.Value);

        l_manager.OnScoreMultiplier(Scene.Asset<ScoreMultiplierData>("Time", 2.0f, "Multiplier", 2.0f));
        // Two multipliers run at once, ×2 for 2 s and ×3 for 1 s, and the larger one applies.
        l_manager.OnScoreMultiplier(Scene.Asset<ScoreMultiplierData>("Time", 1.0f, "Multiplier", 3.0f));
        l_manager.SlowDownPowerup();
        Scene.Frames(1, 0.25f);
        // After 0.25 s, 0.75 of both the ×3 time and the 1 s slowdown remain. 0.625 is the time
        // curve a quarter of the way from 0.5 to 1.
        Assert.Equal((3.0f, 0.75f, 0.75f, 0.625f), (l_multiplier.Value, l_multiplierFraction.Value, l_slowFraction.Value, Time.timeScale));

        l_manager.OnPause();
        Scene.Frames(4, 0.25f);
        // Paused frames change neither the multiplier nor the time scale.
        Assert.Equal((3.0f, 0.625f), (l_multiplier.Value, Time.timeScale));
        l_manager.OnUnPause();

        Scene.Frames(3, 0.25f);
        // These frames make 1 s of play: ×3 ends, and ×2 has 1 of its 2 s left. The numbers fit
        // each frame counting a full 0.25 s even while timeScale was below 1.
        Assert.Equal((2.0f, 0.5f, 1.0f), (l_multiplier.Value, l_multiplierFraction.Value, Time.timeScale));
        Scene.Frames(4, 0.25f);
        Assert.Equal((1.0f, 0.0f), (l_multiplier.Value, l_multiplierFraction.Value));

        l_manager.SlowDownPowerup();
        Scene.Frames(1, 0.25f);
        l_manager.ClearPowerups();
        // Clearing during a slowdown resets the multiplier and the time scale to 1, with the slow
        // fraction left at −0.01.
        Assert.Equal((1.0f, -0.01f, 1.0f), (l_multiplier.Value, l_slowFraction.Value, Time.timeScale));
    }
}
