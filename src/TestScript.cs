/*
 * Component exposing an int and a percent slider to the inspector.
 */
using UnityEngine;

public class TestScript : MonoBehaviour
{
    [SerializeField] private int test;
    [SerializeField] private PercentSlider m_test;
}
