using galrerel;
using UnityEngine;
using Xunit;

// The start and the maker's framework: boot scene, plug-in registry, Dummy backends, message delivery.
// C9: the platforms of Chapter 1 Level 3 (host/scripts/extras-platforms.txt) with something in their way.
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

	[Fact]
	public void C9_SeesawBlockedAbove_StopsUnderItWithoutJumps_FlapBlockedAbove_UpsideDownPlatformMoves()
	{
		// Side 1 blocks above; the other test passes -1 to block below.
		Fresh.Run(typeof(PlatformTests), nameof(Blocked), Fresh.DataDir(), 1f);
	}

	[Fact]
	public void C9_SeesawBlockedBelow_StopsOverItWithoutJumps_FlapBlockedBelow()
	{
		Fresh.Run(typeof(PlatformTests), nameof(Blocked), Fresh.DataDir(), -1f);
	}

	// side 1: obstacles above the rising right platform of the seesaw and above the flap, and the moving platform placed
	// upside down; -1: obstacles below the sinking left platform and below the flap.
	static void Blocked(string dir, float side)
	{
		// Hooked before the start so the rotation lands as the level loads, before any platform
		// moves.
		if (side > 0) EngineLoop.SceneLoaded += (index, name) =>
		{
			if (name == "Chapter_1_Level_3") GameObject.Find("MovingPlatform").transform.rotation = Quaternion.Euler(0f, 0f, 180f);
		};
		PlayExtrasTests.Start(dir, "platforms");
		PlayExtrasTests.RunTo("1:");
		Transform moving = GameObject.Find("MovingPlatform").transform;
		Transform left = GameObject.Find("LeftBalancePlatform").transform, right = GameObject.Find("RightBalancePlatform").transform;
		// the seesaw platform's BalancingCollider meets the obstacle: the pair stops short of it
		Transform blocked = side > 0 ? right : left;
		// A 2 x 2 trigger on the blocked platform carries the BalancingCollider that meets the
		// block.
		GameObject sensor = SceneKit.Make("Sensor", blocked);
		SceneKit.Box(sensor, 2f, 2f, 0f, 0f, true);
		sensor.AddComponent<BalancingCollider>();
		// Block centre 2.5 from the platform; less the sensor's half-height 1 and the block's 0.2,
		// that leaves a gap of 1.3.
		Obstacle(SceneKit.Make("Block", null, blocked.position.x, blocked.position.y + side * 2.5f), 2f);
		// a seesaw platform across the flap's middle: the flap turns neither way
		GameObject part = SceneKit.Make("SeesawPart", null, 14f, 3f + side * 0.5f);
		part.tag = "BalancePlatform";
		SceneKit.Art("Left", 1f, 0.4f, part.transform, -1f);
		SceneKit.Art("Right", 1f, 0.4f, part.transform, 1f);
		// The edge sits 0.2 on the other side of the part, so the flap meets it whichever way it
		// turns.
		Obstacle(SceneKit.Make("Edge", part.transform, 0f, -side * 0.2f), 3f);
		LargestStep leftSteps = left.gameObject.AddComponent<LargestStep>(), rightSteps = right.gameObject.AddComponent<LargestStep>();
		PlayExtrasTests.RunTo();
		// Between 0.01 and 0.1 per frame: the seesaw moved, but never jumped.
		Assert.InRange(leftSteps.largest, 0.01f, 0.1f);
		Assert.InRange(rightSteps.largest, 0.01f, 0.1f);
		Assert.InRange(right.position.y, 4f, 5.8f);
		// The pair moves together: what one rises, the other sinks, so the heights sum to 7.
		Assert.Equal(7f, left.position.y + right.position.y, 2);
		Assert.Equal(0f, GameObject.Find("InfluenceablePlatform").transform.eulerAngles.z);
		Assert.InRange(moving.position.x, 15.9f, 19.1f);
	}

	// A trigger on a kinematic body, so that the platforms, moved by their transforms, run into it.
	static void Obstacle(GameObject go, float width)
	{
		SceneKit.Box(go, width, 0.4f, 0f, 0f, true);
		go.AddComponent<Rigidbody2D>().isKinematic = true;
	}

	// The largest distance its object moved in one frame.
	class LargestStep : MonoBehaviour
	{
		public float largest;
		Vector3 last;

		/// <summary>
		/// Starts from the first position, so the first step is not measured from the origin.
		/// </summary>
		void Start() { last = transform.position; }

		void LateUpdate()
		{
			largest = Mathf.Max(largest, (transform.position - last).magnitude);
			last = transform.position;
		}
	}
}
