/*
 * Maps a value to the first part, in list order, whose Percent is greater than the value, and
 * looks up that part's name.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Part
{
    public string Name;
    public float Percent;
}

[System.Serializable]
public class PercentSlider
{
    public List<Part> Parts = new List<Part>();

    public int GetIndex(float a_value)
    {
        if (Parts.Count == 0)
            return -1;

        // Example: percents 0.3, 0.7 and 1.0 map 0.5 to index 1, and a value at or above every
        // percent gives -1.
        for (int i = 0; i < Parts.Count; ++i)
        {
            if (Parts[i].Percent > a_value)
                return i;
        }

        return -1;
    }

    public string GetString(float a_value)
    {
        if (Parts.Count == 0)
            return string.Empty;

        int index = GetIndex(a_value);
        Debug.Log(index);
        return index < 0 ? string.Empty : Parts[index].Name;
    }
}
