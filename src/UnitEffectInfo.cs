using UnityEngine;

/// <summary>
/// Marks a unit effect prefab with the state it puts on the unit it plays on (1 poison, 2 ice,
/// 3 buffer rim, 5 stone, 6 shine, 7 clone, 8 invisible, 10 hidden bones).
/// </summary>
public class UnitEffectInfo : MonoBehaviour
{
    public int type;
}
