using UnityEngine;

// "MoreGames": the more-games screen of the maker's framework (nothing in the game loads it by name). MoregamesController
// takes Back or Enter as the play button, as MoreGamesManager's answer does; GameController then loads the next build index.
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
