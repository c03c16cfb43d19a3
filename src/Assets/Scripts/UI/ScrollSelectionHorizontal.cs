using UnityEngine;

/// <summary>
/// Scroll selection with its items in a row along the x axis, anchorOffset apart. The item at the anchor in the
/// middle of the selection (local x = 0) is the selected one.
/// Without infinite scrolling the items are always lined up behind the first one, and the first item can move
/// between the anchor (first item selected) and anchorOffset * (count - 1) left of it (last item selected).
/// </summary>
public class ScrollSelectionHorizontal : ScrollSelection
{
    /// <summary>
    /// Below this distance to the anchor the snapping is finished.
    /// </summary>
    private const float SNAP_PRECISION = 0.001f;

    /// <summary>
    /// Local x position of the first item.
    /// </summary>
    private float firstItemPosition
    {
        get
        {
            return selectionItems[0].transform.localPosition.x;
        }
    }

    /// <summary>
    /// Local x position of the first item when the last item is selected.
    /// </summary>
    private float lastItemAnchorPosition
    {
        get
        {
            // E.g. 5 items, anchorOffset 2.6 and bottom anchor 0 give 0 - 2.6 * 4 = -10.4.
            return bottomAnchorPoint - anchorOffset * (selectionItems.Count - 1);
        }
    }

    #region ScrollSelection implementation

    protected override void SetScrollDirection()
    {
        scrollDirection = ScrollDirection.HORIZONTAL;
    }

    protected override void CalculateStartPoints()
    {
        // the first and the last item both stop at the anchor in the middle
        topAnchorPoint = 0f;
        bottomAnchorPoint = 0f;

        // line the items up behind the first one
        SetFirstItemPosition(firstItemPosition);
    }

    protected override void HandleControls()
    {
        float scrollWheel = Input.GetAxis("Mouse ScrollWheel");

        if (scrollWheel > SCROLLWHEEL_THRESHOLD)
        {
            SnapToAnchor(scrollByMouseWheelValue);
        }
        else if (scrollWheel < -SCROLLWHEEL_THRESHOLD)
        {
            SnapToAnchor(-scrollByMouseWheelValue);
        }
        else if (InputController.ControlLeftWasReleased)
        {
            // bring the item on the left to the middle
            SnapToAnchor(1);
        }
        else if (InputController.ControlRightWasReleased)
        {
            SnapToAnchor(-1);
        }
    }

    protected override void MoveTheItems()
    {
        if (isDragged)
        {
            // The drag offset is in world units; dividing by the lossy x scale gives local units.
            MoveItems(mouseMovementOffset / transform.lossyScale.x);
        }
        else if (currentMoveSpeed != 0f)
        {
            MoveItems(currentMoveSpeed / transform.lossyScale.x);
        }
    }

    protected override void ClampItemsBetweenBorders()
    {
        // The first item is kept between the positions for last and first selected; hitting a
        // border stops the motion.
        float position = Mathf.Clamp(firstItemPosition, lastItemAnchorPosition, topAnchorPoint);

        if (position != firstItemPosition)
        {
            currentMoveSpeed = 0f;
        }

        // also closes the gaps of removed items
        SetFirstItemPosition(position);

        SnapIfResting();
    }

    protected override void MoveObjectsIfOutOfScreen()
    {
        // Wraps items to stay within half a row of the anchor. E.g. 4 items 2.6 apart make a row
        // of 10.4, so an x below -5.2 gains 10.4 and an x at or above 5.2 loses it.
        float rowLength = anchorOffset * selectionItems.Count;

        for (int i = 0; i < selectionItems.Count; i++)
        {
            Vector3 position = selectionItems[i].transform.localPosition;

            if (position.x < -rowLength / 2f)
            {
                position.x += rowLength;
                selectionItems[i].transform.localPosition = position;
            }
            else if (position.x >= rowLength / 2f)
            {
                position.x -= rowLength;
                selectionItems[i].transform.localPosition = position;
            }
        }

        SnapIfResting();
    }

    protected override float InitSnap()
    {
        if (infinteScrolling)
        {
            // move the item nearest to the anchor onto it
            float nearest = selectionItems[0].transform.localPosition.x;
            for (int i = 1; i < selectionItems.Count; i++)
            {
                if (Mathf.Abs(selectionItems[i].transform.localPosition.x) < Mathf.Abs(nearest))
                {
                    nearest = selectionItems[i].transform.localPosition.x;
                }
            }

            return -nearest;
        }

        // This also sets the base that SnapToAnchor adds the returned distance to.
        prevLerpPosition = firstItemPosition;

        // Rounds to the nearest whole anchor step from the top. E.g. with anchorOffset 2.6 and the
        // first item at -3.5: round(3.5 / 2.6) = 1, target -2.6, returns 0.9.
        float nearestAnchorPosition = topAnchorPoint - Mathf.Round((topAnchorPoint - prevLerpPosition) / anchorOffset) * anchorOffset;

        return nearestAnchorPosition - prevLerpPosition;
    }

    protected override void CalculateWithSnapOffset()
    {
        // a positive offset brings the items on the left to the middle
        targetAnchorPosition = Mathf.Clamp(targetAnchorPosition + snapPositionOffset * anchorOffset,
                                           lastItemAnchorPosition,
                                           topAnchorPoint);
        snapPositionOffset = 0;
    }

    protected override void ExecuteSnapNotInfinite()
    {
        // Clamp01 keeps the factor at most 1, so the position never passes the target.
        float position = Mathf.Lerp(firstItemPosition, targetAnchorPosition, Mathf.Clamp01(lerpToAnchorSpeed * SoccerUtilities.iDT));

        // Lerp alone only approaches the target; within SNAP_PRECISION it is set exactly and
        // snapping ends.
        if (Mathf.Abs(targetAnchorPosition - position) < SNAP_PRECISION)
        {
            position = targetAnchorPosition;
            shouldSnap = false;
        }

        SetFirstItemPosition(position);
        prevLerpPosition = position;
    }

    protected override void ExecuteSnapInfinite()
    {
        lerpProgress = Mathf.Lerp(lerpProgress, lerpProgressTarget, Mathf.Clamp01(lerpToAnchorSpeed * SoccerUtilities.iDT));

        if (Mathf.Abs(lerpProgressTarget - lerpProgress) < SNAP_PRECISION)
        {
            lerpProgress = lerpProgressTarget;
            shouldSnap = false;
            snapPositionOffset = 0;
        }

        // Moves by the step since the last frame, so the items travel lerpProgressTarget in total.
        MoveItems(lerpProgress - prevLerpProgress);
        prevLerpProgress = lerpProgress;
    }

    protected override void ScrollByClick()
    {
        // bring the clicked item to the middle
        Vector3 clickPosition = transform.InverseTransformPoint(SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)));
        // E.g. a click at local x = 5.4 with anchorOffset 2.6 rounds 2.08 to 2, giving offset -2,
        // so the item two places right moves to the middle.
        int itemOffset = -Mathf.RoundToInt(clickPosition.x / anchorOffset);

        // A click on the middle item starts no snap.
        if (itemOffset != 0)
        {
            SnapToAnchor(itemOffset);
        }
    }

    public override void ScrollToItem(int item, bool instantly)
    {
        // Out-of-range indices are clamped, so -1 means the first item and a too large index the
        // last.
        item = Mathf.Clamp(item, 0, selectionItems.Count - 1);

        isDragged = false;
        currentMoveSpeed = 0f;
        snapPositionOffset = 0;

        if (infinteScrolling)
        {
            float distance = -selectionItems[item].transform.localPosition.x;

            if (instantly)
            {
                shouldSnap = false;
                MoveItems(distance);
                // Wraps items moved past half a row back into range.
                MoveObjectsIfOutOfScreen();
            }
            else
            {
                lerpProgress = 0f;
                prevLerpProgress = 0f;
                lerpProgressTarget = distance;
                shouldSnap = true;
            }
            return;
        }

        // E.g. item 2 with anchorOffset 2.6 and no offset puts the first item at -5.2.
        float position = Mathf.Clamp(topAnchorPoint - item * anchorOffset + scollToItemOffset, lastItemAnchorPosition, topAnchorPoint);

        if (instantly)
        {
            shouldSnap = false;
            SetFirstItemPosition(position);
            prevLerpPosition = position;
        }
        else
        {
            prevLerpPosition = firstItemPosition;
            targetAnchorPosition = position;
            shouldSnap = true;
        }
    }

    protected override void DisableAction()
    {
        // a drag can not go on while the selection is disabled
        isDragged = false;
        currentMoveSpeed = 0f;
    }

    #endregion

    /// <summary>
    /// When the scrolling ran out exactly at speed zero, no snapping was started: snap to the nearest anchor.
    /// </summary>
    private void SnapIfResting()
    {
        // InitSnap returns the distance to the nearest anchor, so no snap starts when already on
        // one. When not infinite it also sets prevLerpPosition.
        if (!isDragged && !shouldSnap && currentMoveSpeed == 0f && Mathf.Abs(InitSnap()) > SNAP_PRECISION)
        {
            SnapToAnchor();
        }
    }

    /// <summary>
    /// Moves all items by the distance in local space.
    /// </summary>
    private void MoveItems(float distance)
    {
        if (infinteScrolling)
        {
            for (int i = 0; i < selectionItems.Count; i++)
            {
                Vector3 position = selectionItems[i].transform.localPosition;
                position.x += distance;
                selectionItems[i].transform.localPosition = position;
            }
        }
        else
        {
            // Without infinite scrolling only the first item's position counts; the others follow
            // it.
            SetFirstItemPosition(firstItemPosition + distance);
        }
    }

    /// <summary>
    /// Puts the first item to the position and lines up the others behind it.
    /// </summary>
    private void SetFirstItemPosition(float position)
    {
        for (int i = 0; i < selectionItems.Count; i++)
        {
            Vector3 itemPosition = selectionItems[i].transform.localPosition;
            // Item i sits i * anchorOffset right of the first, so the gap of a removed item closes
            // the next time this runs.
            itemPosition.x = position + i * anchorOffset;
            selectionItems[i].transform.localPosition = itemPosition;
        }
    }
}
