/*
 * Holds two plain data types: a level band mapping values from min to max onto a level, and the
 * options for placing a unit on the main UI.
 */
using System;
using Game.BussinessData;
using Game.Logic;
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;

namespace Game.Bussiness
{
    public class UnitLevSection
    {
	    public int min;
	    public int max;
	    public int lev;
    }

    public class MainUIStandUnitParam
    {
	    public int grid;
	    public bool noSkill;
	    public bool disableBeAtkSelect;
	    public int createAI;
	    public int offsetX;
	    public int offsetZ;
	    public bool showName;
	    public int? showOffsetX;
	    public int? showOffsetZ;
	    public int? scale;
    }
}
