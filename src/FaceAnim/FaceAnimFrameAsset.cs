/*
 * Holds a reusable frame sequence. Length sums its durations, so 0.1 and 0.2 give about 0.3.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FaceAnim
{
	public class FaceAnimFrameAsset : ScriptableObject {
		public List<Frame> frame_list= new List<Frame>();
		public float Length {
			get {
				var time = 0.0f;
				for(int i=0; i< frame_list.Count; i ++) {
					var f = frame_list[i];
					time += f.duration;
				}
				return time;
			}
		}
	}
}
