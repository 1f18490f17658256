/*
 * Asset that pairs a prefab with the ScriptableEnum that Poolhandler uses as that prefab's pool
 * key.
 */
using DORROLIX.Reactive;
using DORROLIX.Reactive.Pooling;
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "DropitemPair", menuName = "Drop Items/Pair")]
public class DropItemPair : ScriptableObject
{
    public GameObject Prefab;
    public ScriptableEnum Enum;
}
