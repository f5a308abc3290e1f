/*
 * Drifts a faint background meteor along one direction shared by all meteors, at a random speed
 * and scale. Once its world y drops below -0.25, Restart puts it back at local y 1.5 with a new
 * random x, speed and scale. Start advances each meteor by a random amount so a group begins
 * spread out rather than all at the top. Pausing the UI freezes them.
 */
using UnityEngine;

public class distantmeteor : MonoBehaviour {
	
	Transform m_transform;
	static Vector3 Direction = Vector3.zero;
	float Speed = 1.5f;
	
	// Use this for initialization
	void Start () 
	{
		m_transform = transform;
		Restart();
		RandomizeLife(0,10);
	}
	
	public void RandomizeLife(float minTime, float maxTime)
	{
		// One jump, not a loop: time 6 at speed 0.4 moves the meteor 2.4 along Direction, and it
		// restarts at most once if that carries it below the cutoff.
		UpdateMeteor(Interpolation.RandomFloatInRange(minTime,maxTime));
	}
	
	void Restart()
	{
		GetComponent<tk2dSprite>().color = new Color(1,1,1,0.25f);
		m_transform.rotation = Quaternion.AngleAxis(0.37713528f, new Vector3(0,0,1));
		Speed = Interpolation.RandomFloatInRange(0.2f, 0.5f);
		Vector3 position = Vector3.zero;
		position.x = Interpolation.RandomFloatInRange(-2.5f,1.3f);
		position.y = 1.5f;
		position.z -= 0.2f;
		m_transform.localRotation = Quaternion.AngleAxis(21.60826f, new Vector3(0,0,1));
		m_transform.localPosition = position;
		m_transform.localScale = Vector3.one * Interpolation.RandomFloatInRange(0.3f,1f);
		// Direction is static, so the first meteor to restart builds it and every other meteor
		// reuses it.
		if (Direction == Vector3.zero)
		{
			Direction.x = Mathf.Sin(0.37713528f);
			Direction.y = -Mathf.Cos(0.37713528f);
			Direction.Normalize();
		}
	}
	
	void UpdateMeteor(float time)
	{
		// Guards calls made before Start has cached the transform.
		if (m_transform == null)
		{
			return;
		}
		
		m_transform.localPosition += Direction*time*Speed;
		// The cutoff is checked in world space, while the movement above is applied in local
		// space.
		if (m_transform.position.y < -0.25f)
		{
			Restart();
		}
	}
	
	public void Update()
	{
		if (UIStuff.Pause) return;
		UpdateMeteor(Time.deltaTime * 2);
	}
}
