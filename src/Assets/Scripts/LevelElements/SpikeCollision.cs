using UnityEngine;

public class SpikeCollision : MonoBehaviour
{
    private BallBase ball;

    private void Start()
    {
        ball = LevelController.instance.ball;
    }

    protected void OnCollisionEnter2D(Collision2D collider)
    {
        HandleHit(collider.gameObject);
    }

    protected void OnTriggerEnter2D(Collider2D collider)
    {
        HandleHit(collider.gameObject);
    }

    private void HandleHit(GameObject go)
    {
        // The ball is spiked only before game time is over, but Ball hits always stop here.
        if (go.CompareTag("Ball"))
        {
            if (!LevelController.gametimeIsOver)
            {
                ball.SpikedBall();
            }
            return;
        }

        if (go.CompareTag("Enemy"))
        {
            // An Enemy-tagged object without an Enemy component is ignored, and achievement
            // progress counts only actual kills.
            if (go.GetComponent<Enemy>() != null)
            {
                go.GetComponent<Enemy>().Die(Vector3.up * 8f, new Vector3(transform.position.x, transform.position.y + 0.75f));

				GameController.UpdateLocalAchievementProgressDirect("mindthegap", 1f);
            }
            return;
        }

        if (go.CompareTag("PlayerHolder"))
        {
            // The holder's first child must carry the PlayerController. The death velocity comes
            // from the holder's Rigidbody2D.
            go.transform.GetChild(0).GetComponent<PlayerController>().Die(go.GetComponent<Rigidbody2D>().velocity, (Vector2)go.transform.position + new Vector2(0f, 1f));
        }
    }
}
