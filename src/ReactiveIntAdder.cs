/*
 * Increases a shared reactive integer by one on each Add call.
 */
using UnityEngine;
using DORROLIX.Reactive;

public class ReactiveIntAdder : MonoBehaviour
{
    [SerializeField] private DORROLIXReactiveInt m_reactiveInt;

    public void Add()
    {
        m_reactiveInt.Value++;
    }
}
