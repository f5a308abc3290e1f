/*
 * Runs one UFO through three states: FLYING patrols sideways at flight height, FIRING charges a
 * beam onto the building below, and FLYOFF climbs to y 20 and destroys itself. A countdown set to
 * a random value at creation decides when FLYING becomes FIRING. Rockets on contact and laser hits
 * through LaserHit lower Health, and dropping below 0 completes goals, spawns an explosion and
 * removes the UFO. StaticGameVariables.UFONumbers tracks live UFOs through Start and OnDestroy.
 * Nearly all timing uses twice Time.deltaTime and stops while UIStuff.Pause is set.
 */
using UnityEngine;

public class UFO : MonoBehaviour {
	
	public GameObject Explosion, UFOExplosion, BuildingLaserDestroy;
	GameObject FireSprite;
	
	tk2dSprite Me, Damage;
	
	float Health = 3;
	
	float DefaultFlightHeight = 11;
	/// <summary>
	/// Counted down at twice deltaTime, so a value of 7 to 10 fires after 3.5 to 5 seconds of
	/// unpaused play.
	/// </summary>
	float TimeBeforeFire = Interpolation.RandomFloatInRange(7,10);
	
	float MaxMovePos = 8;
	float MoveSpeed = 5;
	
	public bool GoingRight = true;
	
	tk2dSprite Glow;
	float BaseHeight;
	
	public GameObject Sattelite_Explosion;
	
	public GameObject TutorialBox;
	
	public bool DestroyedBuilding;
	
	// Use this for initialization
	void Start () 
	{
		BaseHeight = transform.FindChild("Beam").GetComponent<MeshRenderer>().bounds.size.y;
		Glow = transform.FindChild("Glow").GetComponent<tk2dSprite>();
		Glow.color = new Color(1,1,1,0);
		Me = GetComponent<tk2dSprite>();
		Damage = transform.FindChild("Damage").GetComponent<tk2dSprite>();
		
		// Creating a UFO also clears the game-wide pause flag.
		UIStuff.Pause = false;
		StaticGameVariables.UFONumbers++;
	}
	
	void OnDestroy()
	{
		StaticGameVariables.UFONumbers--;
	}
	float Timer = 0;
	
	float FireTimer = 0;
	float FlyOffSpeed = -0.25f;
	
	private State shipState;
	
	private enum State
	{
		FLYING,
		FIRING,
		FLYOFF
	}
	
	float ScaleToAchieveHeight(float height)
	{
		return height / BaseHeight;
	}
	
	public void LaserHit()
	{
		// Continuous beam contact removes 2 health per second, so a full 3 health lasts about 1.5
		// seconds of steady laser.
		Health -= Time.deltaTime * 2;
	}
	void OnCollisionEnter(Collision col)
	{
		// Only the first contact is checked, and it counts only if one of its colliders belongs to
		// this UFO's own object.
		GameObject OBJ1 = col.contacts[0].thisCollider.gameObject, OBJ2 = col.contacts[0].otherCollider.gameObject;
		
		if (OBJ1 == gameObject || OBJ2 == gameObject)
		{
			
			Rocket_Script RocketHit = OBJ1.GetComponent<Rocket_Script>();
			if (RocketHit == null)
				RocketHit = OBJ2.GetComponent<Rocket_Script>();
			
			if (RocketHit != null)
			{
				Health--;
				// Death needs Health below 0, so 3 health takes four rockets (3, 2, 1, 0, -1). The
				// killing rocket spawns no small explosion here; Update's death path handles it.
				if (Health >= 0) Object.Instantiate(Explosion, RocketHit.transform.position, Quaternion.identity);
				
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (UIStuff.Pause) return;
		
		// Once the countdown is clamped to 0 it stops ticking, so the switch to FIRING happens
		// only once.
		if (TimeBeforeFire != 0)
		{
			TimeBeforeFire -= (Time.deltaTime * 2);
		}
		
		if (TimeBeforeFire < 0)
		{
			TimeBeforeFire = 0;
			shipState = State.FIRING;
		}
		
		
		if (shipState == State.FIRING)
		{
			// FireTimer is still 0 only on the first firing frame; with no building below, the UFO
			// leaves without firing.
			if (FireTimer == 0)
			{
				RaycastHit hitStuff;
				if (Physics.Raycast(new Ray(transform.position,new Vector3(0,-1,0)), out hitStuff, 1000,1 << LayerMask.NameToLayer("Building")))
				{
					
				}
				else
				{
					shipState = State.FLYOFF;
					return;
				}
			}
			
			// The glow fades in over about half a second. After that, FireTimer grows by 30 per
			// second to 15, taking about another half second, and FireTimer is also the beam
			// length in world units.
			if(Glow.color.a < 1)
			{
				Glow.color = new Color(1,1,1,Glow.color.a + (Time.deltaTime * 2));
			}
			else if (FireTimer < 15)
			{
				FireTimer += (Time.deltaTime * 2) * 15;
			}
			else
			{
				
				RaycastHit hitStuff;
				if (Physics.Raycast(new Ray(transform.position,new Vector3(0,-1,0)), out hitStuff, 1000,1 << LayerMask.NameToLayer("Building")))
				{
					DestroyedBuilding = true;
					
					// Health is taken before the damage so the satellite explosion appears only on
					// the hit that takes health from above 0 to 0 or below.
					float Hp = Healthbar.Health;
					
					hitStuff.collider.GetComponent<Building>().SetHealth(3);
					
					Healthbar.OffsetHealth(-3);
					
					if (Hp > 0 && Healthbar.Health <= 0)
					{
						GameObject Explo = (GameObject)Instantiate(Sattelite_Explosion);
						Explo.transform.parent = transform.parent;
						
						Explo.transform.position = hitStuff.collider.transform.position + new Vector3(0,0,-3);
					}
					
					Object.Instantiate(BuildingLaserDestroy,
					                                                        hitStuff.collider.transform.position + new Vector3(0,0,-1), Quaternion.identity);
				}
				
				shipState = State.FLYOFF;
				transform.FindChild("Beam").gameObject.SetActiveRecursively(false);
				return;
			}
			
			transform.FindChild("Beam").localScale = new Vector3(1,ScaleToAchieveHeight(FireTimer),0);
			
			Vector3 Temp = transform.FindChild("Beam").transform.localPosition;
			// Offsets the beam down by half its world height, divided by the UFO's y scale to put
			// it in local units, so the beam hangs from the UFO as it grows.
			Temp.y = -transform.FindChild("Beam").GetComponent<MeshRenderer>().bounds.size.y / 2/ transform.localScale.y;
			transform.FindChild("Beam").transform.localPosition= Temp;
		}
		if (shipState == State.FLYOFF)
		{
			// The UFO leaves only on a frame where y equals exactly 20.
			if (transform.position.y != 20)
			{
				Vector3 NewPosition = transform.position;
				// The speed starts at -0.25 and gains 30 per second, so the climb begins after a
				// tiny delay and then speeds up.
				FlyOffSpeed += (Time.deltaTime * 2) * 15;
				
				if (FlyOffSpeed > 0)
				{
					NewPosition.y = Interpolation.LinearMoveTowardsNoTimeScale(NewPosition.y,20, FlyOffSpeed * (Time.deltaTime * 2));
				}
				
				transform.position = NewPosition;
			}	
			else
			{
				Object.Destroy(gameObject);
			}
		}
		
		if (shipState == State.FLYING)
		{
			// Descends to flight height first; the intro tutorial can appear only once it is
			// there.
			if (transform.position.y != DefaultFlightHeight)
			{
				Vector3 NewPosition = transform.position;
				NewPosition.y = Interpolation.MoveTowardsNoTimeScale(NewPosition.y,DefaultFlightHeight, 2 * (Time.deltaTime * 2),0.01f);
				transform.position = NewPosition;
			}
			else
			{
				// The PlayerPrefs flag makes the tutorial show once ever, and only when the UFO is
				// within 1 unit of the horizontal centre.
				if (PlayerPrefs.GetInt("UFOIntroTutorial") == 0)
				{
					if (Mathf.Abs(transform.position.y - DefaultFlightHeight) < 0.1f)
					{
						if (Mathf.Abs(transform.localPosition.x) < 1)
						{
							
							TutorialBox TutBox = ((GameObject)Object.Instantiate(TutorialBox)).GetComponent<TutorialBox>();
							TutBox.TextContents = "UFOs take 5 direct hits\nbefore being destroyed.\nUFO attacks deal more\ndamage than meteors";
							TutBox.GetComponent<Swipe>().BeginOffset = new Vector3(0,5,-30);
							TutBox.GetComponent<Swipe>().FinishOffset = new Vector3(0,5,-30);
							
							// The two offsets together put the box 4 below the UFO and 60 nearer
							// in z.
							TutBox.transform.position = transform.position + new Vector3(0,0,-30) + new Vector3(0,-4, -30);
							TutBox.GetComponent<Swipe>().IncomingMoveSpeed = 5;
							TutBox.GetComponent<Swipe>().OutgoingMoveSpeed = 5;
							
							TutBox.transform.localScale = new Vector3(12,12,12);
							TutBox.transform.parent = null;
							
							PlayerPrefs.SetInt("UFOIntroTutorial",1);
						}
					}
				}
			}
			Timer += Time.deltaTime * 2 / 100;
			
			
			Vector3 NewLocalPosition = transform.position;
			
			if (TimeBeforeFire < 3)
			{
				MoveSpeed -= Time.deltaTime * 4;
				if (MoveSpeed < 0)
					MoveSpeed = 0;
			}
			
			// Patrols between x -8 and 8 at 6 units per second, including while it is still
			// descending.
			if (GoingRight)
			{
				NewLocalPosition.x = Interpolation.LinearMoveTowardsNoTimeScale(NewLocalPosition.x, MaxMovePos, 3 * (Time.deltaTime * 2));
			}
			else
			{
				NewLocalPosition.x = Interpolation.LinearMoveTowardsNoTimeScale(NewLocalPosition.x, -MaxMovePos, 3 * (Time.deltaTime * 2));
			}
			
			// Direction flips only when x lands exactly on the limit.
			if (Mathf.Abs(NewLocalPosition.x) == MaxMovePos)
				GoingRight = !GoingRight;
			
			transform.position = NewLocalPosition;
			
		}
		
		if (Health < 0)
		{
			
			
			if (GoalManager.AnyGoalThis(GoalManager.DestroyUFO) && !GoalManager.GetGoal(GoalManager.DestroyUFO).Completed)
			{
				GoalManager.AccomplishGoal(GoalManager.DestroyUFO);
			}
			if (GoalManager.AnyGoalThis(GoalManager.DestroyUFOAfterItDestroysBuilding) && !GoalManager.GetGoal(GoalManager.DestroyUFOAfterItDestroysBuilding).Completed && DestroyedBuilding)
			{
				GoalManager.AccomplishGoal(GoalManager.DestroyUFOAfterItDestroysBuilding);
			}
			
			
			// Destroy takes effect at the end of the frame, so the transform is still usable for
			// the hit-streak call below.
			Instantiate(UFOExplosion, transform.position + new Vector3(0,0,-1), Quaternion.identity);
			Destroy(gameObject);
			
			MeteorHitStreak.UFODestroyed(transform);
		}
		else
		{
			// Damage overlay alpha rises as health falls: 3 gives 0, 1.5 gives 0.5, and 0 gives 1.
			Damage.color = new Color(1,1,1, 1 - (Health / 3));
		}
	}
}
