using UnityEngine;

/// <summary>
/// An asset used only as an identity to tell music tracks apart.
/// </summary>
[CreateAssetMenu(fileName = "Music Enum", menuName = "Audio/Music Enum")]
public class MusicEnum : ScriptableObject
{
}
