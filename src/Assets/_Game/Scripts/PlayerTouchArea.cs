/*
 * Lets the player drag their own character in the DIRECT control state. A press is raycast against
 * 2D colliders and starts a drag if it hits this object; releasing ends the drag. During a drag
 * the NormalCamera scrolling is off. LevelController is told of the drag when it is this player's
 * turn.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerTouchArea : MonoBehaviour
{
    private NormalCamera cameraScript;
    private PlayerController attachedPlayer;
    private int PlayerId;
    private bool dragging = false;


    private void Start()
    {
        cameraScript = Camera.main.GetComponent<NormalCamera>();
        attachedPlayer = transform.parent.GetComponent<PlayerController>();
        PlayerId = attachedPlayer.GetPlayerId();
    }

    private void Update()
    {
        if (InputController.CompareControlState(ControlState.DIRECT))
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit2D[] hit = new RaycastHit2D[5];
                // Only up to five hits are filled. Unused slots keep a null collider and are
                // skipped.
                Physics2D.GetRayIntersectionNonAlloc(ray, hit);
                foreach (RaycastHit2D element in hit)
                {
                    if (element.collider != null && element.collider.transform == transform)
                    {
                        InitDrag();
                    }
                }
            }
            else if (dragging && Input.GetMouseButtonUp(0))
            {
                ExitDrag();
            }
        }
    }

    private void InitDrag()
    {
        // For the current player, scrolling is disabled even while falling. DragOnPlayer is called
        // only when the player is not falling.
        if (LevelController.CurrentState != LevelState.TUTORIAL)
        {
            if (LevelController.instance.GetCurrentPlayer() == PlayerId)
            {
                dragging = true;
                cameraScript.DisableScrolling();
            }

            if (LevelController.instance.GetCurrentPlayer() == PlayerId && !attachedPlayer.CheckFalling())
            {
                dragging = true;
                LevelController.instance.DragOnPlayer(PlayerId);
                cameraScript.DisableScrolling();
            }
        }
    }

    private void ExitDrag()
    {
        dragging = false;
        // If the turn moved to another player during the drag, scrolling stays disabled here.
        if (LevelController.instance.GetCurrentPlayer() == PlayerId)
        {
            cameraScript.EnableScrolling();
        }
    }
}
