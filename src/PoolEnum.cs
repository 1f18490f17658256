/*
 * Empty asset whose instances serve as keys for selecting pools.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "Pool Enum", menuName = "Pool/Pool Enum")]
public class PoolEnum : ScriptableObject
{
    
}
