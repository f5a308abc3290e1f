/*
 * Moves a rocket at a fixed speed and can home in on a target meteor. After a collision in which
 * its own rocket collider was one of the contacts, it counts a streak hit or miss and then
 * destroys itself and that collider's object. NumRockets tracks how many instances are alive.
 */
using UnityEngine;

public class Rocket_Script : MonoBehaviour 
{
	
	public float TurnSpeed = 10000;
	Vector3 Dir = Vector3.one;
	public GameObject m_Rocket;
	
	public GameObject m_TargetMeteor;
	public static int NumRockets = 0;
	public float DelayBeforeChase;
	bool Deflected = false;
	
	float DeflectionTimer;
	// Use this for initialization
	void Start () {
		NumRockets ++;
	}
	
	void OnDestroy()
	{
		NumRockets --;
	}
	public void SetDirection(Vector3 dir)
	{
		Dir = dir;
		Dir.Normalize();
	}
	
	void OnCollisionEnter(Collision col)
	{
		GameObject Trigger = col.contacts[0].thisCollider.gameObject;
		GameObject testObj =  col.contacts[0].otherCollider.gameObject;
		
		// Collisions that do not involve the rocket body are ignored. A meteor or UFO on either
		// side counts as a hit. Anything else counts as a miss, unless it was a satellite, a UFO,
		// or the rocket had a target.
		if(Trigger == m_Rocket || testObj == m_Rocket)
		{
			bool destroy = true;
			if(Trigger == m_Rocket && (testObj.name == "Meteor(Clone)" || testObj.name == "UFO(Clone)"))
			{
				MeteorHitStreak.MeteorHit(testObj.transform);
			}
			else if(testObj == m_Rocket && (Trigger.name == "Meteor(Clone)" || Trigger.name == "UFO(Clone)"))
			{
				MeteorHitStreak.MeteorHit(Trigger.transform);
			}
			else if(testObj.name != "Sattelite(Clone)" && Trigger.name != "Sattelite(Clone)" && m_TargetMeteor == null && testObj.name != "UFO(Clone)")
			{
				MeteorHitStreak.Missed();
			}
			
			if(destroy)
			{
				Destroy(m_Rocket);
				Destroy(gameObject);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(UIStuff.Pause)
		    return;
		rigidbody.isKinematic = false;
		// Moves at 20 units per real second, with timeScale divided out.
		transform.position += Dir * Time.deltaTime / Time.timeScale * 20;
		
		// Taken before the steering below, so the rotation uses the direction from the start of
		// the frame.
		Vector3 futurePointVector = Dir;
		futurePointVector.Normalize();
		
		DelayBeforeChase -= Time.deltaTime / Time.timeScale;
		
		if(Deflected)
		{
			DeflectionTimer += Time.deltaTime / Time.timeScale * 0.1f;
			Vector3 force = m_Rocket.rigidbody.velocity;
			
			
			force.y -= DeflectionTimer;
			 Dir = force;
		}
		if(m_TargetMeteor != null)
		{	
			
			Vector3 direction = m_TargetMeteor.transform.position - transform.position;
			Vector3 rocketVelocity = m_Rocket.rigidbody.velocity;
			direction.Normalize();
			rocketVelocity.Normalize();
			
			// Steers the normalized velocity toward the target by MagnetPercent + 1 through
			// LinearMoveTowards, then uses the result as the new heading.
			rocketVelocity = Interpolation.LinearMoveTowards(rocketVelocity, direction,(UpgradeStats.MagnetPercent + 1));
		
			rocketVelocity.Normalize();
			Dir = rocketVelocity;
		}
		
		float rot1; 
		rot1 = Mathf.Atan2(futurePointVector.x, futurePointVector.y);
		// The base rotation is 180° about z, and the offset below is -angle + 180. Example:
		// heading (0,1) gives an angle of 0 and a total of 360°, the identity. Heading (1,0) gives
		// 90° + 180° = 270°.
		m_Rocket.rigidbody.transform.rotation = new Quaternion(0,0,1,0);
		
		m_Rocket.rigidbody.transform.Rotate(new Vector3(0,0,1), -Mathf.Rad2Deg * rot1 + 180);
	}
}
