using System;
using UnityEngine;

// The levels "Chapter_{c}_Level_{l}": the smallest playable level, the same for every chapter and level.
// On the ground, left to right: the first player with the ball, the second player, a normal enemy, a heavy enemy,
// the keeper and the goal. The HUD and the ingame menu are in LevelHud.
public static class LevelScene
{
	// Layers, as the project's tag manager names them; UI is Unity's layer 5.
	public const int UILayer = 5, BallLayer = 8, GroundLayer = 9, PlayerLayer = 10, EnemyBodyLayer = 13, EnemyLayer = 14;

	public const float Width = 30f, Height = 14f;
	public const float Player1X = 3f, Player2X = 8f, EnemyX = 13f, HeavyX = 16f, KeeperX = 25f, GoalX = 28.5f;

	/// <summary>The set-up for a level name, null for other names (EngineLoop.SceneResolver).</summary>
	public static Action Resolve(string name)
	{
		string[] parts = name.Split('_');
		int chapter, level;
		if (parts.Length == 4 && parts[0] == "Chapter" && parts[2] == "Level" && int.TryParse(parts[1], out chapter) && int.TryParse(parts[3], out level)
			&& chapter >= 1 && chapter <= CupTimeScript.GetHighestCHAPTER() && level >= 1 && level <= CupTimeScript.GetHighestLEVEL())
		{
			return Build;
		}
		return null;
	}

	// Creation order is Awake and Start order: LevelController before the cameras (NormalCamera reads the border it moves)
	// and before everything whose Start reads LevelController.instance (ball, players, enemies, ingame menu).
	public static void Build()
	{
		Layers();
		Border("LeftLevelBorder", 0f, Height * 0.5f, 2f, Height * 3f, -1f, 0f);
		Border("RightLevelBorder", Width, Height * 0.5f, 2f, Height * 3f, 1f, 0f);
		Border("TopLevelBorder", Width * 0.5f, Height, Width + 4f, 2f, 0f, 1f);
		Border("BottomLevelBorder", Width * 0.5f, 0f, Width + 4f, 2f, 0f, -1f);

		GameObject levelController = SceneKit.Make("LevelController");
		levelController.AddComponent<LevelController>().Set("levelSize", Width).Set("levelHeight", Height);
		levelController.AddComponent<CloudGenerator>().Set("cloudPrefabs", new[] { SceneKit.Template("Cloud", () => SceneKit.Art("Cloud", 3f, 1.5f)) });
		levelController.AddComponent<LevelInformation>();
		levelController.AddComponent<CountdownSound>().Set("normalBeepTime", 10f).Set("finalBeepTime", 3f);

		Cameras();
		AddBall(Player1X + 0.6f);
		AddRadialBar("Radial Bar");
		AddRadialBar("Radial Bar Keeper");

		AddPlayer("Player1", Player1X);
		AddPlayer("Player2", Player2X);
		AddEnemy("Enemy", EnemyX, false);
		AddEnemy("EnemyHeavy", HeavyX, true);
		AddKeeper();

		GameObject goal = SceneKit.Make("Goal", null, GoalX, 0f);
		goal.tag = "Goal";
		SceneKit.Box(goal, 2f, 3f, 0f, 1.5f, true);
		goal.AddComponent<Animator>();
		goal.AddComponent<Goal>();
		SceneKit.Make("ConfettiFX", null, GoalX, 4f);

		LevelHud.Build();
		LevelExtras.Build(Application.loadedLevelName);
	}

	// The layer names and the collision matrix of the project settings: the ball passes the bodies of players
	// and enemies (it hits their hit boxes), bodies do not push each other, nothing collides with the HUD.
	static void Layers()
	{
		LayerMask.SetLayerName(BallLayer, "Ball");
		LayerMask.SetLayerName(GroundLayer, "Ground");
		LayerMask.SetLayerName(PlayerLayer, "Player");
		LayerMask.SetLayerName(EnemyBodyLayer, "EnemyBody");
		LayerMask.SetLayerName(EnemyLayer, "Enemy");
		int[,] ignored = { { BallLayer, PlayerLayer }, { BallLayer, EnemyBodyLayer }, { PlayerLayer, PlayerLayer }, { PlayerLayer, EnemyBodyLayer },
			{ PlayerLayer, EnemyLayer }, { EnemyBodyLayer, EnemyBodyLayer }, { EnemyBodyLayer, EnemyLayer } };
		for (int i = 0; i < ignored.GetLength(0); i++) Physics2D.IgnoreLayerCollision(ignored[i, 0], ignored[i, 1]);
		for (int layer = 0; layer < 32; layer++) Physics2D.IgnoreLayerCollision(UILayer, layer);
	}

	// A level border: a solid wall (ground, side walls, ceiling) whose inner face is at the border's position.
	static void Border(string name, float x, float y, float w, float h, float sideX, float sideY)
	{
		GameObject border = SceneKit.Make(name, null, x, y);
		border.layer = GroundLayer;
		SceneKit.Box(border, w, h, sideX * w * 0.5f, sideY * h * 0.5f);
	}

	public static LayerMask Ground { get { return 1 << GroundLayer; } }


	// Main Camera with its behaviours in CameraType order (NORMAL, GOAL, REFEREE, HEAVY, INTRO, OVERVIEW), all off:
	// CameraController switches them. The two GUI cameras look at the HUD, far from the level.
	static void Cameras()
	{
		GameObject main = SceneKit.Make("Main Camera", null, 11f, 6f, -10f);
		main.tag = "MainCamera";
		Camera camera = main.AddComponent<Camera>();
		camera.fieldOfView = 65f;
		camera.cullingMask = ~(1 << UILayer);
		main.AddComponent<ScreenInfo>();
		main.AddComponent<CameraController>();
		main.AddComponent<NormalCamera>().enabled = false;
		main.AddComponent<GoalCamera>().enabled = false;
		main.AddComponent<RefereeCamera>().enabled = false;
		main.AddComponent<HeavyCamera>().enabled = false;
		main.AddComponent<IntroCamera>().enabled = false;
		main.AddComponent<PanCamera>().enabled = false;

		GameObject indicator = SceneKit.Art("EnemyOutIndicator", 1f, 1f);
		GameObject arrow = SceneKit.Art("Arrow", 0.5f, 0.5f, indicator.transform);
		indicator.AddComponent<EnemyOutIndicator>().Set("arrowTransform", arrow.transform);

		GuiCamera("NGUICamera", 1f);
		GuiCamera("GUI Camera", 2f).tag = "GUI Camera";
	}

	static GameObject GuiCamera(string name, float depth)
	{
		GameObject go = SceneKit.Make(name, null, LevelHud.X, LevelHud.Y, -10f);
		Camera camera = go.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = LevelHud.HalfHeight;
		camera.depth = depth;
		camera.cullingMask = 1 << UILayer;
		camera.clearFlags = CameraClearFlags.Depth;
		return go;
	}

	// The ball on the ground, at the first player's foot (inside his trigger, so he takes it in the first frame).
	static void AddBall(float x)
	{
		GameObject ball = SceneKit.Make("Ball", null, x, 0.3f);
		ball.tag = "Ball";
		ball.layer = BallLayer;
		ball.AddComponent<Rigidbody2D>();
		CircleCollider2D circle = ball.AddComponent<CircleCollider2D>();
		circle.radius = 0.3f;
		circle.sharedMaterial = new PhysicsMaterial2D("Ball") { bounciness = 0.6f };

		SceneKit.Art("BallSprite", 0.6f, 0.6f, ball.transform).AddComponent<Animator>();
		GameObject fire = SceneKit.Inactive("BallFire", ball.transform);
		SceneKit.Make("BallFire1", fire.transform).AddComponent<ParticleSystem>();
		SceneKit.Make("BallFire2", fire.transform).AddComponent<ParticleSystem>();
		GameObject trail = SceneKit.Inactive("Trail", ball.transform);
		SceneKit.Make("Particle System", trail.transform).AddComponent<ParticleSystem>();
		GameObject burning = SceneKit.Inactive("BurningParticles", ball.transform);
		GameObject pulse = SceneKit.Art("BallPulse", 0.8f, 0.8f, ball.transform);
		pulse.AddComponent<Animator>();
		pulse.AddComponent<BallPulse>();
		GameObject transformation = SceneKit.Inactive("BallTransformationFX", ball.transform);
		SceneKit.Make("Ring", transformation.transform);

		ball.AddComponent<NormalBall>()
			.Set("ballSprites", SceneKit.Blanks(5, 0.6f, 0.6f))
			.Set("shootPowerCurve", new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f)))
			.Set("shootPower", 1.5f)
			.Set("groundLayers", Ground)
			.Set("puffFX", SceneKit.Template("PuffFX", () => SceneKit.Make("PuffFX")))
			.Set("ballTransformationFx", transformation)
			.Set("burningParticles", burning);

		// The aiming arrows: ShootIndicator (name and tag) puts itself on the ball and copies the arrow nine times.
		GameObject indicator = SceneKit.Make("ShootIndicator");
		indicator.tag = "ShootIndicator";
		GameObject arrowStart = SceneKit.Art("ArrowStart", 0.5f, 0.5f, indicator.transform);
		indicator.AddComponent<ShootIndicator>()
			.Set("arrowPrefab", SceneKit.Template("Arrow", () =>
			{
				GameObject arrow = SceneKit.Art("Arrow", 0.6f, 0.4f);
				SceneKit.Art("Outline", 0.7f, 0.5f, arrow.transform);
				return arrow;
			}))
			.Set("arrowStartPrefab", arrowStart)
			.Set("normalSprite", SceneKit.Blank(0.6f, 0.4f))
			.Set("gamePadEmptySprite", SceneKit.Blank(0.6f, 0.4f));
	}

	// A round bar of four segments over its target (the player with the ball, or the keeper).
	static void AddRadialBar(string name)
	{
		GameObject bar = SceneKit.Art(name, 1f, 1f);
		SpriteRenderer[] segments = new SpriteRenderer[4];
		for (int i = 0; i < segments.Length; i++) segments[i] = SceneKit.Art("Segment" + i, 0.5f, 0.5f, bar.transform).GetComponent<SpriteRenderer>();
		bar.AddComponent<RadialBar>().Set("segments", segments);
	}

	// An own player: the body (PlayerHolder) stands on the ground; its child (Player) catches the ball with its trigger.
	static void AddPlayer(string name, float x)
	{
		GameObject root = SceneKit.Make(name, null, x, 0f);
		root.tag = "PlayerHolder";
		root.layer = PlayerLayer;
		root.AddComponent<Rigidbody2D>().fixedAngle = true;
		SceneKit.Box(root, 0.8f, 1.8f, 0f, 0.9f);
		root.AddComponent<PlayerHandleCollisions>();

		GameObject player = SceneKit.Make("Player", root.transform);
		player.tag = "Player";
		SceneKit.Box(player, 1.6f, 2f, 0f, 1f, true);
		player.AddComponent<PlayerController>().Set("ballKeepPositionOffset", new Vector3(-0.6f, 0.3f, 0f)).kickSounds = new AudioClip[0];
		GameObject animation = SceneKit.Art("PlayerAnimation", 1f, 2f, player.transform, 0f, 1f);
		animation.AddComponent<Animator>();
		animation.AddComponent<PlayerAnimation>();
		SceneKit.Inactive("HitImpactFX", player.transform);
	}

	// An enemy that must be knocked out: its body (EnemyFollowPosition, EnemyMovement) stands on the ground;
	// the Enemy (tag Enemy) takes the hits and follows the body. The heavy one takes two hits and hits harder back.
	static void AddEnemy(string name, float x, bool heavy)
	{
		float w = heavy ? 1.2f : 0.8f, h = heavy ? 2.2f : 1.8f;
		GameObject root = SceneKit.Make(name + "Body", null, x, 0f);
		root.layer = EnemyBodyLayer;
		root.AddComponent<Rigidbody2D>().fixedAngle = true;
		SceneKit.Box(root, w, h, 0f, h * 0.5f);
		EnemyMovement movement = root.AddComponent<EnemyMovement>();
		movement.WallLayers = Ground;
		EnemyFollowPosition follow = root.AddComponent<EnemyFollowPosition>().Set("myMovementScript", movement);

		GameObject go = SceneKit.Make(name, root.transform);
		go.tag = "Enemy";
		go.layer = EnemyLayer;
		SceneKit.Box(go, w, h, 0f, h * 0.5f);
		GameObject head = EnemyParts(go, w, h);
		Enemy enemy = heavy ? go.AddComponent<EnemyHeavy>().Set("starFX", SceneKit.Inactive("StarFX", go.transform)) : go.AddComponent<Enemy>();
		enemy.Set("myHead", head)
			.Set("hitPoints", heavy ? 2 : 1)
			.Set("requiredForGoal", true)
			.Set("groundLayers", Ground)
			.Set("myFollowPosition", follow)
			.Set("timePopup_prefab", SceneKit.Template("TimePopup", MakeTimePopup));
		enemy.burstThreshold = heavy ? 4f : 3f;
	}

	// Children every Enemy finds: the animator holder, the hit effect, the time popup holder and the head
	// (which Enemy.Start takes out of the enemy). Returns the head.
	static GameObject EnemyParts(GameObject enemy, float w, float h)
	{
		SceneKit.Art("PlayerHolder", w, h, enemy.transform, 0f, h * 0.5f).AddComponent<Animator>();
		SceneKit.Inactive("HitImpactFX", enemy.transform).AddComponent<WobbleAndDeactivate>();
		SceneKit.Make("TimePopupHolder", enemy.transform, 0f, h + 0.5f);
		GameObject head = SceneKit.Art("Head", 0.5f, 0.5f, enemy.transform, 0f, h);
		head.AddComponent<Rigidbody2D>();
		head.AddComponent<EnemyHead>().Set("destroyedParticleSystem", SceneKit.Template("HeadParticles", () => SceneKit.Make("HeadParticles")));
		return head;
	}

	// The "+3" over a knocked-out enemy; copies start inactive until the kill shows them.
	static GameObject MakeTimePopup()
	{
		GameObject popup = SceneKit.Make("TimePopup");
		SceneKit.Art("ClockIcon", 0.4f, 0.4f, popup.transform, -0.3f, 0f);
		GameObject text = SceneKit.Art("TimeText", 0.6f, 0.4f, popup.transform, 0.3f, 0f);
		text.AddComponent<CCText>();
		popup.AddComponent<TimePopup>();
		popup.SetActive(false);
		return popup;
	}

	// The keeper guards the goal: a detection trigger in front of him and a solid box that blocks the ball
	// until the last required kill unlocks the goal. He is not required for the goal. His blocks close the goal
	// mouth and the goal's frame the rest: here the box reaches the level's top, so nothing gets past him until then.
	static void AddKeeper()
	{
		GameObject holder = SceneKit.Make("KeeperHolder", null, KeeperX, 0f);
		GameObject keeper = SceneKit.Make("Keeper", holder.transform);
		keeper.tag = "Keeper";
		keeper.layer = EnemyLayer;
		SceneKit.Box(keeper, 4f, 4f, -2.5f, 2f, true);
		SceneKit.Box(keeper, 1f, Height, 0f, Height * 0.5f);
		GameObject head = EnemyParts(keeper, 1f, 2.4f);
		Keeper component = keeper.AddComponent<Keeper>().Set("myHead", head).Set("hitPoints", 1).Set("requiredForGoal", false).Set("groundLayers", Ground);
		component.burstThreshold = 1f;
	}
}
