/*
 * Creatable event assets for bool, float, int and string payloads. Each is an empty subclass that
 * closes the generic event base over one type, because that base is abstract and cannot be created
 * as an asset itself. Raising and subscribing come wholly from the base.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "E_{name}_Bool", menuName = "Asset Variable/Event/Bool")]
    public class BoolEvent : DORROLIXGameEvent<bool>
    {

    }


    //-----------------

    [System.Serializable]
    [CreateAssetMenu(fileName = "E_{name}_Flt", menuName = "Asset Variable/Event/Float")]
    public class FloatEvent : DORROLIXGameEvent<float>
    {

    }


    //-----------------

    [System.Serializable]
    [CreateAssetMenu(fileName = "E_{name}_Int", menuName = "Asset Variable/Event/Int")]
    public class IntEvent : DORROLIXGameEvent<int>
    {

    }


    //-----------------

    [System.Serializable]
    [CreateAssetMenu(fileName = "E_{name}_Str", menuName = "Asset Variable/Event/String")]
    public class StringEvent : DORROLIXGameEvent<string>
    {

    }

}
