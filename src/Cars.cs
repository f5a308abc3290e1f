/*
 * Sends the object across the screen horizontally at a random speed after a random delay; once it
 * passes the far extreme, Reset re-rolls direction, speed and delay and places it back at the
 * starting edge.
 */
using UnityEngine;

public class Cars : MonoBehaviour {
	private float m_moveDelay;
	private float m_moveSpeed;
	private bool m_goingRight;
	
	// Use this for initialization
	void Awake () {
		Reset();
	}
	
	void OnDrawGizmos() {
	}

	// Update is called once per frame
	void Update () {
		// Delay and movement use deltaTime times timeScale, so they are scaled twice by the time
		// scale and slow down further when Clock lowers it.
		m_moveDelay -= Time.deltaTime * Time.timeScale;
		if(m_moveDelay > 0f) {
			return;
		}
		
		Vector3 pos = transform.position;
		
		// m_goingRight false moves toward +x and true toward -x; GoneOverEdge checks the matching
		// extreme for each case.
		if(!m_goingRight) {
			pos.x += Time.deltaTime * Time.timeScale * m_moveSpeed;
		} else {
			pos.x -= Time.deltaTime * Time.timeScale * m_moveSpeed;
		}
		
		transform.position = pos;
		
		if(GoneOverEdge) {
			Reset();
		}
	}
	
	private void Reset() {
		m_goingRight = Random.value < 0.5f;
		
		m_moveSpeed = Interpolation.LinearInterpolate(3f, 7f, Random.value);
		m_moveDelay = Interpolation.LinearInterpolate(0.3f, 2f, Random.value);
		
		Vector3 pos = transform.position;
		
		// Half the renderer's bounds width times the x scale, used to offset the start and end
		// points from the screen edges.
		float x = transform.GetComponent<MeshRenderer>().bounds.size.x * transform.localScale.x / 2f;
		
		float left = Camera.main.ScreenToWorldPoint(new Vector3(Camera.GetScreenWidth(), 0f, 0f)).x;
		float right = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
		
		// Each start point equals the other direction's end point: going right starts at x + left
		// and stops at right - x (LeftExtreme), otherwise it starts at right - x and stops at x +
		// left (RightExtreme).
		if(m_goingRight) {
			pos.x = x + left;
		} else {
			pos.x = right - x;
		}
		
		transform.position = pos;
	}
	
	private bool GoneOverEdge {
		get {
			if(!m_goingRight)
				if(transform.position.x >= RightExtreme)
					return true;
			if(m_goingRight)
				if(transform.position.x <= LeftExtreme)
					return true;
			
			return false;
		}
	}
	
	private float RightExtreme {
		get {
			// Without a main camera both extremes are 0.
			if(Camera.main == null) return 0f;

			float x = transform.GetComponent<MeshRenderer>().bounds.size.x * transform.localScale.x / 2f;
			
			float left = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0f, 0f)).x;
			
			return x + left;
		}
	}
	
	private float LeftExtreme {
		get {
			if(Camera.main == null) return 0f;

			float x = transform.GetComponent<MeshRenderer>().bounds.size.x * transform.localScale.x / 2f;
			
			float left = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0f, 0f)).x;
			float right = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
			
			return right - x;
		}
	}
}
