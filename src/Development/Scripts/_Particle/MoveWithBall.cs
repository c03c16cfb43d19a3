using UnityEngine;

public class MoveWithBall : MonoBehaviour {
    BallBase ball;
  

	/// <summary>
	/// Needs a Ball-tagged object with BallBase at Start; it is looked up only once.
	/// </summary>
	void Start () {
        ball = GameObject.FindWithTag("Ball").GetComponent<BallBase>();
    }
	
	// Update is called once per frame
	void Update () {
        transform.position = ball.transform.position;
    }
}
