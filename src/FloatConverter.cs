/*
 * Turns a float into its string form and forwards it to a string UnityEvent.
 */
using UnityEngine;

public class FloatConverter : MonoBehaviour
{
    [SerializeField] private StringUnityEvent m_unityEvent;

    public void TakeFloat(float a_value)
    {
        m_unityEvent.Invoke(a_value.ToString());
    }
}
