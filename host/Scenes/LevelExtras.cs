using UnityEngine;

// What some levels hold beyond the smallest playable level (LevelScene), placed after it by level name:
// Chapter_1_Level_2 the destruction power-up with its tutorial and a mascot; Chapter_1_Level_3 the platforms;
// Chapter_1_Level_4 the invincibility power-up with its tutorial, spikes, a stone and two more players;
// Chapter_1_Level_6 a heavy that attacks, a referee, the heavy's tutorial and a third player.
public static class LevelExtras
{
	const int SpikeLayer = 18;

	public static void Build(string level)
	{
		switch (level)
		{
			case "Chapter_1_Level_2":
				TutorialPopup();
				SceneKit.Make("Tutorial_4").AddComponent<Tutorial_4>();
				PowerUp("PowerUpDestruction", global::PowerUp.PowerUpType.T_POWERUP_DESTRUCTION, 5.5f, 0.4f);
				CircleCollider2D coin = SceneKit.Art("Coin", 0.5f, 0.5f, null, 4.8f, 0.4f).AddComponent<CircleCollider2D>();
				coin.radius = 0.25f;
				coin.isTrigger = true;
				coin.gameObject.AddComponent<Coin>();
				Mascot mascot = AddEnemy<Mascot>("Mascot", 1f, 0.8f, 1.6f);
				mascot.transform.FindChild("PlayerHolder").gameObject.AddComponent<MascotAnimationController>().Set("attachedMascot", mascot);
				break;
			case "Chapter_1_Level_3":
				Move("Player2", 12f);
				Move("EnemyBody", 20f);
				Move("EnemyHeavyBody", 22f);
				DestroyablePlatform(5.5f, 4.5f);
				Stone(6.5f, 5f);
				BalancePlatforms(7.2f, 10f, 3.5f);
				InfluenceablePlatform(14f, 3f);
				MovingPlatform(16f, 8f);
				break;
			case "Chapter_1_Level_4":
				TutorialPopup();
				SceneKit.Make("Tutorial_5").AddComponent<Tutorial_5>();
				PowerUp("PowerUpInvincibility", global::PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY, 5.5f, 0.4f);
				Spikes("Spikes1", 6.6f, 1f);
				DestroyablePlatform(10.5f, 4.5f);
				Player("Player3", 9.8f, 4.6f);
				Spikes("Spikes2", 9.8f, 1f);
				Stone(11.3f, 4.9f);
				Player("Player4", 11.3f, 0f);
				break;
			case "Chapter_1_Level_6":
				TutorialPopup();
				SceneKit.Make("Tutorial_Heavy").AddComponent<Tutorial_Heavy>();
				Player("Player3", 6f, 0f);
				Move("EnemyBody", 11f);
				Move("EnemyHeavyBody", 17f);
				HeavyAttack();
				Referee(13f);
				foreach (PlayerAnimation player in Object.FindObjectsOfType<PlayerAnimation>())
				{
					player.gameObject.AddComponent<ClipEvent>().Set("parameter", "gettingBanned").Set("method", "Die").Set("length", 3f);
				}
				break;
		}
	}

	// An animation clip's event (the animator controllers are not here): once the animator's bool has been on
	// for the clip's length, the event's method is called on the animator's object.
	public class ClipEvent : MonoBehaviour
	{
		[SerializeField]
		string parameter, method;
		[SerializeField]
		float length;

		float playing;

		void Update()
		{
			if (!GetComponent<Animator>().GetBool(parameter))
			{
				playing = 0f;
				return;
			}
			bool ended = playing < length && playing + Time.deltaTime >= length;
			playing += Time.deltaTime;
			if (ended)
			{
				foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
				{
					System.Reflection.MethodInfo m = script.GetType().GetMethod(method, System.Type.EmptyTypes);
					if (m != null) m.Invoke(script, null);
				}
			}
		}
	}

	// Another own player, a copy of the second one.
	static void Player(string name, float x, float y)
	{
		Object.Instantiate(GameObject.Find("Player2"), new Vector3(x, y, 0f), Quaternion.identity).name = name;
	}

	// Spikes on the ground: they pop the ball and knock out players and enemies; the invincible ball passes them.
	static void Spikes(string name, float x, float w)
	{
		GameObject spikes = SceneKit.Art(name, w, 0.4f, null, x, 0.2f);
		spikes.tag = "Spike";
		spikes.layer = SpikeLayer;
		SceneKit.Box(spikes, w, 0.4f);
		spikes.AddComponent<SpikeCollision>();
	}

	// The heavy enemy attacks an own player with the ball it sees in front of it.
	static void HeavyAttack()
	{
		GameObject body = GameObject.Find("EnemyHeavyBody");
		EnemyAttack attack = body.AddComponent<EnemyAttack>()
			.Set("layersToCheck", (LayerMask)(1 << LevelScene.PlayerLayer))
			.Set("sightLength", 10f)
			.Set("attackAnimator", body.transform.FindChild("EnemyHeavy/PlayerHolder").GetComponent<Animator>());
		body.GetComponent<EnemyFollowPosition>().Set("myAttackScript", attack);
	}

	// The referee gives a red card to the player who knocked out an enemy in front of him after a pass.
	static void Referee(float x)
	{
		AddEnemy<Referee>("Referee", x, 0.8f, 1.8f).Set("enemyLayers", (LayerMask)(1 << LevelScene.EnemyLayer));
	}

	static void Move(string name, float x)
	{
		Transform t = GameObject.Find(name).transform;
		t.position = new Vector3(x, t.position.y, t.position.z);
	}

	// A platform's art: its left end, middle part and right end, side by side; the platform scripts lay them out by size.
	static GameObject PlatformParts(GameObject platform)
	{
		SceneKit.Art("Left", 1f, 0.5f, platform.transform, -1f, 0f);
		SceneKit.Art("Right", 1f, 0.5f, platform.transform, 1f, 0f);
		return SceneKit.Art("Middle", 1f, 0.5f, platform.transform);
	}

	static void Stone(float x, float y)
	{
		GameObject stone = SceneKit.Art("Stone", 0.6f, 0.6f, null, x, y);
		stone.tag = "Stone";
		stone.AddComponent<Rigidbody2D>().angularDrag = 0.5f;
		stone.AddComponent<CircleCollider2D>().radius = 0.3f;
		stone.AddComponent<Stone>();
	}

	// A platform that breaks when the ball hits it hard: its collider sits on the parent, which it destroys at the end.
	static void DestroyablePlatform(float x, float y)
	{
		GameObject holder = SceneKit.Make("DestroyablePlatform", null, x, y);
		holder.tag = "DestroyablePlatform";
		holder.layer = LevelScene.GroundLayer;
		GameObject platform = SceneKit.Make("Platform", holder.transform);
		PlatformParts(platform);
		SceneKit.Make("Sand", platform.transform).AddComponent<ParticleSystem>();
		DestroyablePlatform script = platform.AddComponent<DestroyablePlatform>()
			.Set("replacementSprites", SceneKit.Blanks(3, 1f, 0.5f))
			.Set("sandExplosionFX", SceneKit.Template("SandExplosionFX", () => SceneKit.Make("SandExplosionFX")))
			.Set("sandDebrisFX", SceneKit.Template("SandDebrisFX", () => SceneKit.Make("SandDebrisFX")))
			.Set("burstThreshold", 5f);
		holder.AddComponent<DestroyablePlatformColliderHolder>().Set("myPlatform", script);
	}

	// A seesaw of two platforms on poles: the heavier one goes down, the other one up.
	static void BalancePlatforms(float leftX, float rightX, float y)
	{
		GameObject balance = SceneKit.Make("BalancePlatforms");
		balance.AddComponent<BalancePlatforms>().tileLayer = LevelScene.Ground;
		BalancePlatform("LeftBalancePlatform", balance.transform, leftX, y, BalancingScript.PlatformPosition.Left);
		BalancePlatform("RightBalancePlatform", balance.transform, rightX, y, BalancingScript.PlatformPosition.Right);
	}

	static void BalancePlatform(string name, Transform parent, float x, float y, BalancingScript.PlatformPosition position)
	{
		GameObject platform = SceneKit.Art(name, 2f, 0.4f, parent, x, y);
		platform.tag = "BalancePlatform";
		platform.layer = LevelScene.GroundLayer;
		SceneKit.Box(platform, 2f, 0.4f);
		SceneKit.Art("PoleMiddle", 0.2f, 1f, platform.transform, 0f, -0.5f);
		SceneKit.Art("PoleBottom", 0.6f, 0.3f, platform.transform, 0f, -1f);
		platform.AddComponent<BalancingScript>().myPosition = position;
	}

	// A flap the ball turns by a quarter when it hits it hard; its collider child passes the hits on.
	static void InfluenceablePlatform(float x, float y)
	{
		GameObject platform = SceneKit.Make("InfluenceablePlatform", null, x, y);
		PlatformParts(platform);
		GameObject collider = SceneKit.Make("inflPlatformCollider", platform.transform);
		collider.layer = LevelScene.GroundLayer;
		SceneKit.Box(collider, 3f, 0.4f);
		collider.AddComponent<TORDALOR.InflPlatform_Collider>();
		platform.AddComponent<TORDALOR.InfluenceablePlatform>().Set("burstThreshold", 3f);
	}

	// A platform that moves left and right (moveDistance is in fifths of a unit) and waits at each end.
	static void MovingPlatform(float x, float y)
	{
		GameObject platform = SceneKit.Make("MovingPlatform", null, x, y);
		platform.tag = "MovingPlatform";
		platform.layer = LevelScene.GroundLayer;
		GameObject middle = PlatformParts(platform);
		System.Type pattern = typeof(global::MovingPlatform).GetNestedType("movePattern", System.Reflection.BindingFlags.NonPublic);
		platform.AddComponent<MovingPlatform>()
			.Set("size", 3)
			.Set("leftEnd", platform.transform.FindChild("Left").gameObject)
			.Set("middlePart", middle)
			.Set("rightEnd", platform.transform.FindChild("Right").gameObject)
			.Set("currentMovePattern", System.Enum.Parse(pattern, "LeftRight"))
			.Set("moveDistance", 15f)
			.Set("moveSpeed", 1.5f)
			.Set("waitTimer", 0.5f);
	}


	// The tutorial popup of the ingame menu (MenuControllerParent.popupTutorialPrefab): it scales in and is closed with enter or back.
	static void TutorialPopup()
	{
		IngameMenuController menu = Object.FindObjectOfType<IngameMenuController>();
		menu.Set("popupTutorialPrefab", SceneKit.Template("TutorialPopup", () =>
		{
			GameObject popup = SceneKit.Make("PopupTutorial", null, LevelHud.X, LevelHud.Y, -5f);
			SceneKit.Art(popup, 8f, 5f);
			SceneKit.Text("TutorialText", popup.transform);
			TweenScale scale = popup.AddComponent<TweenScale>();
			scale.from = new Vector3(0.5f, 0.5f, 1f);
			scale.duration = 0.25f;
			popup.AddComponent<PopupBase2>().scaleAnimation = scale;
			popup.AddComponent<TutorialPopup>();
			return SceneKit.Layer(popup, LevelScene.UILayer);
		}));
	}

	// A power-up the ball collects by flying through it; it is used up when its time runs out (no respawn).
	static void PowerUp(string name, PowerUp.PowerUpType type, float x, float y)
	{
		GameObject go = SceneKit.Art(name, 0.8f, 0.8f, null, x, y);
		CircleCollider2D trigger = go.AddComponent<CircleCollider2D>();
		trigger.radius = 0.4f;
		trigger.isTrigger = true;
		go.AddComponent<Animator>();
		GameObject fx = SceneKit.Inactive("TransformationFX", go.transform);
		SceneKit.Make("Ring", fx.transform);
		SceneKit.Make("Sparks", fx.transform);
		go.AddComponent<PowerUp>().Set("particleFx", SceneKit.Inactive("ParticleFX", go.transform)).powerUpType = type;
	}

	// An enemy that is not needed for the goal, built like LevelScene's: the body on the ground, the enemy (tag Enemy) following it.
	static T AddEnemy<T>(string name, float x, float w, float h) where T : Enemy
	{
		GameObject root = SceneKit.Make(name + "Body", null, x, 0f);
		root.layer = LevelScene.EnemyBodyLayer;
		root.AddComponent<Rigidbody2D>().fixedAngle = true;
		SceneKit.Box(root, w, h, 0f, h * 0.5f);
		EnemyMovement movement = root.AddComponent<EnemyMovement>();
		movement.WallLayers = LevelScene.Ground;
		EnemyFollowPosition follow = root.AddComponent<EnemyFollowPosition>().Set("myMovementScript", movement);

		GameObject go = SceneKit.Make(name, root.transform);
		go.tag = "Enemy";
		go.layer = LevelScene.EnemyLayer;
		SceneKit.Box(go, w, h, 0f, h * 0.5f);
		SceneKit.Art("PlayerHolder", w, h, go.transform, 0f, h * 0.5f).AddComponent<Animator>();
		SceneKit.Inactive("HitImpactFX", go.transform).AddComponent<WobbleAndDeactivate>();
		SceneKit.Make("TimePopupHolder", go.transform, 0f, h + 0.5f);
		GameObject head = SceneKit.Art("Head", 0.5f, 0.5f, go.transform, 0f, h);
		head.AddComponent<Rigidbody2D>();
		Enemy model = GameObject.Find("Enemy").GetComponent<Enemy>();
		head.AddComponent<EnemyHead>().Set("destroyedParticleSystem", ((GameObject)model.Get("myHead")).GetComponent<EnemyHead>().Get("destroyedParticleSystem"));
		T enemy = go.AddComponent<T>();
		enemy.Set("myHead", head)
			.Set("requiredForGoal", false)
			.Set("groundLayers", LevelScene.Ground)
			.Set("myFollowPosition", follow)
			.Set("timePopup_prefab", model.Get("timePopup_prefab"));
		enemy.burstThreshold = 3f;
		return enemy;
	}
}
