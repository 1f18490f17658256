/*
 * Asset holding two score values, one for a deflect and one for a capture.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "{name}_ScoreData", menuName = "Drop Items/Score Data")]
public class DropItemScoreData : ScriptableObject
{
    public int DeflectScore = 10;
    public int CaptureScore = -10;
}
