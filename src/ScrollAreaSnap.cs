/*
 * Adds snapping to the drag scroller. While the button is held, or while the position lies outside
 * the limits, the base behaviour runs. Otherwise momentum is cancelled and the position eases at
 * speed 5 toward its coordinate rounded by Interpolation.RoundToNearest with SnapTo.
 */
using UnityEngine;

public class ScrollAreaSnap : ScrollArea 
{
    public float SnapTo = 50f;
	
    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        if (!Input.GetMouseButton(0))
        {
            WasPressingOutsideOnFirstMouse = false;

            // Outside the limits, the base springback handles the return first.
            if (Overflowing)
            {
                base.Update();
            }
            else
            {
                MousePressingLastFrame = false;
                lastSpeedVel = 0f;
                TotalYOffsetToReach = 0f;
                transform.GetComponent<ScrollArea>().LastSpeedVel = 0f;
                Vector3 t = transform.localPosition;
                if (Vertical)
                {
                    t.y = Interpolation.RoundToNearest(t.y, SnapTo);

                    transform.localPosition = Interpolation.MoveTowards(transform.GetComponent<ScrollArea>().transform.localPosition, t, 5f, 0.001f);
                    // VirtualPosition follows the snapped position, so the next drag starts from
                    // it rather than from an old target.
                    VirtualPosition = transform.localPosition;
                }
                else
                {
                    t.x = Interpolation.RoundToNearest(t.x, SnapTo);

                    transform.localPosition = Interpolation.MoveTowards(transform.GetComponent<ScrollArea>().transform.localPosition, t, 5f, 0.001f);
                    VirtualPosition = transform.localPosition;
                }
            }
        }
        else
        {
            base.Update();
        }
    }
}
