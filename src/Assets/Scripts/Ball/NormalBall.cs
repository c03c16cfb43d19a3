/// <summary>
/// A concrete ball whose Shoot launches it through baseShoot, adding no behavior of its own.
/// </summary>
public class NormalBall : BallBase
{
	// Use this for initialization
	protected new void Start()
	{
		base.Start();
	}

	public override void Shoot(UnityEngine.Vector3 ShootTargetPosition)
	{
		base.baseShoot(ShootTargetPosition);
	}
}
