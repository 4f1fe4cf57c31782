/*
 * Defines a face animation as parallel per-part frame tracks with a loop flag and base texture.
 * Its length is not serialized, so it is rebuilt when Unity enables the asset, and UpdateLength
 * must be called again after frames change at runtime.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace FaceAnim
{
	[CreateAssetMenu(fileName = "FaceAnimAsset", menuName = "脸部动画")]
	public class FaceAnimAsset : ScriptableObject
	{
		public string name;
		[NonSerialized]  public float length;
		public List<FacePartAnim> part_anim_list = new List<FacePartAnim>();
		public bool is_loop = false;
		public Texture2D base_tex=null;

		void OnEnable() {
			UpdateLength();
		}

		/// <summary>
		/// The result is the longest part track. A frame with a frame_asset counts its sub-frames'
		/// durations instead of its own. For example, parts of 0.3s and 0.5s give 0.5.
		/// </summary>
		public void UpdateLength() {
			length = 0.0f;
			for(int i=0; i<part_anim_list.Count; i++) {
				var part_anim = part_anim_list[i];
				float part_len = 0.0f;
				for(int j=0; j< part_anim.frame_list.Count; j++) {
					var frame = part_anim.frame_list[j];
					if(frame.frame_asset == null) {
						part_len += frame.duration;
					}else{
						for(int k=0; k< frame.frame_asset.frame_list.Count; k++) {
							var sub_frame = frame.frame_asset.frame_list[k];
							part_len += sub_frame.duration;
						}
					}
				}
				length = Mathf.Max(length,part_len);
			}
		}

	}
}
