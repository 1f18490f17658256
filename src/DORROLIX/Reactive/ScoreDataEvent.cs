/*
 * Event asset carrying DropItemScoreData, created through the Asset
 * Variable/Event/DropItemScoreData menu entry.
 */
using DORROLIX.Reactive;
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "Asset Variable/Event/DropItemScoreData", fileName = "E_{name}_DropItemScoreData")]
    public class ScoreDataEvent : DORROLIXGameEvent<DropItemScoreData>
    {
    }
}
