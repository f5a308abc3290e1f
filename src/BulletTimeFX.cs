/*
 * Makes its sprite show as time slows: it starts fully transparent, then each frame alpha becomes
 * 1 minus Clock.PercentageTimeSpeed, so 0.25 gives 0.75.
 */
using UnityEngine;

public class BulletTimeFX : MonoBehaviour {

	private Color baseColor;
	tk2dSprite Me;
	
	void Start()
	{
		Me = GetComponent<tk2dSprite>();
		baseColor = GetComponent<tk2dSprite>().color;
		Color temp = GetComponent<tk2dSprite>().color;
		temp.a = 0;
		GetComponent<tk2dSprite>().color = temp;
	}
	
	void Update()
	{
		Color temp = Me.color;
		temp.a = 1 - Clock.PercentageTimeSpeed;
		Me.color = temp;
	}
}
