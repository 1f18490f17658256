/*
 * Unity property attribute whose float limits default to 0 and 1; the constructor takes ints and
 * overwrites both limits.
 */
using UnityEngine;

public class MinMaxAttribute : PropertyAttribute
{
	public float MinLimit      = 0;
	public float MaxLimit      = 1;
	public bool  ShowEditRange = false;
	public bool  ShowDebugValues;

	public MinMaxAttribute(int a_min, int a_max)
	{
		MinLimit     = a_min;
		MaxLimit     = a_max;
	}
}
