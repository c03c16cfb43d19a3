/*
 * Starts the goal celebration when the ball enters this trigger, as long as game time is not
 * negative and the level is not over. TriggerGoal runs only once per goal object. It plays sounds
 * and vibration, turns on effects, kills the keeper, switches to the goal camera, shows the outro
 * and letterbox, and sets the level to GOAL. A second later the ball is hidden.
 */
using UnityEngine;

public class Goal : MonoBehaviour {
    [SerializeField]
    public Vector3 cameraOffset = Vector3.zero;
    [SerializeField]
    private AudioClip goalMusic;
    [SerializeField]
    private GameObject[] objectsToActivate;
    [SerializeField]
    private AudioClip cheerSound;
    [SerializeField]
    private AudioClip fireworkSound;
    private bool triggered;

    private Animator animator;
    private CameraController cameraSelector;

    private GameObject confettiFX;
    private void Start() {
        animator = GetComponent<Animator>();
        cameraSelector = CameraController.instance;
        // Found by name at start and hidden right away; it has to be active in the scene for the
        // lookup to find it.
        confettiFX = GameObject.Find("ConfettiFX");
        confettiFX.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collider) {
        if(LevelInformation.instance.GetCurrentGametime() >= 0 && collider.CompareTag("Ball") && LevelController.CurrentState != LevelState.GAMEOVER) {
            TriggerGoal(collider);
        }
    }

    public void TriggerGoal(Collider2D collider) {
        if(triggered)
            return;

        triggered = true;
        // Leaves the ball visible for one second before it bursts and is hidden.
        Invoke("KillBall", 1f);

        // Ten times the drag slows the ball quickly inside the goal.
        collider.GetComponent<Rigidbody2D>().drag *= 10;

        SoccerUtilities.PlayVibration(76);
        Audio.PlaySound(cheerSound, 0.35f, true);
        Audio.PlaySound(fireworkSound, 1f, true);
        Audio.PlaySound(goalMusic, 0.5f, true);

        // Faster than 7 units per second counts as a strong goal and unlocks the extra effects.
        bool strongGoal = collider.GetComponent<Rigidbody2D>().velocity.magnitude > 7f ? true : false;

        for(int i = 0; i < objectsToActivate.Length; i++) {
            // The first two objects always turn on and the rest only for a strong goal: with four
            // objects, a slow shot turns on only index 0 and 1.
            if(i <= 1 || strongGoal)
                objectsToActivate[i].SetActive(true);
        }
        confettiFX.SetActive(true);

        if(strongGoal) {
            this.animator.enabled = true;
        }
        if(LevelController.instance.keeper != null) {
            LevelController.instance.keeper.Die(new Vector3(-5f, -5f, 0f), LevelController.instance.keeper.transform.position);
        }
        cameraSelector.SwitchCameraType(CameraController.CameraType.GOAL);
        Camera.main.GetComponent<GoalCamera>().StartGoalCamera();

        IngameMenuController.SetMenuState(IngameMenuController.IngameMenuState.OUTRO);
        LetterBox.Instance.MoveIn();
        LevelController.SetState(LevelState.GOAL);
    }

    /// <summary>
    /// Turns the animator off again; it is only switched on for strong goals.
    /// </summary>
    private void DisableAnimatorOnWobbleFinished() {
        animator.enabled = false;
    }

    private void KillBall() {
        LevelController.instance.ball.BallFX();
        LevelController.instance.ball.gameObject.SetActive(false);
    }
}
