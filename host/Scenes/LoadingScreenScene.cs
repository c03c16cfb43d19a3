using UnityEngine;

// "LoadingScreen": shown between scenes; LoadingScreen asks for an interstitial (unless ads are away), then loads GameController's next scene.
public static class LoadingScreenScene
{
	public static void Build()
	{
		GameObject camera = SceneKit.Make("Camera", null, 0f, 0f, -10f);
		camera.AddComponent<Camera>().orthographic = true;
		SceneKit.Make("LoadingScreen").AddComponent<LoadingScreen>();
	}
}
