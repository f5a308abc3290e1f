/*
 * Drives a tk2dSprite's alpha from the Swipe state instead of its position. Start records the
 * sprite's alpha as the resting value and applies the offset for the current state. Each Update
 * then steps alpha linearly toward the resting alpha when incoming, or toward the resting alpha
 * plus OutgoingFadeValOffset when outgoing. Start and Update replace the base versions without
 * calling them, so the object does not slide.
 */
using UnityEngine;

public class Fade : Swipe 
{
    public float IncomingFadeValOffset = -1f;
    public float OutgoingFadeValOffset = -1f;

    private float InitialAlpha = 1.0f;

	protected override void Start () 
    {
        InitialAlpha = GetComponent<tk2dSprite>().color.a;
        
        if (SwipesState == SwipeState.INCOMING)
        {
            // With a starting alpha of 1 and the default offset of -1, the sprite starts at alpha
            // 0 and fades back up to 1.
            SetAlpha(IncomingFadeValOffset + InitialAlpha);
        }
        else if (SwipesState == SwipeState.OUTGOING)
        {
            SetAlpha(OutgoingFadeValOffset + InitialAlpha);
        }
	}

    private float CurrentAlpha
    {
        get
        {
            return GetComponent<tk2dSprite>().color.a;
        }
    }

    private void SetAlpha(float val)
    {
        Color c = GetComponent<tk2dSprite>().color;
        c.a = val;
        GetComponent<tk2dSprite>().color = c;
    }
	
	// Update is called once per frame
	protected override void Update () 
    {
        float prevAlpha = CurrentAlpha;

        if (SwipesState == SwipeState.INCOMING)
        {
            float targetValAlpha = InitialAlpha;
            SetAlpha(Interpolation.LinearMoveTowards(CurrentAlpha, targetValAlpha, IncomingMoveSpeed));

            // Fires only on the frame alpha first lands exactly on the target; the prevAlpha check
            // keeps it from firing again while alpha rests there.
            if (prevAlpha != targetValAlpha && CurrentAlpha == targetValAlpha)
            {
                if (OnInTransition != null)
                {
                    OnInTransition.Invoke(this);
                }
            }
        }
        else if (SwipesState == SwipeState.OUTGOING)
        {
            float targetValAlpha = InitialAlpha + OutgoingFadeValOffset;
            SetAlpha(Interpolation.LinearMoveTowards(CurrentAlpha, targetValAlpha, OutgoingMoveSpeed));

            if (prevAlpha != targetValAlpha && CurrentAlpha == targetValAlpha)
            {
                if (OnOutTransition != null)
                {
                    OnOutTransition.Invoke(this);
                }
            }
        }
	}
}
