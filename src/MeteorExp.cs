/*
 * Fades an explosion animation and its flash sprite together by frame number, then destroys the
 * object at full fade or when playback stops.
 */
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
		// Parses the frame number after the name's third character. Frame 8 gives alpha 0.5.
		int frame = int.Parse(this.AnimSprite.SpriteName.Substring(3));
		float alpha = 1f - frame / 16f;
		this.AnimSprite.color = new Color(1f, 1f, 1f, alpha);
		this.Flash.color = this.AnimSprite.color;
		if (alpha == 0f)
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
