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
		float num = this.Radius;
		while (num < 0f)
		{
			num += 360f;
		}
		while (num > 360f)
		{
			num -= 360f;
		}
		if (num == 360f)
		{
			num = 0f;
		}
		Transform transform = base.transform;
		string name = transform.name;
		for (int i = 0; i < this.circleParts.Count; i++)
		{
			tk2dSprite tk2dSprite = this.circleParts[i];
			string name2 = tk2dSprite.name;
			if (name2 != "finalFade" && name2 != name)
			{
				tk2dSprite.color = this.Color;
			}
			else if (name2 == name)
			{
				tk2dSprite.color = new Color(0f, 0f, 0f, 0f);
			}
			else
			{
				tk2dSprite.color = this.BackgroundColor;
			}
		}
		for (int j = 1; j < 5; j++)
		{
			this.circleTransforms[j - 1].localRotation = Quaternion.identity;
		}
		int num2 = (int)(num / 90f);
		for (int k = 0; k < num2 + 1; k++)
		{
			if (num2 + 1 > 4)
			{
				break;
			}
			float num3 = num;
			num3 -= (float)(k * 90);
			this.circleTransforms[k].localRotation = Quaternion.AngleAxis(-num3, new Vector3(0f, 0f, 1f));
		}
		if (num > 270f)
		{
			Vector3 localPosition = this.finalFade.transform.localPosition;
			localPosition.z = -0.1f;
			this.finalFade.transform.localPosition = localPosition;
		}
		else
		{
			Vector3 localPosition2 = this.finalFade.transform.localPosition;
			localPosition2.z = 0.1f;
			this.finalFade.transform.localPosition = localPosition2;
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
