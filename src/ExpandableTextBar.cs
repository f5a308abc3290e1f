/*
 * Keeps a background sprite stretched to the rendered width of a child text mesh, with left and
 * right cap sprites placed at its ends. Start finds the children by name, then SetGoal copies
 * Content into the text and recomputes the sizes. Update reruns SetGoal whenever Content differs
 * from the last applied string, and ExecuteInEditMode makes this happen in the editor as well.
 */
using UnityEngine;


[ExecuteInEditMode]
public class ExpandableTextBar : MonoBehaviour {

    TextMesh Text;
    tk2dSprite BG;
    tk2dSprite RightEdge;
    tk2dSprite LeftEdge;
    public string Content;
    string CurrentString = string.Empty;

	void Start () {
        Text = transform.FindChild("MissionbriefText").GetComponent<TextMesh>();
        BG = transform.FindChild("BG").GetComponent<tk2dSprite>();
        LeftEdge = transform.FindChild("Left").GetComponent<tk2dSprite>();
        RightEdge = transform.FindChild("Right").GetComponent<tk2dSprite>();
        SetGoal();
        SetHeightWidthStuff();
	}
	void SetGoal()
	{
        CurrentString = Content;
        Text.text = CurrentString;

        SetHeightWidthStuff();
	}
	void Update () {
        if (CurrentString != Content)
            SetGoal();
	}
    void SetHeightWidthStuff()
    {
        float TextLength = Text.GetComponent<Renderer>().bounds.size.x;
        // An empty text has zero width; a tiny positive width lets the bar collapse without a zero
        // scale.
        if (Text.GetComponent<Renderer>().bounds.size.x == 0f)
            TextLength = 0.0000001f;

        Vector3 MyScale = transform.localScale;
        if (MyScale.x == 0)
            MyScale.x = 1f;
        if (MyScale.y == 0)
            MyScale.y = 1f;
        // The background is first set to the inverse of the parent's x scale, so its measured
        // width at the next step is its own unscaled sprite width.
        Vector3 BGScale = Vector3.one;
        BGScale.x /= MyScale.x;
        BG.transform.localScale = BGScale;

        float BGPrimitiveScale = BG.GetComponent<MeshRenderer>().bounds.size.x;
        if (BGPrimitiveScale == 0)
            BGPrimitiveScale = 1;

        float goalScale = TextLength;
        // Example: text 4 wide, sprite 2 wide, parent x scale 2 gives xScale 1, and the background
        // then renders 1 * 2 * 2 = 4 wide, matching the text.
        float xScale = goalScale / BGPrimitiveScale;
        xScale /= MyScale.x;

        Vector3 goalLocalScale = BG.transform.localScale;
        goalLocalScale.x = xScale;
        BG.transform.localScale = goalLocalScale;

        Vector3 rightEdgePos = RightEdge.transform.localPosition;
        // Half the background's world width, turned into local units, plus half the cap's bounds
        // puts the cap just outside the right end; the next block mirrors this on the negative
        // side.
        rightEdgePos.x = BG.GetComponent<MeshRenderer>().bounds.size.x/2f/transform.localScale.x + RightEdge.GetBounds().max.x / 2f;
        RightEdge.transform.localPosition = rightEdgePos;

        rightEdgePos = LeftEdge.transform.localPosition;
        rightEdgePos.x = -BG.GetComponent<MeshRenderer>().bounds.size.x/2f /transform.localScale.x - LeftEdge.GetBounds().max.x / 2f;
        LeftEdge.transform.localPosition = rightEdgePos;
    }
}
