/*
 * Menu button that starts 10 + Order * 10 units left of its placed position and slides in, with
 * its sprite and child "Text" alpha rising as it nears. Order 1 starts 20 units away; at 5 units
 * away alpha is 0.75.
 */
using UnityEngine;

public class UIButtonMainMenu : UIButton {

    public int Order = 0;
    float MaxDistFromOrigin;
    Vector3 TargetPos = Vector3.zero;

    public override void Start()
    {
        base.Start();

        TargetPos = transform.position;
        transform.position = TargetPos + new Vector3(-10 - Order * 10, 0, 0);

        // The start distance; alpha is 1 minus the remaining fraction of it.
        MaxDistFromOrigin = (transform.position - TargetPos).magnitude;
    }

    public override void Update()
    {
		base.Update();

        if (TargetPos != transform.position)
        {
            transform.position = Interpolation.MoveTowards(transform.position, TargetPos, 5f, 0.001f);

            float dist = (transform.position - TargetPos).magnitude;
            float proxToTarg = dist / MaxDistFromOrigin;

            Color cc = GetComponent<tk2dSprite>().color;
            cc.a = 1 - proxToTarg;
            GetComponent<tk2dSprite>().color = cc;

            transform.FindChild("Text").GetComponent<tk2dSprite>().color = cc;
        }
    }
}
