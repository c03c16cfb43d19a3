using UnityEngine;

// "MoreGames": the more-games screen of the maker's framework. MoregamesController answers Back or Enter as the
// play button; GameController then loads the scene after this one in the build.
public static class ServiceScenes
{
	public static void BuildMoreGames()
	{
		GameObject camera = SceneKit.Make("Camera", null, 0f, 0f, -10f);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographic = true;
		SceneKit.Make("MoregamesController").AddComponent<MoregamesController>();
	}
}
