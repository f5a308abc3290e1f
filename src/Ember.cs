/*
 * Moves an ember by a random drift of whole-number speeds (x from -3 to 2, y from 4 to 9) plus a
 * fall whose speed grows by one unit per real second, fading it in and shifting its tint from red
 * to cyan; it is destroyed once the fall speed exceeds 3, about three seconds after it starts.
 */
using UnityEngine;

public class Ember : MonoBehaviour {
	private tk2dSprite Sprite;
	
	void Start () {
		Dir.x = Random.Range(-3, 3);
		Dir.y = Random.Range(4, 10);
		
		transform.Rotate(new Vector3(0f, 0f, Random.Range(0, 360)));
		
		float randomScale = Random.Range(1f, 2f);
		
		transform.localScale = new Vector3(randomScale, randomScale, 1.0f);
		
		Sprite = GetComponent<tk2dSprite>();
		
		Color c = Sprite.color;
		
		c.a = 0f;
		
		Sprite.color = c;
	}
	
	private Vector3 Dir = Vector3.zero;

	private float FallSpeed = 0f;

	void Update () {
		// Dividing by timeScale keeps the motion at real-time speed during slow motion.
		transform.position += Dir * Time.deltaTime / Time.timeScale;
		
		Vector3 p = transform.position;
		p.y -= FallSpeed * Time.deltaTime / Time.timeScale;
		transform.position = p;
		
		FallSpeed += Time.deltaTime / Time.timeScale;
		
		Color c = Sprite.color;
		
		// Example: at FallSpeed 1.5 the percentage is 0.5, giving color (0.5, 0.5, 0.5).
		float percentage = 1f - FallSpeed / 3f;
		
		c.a += Time.deltaTime / Time.timeScale;
		
		if(percentage > 0f) {
			c.r = percentage;
			c.g = 1f - percentage;
			c.b = 1f - percentage;
			
			Sprite.color = c;
		}
		
		if(FallSpeed > 3f) {
			Destroy(gameObject);
		}
	}
}
