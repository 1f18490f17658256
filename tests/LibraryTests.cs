/*
 * Exercises the reactive library by building assets and components through Scene with their
 * serialized fields preset, driving them by setting values, raising events or running frames, and
 * asserting on what listeners collected. Each test starts with Scene.New, which resets EngineHost
 * and points the persistent data path at a per-process temp folder. Feed is the shared helper for
 * operator tests. Tests that touch process-wide state, such as console hooks, Application.isEditor
 * or the broker's disposal, restore it in a finally block or do it last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORROLIX.Attributes;
using DORROLIX.Reactive;
using DORROLIX.Reactive.Demo;
using DORROLIX.Reactive.Pooling;
using DORROLIX.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

public class LibraryTests
{
    /// <summary>
    /// Implements Observable&lt;int&gt; by forwarding to its own subject, so an observer can be
    /// bound to a GameObject instead of an asset and fed through Subject.OnNext.
    /// </summary>
    private class IntSource : MonoBehaviour, Observable<int>
    {
        public readonly DORROLIXSubject<int> Subject = new DORROLIXSubject<int>();
        public IDisposable Subscribe(Observer<int> a_observer) => Subject.Subscribe(a_observer);
    }

    /// <summary>
    /// Pipes values through a new IntEvent: it applies the operator, subscribes a list to the
    /// result, then pushes each value in order. For example, Where(even) over 1, 2, 3, 4 collects
    /// [2, 4]. Each call uses its own source, so a subscription left from one call never sees a
    /// later call's values.
    /// </summary>
    private static List<T> Feed<T>(Func<Observable<int>, Observable<T>> a_operator, params int[] a_values)
    {
        var l_source = Scene.Asset<IntEvent>();
        var l_got = new List<T>();
        a_operator(l_source).Subscribe(l_got.Add);
        foreach (int l_value in a_values) l_source.OnNext(l_value);
        return l_got;
    }

    [Fact]
    public void VariablesNotifyOnChangeClampWhileConstrainedAndReadInlineOrAsset()
    {
        Scene.New();
        var l_hp = Scene.Asset<DORROLIXReactiveInt>();
        var l_got = new List<int>();
        l_hp.Subscribe(l_got.Add);
        l_hp.Value = 3;
        // Writing the same value again is expected to stay silent, while ForceValueAndNotify
        // reports even an equal value; that is why 3 appears twice, not three times, in the
        // expected list.
        l_hp.Value = 3;
        l_hp.ForceValueAndNotify(3);
        // The constraint gets each write by ref. While it is registered, 50 becomes 10, and 12
        // also becomes 10, which equals the held value and so is not reported. Disposing the
        // returned handle removes it, so the next 50 passes unchanged.
        IDisposable l_clamp = l_hp.AddConstraint((ref int v) => v = Math.Min(v, 10));
        l_hp.Value = 50;
        l_hp.Value = 12; // clamped to the current 10: no change
        l_clamp.Dispose();
        l_hp.Value = 50;
        Assert.Equal(new[] { 3, 3, 10, 50 }, l_got);
        Assert.Equal(50, (int)l_hp);

        // Sets the private m_value before use; the implicit int conversion then reads 7.
        var l_asset = Scene.Asset<DORROLIXReadOnlyInt>("m_value", 7);
        Assert.Equal(7, (int)l_asset);
        var l_cast = (DORROLIXReadOnlyVariable<int>)7;
        Assert.Equal((7, 7), (l_cast.Value, (int)l_cast));
        // With m_useDefault left unset, the reference returns its m_default of 3. Once
        // m_useDefault is set to false on the next line, it reads the asset's 7 instead.
        Assert.Equal(3, (int)Scene.Set(new DORROLIXIntReference(), "m_default", 3, "m_value", l_asset));
        Assert.Equal(7, (int)Scene.Set(new DORROLIXIntReference(), "m_default", 3, "m_value", l_asset, "m_useDefault", false));
    }

    [Fact]
    public void EventAssetsReachSubscribersUntilDisposedAndComplete()
    {
        Scene.New();
        var l_event = Scene.Asset<DORROLIXGameEvent>();
        int l_first = 0, l_second = 0;
        bool l_completed = false;
        IDisposable l_handle = l_event.Subscribe(() => l_first++);
        l_event.Subscribe(() => l_second++, () => l_completed = true);
        l_event.OnNext();
        l_handle.Dispose();
        l_event.OnNext();
        l_event.OnCompleted();
        Assert.Equal((1, 2, true), (l_first, l_second, l_completed));

        var l_ints = Scene.Asset<IntEvent>();
        var l_got = new List<int>();
        l_ints.Subscribe(l_got.Add, () => l_got.Add(-1));
        l_ints.OnNext(4);
        l_ints.OnCompleted();
        // After OnCompleted the event is expected to drop further values, so 5 never arrives; -1
        // is the completion callback's marker.
        l_ints.OnNext(5);
        Assert.Equal(new[] { 4, -1 }, l_got);
    }

    [Fact]
    public void MonoObserversForwardFromBoundImplementersWhileEnabled()
    {
        Scene.New();
        var l_value = Scene.Asset<DORROLIXReactiveInt>();
        var l_got = new List<int>();
        var l_observer = Scene.Add<IntMonoObserver>("m_implementer", l_value, "m_response", Scene.Event<IntUnityEvent, int>(l_got.Add));
        l_value.Value = 1;
        // While the component is disabled, values are expected to be lost: 2 never arrives, so the
        // list ends as [1, 3].
        l_observer.enabled = false;
        l_value.Value = 2;
        l_observer.enabled = true;
        l_value.Value = 3;
        Assert.Equal(new[] { 1, 3 }, l_got);

        var l_source = Scene.Add<IntSource>();
        l_got.Clear();
        Scene.Add<IntMonoObserver>("m_implementer", l_source.gameObject, "m_response", Scene.Event<IntUnityEvent, int>(l_got.Add));
        l_source.Subject.OnNext(8);
        Assert.Equal(new[] { 8 }, l_got);

        var l_event = Scene.Asset<DORROLIXGameEvent>();
        int l_next = 0, l_completableNext = 0, l_completed = 0;
        Scene.Add<DORROLIXMonoObserver>("m_implementer", l_event, "m_onNext", Scene.Event(() => l_next++));
        // The completable observer also wires m_onCompleted; the plain one only has m_onNext. Both
        // hear the one OnNext, so every counter ends at 1.
        Scene.Add<DORROLIXCompletableMonoObserver>("m_implementer", l_event, "m_onNext", Scene.Event(() => l_completableNext++), "m_onCompleted", Scene.Event(() => l_completed++));
        l_event.OnNext();
        l_event.OnCompleted();
        Assert.Equal((1, 1, 1), (l_next, l_completableNext, l_completed));

        var l_scores = Scene.Asset<ScoreDataEvent>();
        var l_data = Scene.Asset<DropItemScoreData>();
        var l_heard = new List<DropItemScoreData>();
        Scene.Add<ScoreDataMonoObserver>("m_implementer", l_scores, "m_response", Scene.Event<ScoreDataUnityEvent, DropItemScoreData>(l_heard.Add));
        l_scores.OnNext(l_data);
        Assert.Equal(new[] { l_data }, l_heard);
    }

    [Fact]
    public void CollectionObserverForwardsAddsAndRemovesWhileEnabled()
    {
        Scene.New();
        var l_collection = Scene.Asset<DORROLIXTransformCollection>();
        var l_log = new List<string>();
        var l_observer = Scene.Add<DORROLIXTransformCollectionMonoObserver>("m_collection", l_collection,
            "m_onAdd", Scene.Event<TransformUnityEvent, Transform>(t => l_log.Add("+" + t.name)), "m_onRemove", Scene.Event<TransformUnityEvent, Transform>(t => l_log.Add("-" + t.name)));
        // Enabling the new item under object "A" lists it (logged "+A"), and deactivating it
        // removes it ("-A"). The observer is disabled before reactivation, so the re-add goes
        // unlogged.
        var l_item = Scene.Add<DORROLIXTransformItem>(new GameObject("A"), "m_collection", l_collection);
        l_item.gameObject.SetActive(false);
        l_observer.enabled = false;
        l_item.gameObject.SetActive(true);
        Assert.Equal(new[] { "+A", "-A" }, l_log);
    }

    [Fact]
    public void MessageBrokerDeliversByIdAndStopsOnceDisposed()
    {
        Scene.New();
        var l_broker = Scene.Asset<DORROLIXMessageBroker>();
        var l_got = new List<int>();
        l_broker.Receive("library.score").WithMessage<int>().Subscribe(l_got.Add);
        // A separate broker asset publishes here and still reaches l_broker's receiver, so
        // delivery is expected to go by id rather than by asset instance.
        Scene.Asset<DORROLIXMessageBroker>().Publish("library.score", 5);
        // An id with no receivers publishes without error or effect.
        l_broker.Publish("library.nobody", 1);
        Assert.Equal(new[] { 5 }, l_got);
        // A string published on an id whose receiver takes int is expected to throw
        // InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => l_broker.Publish("library.score", "five"));

        // Disposal is permanent for the process, so it is checked last, here only.
        l_broker.Dispose();
        l_broker.Publish("library.score", 6);
        Assert.Equal(new[] { 5 }, l_got);
        // After disposal, Publish is silently ignored (the list still holds only 5), while Receive
        // throws ObjectDisposedException.
        Assert.Throws<ObjectDisposedException>(() => l_broker.Receive("library.score").WithMessage<int>());
    }

    [Fact]
    public void OperatorsGiveTheirDocumentedResults()
    {
        Scene.New();
        Assert.Equal(new[] { 2, 4 }, Feed(s => s.Where(v => v % 2 == 0), 1, 2, 3, 4));
        Assert.Equal(new[] { "10", "20" }, Feed(s => s.Map(v => (v * 10).ToString()), 1, 2));
        // Buffer(2) emits only full pairs; the trailing 5 is held and never appears.
        Assert.Equal(new[] { "1,2", "3,4" }, Feed(s => s.Buffer(2), 1, 2, 3, 4, 5).Select(b => string.Join(",", b)));
        Assert.Equal(new[] { 3, 4 }, Feed(s => s.Skip(2), 1, 2, 3, 4));
        // Once the gate opens at 3, later values pass even when they would fail the predicate
        // again, so both SkipWhile and SkipUntil keep the final 1.
        Assert.Equal(new[] { 3, 1 }, Feed(s => s.SkipWhile(v => v < 3), 1, 2, 3, 1));
        Assert.Equal(new[] { 3, 1 }, Feed(s => s.SkipUntil(v => v == 3), 1, 2, 3, 1));
        Assert.Equal(new[] { 1, 2 }, Feed(s => s.Take(2), 1, 2, 3));
        // Both stop at 3 for good; the matching 3 itself is excluded, and the later 1 never
        // passes.
        Assert.Equal(new[] { 1, 2 }, Feed(s => s.TakeWhile(v => v < 3), 1, 2, 3, 1));
        Assert.Equal(new[] { 1, 2 }, Feed(s => s.TakeUntil(v => v == 3), 1, 2, 3, 1));
        // Max reports only when the running maximum changes: 3, then 1 and the repeated 3 stay
        // silent, then 5. Min does the same with 3, then 2.
        Assert.Equal(new[] { 3, 5 }, Feed(s => s.Max(), 3, 1, 3, 5));
        Assert.Equal(new[] { 3, 2 }, Feed(s => s.Min(), 3, 5, 2, 2));
        // The running results are doubles: Sum gives 1, 3, 6. Subtraction starts from 0, so 0-5 =
        // -5 and -5-2 = -7. Average gives 2, (2+4)/2 = 3 and (2+4+9)/3 = 5.
        Assert.Equal(new[] { 1.0, 3, 6 }, Feed(s => s.Sum(), 1, 2, 3));
        Assert.Equal(new[] { -5.0, -7 }, Feed(s => s.Subtraction(), 5, 2));
        Assert.Equal(new[] { 2.0, 3, 5 }, Feed(s => s.Average(), 2, 4, 9));
    }

    [Fact]
    public void ReadOnlyPropertyFollowsItsSource()
    {
        Scene.New();
        var l_source = Scene.Asset<DORROLIXReactiveInt>();
        IReadOnlyObservableProperty<int> l_property = l_source.ToIReadOnlyReactiveProperty();
        var l_got = new List<int>();
        bool l_completed = false;
        l_property.Subscribe(l_got.Add, () => l_completed = true);
        l_source.Value = 4;
        l_source.Value = 9;
        // Disposing the source is expected to complete the property's subscribers while the
        // property keeps the last value, 9. The expected list holds no entry for the value held at
        // subscription time.
        l_source.Dispose();
        Assert.Equal((9, true), (l_property.Value, l_completed));
        Assert.Equal(new[] { 4, 9 }, l_got);
    }

    [Fact]
    public void ObservableCollectionReportsEachChange()
    {
        Scene.New();
        var l_collection = new[] { 1, 2, 3 }.ToReactiveCollection();
        var l_log = new List<string>();
        l_collection.ObserveAdd().Subscribe(m => l_log.Add($"+{m.Index}:{m.Value}"));
        l_collection.ObserveRemove().Subscribe(m => l_log.Add($"-{m.Index}:{m.Value}"));
        l_collection.ObserveMove().Subscribe(m => l_log.Add($"{m.Value}:{m.OldIndex}>{m.NewIndex}"));
        l_collection.ObserveReplace().Subscribe(m => l_log.Add($"{m.Index}:{m.OldValue}>{m.NewValue}"));
        l_collection.ObserveReset().Subscribe(_ => l_log.Add("reset"));
        l_collection.ObserveCountChanged().Subscribe(c => l_log.Add("#" + c));
        // Trace: adding 4 to [1,2,3] logs "+3:4" and "#4". Removing 2 at index 1 logs "-1:2" and
        // "#3". Remove(9) returns false and logs nothing. Move(0,2) turns [1,3,4] into [3,4,1] and
        // logs "1:0>2" with no count change. Setting index 0 replaces 3 with 7. Clear logs "reset"
        // and "#0".
        l_collection.Add(4);
        l_collection.Remove(2);
        Assert.False(l_collection.Remove(9));
        l_collection.Move(0, 2);
        l_collection[0] = 7;
        Assert.Equal(new[] { 7, 4, 1 }, l_collection);
        l_collection.Clear();
        Assert.Equal(new[] { "+3:4", "#4", "-1:2", "#3", "1:0>2", "0:3>7", "reset", "#0" }, l_log);
    }

    [Fact]
    public void ItemsListThemselvesOnceAndLeaveByTheirBehaviour()
    {
        Scene.New();
        var l_collection = Scene.Asset<DORROLIXTransformCollection>();
        var l_leaves = Scene.Add<DORROLIXTransformItem>("m_collection", l_collection);
        var l_stays = Scene.Add<DORROLIXTransformItem>("m_collection", l_collection, "m_itemBehaviour", DORROLIXTransformItem.ItemBehaviour.StayOnDisable);
        // Turning the StayOnDisable item's component off and on keeps its single entry, so each
        // transform appears once.
        l_stays.enabled = false;
        l_stays.enabled = true;
        Assert.Equal(new[] { l_leaves.transform, l_stays.transform }, l_collection);
        l_leaves.gameObject.SetActive(false);
        Assert.Equal(new[] { l_stays.transform }, l_collection);
        // Destroy takes effect at the end of a frame, so Frames(1) must run before the collection
        // is empty.
        UnityEngine.Object.Destroy(l_stays.gameObject);
        Scene.Frames(1);
        Assert.Empty(l_collection);

        var l_items = Scene.Asset<DORROLIXItemCollection>();
        var l_item = Scene.Add<DORROLIXItem>("m_collection", l_items);
        Assert.Same(l_item, Assert.Single(l_items));

        // A destroyed target leaves the list, and the next enable lists its replacement.
        var l_colliders = Scene.Asset<DORROLIXCollider2DCollection>();
        var l_collided = Scene.Add<DORROLIXCollider2DItem>("m_collection", l_colliders);
        UnityEngine.Object.Destroy(l_collided.GetComponent<Collider2D>());
        // The frame lets the destroyed collider actually go away before a replacement is added to
        // the same object.
        Scene.Frames(1);
        var l_replacement = l_collided.gameObject.AddComponent<BoxCollider2D>();
        l_collided.enabled = false;
        l_collided.enabled = true;
        Assert.Same(l_replacement, Assert.Single(l_colliders));
    }

    [Fact]
    public void GameObjectPoolReusesDisabledInstancesAndGrowsWhenEmpty()
    {
        Scene.New();
        var l_prefab = new GameObject("Ball");
        // Creates 2 objects up front. Of the three spawns, the first two use stored objects; the
        // third finds none and adds 3 more, keeping one. That gives Created 5 and Stored 2.
        var l_pool = DORROLIXPool<GameObject>.Instantiate<DORROLIXGameObjectPool>(l_prefab).WithInitSize(2).ExpandBy(3).Create();
        Assert.Equal((2L, 2), (l_pool.Created, l_pool.Stored));
        GameObject l_first = l_pool.Spawn();
        l_pool.Spawn();
        l_pool.Spawn();
        Assert.Equal((5L, 2), (l_pool.Created, l_pool.Stored));
        // An inactive spawned object counts as free again: the next Spawn hands back the same
        // object and reactivates it.
        l_first.SetActive(false);
        Assert.Same(l_first, l_pool.Spawn());
        Assert.True(l_first.activeSelf);

        // Registers the prefab under a resource path, so the string overload can load it. After
        // one spawn of a "(Clone)", Created is 1.
        EngineHost.PutResource("Pools/Ball", l_prefab);
        var l_loaded = DORROLIXPool<GameObject>.Instantiate<DORROLIXGameObjectPool>("Pools/Ball").Create();
        Assert.Equal("Ball(Clone)", l_loaded.Spawn().name);
        Assert.Equal(1L, l_loaded.Created);
    }

    [Fact]
    public void ScriptablePoolAnchorsItsParentAndTakesObjectsBackOnSceneChange()
    {
        Scene.New();
        var l_pool = Scene.Asset<DORROLIXGameObjectSciptablePool>("m_initSize", 1, "m_expandBy", 1, "m_poolParentName", "Balls",
            "m_dontDestroyOnLoad", true, "m_prefab", new GameObject("Ball"));
        GameObject l_ball = l_pool.Spawn();
        // The spawned object sits under a parent named after m_poolParentName, and that parent
        // carries the memory anchor component.
        Assert.Equal("Balls", l_ball.transform.parent.name);
        Assert.NotNull(l_ball.transform.parent.GetComponent<DORROLIXPoolMemoryAnchor>());
        Assert.Equal(0, l_pool.Stored);
        // Changing the active scene is expected to deactivate the outstanding ball and take it
        // back: Stored goes from 0 to 1 while Created stays 1.
        SceneManager.SetActiveScene(SceneManager.CreateScene("Next"));
        Assert.False(l_ball.activeSelf);
        Assert.Equal((1L, 1), (l_pool.Created, l_pool.Stored));
    }

    [Fact]
    public void ConsoleLogsFormattedTextAndAssertThrowsOnlyInEditor()
    {
        Scene.New();
        var l_logs = new List<string>();
        Action<string> l_listener = l_logs.Add;
        // Both static hooks feed one list. They outlive the test, so finally unhooks them and
        // resets isEditor.
        DORROLIXConsoleCore.OnLog += l_listener;
        DORROLIXConsoleCore.OnLogAssert += l_listener;
        try
        {
            DORROLIXConsole.Log("hello", "Net");
            DORROLIXConsole.Assert(true, "fine");
            // Outside the editor a failing assert only logs; the passing one on the line above
            // logs nothing.
            DORROLIXConsole.Assert(false, "boom");
            Application.isEditor = true;
            // With isEditor set, the failing assert throws Exception, and its log entry ends with
            // "again".
            Assert.Throws<Exception>(() => DORROLIXConsole.Assert(false, "again"));
        }
        finally
        {
            Application.isEditor = false;
            DORROLIXConsoleCore.OnLog -= l_listener;
            DORROLIXConsoleCore.OnLogAssert -= l_listener;
        }
        Assert.Equal(new[] { "=====> [ALVEVEL][Net] : hello", "Assertion failed : boom" }, l_logs.Take(2));
        Assert.EndsWith("again", Assert.Single(l_logs.Skip(2)));
    }

    [Fact]
    public void DisposableSetDisposesWhatWasAddedAndIsReusable()
    {
        Scene.New();
        var l_set = new DORROLIXDisposableSet();
        var l_event = Scene.Asset<IntEvent>();
        int l_heard = 0;
        l_event.Subscribe(_ => l_heard++).AddTo(l_set);
        l_event.Subscribe(_ => l_heard++).AddTo(l_set);
        // Both subscriptions hear 1, giving 2. The first Dispose stops them, so 2 is unheard. The
        // set is then reused: a fresh subscription hears 3 (total 3), and the second Dispose stops
        // it before 4.
        l_event.OnNext(1);
        l_set.Dispose();
        l_event.OnNext(2);
        l_event.Subscribe(_ => l_heard++).AddTo(l_set);
        l_event.OnNext(3);
        l_set.Dispose();
        l_event.OnNext(4);
        Assert.Equal(3, l_heard);
    }

    [Fact]
    public void DemoComponentsPlayAudioAtOrBelowLimitAndDestroyAtFrameEnd()
    {
        Scene.New();
        var l_value = Scene.Asset<DORROLIXReactiveInt>();
        var l_player = Scene.Add<ConditionalAudioPlay>("m_bottomLimit", 3.0f, "m_value", l_value);
        var l_audio = l_player.GetComponent<AudioSource>();
        // Sets the watched value and reports whether the AudioSource is playing. It plays at 3 and
        // at 1 but not at 4, so the limit itself counts.
        bool Playing(int a_value) { l_value.Value = a_value; return l_audio.isPlaying; }
        Assert.Equal(new[] { true, false, true }, new[] { Playing(3), Playing(4), Playing(1) });

        var l_destroy = Scene.Add<Destroy>();
        l_destroy.DestroyGameObject();
        // Destruction is deferred to frame end. The != null and == null checks use Unity's
        // overloaded equality, which treats a destroyed object as null.
        Assert.True(l_destroy.gameObject != null);
        Scene.Frames(1);
        Assert.True(l_destroy.gameObject == null);
    }

    [Fact]
    public void MoveAxisReadsKeysAndIntRangeStaysWithinBounds()
    {
        Scene.New();
        var l_axis = new DORROLIXMoveAxis(KeyCode.D, KeyCode.A);
        // Sets only key input (no axis map) and reads the axis through its float conversion. D
        // gives 1, A gives -1, and both or neither give 0.
        float Read(params KeyCode[] a_keys) { EngineHost.SetInput(null, a_keys); return l_axis; }
        Assert.Equal(new[] { 1f, -1f, 0f, 0f }, new[] { Read(KeyCode.D), Read(KeyCode.A), Read(KeyCode.A, KeyCode.D), Read() });

        var l_range = new IntRange(1, 4);
        // Across 200 draws, IntRange(1, 4) yields only 1, 2 and 3, so the upper bound is excluded.
        Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 200).Select(_ => l_range.Random).Distinct().OrderBy(v => v));
    }
}
