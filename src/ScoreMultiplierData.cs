/*
 * Asset holding a score multiplier and a time value.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "{name}_ScoreMultiplierData", menuName = "Score/Score Multiplier Data")]
public class ScoreMultiplierData : ScriptableObject
{
    public float Time;
    public float Multiplier;
}
