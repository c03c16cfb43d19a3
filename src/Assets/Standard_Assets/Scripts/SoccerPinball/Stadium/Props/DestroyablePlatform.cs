/*
 * Builds a platform of size segments: a left end, a middle piece and cloned middles, then a right
 * end. It sizes a box collider on the parent object to match. A fast ball hitting from the right
 * side swaps in damaged sprites and starts the destroyed timer. After that the platform shakes and
 * spawns debris once; after 0.8 seconds it disables the collider, shrinks, and destroys its parent
 * when the x scale reaches 0.2. Fast stones destroy it at once. Collisions arrive through the
 * collider holder on the parent.
 */
using UnityEngine;

public class DestroyablePlatform : MonoBehaviour {
    [SerializeField]
    private AudioClip[] crumble;
    [SerializeField]
    private Sprite[] replacementSprites;
    [SerializeField]
    private GameObject sandExplosionFX;
    [SerializeField]
    private GameObject sandDebrisFX;
    [SerializeField, Range(0, 1)]
    private float volume = 1.0f;
    [SerializeField, Range(2, 10)]
    private int size = 3;

    [SerializeField]
    private float burstThreshold;

    private Vector3 startPosition;

    private GameObject leftEnd;
    private GameObject rightEnd;


    private GameObject middlePart;
    /// <summary>
    /// Size is at most 10, so at most 7 clones are needed; they fill indexes 1 to size-3, and index
    /// 0 is never used.
    /// </summary>
    private GameObject[] otherMiddleParts = new GameObject[9];

    private float destroyedTimerMax = 0.8f;
    private float scaleSpeed = 5;

    private bool isDestroyed = false;
    private bool sandExplosionFXCreated = false;
    private bool sandDebrisFXCreated = false;

    private float destroyedTimer = 0.0f;
    private BoxCollider2D myCol;

    private float leftBorderX;
    private float reightBorderX;

    // Use this for initialization
    void Start() {
        leftEnd = transform.FindChild("Left").gameObject;
        rightEnd = transform.FindChild("Right").gameObject;
        middlePart = transform.FindChild("Middle").gameObject;

        startPosition = transform.position;

        // Width of everything between the two ends. For example, size 5 with a middle piece 1 wide
        // gives 3.
        float middlePartsWidth = (size - 2) * middlePart.GetComponent<Renderer>().bounds.size.x;

        // The ends sit just outside the middle section. With centre 0, middle width 3 and end
        // width 1, the left end lands at -2 and the right end at 2.
        leftEnd.transform.position = new Vector2(startPosition.x - middlePartsWidth * 0.5f - leftEnd.GetComponent<Renderer>().bounds.size.x * 0.5f, startPosition.y);
        rightEnd.transform.position = new Vector2(startPosition.x + middlePartsWidth * 0.5f + rightEnd.GetComponent<Renderer>().bounds.size.x * 0.5f, startPosition.y);

        if (size == 2) { middlePart.SetActive(false); } else if (size >= 3) {
            // The first middle piece is centred half a piece in from the section's left edge. With
            // the numbers above: -1.5 + 0.5 = -1.
            middlePart.transform.position = new Vector2(transform.position.x - middlePartsWidth * 0.5f + 1 * middlePart.GetComponent<Renderer>().bounds.size.x * 0.5f, transform.position.y);
            // Each clone sits one piece width further right. For size 5, clones 1 and 2 land at 0
            // and 1.
            for (int i = 1; i <= size - 3; i++) {
                otherMiddleParts[i] = Instantiate(middlePart, new Vector2(transform.position.x - middlePartsWidth * 0.5f + middlePart.GetComponent<Renderer>().bounds.size.x * 0.5f + i * middlePart.GetComponent<Renderer>().bounds.size.x, transform.position.y), middlePart.transform.parent.transform.localRotation) as GameObject;
                otherMiddleParts[i].transform.parent = middlePart.transform.parent;
                otherMiddleParts[i].GetComponent<SpriteRenderer>().sprite = middlePart.GetComponent<SpriteRenderer>().sprite;
            }
        }

        GameObject collider = transform.parent.gameObject;
        // The collider is added to the parent, so collisions reach the parent's
        // DestroyablePlatformColliderHolder rather than this component.
        myCol = collider.AddComponent<BoxCollider2D>();
        // The collider covers the middle section plus 83 percent of both ends, and 67 percent of
        // the middle's height, shifted down by 0.11.
        myCol.size = new Vector2(middlePartsWidth + (leftEnd.GetComponent<Renderer>().bounds.size.x + rightEnd.GetComponent<Renderer>().bounds.size.x) * 0.83f, middlePart.GetComponent<Renderer>().bounds.size.y * 0.67f);
        myCol.offset = new Vector2(myCol.offset.x, myCol.offset.y - 0.11f);

        ParticleSystem m_system = GetComponentInChildren<ParticleSystem>();
        // The particle area is scaled to the collider, and emission is multiplied by size so
        // longer platforms emit more.
        m_system.transform.localScale = new Vector3(myCol.size.x, myCol.size.y, 1);
        m_system.emissionRate = m_system.emissionRate * size;
    }
    void Update() {
        if (isDestroyed) {
            destroyedTimer += Time.deltaTime;

            // Shakes around the saved start position instead of drifting from the current one.
            transform.position = new Vector3(startPosition.x + Mathf.Sin(Time.time * 30) / 20, startPosition.y + Mathf.Cos(Time.time * 10) / 30, transform.position.z);

            if (!sandDebrisFXCreated) {
                // Three debris effects spawn once: at the centre and one unit to each side.
                GameObject sandDebris1 = Instantiate(sandDebrisFX, transform.position, transform.rotation) as GameObject;
                sandDebris1 = Instantiate(sandDebrisFX, new Vector2(transform.position.x - 1f, transform.position.y), transform.rotation) as GameObject;
                sandDebris1 = Instantiate(sandDebrisFX, new Vector2(transform.position.x + 1f, transform.position.y), transform.rotation) as GameObject;

                sandDebrisFXCreated = true;
            }
        }

        // Outside the isDestroyed check, but destroyedTimer only advances while destroyed, so this
        // starts 0.8 seconds after the hit.
        if (destroyedTimer > destroyedTimerMax) {
            myCol.enabled = false;
            // Shrinks 5 units per second, so going from scale 1 down to 0.2 takes about 0.16
            // seconds.
            transform.localScale -= Vector3.one * scaleSpeed * Time.deltaTime;
            if (!sandExplosionFXCreated) {
                GameObject sandExplosionEffect = Instantiate(sandExplosionFX, transform.position, transform.rotation) as GameObject;
                sandExplosionFXCreated = true;
            }
        }
        if (transform.localScale.x <= 0.2f) {
            // Removes the parent, which carries the collider and this platform with it.
            Destroy(transform.parent.gameObject);
        }
    }
    /// <summary>
    /// Skips the shake and shrink: the collider is disabled, one explosion spawns, and the parent
    /// is removed in the same frame.
    /// </summary>
    void DestroyInstantly() {
        myCol.enabled = false;
        if (!sandExplosionFXCreated) {
            GameObject sandExplosionEffect = Instantiate(sandExplosionFX, transform.position, transform.rotation) as GameObject;
            sandExplosionFXCreated = true;
        }
        Destroy(transform.parent.gameObject);
    }
    public void HandleCollision(Collision2D collider) {
        // Any stone contact notifies the stone. A fast stone destroys the platform at once, even
        // while it is already crumbling.
        if (collider.transform.CompareTag("Stone")) {
            collider.gameObject.GetComponent<Stone>().SetValuesForCol();
            if (collider.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude > burstThreshold) {
                DestroyInstantly();
                return;
            }
        }
        // Once the platform is crumbling, further ball contacts are ignored.
        if (collider.transform.CompareTag("Ball") && !isDestroyed) {
            if (collider.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude > burstThreshold) {
                int ballYDirection = collider.gameObject.GetComponent<BallBase>().GetYDirectionBall();
                Vector3 ballPosition = collider.transform.position;
                float platformY = middlePart.transform.position.y;
                float borderTop = platformY + middlePart.GetComponent<Renderer>().bounds.extents.y;
                float borderDown = platformY - middlePart.GetComponent<Renderer>().bounds.extents.y;
                float leftBorder = leftEnd.transform.position.x - leftEnd.GetComponent<Renderer>().bounds.extents.x;
                float rightBorder = rightEnd.transform.position.x + rightEnd.GetComponent<Renderer>().bounds.extents.x;

                // The hit counts when the ball's y direction is negative while it is above the
                // platform centre, positive while below it, or when it is beyond either end within
                // the platform's vertical band.
                if ((ballYDirection < 0 && ballPosition.y > platformY) || (ballYDirection > 0 && ballPosition.y < platformY) || (ballPosition.x <= leftBorder && ballPosition.y >= borderDown && ballPosition.y <= borderTop) || (ballPosition.x >= rightBorder && ballPosition.y >= borderDown && ballPosition.y <= borderTop)) {
                    leftEnd.GetComponent<SpriteRenderer>().sprite = replacementSprites[0];
                    middlePart.GetComponent<SpriteRenderer>().sprite = replacementSprites[1];
                    rightEnd.GetComponent<SpriteRenderer>().sprite = replacementSprites[2];
                    // Cloned middles use the same indexes, 1 to size-3, that Start filled.
                    for (int i = 1; i <= size - 3; i++) {
                        otherMiddleParts[i].GetComponent<SpriteRenderer>().sprite = replacementSprites[1];
                    }

                    Audio.PlaySound(SoccerUtilities.GetRandomClipFromArray(crumble), 1f, false, 0, false);
                    isDestroyed = true;
                    // Only logs positions when the ball is past the left border; it has no effect
                    // on the game.
                    if (collider.transform.position.x <= leftEnd.transform.position.x - leftEnd.GetComponent<Renderer>().bounds.extents.x) {
                        Debug.Log("BallPosition: " + collider.transform.position.x);
                        Debug.Log("Mittelpunkt Linker Part: " + leftEnd.transform.position.x);
                        Debug.Log("Linke Border " + (leftEnd.transform.position.x - leftEnd.GetComponent<Renderer>().bounds.extents.x));
                    }
                }
            }
        }
    }
}
