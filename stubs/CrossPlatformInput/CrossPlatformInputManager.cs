// Stand-in for Unity Standard Assets' CrossPlatformInputManager: the on-screen stick's axes and
// virtual buttons, set by the host as the touch controls would set them.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Dictionary<string, int> pressedAt = new Dictionary<string, int>();
		static Dictionary<string, int> releaseAfter = new Dictionary<string, int>();

		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
		public static bool GetButton(string name)
		{
			return pressedAt.ContainsKey(name) && (!releaseAfter.TryGetValue(name, out int last) || Time.frameCount <= last);
		}
		public static bool GetButtonDown(string name) { return pressedAt.TryGetValue(name, out int f) && f == Time.frameCount; }

		/// <summary>Host: the stick.</summary>
		public static void SetAxis(string name, float value) { axes[name] = value; }
		/// <summary>Host: press a button from the next frame on; a tap releases it after that frame.</summary>
		public static void Press(string name, bool tap)
		{
			pressedAt[name] = Time.frameCount + 1;
			if (tap) releaseAfter[name] = Time.frameCount + 1; else releaseAfter.Remove(name);
		}
		public static void Release(string name) { pressedAt.Remove(name); releaseAfter.Remove(name); }
	}
}
