/*
 * Declares a single Int32-to-Int32 map, data_get_lev_up, with no custom converter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Newtonsoft.Json;
namespace Game.BussinessData
{
	public class CharacterData
	{
		public Dictionary<System.Int32, System.Int32> data_get_lev_up;
		
	}
							


}
