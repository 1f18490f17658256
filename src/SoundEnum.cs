using UnityEngine;

/// <summary>
/// An asset used only as an identity to tell sounds apart.
/// </summary>
[CreateAssetMenu(fileName = "Sound Enum", menuName = "Audio/Sound Enum")]
public class SoundEnum : ScriptableObject
{
}
