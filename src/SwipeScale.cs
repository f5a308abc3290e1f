/*
 * Grows the object from zero to its starting scale while it slides in, and shrinks it back to zero
 * while it slides out, scaling by the fraction of the leg covered. Start records the base scale
 * and both leg lengths after the base class has applied BeginOffset. Each Update sets the scale
 * before calling the base movement, so the scale reflects the position before that frame's step.
 */
using UnityEngine;

public class SwipeScale : Swipe 
{
    private float totalDistToGoOut = 0f;
    private float totalDistToComeIn = 0f;

    private Vector3 baseScale = Vector3.zero;
	// Use this for initialization
	protected override void Start () 
    {
        base.Start();
        baseScale = transform.localScale;

        // Measured after base.Start moved the object, so it equals the length of BeginOffset.
        totalDistToComeIn = (targetPosition - transform.position).magnitude;
        totalDistToGoOut = (targetPosition - (targetPosition + FinishOffset)).magnitude;
	}
	
    public float Period
    {
        get
        {
            if(SwipesState == SwipeState.INCOMING)
            {
                if(transform.position != targetPosition)
                {
                    float curDist = (transform.position - targetPosition).magnitude;
                    // Incoming runs from 0 to 1, so a 4-unit leg with 1 unit left gives 0.75;
                    // outgoing instead returns the remaining fraction, which falls from 1 at rest
                    // to 0 at the end.
                    float ret = 1f - (curDist / totalDistToComeIn);
                    return ret;
                }
                else
                {
                    return 1f;
                }
            }
            else if(SwipesState == SwipeState.OUTGOING)
            {
                if (transform.position != targetPosition + EndOffset())
                {
                    float curDist = (transform.position - (targetPosition + EndOffset())).magnitude;
                    float ret = (curDist / totalDistToGoOut);
                    return ret;
                }
                else
                {
                    return 1f - 1f;
                }
            }
            // Reached only when the state is neither INCOMING nor OUTGOING.
            print("EH?");
            return 0f;
        }
    }

	// Update is called once per frame
    protected override void Update()
    {
        if (this.SwipesState == SwipeState.INCOMING)
        {
            if (transform.position != targetPosition)
            {
                float curDist = (transform.position - targetPosition).magnitude;
                float ret = 1f - (curDist / totalDistToComeIn);
                transform.localScale = Interpolation.LinearInterpolate(Vector3.zero, baseScale, ret);
            }
            else
            {
                transform.localScale = baseScale;
            }
        }
        else if (this.SwipesState == SwipeState.OUTGOING)
        {
            if (transform.position != targetPosition + EndOffset())
            {
                float curDist = (transform.position - (targetPosition + EndOffset())).magnitude;
                // Covered fraction of the outgoing leg, so the scale shrinks from the base scale
                // to zero as the object leaves.
                float ret = 1f - (curDist / totalDistToGoOut);
                transform.localScale = Interpolation.LinearInterpolate( baseScale, Vector3.zero, ret);
            }
            else
            {
                transform.localScale = Vector3.zero;
            }
        }

        base.Update();
    }
}
