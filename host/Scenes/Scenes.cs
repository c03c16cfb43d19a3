using UnityEngine;

// The scene set-ups the game loads by index or name.
public static class Scenes
{
	public static void Register()
	{
		EngineLoop.RegisterScene(0, "Boot", BootScene.Build);
		EngineLoop.RegisterScene(1, "MainMenu", MainMenuScene.Build);
		EngineLoop.RegisterScene(2, "LoadingScreen", LoadingScreenScene.Build);
		EngineLoop.RegisterScene(3, "ShopPopupScreen", ShopScenes.BuildShopPopupScreen);
		EngineLoop.RegisterScene(4, "MoreGames", ServiceScenes.BuildMoreGames);
		EngineLoop.SceneResolver = LevelScene.Resolve;
	}
}
