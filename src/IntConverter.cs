/*
 * Turns an int into its string form and forwards it to a string UnityEvent.
 */
using UnityEngine;

public class IntConverter : MonoBehaviour
{
    [SerializeField] private StringUnityEvent m_unityEvent;

    public void TakeInt(int a_value)
    {
        m_unityEvent.Invoke(a_value.ToString());
    }
}
