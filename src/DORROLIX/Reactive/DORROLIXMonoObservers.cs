/*
 * Closes the generic observer bases over concrete element and event types, giving Unity
 * non-generic component classes it can add to GameObjects and serialize. The first group derives
 * from DORROLIXCollectionObserverBase with three type arguments, and the rest derive from
 * DORROLIXMonoObserverBase with a value type and its UnityEvent. None of them adds members, so all
 * behaviour comes from the base classes. Observing a new type needs only another one-line subclass
 * with a matching UnityEvent type.
 */
using System;
using UnityEngine;

namespace DORROLIX.Reactive
{
    /// <summary>
    /// The type arguments are, in order, the element type, the DORROLIX collection type named for
    /// it and the UnityEvent type for that element.
    /// </summary>
    [Serializable] public class DORROLIXAudioSourceCollectionMonoObserver : DORROLIXCollectionObserverBase<AudioSource, DORROLIXAudioSourceCollection, AudioSourceUnityEvent>{}
    
    [Serializable] public class DORROLIXBoxCollider2DCollectionMonoObserver : DORROLIXCollectionObserverBase<BoxCollider2D, DORROLIXBoxCollider2DCollection, BoxCollider2DUnityEvent>{}
    
    [Serializable] public class DORROLIXCollider2DCollectionMonoObserver : DORROLIXCollectionObserverBase<Collider2D, DORROLIXCollider2DCollection, Collider2DUnityEvent>{}    
    
    [Serializable] public class DORROLIXItemCollectionMonoObserver : DORROLIXCollectionObserverBase<DORROLIXItem, DORROLIXItemCollection, DORROLIXItemUnityEvent>{}

    [Serializable] public class DORROLIXRigidbody2DCollectionMonoObserver : DORROLIXCollectionObserverBase<Rigidbody2D, DORROLIXRigidbody2DCollection, Rigidbody2DUnityEvent>{}
    
    [Serializable] public class DORROLIXTransformCollectionMonoObserver : DORROLIXCollectionObserverBase<Transform, DORROLIXTransformCollection, TransformUnityEvent>{}
    
    /// <summary>
    /// Each of these subscribes while enabled and passes every received value of its type to the
    /// UnityEvent of the same type.
    /// </summary>
    [Serializable] public class AudioClipMonoObserver : DORROLIXMonoObserverBase<AudioClip, AudioClipUnityEvent>{}

    [Serializable] public class  Collider2DMonoObserver : DORROLIXMonoObserverBase<Collider2D, Collider2DUnityEvent>{}
    
    /// <summary>
    /// ColliderMonoObserver is closed over GameObject, so it receives and relays GameObject values
    /// exactly as GameObjectMonoObserver does.
    /// </summary>
    [Serializable] public class  ColliderMonoObserver : DORROLIXMonoObserverBase<GameObject, GameObjectUnityEvent>{}
    
    [Serializable] public class  GameObjectMonoObserver : DORROLIXMonoObserverBase<GameObject, GameObjectUnityEvent>{}

    [Serializable] public class  UnityEngineObjectMonoObserver : DORROLIXMonoObserverBase<UnityEngine.Object, UnityEngineObjectUnityEvent>{}
    
    [Serializable] public class  Vector2IntMonoObserver : DORROLIXMonoObserverBase<Vector2Int, Vector2IntUnityEvent>{}
    
    [Serializable] public class  Vector2MonoObserver : DORROLIXMonoObserverBase<Vector2, Vector2UnityEvent>{}
    
    [Serializable] public class  Vector3IntMonoObserver : DORROLIXMonoObserverBase<Vector3Int, Vector3IntUnityEvent>{}
    
    [Serializable] public class  Vector3MonoObserver : DORROLIXMonoObserverBase<Vector3, Vector3UnityEvent>{}
    
    [Serializable] public class  BoolMonoObserver : DORROLIXMonoObserverBase<bool, BoolUnityEvent>{}
    
    [Serializable] public class  ByteMonoObserver : DORROLIXMonoObserverBase<byte, ByteUnityEvent>{}

    [Serializable] public class  DoubleMonoObserver : DORROLIXMonoObserverBase<double, DoubleUnityEvent>{}
    
    [Serializable] public class  FloatMonoObserver : DORROLIXMonoObserverBase<float, FloatUnityEvent>{}
    
    [Serializable] public class  IntMonoObserver : DORROLIXMonoObserverBase<int, IntUnityEvent>{}
    
    [Serializable] public class  LongMonoObserver : DORROLIXMonoObserverBase<long, LongUnityEvent>{}
    
    [Serializable] public class  StringMonoObserver : DORROLIXMonoObserverBase<string, StringUnityEvent>{}
}
