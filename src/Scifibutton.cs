/*
 * Fades a child sprite named Shine toward ShineColor, or toward ShineHoverColor while the UIButton
 * on the same object is pressed; Start first makes the shine fully transparent.
 */
using UnityEngine;

public class Scifibutton : MonoBehaviour 
{
    tk2dSprite Shine;

    UIButton ParentButton;

    public Color ShineColor = Color.white;
    public Color ShineHoverColor = Color.white;

	// Use this for initialization
	void Start () 
    {
        Shine = transform.FindChild("Shine").GetComponent<tk2dSprite>();
        Color c = ShineColor;
        c.a = 0f;
        Shine.color = c;

        ParentButton = this.gameObject.GetComponent<UIButton>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        var c = ShineColor;
        if (ParentButton.Pressed) c = ShineHoverColor;

        if (Shine.color != c)
        {
            var newCol = Shine.color;
            // Each channel moves on its own with the same step of 5, so channels can arrive on
            // different frames; the updates stop once the two colours compare equal.
            newCol.a = Interpolation.LinearMoveTowards(newCol.a, c.a, 5f);
            newCol.r = Interpolation.LinearMoveTowards(newCol.r, c.r, 5f);
            newCol.g = Interpolation.LinearMoveTowards(newCol.g, c.g, 5f);
            newCol.b = Interpolation.LinearMoveTowards(newCol.b, c.b, 5f);
            Shine.color = newCol;
        }

	}
}
