/*
 * Draws a row of nine arrows from the ball toward the aim point and turns the number of arrows
 * that reach that point into a shot strength. Start attaches the indicator to the ball and builds
 * the arrows once. Other code then calls UpdateShootIndicatorPosition to rotate the row and light
 * arrows, and reads the result through activeArrowCount, GetIndicatorMoreThanOne and
 * GetIndicatorStrength.
 */
using UnityEngine;

public class ShootIndicator : MonoBehaviour {
    /// <summary>
    /// Number of lit arrows, from 0 to 9; only UpdateShootIndicatorPosition writes it.
    /// </summary>
    public int activeArrowCount { get; private set; }
    private float length;

    [SerializeField]
    private GameObject arrowPrefab;
    [SerializeField]
    private GameObject arrowStartPrefab;

    [SerializeField]
    private Sprite normalSprite;
    [SerializeField]
    private Sprite gamePadEmptySprite;

    [SerializeField]
    private float scaleFactor = 1f;

    private BallBase ball;
    private GameObject[] arrowInstances;
    private float elementOffset;
    private int elementCount;
    private Vector3 scale;
    private SpriteRenderer[] arrowSprites;
    private SpriteRenderer[] arrowSpritesOutline;
    private Color[] arrowColors;
    private SpriteRenderer arrowStartSprite;

    private HUDAnalogPad analogPad;

    public bool isVisible = false;

    public bool IsVisible {
        get {
            return isVisible;
        }
        set {
            isVisible = value;
            // Only hiding acts here. Setting true just sets the flag, and arrows come back on the
            // next UpdateShootIndicatorPosition. This needs GenerateArrow to have run, because it
            // walks arrowInstances.
            if(!value) {
                for(int i = 0; i < arrowInstances.Length; i++) {
                    arrowInstances[i].GetComponent<Renderer>().enabled = false;
                    arrowSpritesOutline[i].enabled = false;
                }
                arrowStartSprite.color = new Color(1f, 1f, 1f, 0f);
            }
        }
    }

    void Start() {
        ball = LevelController.instance.ball;
        this.transform.position = ball.transform.position;
        // Parenting makes the row follow the ball, and the arrows, which are children of this
        // object, turn with it.
        this.transform.parent = ball.transform;

        // The spacing step is 70% of the prefab's rendered width; GenerateArrow multiplies it by
        // each arrow's x scale.
        elementOffset = arrowPrefab.GetComponent<Renderer>().bounds.size.x * 0.7f;
        elementCount = 9;
        arrowSprites = new SpriteRenderer[elementCount];
        arrowColors = new Color[elementCount];
        arrowSpritesOutline = new SpriteRenderer[elementCount];
        scale = new Vector3(0.9f, 0.65f, 0.65f);

        arrowStartSprite = arrowStartPrefab.GetComponent<SpriteRenderer>();
        GenerateArrow();

    }

    void GenerateArrow() {
        Vector3 offset = new Vector3(2f, 0f);
        arrowInstances = new GameObject[elementCount];
        for(int i = 0; i < elementCount; i++) {
            arrowInstances[i] = Instantiate(arrowPrefab, this.transform.position + offset, Quaternion.identity) as GameObject;
            arrowInstances[i].transform.parent = base.gameObject.transform;
            arrowInstances[i].transform.localScale = scale;
            arrowInstances[i].GetComponent<Renderer>().enabled = false;
            arrowSprites[i] = arrowInstances[i].GetComponent<Renderer>() as SpriteRenderer;
            arrowSpritesOutline[i] = arrowInstances[i].transform.GetChild(0).GetComponent<SpriteRenderer>();
            arrowSpritesOutline[i].enabled = false;

            // Colour runs from yellow toward red. Green is 1 - i/9, so i = 0 gives (1, 1, 0) and i
            // = 8 gives about (1, 0.11, 0).
            arrowColors[i] = new Color(1f, (1f) - (1f * (i/(float)elementCount)), 0f);

            // Each gap uses the current x scale before it grows. With scaleFactor 1 that scale
            // goes 0.9, 1.05, 1.2 and so on up to 2.1, so the arrows grow and spread out along the
            // row.
            offset.x += elementOffset * scale.x;
            scale += new Vector3(0.15f * scaleFactor, 0.1f * scaleFactor, 0.1f * scaleFactor);
        }
    }

    void LateUpdate() {
        if(!isVisible && arrowInstances != null && arrowInstances[0].GetComponent<Renderer>().enabled == false) {
            return;
        }

        if(ball != null) {
        }
    }

    public void UpdateShootIndicatorPosition() {
        Vector3 endPosition;
        // On-screen pad, relative mouse and gamepad all aim at the shared in-game pad position,
        // and a touch is turned into a world point. With no input the end point is the indicator
        // itself, which lights no arrow.
        if(InputController.CompareControlState(ControlState.PAD_ONSCREEN) || InputController.CompareControlState(ControlState.MOUSE_RELATIVE) || InputController.useGamepad) {
            endPosition = InputController.IngamePadPosition;
        } else if(InputController.Touching(0)) {
            Vector3 touchPosition = InputController.TouchPosition(0);
            endPosition = SoccerUtilities.ScreenToWorldPoint2D(touchPosition, false);
        } else {
            endPosition = this.transform.position;
        }

        transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(endPosition.y - this.transform.position.y, endPosition.x - this.transform.position.x) * Mathf.Rad2Deg);

        for(int i = 0; i < elementCount; i++) {
            // An arrow lights when it is no farther from the centre than the end point is, so a
            // longer drag lights more arrows.
            if(Vector3.Distance(transform.position, endPosition) - Vector3.Distance(transform.position, arrowInstances[i].transform.position) >= 0f) {
                arrowInstances[i].GetComponent<Renderer>().enabled = true;
                arrowSpritesOutline[i].enabled = true;
                arrowSprites[i].sprite = normalSprite;
                arrowSprites[i].color = arrowColors[i];

                if(i == elementCount - 1) {
                    activeArrowCount = elementCount;
                }
            } else {

                // The first arrow past the end point and all after it are turned off. When both
                // gamepad flags are set, they keep their enabled state and switch to the white
                // empty sprite instead.
                for(int j = i; j < elementCount; j++) {
                    if(!InputController.useGamepad || !InputController.useAnalogPad) {
                        arrowInstances[j].GetComponent<Renderer>().enabled = false;
                        arrowSpritesOutline[j].enabled = false;
                    } else {
                        arrowSprites[j].color = Color.white;
                        arrowSprites[j].sprite = gamePadEmptySprite;
                    }
                }
                // i counts the arrows lit before this one. The loop stops here because later
                // arrows lie even farther out.
                activeArrowCount = i;
                break;
            }
        }

        if(activeArrowCount > 0) {
            arrowStartSprite.color = new Color(1f, 1f, 1f, 1f);
        } else {
            arrowStartSprite.color = new Color(1f, 1f, 1f, 0f);
        }
    }

    public bool GetIndicatorMoreThanOne() {
        return activeArrowCount > 0;
    }

    public float GetIndicatorStrength() {
        // This divides by 10, not 9, so a fully lit row gives 0.9 and four lit arrows give 0.4.
        return activeArrowCount / 10f;
    }

}
