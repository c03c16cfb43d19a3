using UnityEngine;

/*When entering a area containing an arrow, this script will point
 * in the direction of the given enemy position
 * to add or remmove the indicator please use 
 * Enable(_enemyPosition) or Disable()
 * for enabling and disabling
 */

//new arrows use left to right snapping
public class EnemyOutIndicator : MonoBehaviour {
    /// <summary>
    /// The position is fixed when Enable is called. Only the arrow angle and scale update
    /// afterwards.
    /// </summary>
    SpriteRenderer myRenderer;
    private Vector3 enemyPosition;

    private bool isEnabled;

    [SerializeField]
    private Transform arrowTransform; // we need to access the arrowanimator as well

    SpriteRenderer arrowSprite;

    void Start() {
        myRenderer = GetComponent<SpriteRenderer>();
        arrowSprite = arrowTransform.GetComponentInChildren<SpriteRenderer>();

        // Both sprites start hidden until Enable is called.
        Disable();
    }
    //another boring method
    public void Disable() {
        myRenderer.enabled = false;
        arrowSprite.enabled = false;

        isEnabled = false;
    }
    //the destination of the arrow is passed as a parameter
    public void Enable(Vector3 _enemyPosition) {
        myRenderer.enabled = true;
        isEnabled = true;
        arrowSprite.enabled = true;

        enemyPosition = _enemyPosition;

        bool leftRightSnapping = false;

        // Snaps to the axis with the larger offset. An enemy 8 right and 3 up places the arrow at
        // 90% width and mid height. Equal offsets use the sides.
        leftRightSnapping = Mathf.Abs(enemyPosition.x - Camera.main.transform.position.x) < Mathf.Abs(enemyPosition.y - Camera.main.transform.position.y);
        if(!leftRightSnapping) {
            if(enemyPosition.x > Camera.main.transform.position.x) {
                transform.position = new Vector3(ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * 0.9f, ScreenInfo.cameraBottom + ScreenInfo.GetScreenHeight() * 0.5f, transform.position.z);
            } else {
                transform.position = new Vector3(ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * 0.1f, ScreenInfo.cameraBottom + ScreenInfo.GetScreenHeight() * 0.5f, transform.position.z);
            }
        } else {
            if(enemyPosition.y > Camera.main.transform.position.y) {
                transform.position = new Vector3(ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * 0.5f, ScreenInfo.cameraBottom + ScreenInfo.GetScreenHeight() * 0.9f, transform.position.z);
            } else {
                transform.position = new Vector3(ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * 0.5f, ScreenInfo.cameraBottom + ScreenInfo.GetScreenHeight() * 0.1f, transform.position.z);
            }
        }
    }

    private void LateUpdate() {
        // calculate at whitch angle the arrow should point

        if(isEnabled) {
            // Scale is relative to a field of view of 65: 65 gives 1, 78 gives 1.2.
            float size = (Camera.main.fieldOfView / 65f);
            arrowTransform.localScale = new Vector3(size, size, 1f);

            float angle = GetAngleOfLineBetweenTwoVectors(arrowTransform.position, enemyPosition);
            arrowTransform.localEulerAngles = new Vector3(arrowTransform.localEulerAngles.x, arrowTransform.localEulerAngles.y, angle);
            // Hides once the goal is scored or no enemies remain.
            if(LevelController.CurrentState == LevelState.GOAL || LevelController.instance.enemies.Count <= 0) {
                Disable();
            }
        }
    }
    //gets angle between two world position
    float GetAngleOfLineBetweenTwoVectors(Vector2 p1, Vector2 p2) {
        //this determines angle of line formed by two vector
        float deltaX = p2.x - p1.x;
        float deltaY = p2.y - p1.y;

        // Degrees counterclockwise from +x, from -180 to 180. A target straight above gives 90.
        return Mathf.Atan2(deltaY, deltaX) * Mathf.Rad2Deg;
    }
}
