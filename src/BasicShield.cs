/*
 * Shows or hides a shield according to IsOn. Each frame the sprite's alpha moves toward 1 or 0 at
 * TransitionSpeed per second. The same alpha value also sets the scale, between zero and the scale
 * captured at Start, so the shield grows as it appears and shrinks as it fades.
 */
using UnityEngine;

public class BasicShield : MonoBehaviour 
{
    public bool IsOn = false;

    tk2dSprite sprite;
    public float TransitionSpeed = 1.0f;

    public Vector3 baseScale = Vector3.one;
	// Use this for initialization
	void Start () 
    {
        sprite = GetComponent<tk2dSprite>();
        // This replaces whatever baseScale the inspector set, so full size is the scale the object
        // has when it starts.
        baseScale = transform.localScale;
	}
	
    public bool ShieldVisible
    {
        get
        {
            // Returns true during any part of a fade, not only when the shield is fully on.
            return sprite.color.a > 0; 
        }
    }


	// Update is called once per frame
	void Update () 
    {
        Color c = sprite.color;
        Vector3 scale = sprite.transform.localScale;

        float i = sprite.color.a;
        if (IsOn)
        {
            i = Interpolation.LinearMoveTowardsNoTimeScale(i, 1, TransitionSpeed * Time.deltaTime);
            scale = Interpolation.LinearInterpolate(Vector3.zero, baseScale, i);
        }
        else
        {
            i = Interpolation.LinearMoveTowardsNoTimeScale(i, 0, TransitionSpeed * Time.deltaTime);
            // Both branches tie scale to alpha: at alpha 0.5 the shield is halfway between zero
            // and baseScale.
            scale = Interpolation.LinearInterpolate(baseScale, Vector3.zero, 1 - i);
        }

        transform.localScale = scale;


        c.a = i;
        sprite.color = c;
	}
}
