using System;
using UnityEngine.Events;

/// <summary>An event with the text it was raised with.</summary>
[Serializable]
public class StringUnityEvent : UnityEvent<string>
{
}
