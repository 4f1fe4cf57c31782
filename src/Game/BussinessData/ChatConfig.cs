/*
 * Declares the chat face table shape: ChatFaceData maps an Int32 key to a ChatFaceInfo holding an
 * id, a face id and an item id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Newtonsoft.Json;
namespace Game.BussinessData
{
	public class ChatFaceData : ITableData
	{
		public Dictionary<System.Int32, ChatFaceInfo> data_get_battle_chat_face;
		
	}
	public class ChatFaceInfo
	{
		public Int32 id;
		public Int32 face_id;
		public Int32 item_id;

	}
							


}
