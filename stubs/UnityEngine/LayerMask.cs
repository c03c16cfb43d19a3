// Stand-in for UnityEngine.LayerMask (Unity engine): real bit mask with a fixed layer-name table (host may name layers with SetLayerName).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		static readonly string[] s_names = CreateNames();

		int m_Mask;

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		// Host side: name a user layer (8..31) as the project's tag manager would.
		public static void SetLayerName(int layer, string layerName) { s_names[layer] = layerName; }

		static string[] CreateNames()
		{
			var names = new string[32];
			for (int i = 0; i < 32; i++) names[i] = "Layer " + i;
			names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
			return names;
		}
	}
}
