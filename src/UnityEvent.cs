/*
 * Concrete UnityEvent types, one per payload, that give the inspector a serializable non-generic
 * type for each event. They fill the U parameter of the collection observer base, whose constraint
 * requires a UnityEvent<T> matching the collection's item type.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Matches DORROLIXItemCollection, so an observer over item collections can use it as its add and
/// remove event type.
/// </summary>
[System.Serializable] public class DORROLIXItemUnityEvent : UnityEvent<DORROLIX.Reactive.DORROLIXItem> {}

//----------------
[System.Serializable] public class BoolUnityEvent : UnityEvent<bool>{}
[System.Serializable] public class ByteUnityEvent : UnityEvent<byte>{}
[System.Serializable] public class DoubleUnityEvent : UnityEvent<double>{}
[System.Serializable] public class FloatUnityEvent : UnityEvent<float>{}
[System.Serializable] public class IntUnityEvent : UnityEvent<int>{}
[System.Serializable] public class LongUnityEvent : UnityEvent<long>{}
[System.Serializable] public class StringUnityEvent : UnityEvent<string>{}
//----------------

[System.Serializable] public class AudioClipUnityEvent : UnityEvent<AudioClip>{}
/// <summary>
/// Carries an AudioSource payload and pairs with DORROLIXAudioSourceCollection in an observer. The
/// BoxCollider2D, Collider2D, Rigidbody2D and Transform events below pair with their collections in
/// the same way.
/// </summary>
[System.Serializable] public class AudioSourceUnityEvent : UnityEvent<AudioSource>{}

[System.Serializable] public class BoxCollider2DUnityEvent : UnityEvent<BoxCollider2D>{}
[System.Serializable] public class Collider2DUnityEvent : UnityEvent<Collider2D>{}

/// <summary>
/// Collider here is the 3D physics type, not Collider2D.
/// </summary>
[System.Serializable] public class ColliderUnityEvent : UnityEvent<Collider>{}
[System.Serializable] public class GameObjectUnityEvent : UnityEvent<GameObject>{}
[System.Serializable] public class Rigidbody2DUnityEvent : UnityEvent<Rigidbody2D>{}
[System.Serializable] public class TransformUnityEvent : UnityEvent<Transform>{}
[System.Serializable] public class UnityEngineObjectUnityEvent : UnityEvent<Object>{}

//----------------

[System.Serializable] public class Vector2IntUnityEvent : UnityEvent<Vector2Int>{}
[System.Serializable] public class Vector2UnityEvent : UnityEvent<Vector2>{}
[System.Serializable] public class Vector3IntUnityEvent : UnityEvent<Vector3Int>{}
[System.Serializable] public class Vector3UnityEvent : UnityEvent<Vector3>{}
