/*
 * Each frame, places this object at the attached enemy's position, with xOffset multiplied by the
 * enemy's x scale so a flipped enemy mirrors it, and yOffset subtracted.
 */
using UnityEngine;

public class MoveWithEnemy : MonoBehaviour {
    public GameObject attachedEnemy;

    public float xOffset;
    public float yOffset;

    // Update is called once per frame
    void Update() {
        transform.position = new Vector3(attachedEnemy.transform.position.x + attachedEnemy.transform.localScale.x * xOffset, attachedEnemy.transform.position.y - yOffset, attachedEnemy.transform.position.z);
    }
}
