/*
 * Declares a plain table of two string-to-string maps, data_const and data_get, with no custom
 * converters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Newtonsoft.Json;
namespace Game.BussinessData
{
	public class ChannelData
	{
		public Dictionary<System.String, System.String> data_const;
		public Dictionary<System.String, System.String> data_get;
		
	}
							


}
