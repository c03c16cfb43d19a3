using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parent class for all scroll selections. This class contains the vertical and horizontal movement methods as well as
/// infinite scrolling.
/// This class was designed to be as modular as possible. Therefore all methods call virtual methods which can be
/// overwritten inside the child classes of a scroll selection to implement specific behaviour.
/// </summary>
public abstract class ScrollSelection : MonoBehaviour
{
    /// <summary>
    /// The size for registering a scroll wheel aka mouse wheel up or down.
    /// </summary>
    protected const float SCROLLWHEEL_THRESHOLD = 0.025f;

    /// <summary>
    /// All Prefabs that will be part of the scrollable selection.
    /// </summary>
    [SerializeField] 
    protected List<GameObject> selectionItems = null;

    /// <summary>
    /// Set by SetScrollDirection in Awake. Vertical and horizontal differ in axis and in which sign
    /// points toward the borders.
    /// </summary>
    protected ScrollDirection scrollDirection;

    /// <summary>
    /// Enable infinite scrolling for the selection.
    /// </summary>
    [SerializeField] 
    protected bool infinteScrolling = false;

    /// <summary>
    /// Enable the middle object of a scroll selection to scale up to a certain value.
    /// </summary>
    [SerializeField] 
    protected bool useScaleMiddleObject = false;

    /// <summary>
    /// Scale of the first item at setup; every item returns to it away from the middle.
    /// </summary>
    private Vector3 defaultScale;

    /// <summary>
    /// Be able to deactivate objects outside a border given in world position.
    /// </summary>
    [SerializeField] 
    protected bool useDeactivateItemsAtBorder = false;
    /// <summary>
    /// Inner border on the top for deactivation of objects.
    /// </summary>
    [SerializeField] 
    protected float deactivateTopBorder = 0f;
    /// <summary>
    /// Inner border on the bottom for deactivation of objects.
    /// </summary>
    [SerializeField] 
    protected float deactivateBottomBorder = 0f;

    /// <summary>
    /// Indicates that the scroll selection is dragged by a user.
    /// </summary>
    protected bool isDragged = false;

    /// <summary>
    /// Indicates that the scroll selection should snap to the anchor. This can be triggered by release a finger during 
    /// a drag or after scrolling by a mouse wheel.
    /// </summary>
    protected bool shouldSnap = false;

    /// <summary>
    /// While scrolling, this value shows the current speed of the whole selection.
    /// </summary>
    protected float currentMoveSpeed;

    /// <summary>
    /// Define where the top border of the selection should be. At this point scrolling will stop.
    /// </summary>
    [SerializeField] 
    protected float anchorBorderOffsetTop;

    /// <summary>
    /// Set by CalculateStartPoints and used for snapping and clamping.
    /// </summary>
    protected float topAnchorPoint;

    /// <summary>
    /// Define where the bottom border of the selection should be. At this point scrolling will stop.
    /// </summary>
    [SerializeField] 
    protected float anchorBorderOffsetBottom = 1f;

    protected float bottomAnchorPoint;

    /// <summary>
    /// Collects the position where the selection should snap to.
    /// </summary>
    protected float targetAnchorPosition;

    /// <summary>
    /// An offset of how many items snapping should tract. 
    /// </summary>
    protected int snapPositionOffset;

    /// <summary>
    /// Store the distace one object needs for scrolling from one item to another. This is necessary for snapping.
    /// </summary>
    [SerializeField] 
    protected float anchorOffset = 2.6f;

    /// <summary>
    /// Used for lerping items from one anchor point to another.
    /// </summary>
    protected float lerpToAnchorSpeed = 6f;

    /// <summary>
    /// SnapToAnchor adds InitSnap's distance to this to get the target.
    /// </summary>
    protected float prevLerpPosition;

    /// <summary>
    /// Drag movement this frame in world units along the scroll axis; zero when not dragged.
    /// </summary>
    protected float mouseMovementOffset;

    /// <summary>
    /// States the position the selection is currently located at in percent.
    /// </summary>
    public float scrollPercent { get; protected set; }

    protected float scrollPercentMin;

    protected float scollPercentMax;

    private GameObject prevSelectedItem;

    /// <summary>
    /// Use this offset for scrolling to a specified item inside the selection.
    /// </summary>
    [SerializeField] 
    protected float scollToItemOffset;

    [SerializeField] 
    protected bool shouldBeScrolledByClick = true;

    [SerializeField] 
    protected int scrollByMouseWheelValue = 1;

    /// <summary>
    /// Local position of the first item at setup; TOP anchoring offsets the items from its y.
    /// </summary>
    private Vector2 defaultLocalPosition;

    /// <summary>
    /// Guards the one-time setup in Awake.
    /// </summary>
    private bool inited = false;

    /// <summary>
    /// Determines the anchor the selection should stick to. Top, center or bottom. For example use the top anchor for
    /// collapsing the ScrollSelectionChapterPanels horizontally.
    /// </summary>
    [SerializeField] 
    protected ScrollAnchor scrollAnchor = ScrollAnchor.CENTER;

    [SerializeField] 
    protected ShopItemPoints itemPoints;

    /// <summary>
    /// Used for lerping currently to an anchor point.
    /// </summary>
    protected float lerpProgress;

    /// <summary>
    /// The overall distance for lerping to the anchor.
    /// </summary>
    protected float lerpProgressTarget;

    /// <summary>
    /// Store last lerping progress for temporarily use during lerping to the anchor.
    /// </summary>
    protected float prevLerpProgress;

    /// <summary>
    /// Scaling value for the middle object.
    /// </summary>
    [SerializeField] 
    private float maxScale = 1.35f;

    /// <summary>
    /// Defines the slow down speed during scrolling. Reduces current move speed of the whole selection.
    /// </summary>
    protected float scrollingSlowdownValue = 1f;

    /// <summary>
    /// Backing value; swipeEnabled is also false while ButtonBase.buttonsAllowed is false.
    /// </summary>
    private bool swipeEnabledGetter = true;

    /// <summary>
    /// Determines if the selection should be considered in scrolling at all. This does not mean control over subobjects!
    /// </summary>
    protected bool swipeEnabled
    {
        get
        {
            // Both must be true, so disabling buttons globally also stops all scrolling.
            return swipeEnabledGetter && ButtonBase.buttonsAllowed;
        }

        set
        {
            swipeEnabledGetter = value;
        }
    }

    /// <summary>
    /// Easiert access to the GameObject of the item in the middle.
    /// </summary>
    public GameObject selectedItem { get; private set; }

    /// <summary>
    /// Number of items inside the selection.
    /// </summary>
    public int countItems
    {
        get
        {
            return selectionItems.Count;
        }
    }

    /// <summary>
    /// Drag distance summed since mouse down; above 0.3 the press is no longer a click.
    /// </summary>
    private float mouseDragDistance;
    private bool clickInited;
    /// <summary>
    /// Drag offsets of the last 8 dragged frames, newest at index 0, averaged for the release
    /// speed.
    /// </summary>
    private float[] lastMouseMovementOffsets = new float[8];


    /// <summary>
    /// Differentiates between horizontal and vertical type of scrolling.
    /// </summary>
    protected enum ScrollDirection
    {
        HORIZONTAL,
        VERTICAL
    }

    /// <summary>
    /// States which anchor the selection should snap to.
    /// </summary>
    protected enum ScrollAnchor
    {
        TOP,
        CENTER,
        BOTTOM
    }
    
    #region abstract methods

    /// <summary>
    /// Last part of snapping. Controls the snap to an anchor point if no infinite scrolling is desired. 
    /// </summary>
    protected abstract void ExecuteSnapNotInfinite();
    /// <summary>
    /// Second for infinite scrolling. Controls the snapping of the items.
    /// </summary>
    protected abstract void ExecuteSnapInfinite();


    /// <summary>
    /// Handles the input and calculates movement speed for the next update cycle.
    /// </summary>
    protected abstract void HandleControls();

    /// <summary>
    /// Moves all items depending on the current move speed.
    /// </summary>
    protected abstract void MoveTheItems();

    /// <summary>
    /// Stops the scrolling after the top or bottom border was reached.
    /// </summary>
    protected abstract void ClampItemsBetweenBorders();

    /// <summary>
    /// Only in case of infinite scrolling. Here the items get moved after every fourth item to the opposite end to 
    /// create the iniinte scrolling behaviuor.
    /// </summary>
    protected abstract void MoveObjectsIfOutOfScreen();

    /// <summary>
    /// Calculates the final snap position in case of an item movement.
    /// </summary>
    protected abstract void CalculateWithSnapOffset();

    /// <summary>
    /// Sets the scrolling direction depending on the given children.
    /// </summary>
    protected abstract void SetScrollDirection();

    /// <summary>
    /// Captures the top and bottom start points. Those are the positions for snapping and clamping.
    /// </summary>
    protected abstract void CalculateStartPoints();

    /// <summary>
    /// Controls the behaviour of the scroll selection after the user clicked on it.
    /// </summary>
    protected abstract void ScrollByClick();

    /// <summary>
    /// Initial calculation of the position the selection should snap to.
    /// </summary>
    /// <returns>The actual distance between the current position and the position the sccroll selection should snap to.</returns>
    protected abstract float InitSnap();

    /// <summary>
    /// Scrolls the selection to a certain item.
    /// </summary>
    /// <param name="item">Id of the target item.</param>
    public abstract void ScrollToItem(int item, bool instantly);

    /// <summary>
    /// Called from OnDisable to end any drag or motion.
    /// </summary>
    protected abstract void DisableAction();

    #endregion

    #region child overwriteable methods

    /// <summary>
    /// Awake is used to initialize any variables or game state before the game starts.
    /// </summary>
    protected virtual void Awake()
    {
        // capture current position for scrollPercent
        if (!infinteScrolling)
        {
            scrollPercent = scrollPercentMin;
        }
        // the selection is not not initialized yet
        if (!inited)
        {
            // selectionItems must hold at least one item here.
            defaultScale = selectionItems[0].transform.localScale;
            defaultLocalPosition = selectionItems[0].transform.localPosition;
            // calculate top and bottom start point
            CalculateStartPoints();

            // Positions are measured on the first item, so the first item at the top anchor reads
            // as 0 %.
            scrollPercentMin = topAnchorPoint;
            // E.g. 5 items, anchorOffset 2.6 and both anchors at 0 give 0 + (4 - 0) * 2.6 = 10.4.
            scollPercentMax = topAnchorPoint + (selectionItems.Count - 1 - (topAnchorPoint - bottomAnchorPoint) / anchorOffset) * anchorOffset;

            // This is set after CalculateStartPoints, so that method must not rely on
            // scrollDirection.
            SetScrollDirection();

            ScrollSelectionInit();
            
            if (itemPoints != null) 
            {
                // This runs after the setup, so itemPoints gets the final item count.
                itemPoints.Init(this);
            }

            inited = true;
        }
        // selection scene has been visited before / selection is initialized -> just scroll back to last position
        else
        {
            SnapToAnchor(true);
        }
    }

    /// <summary>
    /// Here you can add further initialisations for subclasses  in the awake method.
    /// </summary>
    protected virtual void ScrollSelectionInit()
    {
        
    }

    /// <summary>
    /// Click event fired after the scroll selection got clicked.
    /// </summary>
    protected virtual void ClickedOnSelection()
    {

    }

    /// <summary>
    /// Here you can add further updates for subclasses  in the update method.
    /// </summary>
    protected virtual void ScrollSelectionUpdate()
    {
        
    }

    #endregion

    #region scroll method statements
    /// <summary>
    /// Scrolls the selection to a certain item.
    /// </summary>
    /// <param name="item">Id of the target item.</param>
    public void ScrollToItem(int item)
    {
        ScrollToItem (item, false);
    }

    /// <summary>
    /// Moves the scroll selection to the anchor position. This will be executed by update afterwards.
    /// </summary>
    protected void SnapToAnchor()
    {
        SnapToAnchor (false);
    }


    protected void SnapToAnchor(int itemOffset)
    {
        // The offset is applied in SnapToAnchor(bool), by CalculateWithSnapOffset or on
        // lerpProgressTarget, and then reset.
        snapPositionOffset = itemOffset;
        isDragged = false;
        // This is cleared so that SnapToAnchor(true) recomputes the target from the current
        // position.
        shouldSnap = false;
        currentMoveSpeed = 0;

        SnapToAnchor(true);
    }

    /// <summary>
    /// Moves the scroll selection to the anchor position. This will be executed by update afterwards.
    /// </summary>
    /// <param name="breakCurrentScrolling">States if the current scrolling process should be breaked.</param>
    protected void SnapToAnchor(bool breakCurrentScrolling)
    {
        // Without break, a running snap keeps its target. With break, the target is recomputed
        // only when no snap runs; a running snap keeps its target but still gets the item offset
        // added.
        if (!shouldSnap || breakCurrentScrolling)
        {
            // also recalculate snap position when resetting the current scrolling progress.
            if (!breakCurrentScrolling || !shouldSnap)
            {
                shouldSnap = true;

                // calculate snaposition by getting the distance of the current position to the anchor position
                float dist = InitSnap();

                 // before infinite scrolling of the items, the difference to the anchor position must be captured
                 // for lerping later on
                if (infinteScrolling)
                {
                    lerpProgress = 0f;
                    // Infinite snaps move lerpProgress from 0 toward dist; prevLerpProgress holds
                    // last frame's value.
                    prevLerpProgress = 0f;

                    lerpProgressTarget = dist;          
                }

                // calculate the final snap position depending on the scroll direction 
                // and if the snap position is already out of bounderies
                if (scrollDirection == ScrollDirection.VERTICAL)
                {
                    // if the  scroll selection is out of the top border, just snap back to the top anchor position
                    if (prevLerpPosition + dist < topAnchorPoint)
                    {
                        targetAnchorPosition = topAnchorPoint;
                    }
                    // elseif the  scroll selection is out of the bottom border, 
                    // just snap back to the top anchor position
                    else if (prevLerpPosition + dist > bottomAnchorPoint + anchorOffset * (selectionItems.Count - 1))
                    {
                        // Vertical targets mirror the horizontal case, running from topAnchorPoint
                        // up to bottomAnchorPoint + anchorOffset * (count - 1).
                        targetAnchorPosition = bottomAnchorPoint + anchorOffset * (selectionItems.Count - 1);
                    }
                    // if non of above is the case just snap to the right anchor position
                    else
                    {
                        targetAnchorPosition = prevLerpPosition + dist;
                    }
                }
                else
                {
                    // if the  scroll selection is out of the top border, just snap back to the top anchor position
                    if (prevLerpPosition + dist > topAnchorPoint)
                    {
                        // Horizontal targets run from topAnchorPoint down to bottomAnchorPoint -
                        // anchorOffset * (count - 1). E.g. 5 items 2.6 apart with anchors at 0
                        // allow targets between -10.4 and 0.
                        targetAnchorPosition = topAnchorPoint;
                    }
                    // elseif the  scroll selection is out of the bottom border, 
                    // just snap back to the top anchor position
                    else if (prevLerpPosition + dist < bottomAnchorPoint - anchorOffset * (selectionItems.Count - 1))
                    {
                        targetAnchorPosition = bottomAnchorPoint - anchorOffset * (selectionItems.Count - 1);
                    }
                    // if non of above is the case just snap to the right anchor position
                    else
                    {
                        targetAnchorPosition = prevLerpPosition + dist;
                    }
                }
            }
            
            // do for non infinte scrolling
            if (!infinteScrolling)
            {
                // recalculates the snap position to include the defined snap offset
                CalculateWithSnapOffset();
            }
            // snap infinitly
            else
            {
                // when snapping to the right
                if (snapPositionOffset > 0)
                {
                    //  add a whole item block for lerping to the target anchor point
                    lerpProgressTarget += anchorOffset * snapPositionOffset;
                }
                // when snapping to the left
                else if (snapPositionOffset < 0)
                {
                   //  add a whole item block for lerping to the target anchor point
                    lerpProgressTarget -= anchorOffset * (-snapPositionOffset);
                }
            }
        }
    }
    #endregion

    void OnDrawGizmos()
    {
        if (scrollDirection == ScrollDirection.HORIZONTAL)
        {
            // Draws the current snap target in the scene view, relative to this object.
            Gizmos.DrawCube(transform.position + new Vector3(targetAnchorPosition, 0f, 0f), new Vector3(1f, 1f, 1f));
        }
    }

    /// <summary>
    /// Generic snap and infinite scrolling method.
    /// </summary>
    private void Snap()
    {
        // do snap behaviour in update
        if (shouldSnap)
        {
            // do not do infinte scrolling
            if (!infinteScrolling)
            {
                ExecuteSnapNotInfinite();
            }
            // only infinite scrolling
            else
            {
                ExecuteSnapInfinite();
            }
        }
    }

    /// <summary>
    /// Instantly moves the items.
    /// </summary>
    /// <param name="moveValue">The translation value in one update cycle.</param>
    protected void InstaMoveTheItems(float moveValue)
    {
        // stop all other activities which could influence the movement
        shouldSnap = false;
        isDragged = false;
        snapPositionOffset = 0;
        currentMoveSpeed = 0f;

        // scrolling vertical
        if (scrollDirection == ScrollDirection.VERTICAL)
        {
            // for every item in list 
            for (int i = 0; i < selectionItems.Count; i++)
            {
                // translate all items by the given value
                selectionItems[i].transform.Translate(new Vector2 (  0f,
                                                                          moveValue * Time.unscaledDeltaTime));
            }
        }
        // scrolling horizontal
        else
        {
            // for every item in list 
            for (int i = 0; i < selectionItems.Count; i++)
            {
                // translate all items by the given value
                selectionItems[i].transform.Translate(new Vector2 (  moveValue * Time.unscaledDeltaTime,
                                                                          0f));
            }   
        }
    }

    /// <summary>
    /// Returns an average calulated value of the last mouse movements in order to start scrolling 
    /// after a very slow dragging movement.
    /// </summary>
    /// <returns>Actual scrolling value depending on recent drag movements.</returns>
    private float ReturnLastMouseMovementOffsets()
    {
        float val = 0;
        int zeroValues = 0;
        // Zero entries are left out of the average, e.g. offsets 0.2 and 0.4 with six zeros give
        // 0.3, not 0.075.
        for (int i = 0; i < this.lastMouseMovementOffsets.Length; i++)
        {
            if (SoccerUtilities.IsApproximatelyEqual(this.lastMouseMovementOffsets[i], 0f, 0.0001f))
            {
                zeroValues++;
            }
            else
            {
                val += this.lastMouseMovementOffsets[i];
            }
        }

        // avoid zero divisions
        if (lastMouseMovementOffsets.Length - zeroValues == 0)
        {
            return 0f;
        }

        val /= (lastMouseMovementOffsets.Length - zeroValues);
        return val;
    }

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    private void Update()
    { 
        // only allow update control when touch phase start has been detected
        if (swipeEnabled)
        {
            // Input is read first and the snap is stepped next, so a snap started here moves in
            // the same frame.
            HandleControls();
        }

        Snap();


        if (isDragged && swipeEnabled)
        {
            // call vertical input control
            if (scrollDirection == ScrollDirection.VERTICAL)
            {
                mouseMovementOffset = SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).y
                                      - SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPrevPosition(0)).y;
                // Shifts the history by one place, dropping the oldest entry.
                for (int i = lastMouseMovementOffsets.Length - 1; i > 0; i--)
                {
                    lastMouseMovementOffsets[i] = lastMouseMovementOffsets[i - 1];
                }

                lastMouseMovementOffsets[0] = mouseMovementOffset;
            }
            // call horizontal input control
            else
            {
                this.mouseMovementOffset = SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).x
                                           - SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPrevPosition(0)).x;
                for (int i = lastMouseMovementOffsets.Length - 1; i > 0; i--)
                {
                    lastMouseMovementOffsets[i] = lastMouseMovementOffsets[i - 1];
                }

                lastMouseMovementOffsets[0] = this.mouseMovementOffset;
            }
        }
        else
        {
            // There is no drag offset when not dragged, so MoveTheItems uses only the move speed.
            this.mouseMovementOffset = 0f;
        }

        // if the user touches the screen, but does not have enough speed to scroll, 
        // snap to position after touch phase end
        if (isDragged && swipeEnabled && InputController.TouchUp(0))
        {
            isDragged = false;
            // The release speed is the mean of the recent non-zero drag offsets; zero means the
            // finger rested, so the selection snaps at once.
            this.currentMoveSpeed = this.ReturnLastMouseMovementOffsets();
            if (this.currentMoveSpeed == 0)
            {
                SnapToAnchor();
            }
        }


        // The sign is taken before the slowdown, so a flipped sign below shows that the speed
        // passed zero this frame. A speed of exactly 0 gets -1, but no slowdown is applied then.
        sbyte signum = (sbyte) (this.currentMoveSpeed > 0f ? 1 : -1);
        if (swipeEnabled)
        {
            // move all items
            MoveTheItems();
            
            //decrease scrollspeed if dragged and touchphase ended
            if (this.currentMoveSpeed != 0f)
            {
                //we slow down with max 0.02 seconds in case the frame rate has been too low
                this.currentMoveSpeed -= this.scrollingSlowdownValue * signum * Mathf.Clamp(SoccerUtilities.iDT, 0f, 0.02f);
            }
        }

        // change direction if current direction is wrong
        if ((this.currentMoveSpeed < 0 && signum > 0) || (this.currentMoveSpeed > 0 && signum < 0))
        {
            // The speed crossed zero this frame, so the selection stops and snaps instead of
            // running backwards.
            this.currentMoveSpeed = 0;
            SnapToAnchor();
        }

        
        
        // do for non infinite scrolling
        if (!this.infinteScrolling)
        {
            // This runs after moving, so a frame never shows the items past the borders.
            ClampItemsBetweenBorders();
        }
        // only for infinite scrolling
        else
        {
            // move items between border
            MoveObjectsIfOutOfScreen();
        }
        
        // deactivate items if outside given borders
        if (this.useDeactivateItemsAtBorder)
        {
            DeactivateItemsOutsideBorders(deactivateTopBorder, deactivateBottomBorder);
        }
        
        // scale middle object
        if (this.useScaleMiddleObject)
        {
            // Only this call sets selectedItem, so with useScaleMiddleObject off it stays null.
            ChooseSelectedItem();
        }

        // get percent value of the scroll selection. this is only meaningful for non infinite scrolling.
        if (!this.infinteScrolling)
        {
            CalculateScrollPercent();
        }

        // update child updates after all calculations in this script have been finished
        ScrollSelectionUpdate();
    }


    /// <summary>
    /// Scales up the item in the middle anchor point if useScaleMiddleObject is set to true.
    /// </summary>
    protected void ChooseSelectedItem()
    {
        for (int i = 0; i < selectionItems.Count; i++)
        {
            if (scrollDirection == ScrollDirection.VERTICAL)
            {
                // Items within one anchorOffset of the middle are scaled; within half of it they
                // become the selected item.
                if (selectionItems[i].transform.localPosition.y > (-1 * anchorOffset)
                    && selectionItems[i].transform.localPosition.y < anchorOffset)
                {
                    if (selectionItems[i].transform.localPosition.y > -(anchorOffset / 2)
                        && selectionItems[i].transform.localPosition.y < anchorOffset / 2)
                    {
                        selectedItem = selectionItems[i];

                        // Buttons and OnNewItemSelected fire once per change of the selected item,
                        // not every frame.
                        if (prevSelectedItem != selectedItem)
                        {
                            MonoBehaviour[] components = selectedItem.GetComponentsInChildren<MonoBehaviour>();

                            foreach (MonoBehaviour comp in components)
                            {
                                if (comp is ISwipeSelectionButton)
                                {
                                    ((ISwipeSelectionButton) comp).OnButtonSwipeSelected();
                                }
                            }
                            this.prevSelectedItem = selectedItem;
                            OnNewItemSelected(i);
                        }
                    }

                    // The scale grows linearly toward the middle, from the default at anchorOffset
                    // away to maxScale at the anchor. E.g. halfway with default 1 and maxScale
                    // 1.35 gives 1.175.
                    float sizeInterpolation = Mathf.Abs(1
                                                        - Mathf.Abs(selectionItems[i].transform.localPosition.y)
                                                        / anchorOffset);
                    selectionItems[i].transform.localScale = new Vector3(
                        defaultScale.x + sizeInterpolation * (maxScale - defaultScale.x),
                        defaultScale.y + sizeInterpolation * (maxScale - defaultScale.y),
                        1f);
                }
                else if (selectionItems[i].transform.localScale != this.defaultScale)
                {
                    selectionItems[i].transform.localScale = this.defaultScale;
                }
            }
            else
            {
                if (selectionItems[i].transform.localPosition.x > (-1 * anchorOffset)
                    && selectionItems[i].transform.localPosition.x < anchorOffset)
                {
                    if (selectionItems[i].transform.localPosition.x > -(anchorOffset / 2)
                        && selectionItems[i].transform.localPosition.x < anchorOffset / 2)
                    {
                        selectedItem = selectionItems[i];

                        if (this.prevSelectedItem != selectedItem)
                        {
                            MonoBehaviour[] components = selectedItem.GetComponentsInChildren<MonoBehaviour>();

                            foreach (MonoBehaviour comp in components)
                            {
                                if (comp is ISwipeSelectionButton)
                                {
                                    ((ISwipeSelectionButton) comp).OnButtonSwipeSelected();
                                }
                            }
                            this.prevSelectedItem = selectedItem;
                            OnNewItemSelected(i);
                        }
                    }

                    float sizeInterpolation = Mathf.Abs(1
                                                        - Mathf.Abs(selectionItems[i].transform.localPosition.x)
                                                        / anchorOffset);
                    selectionItems[i].transform.localScale = new Vector3(
                        defaultScale.x + sizeInterpolation * (maxScale - defaultScale.x),
                        defaultScale.y + sizeInterpolation * (maxScale - defaultScale.y),
                        1f);

                    if (this.scrollAnchor == ScrollAnchor.TOP)
                    {
                        // E.g. at a scale 1.35 times the default, the item sits 0.35 below
                        // defaultLocalPosition.y.
                        selectionItems[i].transform.localPosition = new Vector2(
                            selectionItems[i].transform.localPosition.x,
                            defaultLocalPosition.y - (defaultScale.y + sizeInterpolation * (maxScale - defaultScale.y)) / defaultScale.y + 1);
                    }
                }
                else
                {
                    if (selectionItems[i].transform.localScale != this.defaultScale)
                    {
                        selectionItems[i].transform.localScale = this.defaultScale;
                    }

                    if (this.scrollAnchor == ScrollAnchor.TOP)
                    {
                        if ((Vector2) selectionItems[i].transform.localPosition != new Vector2(selectionItems[i].transform.localPosition.x, defaultLocalPosition.y))
                        {
                            selectionItems[i].transform.localPosition = new Vector2(selectionItems[i].transform.localPosition.x, defaultLocalPosition.y);
                        }
                    }

                }
            }
        }
    }

    
    /// <summary>
    ///  Calculates the position of the selection in percent.
    /// </summary>
    protected void CalculateScrollPercent()
    {
        // Calculate actual selections.
        if (scrollDirection == ScrollDirection.VERTICAL)
        {
            scrollPercent = (selectionItems[0].transform.localPosition.y - scrollPercentMin) 
                / (scollPercentMax - scrollPercentMin);
        }
        else
        {
            scrollPercent = (selectionItems[0].transform.localPosition.x - scrollPercentMin) 
                / (scollPercentMax - scrollPercentMin);
        }

        scrollPercent = Mathf.Clamp01(scrollPercent);
    }

    #region Control methods
    /// <summary>
    /// Executes the mouse down event.
    /// </summary>
    private void OnMouseDown()
    {
        if (swipeEnabled)
        {
            // A press stops any snap or motion; clickInited stays true until the drag passes 0.3
            // units.
            isDragged = true;
            shouldSnap = false;
            snapPositionOffset = 0;
            mouseDragDistance = 0f;
            currentMoveSpeed = 0;
            clickInited = true;
            // Clears the old offsets so the release speed uses only this drag's movement.
            ResetLastMouseMovementOffsets();
        }
    }


    /// <summary>
    /// Executes the mouse drag event.
    /// </summary>
    private void OnMouseDrag()
    {
        if (this.clickInited)
        {
            this.mouseDragDistance += Mathf.Abs(this.mouseMovementOffset);
            // Distance is counted in world units along the scroll axis; beyond 0.3 the release is
            // a drag, not a click.
            if (this.mouseDragDistance > 0.3f)
            {
                this.clickInited = false;
            }
        }
    }


    /// <summary>
    /// Executes the mouse up event.
    /// </summary>
    private void OnMouseUp()
    {
        // A release counts as a click only if the press barely moved.
        if (this.clickInited && ButtonBase.buttonsAllowed && this.swipeEnabled)
        {
            this.ClickedOnSelection();
            if (this.shouldBeScrolledByClick)
            {
                this.ScrollByClick();
            }
        }
    }
    #endregion

    /// <summary>
    /// Deactivates the scroll selection. Allows no further control and scrolling at all.
    /// </summary>
    /// <param name="value">If set to <c>true</c> scroll selection can be controlled.</param>
    public void SetSwipeEnabled(bool value)
    {
        swipeEnabled = value;

        if (!value)
        {
            currentMoveSpeed = 0f;
            isDragged = false;

            // Disabling snaps the selection onto an anchor, so it does not rest between items.
            SnapToAnchor();
        }
    }

    /// <summary>
    /// Runs through all items of the selection and deactivates objects which are out of the set boundaries.
    /// </summary>
    /// <param name="topBorder">The top border in world space in which items are allowed to be positioned.</param>
    /// <param name="bottomBorder">The bottom border in world space in which items are allowed to be positioned.</param>
    private void DeactivateItemsOutsideBorders(float topBorder, float bottomBorder)
    {
        if (scrollDirection == ScrollDirection.VERTICAL)
        {
            for (int i = 0; i < selectionItems.Count; i++)
            {
                // Borders are compared with local positions and both are inclusive; if topBorder
                // is below bottomBorder every item is hidden.
                if (selectionItems[i].transform.localPosition.y <= topBorder
                    && selectionItems[i].transform.localPosition.y >= bottomBorder)
                {
                    if (!selectionItems[i].gameObject.activeSelf)
                    {
                        selectionItems[i].gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (selectionItems[i].gameObject.activeSelf)
                    {
                     selectionItems[i].gameObject.SetActive(false);   
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < selectionItems.Count; i++)
            {
                if (selectionItems[i].transform.localPosition.x <= topBorder
                    && selectionItems[i].transform.localPosition.x >= bottomBorder)
                {
                    if (!selectionItems[i].gameObject.activeSelf)
                    {
                        selectionItems[i].gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (selectionItems[i].gameObject.activeSelf)
                    {
                     selectionItems[i].gameObject.SetActive(false);   
                    }
                }
            }   
        }
    }

    public void RemoveItemFromSelection(int itemId)
    {
        // An out-of-range index only logs; the list and the items stay unchanged.
        try
        {
            // Destroy takes effect at the end of the frame, while RemoveAt drops the entry now, so
            // later indices shift down by one.
            Destroy(selectionItems[itemId].gameObject);
            selectionItems.RemoveAt(itemId);

            // Before the setup in Awake the count is not pushed to itemPoints.
            if (inited && itemPoints != null)
            {
                itemPoints.SetNewItemCount(selectionItems.Count);
            }
        }
        catch (ArgumentOutOfRangeException e)
        {
            Debug.LogError("You tried to remove an item from the scroll selection that doesn't exist. Please fix that call. Here is your exception:");
            Debug.LogError(e.StackTrace);
        }
    }
    
    private void OnDisable()
    {
        this.DisableAction();
    }

    private void ResetLastMouseMovementOffsets()
    {
        for (int i = 0; i < lastMouseMovementOffsets.Length; i++)
        {
            this.lastMouseMovementOffsets[i] = 0f;
        }
    }

    
    /// <summary>
    /// Called from ChooseSelectedItem when the middle item changes.
    /// </summary>
    protected virtual void OnNewItemSelected(int _itemIndex)
    {
        if (itemPoints != null) 
        {
            itemPoints.SetPointSelected(_itemIndex);
        }
    }

}
