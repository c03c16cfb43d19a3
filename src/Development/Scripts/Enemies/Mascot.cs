/*
 * Mascot enemy that also reports itself stunned while celebrating, and that takes 5 off the game
 * time after the base death handling.
 */
using UnityEngine;

public class Mascot : Enemy {

    [SerializeField]
    GameObject starFX;

    public override bool isStunned{
		get { return base.isStunned || celebrating;}
	}
    
	bool lookAtBallAtStart;
	bool celebrating;

    protected override void SetEnemyType() {
        enemyType = EnemyType.MASCOT;
    }

	public void StopMovingForCelebration(){
		celebrating = true;
	}

	public override void Die (Vector3 burstVelocity, Vector3 burstPosition){
		base.Die (burstVelocity, burstPosition);
		LevelInformation.instance.AddToGameTime(-5);
	}

}
