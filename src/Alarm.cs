/*
 * Flashes a red overlay and plays the attached clip in a loop while Healthbar.Health equals
 * exactly 1, and keeps the overlay fully transparent otherwise; nothing changes while
 * UIStuff.Pause is set.
 */
using UnityEngine;

public class Alarm : MonoBehaviour {
	private tk2dSprite RedOverLay;
	
	private float TimeBetweenPlays = 0f;
	
	// Use this for initialization
	void Start () {
		RedOverLay = transform.FindChild("Red").GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if(UIStuff.Pause) return;
		
		if(Healthbar.Health == 1f) {
			Color color = RedOverLay.color;
			// As the timer runs from 1 down to 0, alpha goes 0.1, 0.2, 0.1, 0, 0.1 at t = 1, 0.75,
			// 0.5, 0.25, 0, and the timer wraps every half second of scaled time, playing the clip
			// once per wrap.
			color.a = Mathf.Sin(TimeBetweenPlays * 2.0f * Mathf.PI - Mathf.PI) * 0.1f + 0.1f;
			RedOverLay.color = color;
			
			TimeBetweenPlays -= Time.deltaTime * 2.0f;
			if(TimeBetweenPlays <= 0.0f) {
				audio.PlayOneShot(audio.clip);

				TimeBetweenPlays = 1.0f;
			}
		} else {
			Color color = RedOverLay.color;
			color.a = 0.0f;
			RedOverLay.color = color;
		}
	}
}
