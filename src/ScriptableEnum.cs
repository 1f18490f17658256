/*
 * Empty asset type whose instances carry no data, only their own identity.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Enum", menuName = "Drop Items/Enum")]
public class ScriptableEnum : ScriptableObject
{
}
