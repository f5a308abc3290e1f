/*
 * Animates a countdown sprite in and out: a 0 to 1 timer rises while InComing, broadcasting
 * ComingIn with the timer each frame and CameIn once it reaches 1, then falls back, broadcasting
 * WentOut and destroying the object at 0. Scale (up to 8 by 8) and alpha follow the timer, and x
 * moves between InitialPosX and 0.
 */
using UnityEngine;

public class CountDownNumber : MonoBehaviour {
	private Vector3 m_initialScale = Vector3.zero;
	private float m_curScale;
	
	private float m_timer = 0f;
	
	private float InitialPosX = -10f;
	
	private bool InComing = true;

	// Use this for initialization
	void Start () {
		m_initialScale = new Vector3(8.0f, 8.0f, 1.0f);
		
		transform.localScale = Vector3.zero;

		Vector3 newPos = transform.position;
		
		newPos.x = InitialPosX;
		
		transform.position = newPos;
	}
	
	// Update is called once per frame
	void Update () {
		if(InComing) {
			m_timer = Interpolation.MoveTowards(m_timer, 1f, 10f, 0.01f);
			
			if(m_timer == 1f) {
				transform.parent.BroadcastMessage("CameIn");
				
				InComing = false;
			} else {
				transform.parent.BroadcastMessage("ComingIn", m_timer);
			}
		} else {
			m_timer = Interpolation.MoveTowards(m_timer, 0f, 10f, 0.01f);
			
			// With the start point switched from -10 to 10, x runs from 0 to 10 as the timer
			// drops, so the sprite enters from the left and leaves to the right.
			InitialPosX = 10f;
			
			if(m_timer == 0f) {
				transform.parent.BroadcastMessage("WentOut");
				
				Destroy(gameObject);
			}
		}
		
		m_curScale = Interpolation.LinearInterpolate(0f, 1.0f, m_timer);
		float x = Interpolation.LinearInterpolate(InitialPosX, 0.0f, m_timer);
		
		Vector3 newPos = transform.position;
		newPos.x = x;
		transform.position = newPos;
		
		Color color = this.GetComponent<tk2dSprite>().color;
		
		color.a = m_curScale;

		this.GetComponent<tk2dSprite>().color = color;

		transform.localScale = m_initialScale * m_curScale;
	}
}
