using galrerel;
using UnityEngine;
using Xunit;

// The start and the maker's framework: boot scene, plug-in registry, Dummy backends, message delivery.
public class PlatformTests
{
	[Fact]
	public void StartRegistersPluginsAndLoadsSceneOne()
	{
		Fresh.Run(typeof(PlatformTests), nameof(Start), Fresh.DataDir());
	}

	static void Start(string dataDir)
	{
		GameHost.Boot(dataDir);
		GameHost.Wait(0.2f);
		Assert.NotEmpty(PluginRegistry.GetRegisteredPlugins());
		Assert.Contains("googleplay", PluginRegistry.GetModuleTemplates(typeof(BillingManager)).Keys);
		Assert.NotNull(GameObject.Find("galrerel::CoreFramework"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void DummyAnswersReachTheDelegateOnTheNextFrame()
	{
		Fresh.Run(typeof(PlatformTests), nameof(DummyAnswer), Fresh.DataDir());
	}

	static void DummyAnswer(string dataDir)
	{
		GameHost.Boot(dataDir);
		GameHost.Wait(0.2f);
		GameController.iapAvailable = true;
		BillingManager.Instance.RequestInAppPurchaseAvailable("MyBillingModule");
		Assert.True(GameController.iapAvailable);
		EngineLoop.Step();
		Assert.False(GameController.iapAvailable);
	}
}
