/*
 * Holds one part's frame track. CloneForEditor builds a new list of shallow frame copies, while
 * referenced textures and frame assets stay shared.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace FaceAnim
{
	[Serializable]
	public class FacePartAnim {
		public List<Frame> frame_list = new List<Frame>();

		public FacePartAnim CloneForEditor() {
			var partAnim = new FacePartAnim();
			partAnim.frame_list.Clear();
			foreach(var frame in frame_list) {
				partAnim.frame_list.Add(frame.CloneForEditor());
			}
			return partAnim;
		}
	}
	
}
