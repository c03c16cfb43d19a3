using UnityEngine;

// Scene 0: the boot scene holding ExpansionLoader.
public static class BootScene
{
	public static void Build()
	{
		new GameObject("ExpansionLoader").AddComponent<ExpansionLoader>();
	}
}
