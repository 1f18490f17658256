/*
 * Holds an inspector-editable list of named percentages and has no behaviour of its own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PercentTest : MonoBehaviour
{
    [Serializable]
    public class Part
    {
        public string Name;
        public float Percent;
    }

    public List<Part> m_parts = new List<Part>(0);
}
