using System;
using UnityEngine;

/// <summary>
/// Type objects looked up once and kept, for the type checks of hot code paths.
/// </summary>
public static class Il2cppType
{
    public static readonly Type TypeOfInt = typeof(int);
    public static readonly Type TypeOfLong = typeof(long);
    public static readonly Type TypeOfFloat = typeof(float);
    public static readonly Type TypeOfBool = typeof(bool);
    public static readonly Type TypeOfString = typeof(string);
    public static readonly Type TypeOfTransform = typeof(Transform);
    public static readonly Type TypeOfGameObject = typeof(GameObject);
}
