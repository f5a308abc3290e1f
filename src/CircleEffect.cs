/*
 * Draws a cooldown ring from four quarter pieces named 1 to 4, whose rotations follow Radius read
 * as degrees, and tints every child sprite from Color or BackgroundColor. The work is redone only
 * when Radius changes, and it runs in the editor too.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class CircleEffect : MonoBehaviour
{
	private void Start()
	{
		this.finalFade = base.transform.FindChild("finalFade");
		foreach (tk2dSprite item in base.GetComponentsInChildren<tk2dSprite>())
		{
			this.circleParts.Add(item);
		}
		for (int i = 1; i < 5; i++)
		{
			this.circleTransforms.Add(base.transform.FindChild(i.ToString()).transform);
		}
	}

	private void Update()
	{
		// m_fPreviousRadius starts at float.MaxValue, so the first frame always redraws.
		if (this.m_fPreviousRadius == this.Radius)
		{
			return;
		}
		if (base.transform.localScale.x > 0f)
		{
			Vector3 localScale = this.finalFade.localScale;
			if (localScale.x > 0f)
			{
				localScale.x *= -1f;
			}
			this.finalFade.localScale = localScale;
		}
		// Wraps the angle into [0, 360). For example, -30 becomes 330, and 720 stops at 360 and
		// then becomes 0.
		float angle = this.Radius;
		while (angle < 0f)
		{
			angle += 360f;
		}
		while (angle > 360f)
		{
			angle -= 360f;
		}
		if (angle == 360f)
		{
			angle = 0f;
		}
		string name = base.transform.name;
		for (int i = 0; i < this.circleParts.Count; i++)
		{
			tk2dSprite part = this.circleParts[i];
			string partName = part.name;
			// The sprite whose name matches this object is made fully transparent, finalFade takes
			// BackgroundColor, and every other child takes Color.
			if (partName != "finalFade" && partName != name)
			{
				part.color = this.Color;
			}
			else if (partName == name)
			{
				part.color = new Color(0f, 0f, 0f, 0f);
			}
			else
			{
				part.color = this.BackgroundColor;
			}
		}
		for (int j = 1; j < 5; j++)
		{
			this.circleTransforms[j - 1].localRotation = Quaternion.identity;
		}
		int quarters = (int)(angle / 90f);
		// Each piece up to the current quarter turns by the angle minus 90 for each earlier piece.
		// At 200 degrees, pieces 1 to 3 turn by -200, -110 and -20, and piece 4 stays unrotated.
		for (int k = 0; k < quarters + 1; k++)
		{
			if (quarters + 1 > 4)
			{
				break;
			}
			float partAngle = angle - k * 90;
			this.circleTransforms[k].localRotation = Quaternion.AngleAxis(-partAngle, new Vector3(0f, 0f, 1f));
		}
		if (angle > 270f)
		{
			Vector3 localPosition = this.finalFade.transform.localPosition;
			localPosition.z = -0.1f;
			this.finalFade.transform.localPosition = localPosition;
		}
		else
		{
			Vector3 localPosition = this.finalFade.transform.localPosition;
			localPosition.z = 0.1f;
			this.finalFade.transform.localPosition = localPosition;
		}
		this.m_fPreviousRadius = this.Radius;
	}

	public float Radius;

	private Transform finalFade;

	public Color Color = Color.black;

	private List<tk2dSprite> circleParts = new List<tk2dSprite>();

	private List<Transform> circleTransforms = new List<Transform>();

	public Color BackgroundColor = new Color(0f, 0.03529412f, 0.12156863f, 1f);

	private float m_fPreviousRadius = float.MaxValue;
}
