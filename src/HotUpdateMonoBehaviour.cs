using UnityEngine;

/// <summary>Base of the behaviours that come with a hot update; scripts find them under this type.</summary>
public class HotUpdateMonoBehaviour : MonoBehaviour
{
}
