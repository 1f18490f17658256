/*
 * Base for assets that need an explicit Initialize call, which ScriptableInitializer makes.
 */
using UnityEngine;

public abstract class ScriptableInitializeable : ScriptableObject
{
    public abstract void Initialize();
}
