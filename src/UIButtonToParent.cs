/*
 * Passes the button's press scaling to its parent: each frame the parent's x and y scale are its
 * base scale times the ratio of this button's current to initial scale.
 */
using UnityEngine;

public class UIButtonToParent : UIButton {

    Vector3 parentBaseScale;

    public override void Start()
    {
        base.Start();
        // Captured once, so any later scale change on the parent is overwritten each frame.
        parentBaseScale = transform.parent.localScale;
    }
    public override void Update()
    {
        base.Update();

        //get ratio of my current scale to my initial scale, and apply it to my parent's base scale
        Vector3 currentScale = transform.localScale;
        Vector3 diff = Vector3.zero;
        diff.x = currentScale.x / InitialScale.x;
        diff.y = currentScale.y / InitialScale.y;
        diff.z = 1;

        // Example: button x going from 1 to 1.2 with a parent base of 3 gives 3.6.
        Vector3 parentGoalScale = parentBaseScale;
        parentGoalScale.x *= diff.x;
        parentGoalScale.y *= diff.y;

        transform.parent.localScale = parentGoalScale;
    }
}
