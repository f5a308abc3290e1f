/*
 * Controls one falling meteor: Start sizes it, places it at a random x at y = 20, aims it at a
 * random ground point and sets its speed from elapsed game time, and Update steers it there with a
 * growing downward pull. OnCollisionEnter handles the rock's hits, costing a point of health on
 * buildings and otherwise advancing several GoalManager counters, some kept in PlayerPrefs, before
 * spawning an explosion tinted with the trail color. Every exit path goes through DestroyNoPoints,
 * which keeps the static m_Meteors list in step.
 */
using UnityEngine;

public class MeteorScript : MonoBehaviour {
	public Object m_Rock;
	public Object m_Trail;
	
	private Vector3 TargetPosition = Vector3.zero;
	public Object BuildingExplosion;
	public Object MeteorExplosion;
	
	public GameObject Sattelite_Explosion;
	
	public GameObject MeteorExplosionSFX;
	
	private float Speed = 1;
	
	public Object Mineral;

	public AudioClip[] m_Sounds;
	
	public static int LaserDestroyed = 0;
	public static int SingleChargeLaserDestroyed = 0;
	
	/// <summary>
	/// Shared list of live rock objects; each meteor adds its rock in Start and removes it in
	/// DestroyNoPoints.
	/// </summary>
	public static System.Collections.Generic.List<GameObject> m_Meteors = new System.Collections.Generic.List<GameObject>();

	// Use this for initialization
	void Start () {
		m_Meteors.Add(m_Rock as GameObject);
	
		// Size is interpolated between 0.8 and 1.2 by StaticGameVariables.MeteorSize, plus a
		// random extra, and multiplies the prefab scale.
		ScaleOffset = Interpolation.LinearInterpolate(0.8f, 1.2f, StaticGameVariables.MeteorSize)  + Interpolation.RandomFloatInRange(0f, 0.2f);
		transform.localScale *= ScaleOffset;
		rigidbody.useGravity = false;
		transform.position = new Vector3(Interpolation.RandomFloatInRange(-10f, 10f), 20, 0);
		
		TargetPosition.x = Interpolation.RandomFloatInRange(-9.5f, 9.5f);
		TargetPosition.y = -3;
		
		// Speed grows by one third per 30 seconds of ManualTime: at 95 seconds numTiles is 3, so
		// the random base speed is doubled.
		int time = (int)GameUIControlCenter.ManualTime;
		int numTiles = (int)(time / 30f);
		
		Speed = Interpolation.RandomFloatInRange(4f, 7f) * (1f + numTiles / 3.0f);

		
		// pick one of 3 colors

		int randomMeteorIndex = Interpolation.RandomIntInRage(1, 4);


		GetComponent<tk2dSprite>().SpriteName = "meteo" + randomMeteorIndex.ToString();
		
		tk2dAnimatedSprite trailSprite = GetComponentInChildren<tk2dAnimatedSprite>();
		
		// Only indices 1 to 3 tint the trail; any other index leaves the prefab's trail color.
		if(randomMeteorIndex == 1) {
			trailSprite.color = new Color(0.3764706f, 0.2f, 0);
		} else if(randomMeteorIndex == 2) {
			trailSprite.color = new Color(0.08627451f, 0.22352941f, 0.5647059f);
		} else if(randomMeteorIndex == 3) {
			trailSprite.color = new Color(0.3254902f, 0.003921569f, 0);
		}
	}
	
	/// <summary>
	/// Removes the rock from m_Meteors and destroys the rock, the trail and this component.
	/// </summary>
	private void DestroyNoPoints() {
		m_Meteors.Remove(m_Rock as GameObject);
		Destroy(m_Rock);
		Destroy(m_Trail);
		
		Destroy(this);
	}
	
	private void DestroyPoints() {
		DestroyNoPoints();
	}

	private void OnCollisionEnter(Collision col) {
		// Only the first contact point is inspected, and nothing happens unless this side of it is
		// the rock collider.
		GameObject firstContact = col.contacts[0].thisCollider.gameObject;
		GameObject secondContact = col.contacts[0].otherCollider.gameObject;
		if(m_Rock == firstContact) {
			if(secondContact.GetComponent<Building>() != null) {
				// The explosion is tinted with the trail color, read before DestroyNoPoints is
				// called.
				GameObject explosion = Instantiate(MeteorExplosion, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
				
				explosion.transform.parent = transform.parent;
				
				tk2dAnimatedSprite trailSprite = GetComponentInChildren<tk2dAnimatedSprite>();
				
				Color color = trailSprite.color;

				float colorMult = 1f;
				
				color.r *= colorMult;
				color.g *= colorMult;
				color.b *= colorMult;
				color.a *= colorMult;
				
				explosion.GetComponent<ExplosionMeteorHD>().ExplosionColor = color;

				DestroyNoPoints();

				

				// The building explosion sits at the building's position, one unit less on z.
				GameObject obj = Instantiate(BuildingExplosion, new Vector3(secondContact.transform.position.x, secondContact.transform.position.y, secondContact.transform.position.z - 1), Quaternion.identity) as GameObject;
				
				obj.transform.parent = transform.parent;
				
				// Health is sampled before the hit so the satellite explosion spawns only on the
				// hit that takes health from above 0 to 0 or less; later hits at 0 spawn nothing.
				float prevBuildingHealth = Healthbar.Health;
				
				Healthbar.OffsetHealth(-1f);
				
				if(Healthbar.Health <= 0f && prevBuildingHealth > 0f) {
					// this is the first time the player dies
					GameObject sattelite_expolsion = Instantiate(Sattelite_Explosion) as GameObject;
					
					sattelite_expolsion.transform.parent = transform.parent;
					sattelite_expolsion.transform.position = transform.position + new Vector3(0f, 0f, -1f);
				}
			} else {
				if(secondContact.name == "Laser") {
					// Counts laser kills only while the one-charge goal is active and incomplete;
					// the third such kill accomplishes it.
					if(GoalManager.AnyGoalThis(GoalManager.Destroy3MeteorsInOneLaserCharge) && !GoalManager.GetGoal(GoalManager.Destroy3MeteorsInOneLaserCharge).Completed) {
						SingleChargeLaserDestroyed++;
	
						if(SingleChargeLaserDestroyed >= 3 && GoalManager.AnyGoalThis(GoalManager.Destroy3MeteorsInOneLaserCharge) && !GoalManager.GetGoal(GoalManager.Destroy3MeteorsInOneLaserCharge).Completed) {
							GoalManager.AccomplishGoal(GoalManager.Destroy3MeteorsInOneLaserCharge);
						}
					}
					
					if(GoalManager.AnyGoalThis(GoalManager.Meteor5Laser) && !GoalManager.GetGoal(GoalManager.Meteor5Laser).Completed) {
						// On the fifth laser kill the counter and its PlayerPrefs key are zeroed
						// before the goal is accomplished.
						LaserDestroyed++;
						if(LaserDestroyed >= 5 && GoalManager.AnyGoalThis(GoalManager.Meteor5Laser)) {
							LaserDestroyed = 0;
							PlayerPrefs.SetInt("LaserDestroyed", 0);
							GoalManager.AccomplishGoal(GoalManager.Meteor5Laser);
						}
					}
				}
				
				if(GoalManager.AnyGoalThis(GoalManager.Destroy30MeteorsWhileInBulletTime) &&
                   !GoalManager.GetGoal(GoalManager.Destroy30MeteorsWhileInBulletTime).Completed && Clock.SlowDownTime) {
					// Persisted in PlayerPrefs; only kills made while Clock.SlowDownTime is set
					// are counted.
					int bulletTimeMeteors = PlayerPrefs.GetInt("BulletTimeMeteors") + 1;
					PlayerPrefs.SetInt("BulletTimeMeteors", bulletTimeMeteors);
					
					if(bulletTimeMeteors >= 30) {
						GoalManager.AccomplishGoal(GoalManager.Destroy30MeteorsWhileInBulletTime);
					}
				}
				
				if(GoalManager.AnyGoalThis(GoalManager.Destroy500Meteors) &&
                   !GoalManager.GetGoal(GoalManager.Destroy500Meteors).Completed) {
					int meteorNum = PlayerPrefs.GetInt("TotalNumMeteorsDestroyed");
					
					meteorNum++;
					
					// The running total is saved on every kill and reset to 0 when the 500th
					// completes the goal.
					PlayerPrefs.SetInt("TotalNumMeteorsDestroyed", meteorNum);
					
					if(meteorNum >= 500 && GoalManager.AnyGoalThis(GoalManager.Destroy500Meteors)) {
						PlayerPrefs.SetInt("TotalNumMeteorsDestroyed", 0);
						GoalManager.AccomplishGoal(GoalManager.Destroy500Meteors);
					}
				}

				// A shield on either collider plays m_Sounds[0], so that array needs at least one
				// clip.
				if(secondContact.name.IndexOf("Shield") >= 0 ||
                   firstContact.name.IndexOf("Shield") >= 0) {
					audio.PlayOneShot(m_Sounds[0]);
				}

				DestroyPoints();
				
				// Unity defers Destroy to the end of the frame, so transform and the trail sprite
				// are still readable after DestroyPoints.
				GameObject explosion = Instantiate(MeteorExplosion, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
				
				explosion.transform.parent = transform.parent;
				
				tk2dAnimatedSprite trailSprite = GetComponentInChildren<tk2dAnimatedSprite>();
				
				Color color = trailSprite.color;
				
				float colorMult = 1f;
				
				color.r *= colorMult;
				color.g *= colorMult;
				color.b *= colorMult;
				color.a *= colorMult;
				
				explosion.GetComponent<ExplosionMeteorHD>().ExplosionColor = color;
			}
		}
	}

	// Update is called once per frame
	private float ScaleOffset = 1f;
	
	private float FallTimer = 0.0f;

	void Update () {
		if(UIStuff.Pause) return;
		
		// Clears isKinematic once play is unpaused, so the body takes part in physics again.
		if(rigidbody.isKinematic && !UIStuff.Pause) {
			rigidbody.isKinematic = false;
		}
		
		(m_Rock as GameObject).transform.RotateAround(new Vector3(0f, 0f, 1f), Time.deltaTime * 4f);
		
		// The aim point is pushed down by 9.8 times FallTimer, which grows by 0.5 per second:
		// after 2 seconds the target is 9.8 units lower before normalizing, bending the path
		// downward.
		Vector3 dir = TargetPosition - transform.position;
		
		FallTimer += Time.deltaTime * 0.5f;
		
		dir.y -= FallTimer * 9.8f;
		
		// A zero vector has no direction to normalize, so the frame is skipped.
		if(dir == Vector3.zero) return;
		
		dir.Normalize();
		
		transform.position += dir * Speed * Time.deltaTime;
		
		// Heading angle measured from +y; the trail starts from a 180 degree turn about z and is
		// rotated by the negative of this angle.
		float rot = (float)System.Math.Atan2(dir.x, dir.y);
        
		(m_Trail as GameObject).transform.rotation = new Quaternion(0, 0, 1, 0);
        (m_Trail as GameObject).transform.Rotate(new Vector3(0, 0, 1), Mathf.Rad2Deg * -rot);
		
		// Meteors that reach the target height without hitting anything are removed with no
		// explosion.
		if(transform.position.y < -3f) {
			DestroyNoPoints();
		}
	}
}
