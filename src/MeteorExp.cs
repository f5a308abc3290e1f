using System;
using UnityEngine;

public class MeteorExp : MonoBehaviour
{
	private void Start()
	{
		this.Flash = base.GetComponent<tk2dSprite>();
	}

	private void Update()
	{
		int num = int.Parse(this.AnimSprite.SpriteName.Substring(3));
		float num2 = 1f - (float)num / 16f;
		this.AnimSprite.color = new Color(1f, 1f, 1f, num2);
		this.Flash.color = this.AnimSprite.color;
		if (num2 == 0f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		if (!this.AnimSprite.isPlaying())
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public tk2dAnimatedSprite AnimSprite;

	private tk2dSprite Flash;
}
