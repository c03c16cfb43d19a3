/*
 * Builds a horizontal platform from child sprites named Left, Middle and Right at startup and lays
 * them side by side around the object's position. It then adds a BoxCollider2D sized to the
 * result. All layout happens once in Awake. Update only drives a fade to half alpha while the
 * player presses during the wait-for-drag state, using the renderer list Awake collected after
 * cloning the middle pieces. PLAYER platforms keep a disabled collider, and ENEMY platforms
 * neither fade nor take replacement sprites.
 */
using UnityEngine;

namespace TORDALOR
{
    public class Platform : MonoBehaviour
    {
        public enum PlatformType
        {
            PLAYER,
            ENEMY,
            ENEMY_SHOOT_THROUGH
        }

        [SerializeField]
        private PlatformType myPlatformType;
        [SerializeField]
        private Sprite[] replacementSprites;

        /// <summary>
        /// Every SpriteRenderer under the platform; the fade writes the same color to each.
        /// </summary>
        private SpriteRenderer[] myRenderer;

        /// <summary>
        /// While true, Update steps alpha toward targetFade; it switches off once alpha is back at
        /// 1.
        /// </summary>
        private bool fadeEnabled;

        private Vector3 startPosition;
        private GameObject leftEnd;
        private GameObject rightEnd;
        private GameObject middlePart;
        /// <summary>
        /// Total piece count: two ends plus size - 2 middle pieces.
        /// </summary>
        [Range(2, 10)]
        [SerializeField]
        private int size = 3;

        /// <summary>
        /// Alpha the fade heads for: 0.5 while pressed, 1 after release.
        /// </summary>
        private float targetFade = 1;

        private Color tempColor = Color.white;

        private void Awake()
        {

            leftEnd = transform.FindChild("Left").gameObject;
            rightEnd = transform.FindChild("Right").gameObject;
            middlePart = transform.FindChild("Middle").gameObject;

            // Replacement sprites apply only when exactly three are given: index 0 for the left
            // end, 1 for every middle piece, 2 for the right end.
            if (replacementSprites.Length == 3 && myPlatformType != PlatformType.ENEMY)
            {
                leftEnd.GetComponent<SpriteRenderer>().sprite = replacementSprites[0];
                rightEnd.GetComponent<SpriteRenderer>().sprite = replacementSprites[2];
            }

            startPosition = transform.position;
            // Width covered by the middle pieces. Example: size 5 with unit-wide pieces gives 3,
            // so the ends sit at x - 2 and x + 2 and the middle pieces at x - 1, x and x + 1.
            var overallPlatformXsize = (size - 2) * middlePart.GetComponent<Renderer>().bounds.size.x;

            leftEnd.transform.position = new Vector2(startPosition.x - overallPlatformXsize * 0.5f - leftEnd.GetComponent<Renderer>().bounds.size.x * 0.5f, startPosition.y);

            rightEnd.transform.position = new Vector2(startPosition.x + overallPlatformXsize * 0.5f + rightEnd.GetComponent<Renderer>().bounds.size.x * 0.5f, startPosition.y);

            // With two pieces the middle width is 0 and the ends meet at the center, so the
            // template middle piece is hidden.
            if (size == 2)
            {
                middlePart.SetActive(false);
            }
            else if (size >= 3)
            {
                // The template itself becomes the leftmost middle piece; the clones below fill the
                // slots to its right, one middle width apart.
                middlePart.transform.position = new Vector2(transform.position.x - overallPlatformXsize * 0.5f + 1 * middlePart.GetComponent<Renderer>().bounds.size.x * 0.5f, transform.position.y);
                if (replacementSprites.Length == 3 && myPlatformType != PlatformType.ENEMY)
                {
                    middlePart.GetComponent<SpriteRenderer>().sprite = replacementSprites[1];
                }

                // Runs size - 3 times because the template already fills one slot; size 3 makes no
                // clones.
                for (int i = 1; i <= (size - 3); i++)
                {
                    var copy =
                        Instantiate(middlePart,
                        new Vector2(transform.position.x - overallPlatformXsize * 0.5f + middlePart.GetComponent<Renderer>().bounds.size.x * 0.5f + i * middlePart.GetComponent<Renderer>().bounds.size.x, transform.position.y),
                        middlePart.transform.parent.transform.localRotation) as GameObject;
                    copy.transform.parent = middlePart.transform.parent;
                    if (replacementSprites.Length == 3 && myPlatformType != PlatformType.ENEMY)
                    {
                        copy.GetComponent<SpriteRenderer>().sprite = replacementSprites[1];
                    }
                }
            }

            BoxCollider2D bc = gameObject.AddComponent<BoxCollider2D>();

            // Width is the middle span plus 83% of both end widths, height is 67% of a middle
            // piece, and the box is then shifted down 0.11. Example: size 3 with unit-wide pieces
            // gives a width of 1 + 2 * 0.83 = 2.66.
            bc.size = new Vector2(overallPlatformXsize + (leftEnd.GetComponent<Renderer>().bounds.size.x + rightEnd.GetComponent<Renderer>().bounds.size.x) * 0.83f, middlePart.GetComponent<Renderer>().bounds.size.y * 0.67f);
            bc.offset = new Vector2(bc.offset.x, bc.offset.y - 0.11f);

            // Collected after cloning so that the fade also reaches the clones.
            myRenderer = GetComponentsInChildren<SpriteRenderer>();
            if (myPlatformType == PlatformType.PLAYER)
            {
                bc.enabled = false;
            }
            else if (myPlatformType == PlatformType.ENEMY_SHOOT_THROUGH)
            {
                gameObject.layer = 31;
            }

        }

        private void Update()
        {
            if (myPlatformType == PlatformType.ENEMY)
            {
                return;
            }
            // A new press starts the fade-out only while waiting for a drag; a release restores
            // full alpha in any state.
            if (LevelController.CurrentState == LevelState.WAITFORDRAG)
            {
                if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
                {
                    SetFadeEnabled(true);
                }
            }
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetMouseButtonUp(0))
            {
                SetFadeEnabled(false);
            }
            if (!fadeEnabled)
            {
                return;
            }
            // Alpha moves 4 per real second, because dividing by timeScale undoes the scaling in
            // deltaTime, so going from 1 to 0.5 takes 0.125 s. The clamps stop it exactly on the
            // target.
            if (tempColor.a != targetFade)
            {
                if (myRenderer[0].color.a > targetFade)
                {
                    tempColor.a -= Time.deltaTime / Time.timeScale * 4;

                    if (tempColor.a < targetFade)
                    {
                        tempColor.a = targetFade;
                    }
                }
                else if (myRenderer[0].color.a < targetFade)
                {
                    tempColor.a += Time.deltaTime / Time.timeScale * 4;

                    if (tempColor.a > targetFade)
                    {
                        tempColor.a = targetFade;
                    }
                }
                for (int i = 0; i < myRenderer.Length; i++)
                {
                    myRenderer[i].color = tempColor;
                }
            }
            else if (tempColor.a >= 1)
            {
                // The fade is at rest at full alpha, so it stops until the next press or release.
                fadeEnabled = false;
            }
        }

        private void SetFadeEnabled(bool fadeEnabled)
        {
            // The fade is switched on in both directions; the argument only picks the target, and
            // Update switches the fade off once alpha rests at 1.
            this.fadeEnabled = true;
            if (fadeEnabled)
            {
                targetFade = 0.5f;
            }
            else
            {

                targetFade = 1;
            }
        }
    }
}
