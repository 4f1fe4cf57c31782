/*
 * One serializable animation cell: a grid tile of a texture drawn with position, rotation, scale
 * and optional mirroring for a duration. When frame_asset is set, that asset's frames play
 * instead.
 */
using System;
using UnityEngine;

namespace FaceAnim
{
	[Serializable]
	[LuaInterface.CustomLuaClass]
	public class Frame
	{
		public float duration;
		public Texture2D tex;
		public int tile_x;
		public int tile_y;
		public Vector2 pos;
		public float scale;
		public float rot;
		public bool is_create_mirror;
		public FaceAnimFrameAsset frame_asset = null;
		[NonSerialized]
		public Texture2D tex_for_editor;

		public int tile_x_count = 2;
		public int tile_y_count = 2;

		public Frame() {
			this.Reset();
		}

		public Frame CloneForEditor() {
			return this.MemberwiseClone() as Frame;
		}

		public void Reset() {
			duration = 0.1f;	
			tex = null;
			// A tile value of -1 makes the player skip the frame until a real tile is chosen.
			tile_x = -1;
			tile_y = -1;
			pos = Vector2.zero;
			scale = 0.5f;
			rot = 0.0f;
			is_create_mirror = false;
		}
	}
	
	
}
