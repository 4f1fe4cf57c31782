/*
 * Holds dark and light background colors as strings.
 */
using UnityEngine;

namespace Game.Bussiness {
	public class ColorHelperBGElement {
		public string dark_color;             //读取深色背景颜色
		public string light_color;            //读取浅色背景颜色
	}
}
