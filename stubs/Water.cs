// Stand-in for Standard Assets' water, written from its callers: only its mode; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.Water
{
	public class Water : MonoBehaviour
	{
		public enum WaterMode { Simple, Reflective, Refractive }

		public WaterMode waterMode = WaterMode.Refractive;
	}
}
