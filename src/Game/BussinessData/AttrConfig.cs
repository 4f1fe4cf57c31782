/*
 * Declares the attribute table shape: a map from an Int32 id to an AttrBaseInfo holding one type
 * string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Newtonsoft.Json;
namespace Game.BussinessData
{
	public class AttrData : ITableData
	{
		public Dictionary<System.Int32, AttrBaseInfo> data_get_base;
		
	}
	public class AttrBaseInfo
	{
		public String type;

	}
							


}
