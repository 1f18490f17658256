/*
 * Event asset carrying ScoreMultiplierData, created through the Asset
 * Variable/Event/ScoreMultiplierData menu entry.
 */
using DORROLIX.Reactive;
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "Asset Variable/Event/ScoreMultiplierData", fileName = "E_{name}_ScoreMultiplierData")]
    public class ScoreMultiplierDataEvent : DORROLIXGameEvent<ScoreMultiplierData>
    {
    }
}
