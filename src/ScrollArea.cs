/*
 * Drag-scrolls its object along y, or along x when Vertical is off, with momentum after release
 * and springback inside LowerLimit and UpperLimit. A drag moves an unclamped VirtualPosition by
 * the pointer's world-space movement, and the displayed position eases toward it through
 * TotalYOffsetToReach. The per-frame movement while dragging becomes the release speed, which then
 * decays. A press that starts outside a band DragAreaOffset wide around the object is ignored
 * until the button is released.
 */
using UnityEngine;

public class ScrollArea : MonoBehaviour 
{
	/// <summary>
	/// Target coordinate on the active axis; it holds x as well when Vertical is off.
	/// </summary>
	protected float TotalYOffsetToReach;

    public float UpperLimit = 1000f;
    public float LowerLimit = -1000f;

    public bool Vertical = true;

    protected bool MousePressingLastFrame;

    public float DragDelay = 5f;
    public float DragMultiply = 1f;

    protected float lastSpeedVel = 0f;

    protected bool WasPressingOutsideOnFirstMouse = false;

    /// <summary>
    /// Full width of the band, measured across the scroll axis, where a press may start a drag; the
    /// default accepts any press.
    /// </summary>
    public float DragAreaOffset = float.MaxValue;
    public float OverFlowReturnSpeed = 1f;

    /// <summary>
    /// Unclamped drag position; only the active axis component drives scrolling.
    /// </summary>
    public Vector3 VirtualPosition = Vector3.zero;

    protected Vector3 MousePosOnLastPress = Vector3.zero;

    /// <summary>
    /// On the first drag ever, VirtualPosition is synced to the current position instead of
    /// receiving a delta.
    /// </summary>
    protected bool FirstEverMousePress = true;

    public bool Overflowing
    {
        get
        {
            if(Vertical)
                return (transform.localPosition.y > UpperLimit || transform.localPosition.y < LowerLimit);
            else
                return (transform.localPosition.x > UpperLimit || transform.localPosition.x < LowerLimit);
        }
    }

	protected virtual void Start () 
    {
	}

    public float LastSpeedVel
    {
        get
        {
            return lastSpeedVel;
        }
        set
        {
            lastSpeedVel = value;
        }
    }
	
	// Update is called once per frame
	protected virtual void Update () 
    {
        Vector3 p = transform.localPosition;
        if (Input.GetMouseButton(0))
        {
            if (!MousePressingLastFrame)
            {
                if (Vertical)
                {
                    float cx = transform.position.x;
                    float cpx = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).x;
                    if (cpx > cx + (DragAreaOffset / 2f) || cpx < cx - (DragAreaOffset / 2f))
                    {
                        WasPressingOutsideOnFirstMouse = true;
                        // Returning here skips the rest of the frame, and the flag keeps later
                        // frames from scrolling until the button is released.
                        return;
                    }
                }
                else if (!Vertical)
                {
                    float cy = transform.position.y;
                    float cpy = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).y;
                    if (cpy > cy + (DragAreaOffset / 2f) || cpy < cy - (DragAreaOffset / 2f))
                    {
                        WasPressingOutsideOnFirstMouse = true;
                        return;
                    }
                }

                // Anchors the drag so the next delta is measured from the press point.
                MousePosOnLastPress = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition) * DragMultiply;
            }

            if (!WasPressingOutsideOnFirstMouse)
            {
                if (FirstEverMousePress)
                {
                    if (Vertical)
                    {
                        VirtualPosition.y = p.y;
                        TotalYOffsetToReach = VirtualPosition.y; 
                    }
                    else
                    {
                        VirtualPosition.x = p.x;
                        TotalYOffsetToReach = VirtualPosition.x;
                    }
                    FirstEverMousePress = false;
                }
                else if (Vertical)
                {
                    // Adds the pointer's world movement since the last frame: with a last y of 2,
                    // a current y of 2.5 and DragMultiply 1, this adds 0.5.
                    VirtualPosition.y = VirtualPosition.y + ((MousePosOnLastPress.y - (Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).y * DragMultiply)) * -1f);
                    TotalYOffsetToReach = VirtualPosition.y;
                }
                else if (!Vertical)
                {
                    VirtualPosition.x = VirtualPosition.x + ((MousePosOnLastPress.x - (Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).x * DragMultiply)) * -1f);
                    TotalYOffsetToReach = VirtualPosition.x;
                }
            }
        }
        else if(!Input.GetMouseButton(0))
        {
            WasPressingOutsideOnFirstMouse = false;
            if (Vertical)
            {
                // On release the drag target is pulled back inside the limits; sitting at a limit
                // cancels momentum and eases the display toward that limit at OverFlowReturnSpeed.
                VirtualPosition.y = Mathf.Clamp(VirtualPosition.y, LowerLimit, UpperLimit);
                TotalYOffsetToReach = VirtualPosition.y;

                if (VirtualPosition.y == LowerLimit || VirtualPosition.y == UpperLimit)
                {
                    lastSpeedVel = 0f;
                    p.y = Interpolation.MoveTowards(p.y, TotalYOffsetToReach, OverFlowReturnSpeed, 0.0009999999f);
                }
            }
            else if (!Vertical)
            {
                VirtualPosition.x = Mathf.Clamp(VirtualPosition.x, LowerLimit, UpperLimit);
                TotalYOffsetToReach = VirtualPosition.x;

                if (VirtualPosition.x == LowerLimit || VirtualPosition.x == UpperLimit)
                {
                    lastSpeedVel = 0f;
                    p.x = Interpolation.MoveTowards(p.x, TotalYOffsetToReach, OverFlowReturnSpeed, 0.0009999999f);
                }
            }
        }

        if (!WasPressingOutsideOnFirstMouse)
        {
            if (Vertical)
            {
                float prevVel = p.y;
                if (Input.GetMouseButton(0))
                {
                    p.y = Interpolation.MoveTowards(p.y, TotalYOffsetToReach, DragDelay, 0.0001f);
                }

                if (Input.GetMouseButton(0))
                {
                    // Speed is the last frame's movement with its sign flipped, which the momentum
                    // step later subtracts back.
                    lastSpeedVel = prevVel - p.y;
                }

                if (Mathf.Abs(lastSpeedVel) > 0.00001f && !Input.GetMouseButton(0))
                {
                    // Momentum decays linearly by 0.001 × DragDelay per frame; with DragDelay 5, a
                    // speed of 0.02 drops to zero after four frames.
                    lastSpeedVel = Interpolation.LinearMoveTowards(lastSpeedVel, 0f, 0.001f * DragDelay);
                    p.y -= lastSpeedVel;
                    TotalYOffsetToReach = p.y;
                    // Keeps the drag target and VirtualPosition on the coasting position, so the
                    // next release clamp and the next drag start from it.
                    VirtualPosition = p;
                    if (p.y == UpperLimit || p.y == LowerLimit)
                    {
                        lastSpeedVel = 0f;
                    }
                }
            }
            else if (!Vertical)
            {
                float prevVel = p.x;
                if (Input.GetMouseButton(0))
                {
                    p.x = Interpolation.MoveTowards(p.x, TotalYOffsetToReach, DragDelay, 0.0001f);
                }

                if (Input.GetMouseButton(0))
                {
                    lastSpeedVel = prevVel - p.x;
                }
                if (Mathf.Abs(lastSpeedVel) > 0.00001f && !Input.GetMouseButton(0))
                {
                    lastSpeedVel = Interpolation.LinearMoveTowards(lastSpeedVel, 0f, 0.001f * DragDelay);
                    p.x -= lastSpeedVel;
                    TotalYOffsetToReach = p.x;
                    VirtualPosition = p;
                    if (p.x == UpperLimit || p.x == LowerLimit)
                    {
                        lastSpeedVel = 0f;
                    }
                }
            }

            // Records the pointer on each held frame, so drag deltas are measured per frame.
            if (Input.GetMouseButton(0)) MousePosOnLastPress = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition) * DragMultiply;
            MousePressingLastFrame = Input.GetMouseButton(0);
            transform.localPosition = p;
        }
	}
}
