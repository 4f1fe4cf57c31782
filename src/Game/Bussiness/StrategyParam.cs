/*
 * Plain data holders that pass battle parameters between callers, covering strategy unit creation,
 * event entry, entry skill attributes and energy, rampart skill counts, and geometry range
 * previews.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.BussinessData;

namespace Game.Bussiness
{
public class StrategyParam
{
    public bool canAtk;
    public int baseId;
    public int grid;
    public int groupIndex;
    public float scale;
    public BattleDefine.EntityGroup group;
    public bool isRole;
    /// <summary>
    /// VInt3 keeps the spawn offset in the integer vector type rather than Vector3.
    /// </summary>
    public VInt3 offset;
    public bool isEmpty;
    public int rampartId;
}

public class EventEnterCreateParam
{
    public int baseId;
    public int eventId;
    public int groupIndex;
}

public class EnterConfigType
{
    public BattleDefine.EntityResourceConfigType configType;
    public int baseId;
}

public class EnterSkillAttrInfo
{
    public int groupIndex;
    public List<int[]> skillAttr;
    public int directEnergy;
    public int triggerEnergy;
    public List<int[]> enterAttr;
}

public class EnterRampartSkillInfo
{
    public int eventId;
    public int num;
}

public class GeometryRangePreviewParam
{
    public RangeInfo rangeInfo;
    public Vector3 pos;
    public Vector3 dir;
    /// <summary>
    /// Typed as object, so a consumer must cast it to the style type the caller supplied.
    /// </summary>
    public object styleInfo;
}
}
