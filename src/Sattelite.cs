/*
 * Runs one satellite that drifts right along a sine wave toward the "Spacestation" sibling, and
 * when it gets there without being hit, grants one of three random benefits and destroys itself. A
 * rocket hit while its shield is down turns it into a falling physics body (meteor mode), which
 * explodes on contact with a rocket or building and takes health when it hits a building. If the
 * shield is visible, any hit is deflected with a blue explosion. Update freezes and restores the
 * rigidbody across pauses, blinks a light, and shows a one-time tutorial box. The MoveDirection it
 * records each frame sets the launch velocity on the first hit.
 */
using UnityEngine;

public class Sattelite : MonoBehaviour
{
    public GameObject  Sputters;
	public GameObject Shield;
	public GameObject Rocket;
	/// <summary>
	/// Phase of the blinker's sine wave; it advances with deltaTime divided by timeScale, so
	/// blinking keeps its speed when time is scaled.
	/// </summary>
	private float BlinkerTimer = 0.0f;
    public GameObject Sattelite_Explosion;
    public BasicShield SatteliteShield;
    public GameObject TutorialBox;
    public GameObject BuildingExplosion;
    public AudioClip OnDie;
    public AudioClip BuildingExpFX;
    public GameObject GameOverExplosion;
    public AudioClip[] m_Sounds;
    public AudioClip Deflection;

    /// <summary>
    /// Set once, on the first collision while the shield is hidden; after that the satellite
    /// neither docks nor follows its scripted path.
    /// </summary>
    bool IsMeteorNow = false;
    tk2dSprite Blinker;
    /// <summary>
    /// Normalized displacement over the last frame, recomputed at the end of each non-meteor
    /// Update.
    /// </summary>
    Vector3 MoveDirection = Vector3.zero;
    Vector3 OldPos = Vector3.zero;
    tk2dSprite Sprite;
    /// <summary>
    /// Chosen in Start as 1, 2 or 3; selects both the tint and the benefit in GiveBenefit.
    /// </summary>
    int m_id = 0;
    /// <summary>
    /// Static, so it blocks the tutorial for every satellite for the rest of the session, while the
    /// "SatteliteHelper" PlayerPrefs key blocks it in later sessions.
    /// </summary>
    static bool FirstSatteliteInvisible = false;
    float BaseY = 0.0f;

    //The benefits are activated after it touches the spacestation.
	void GiveBenefit()
	{
        // Each docking satellite counts toward the goal before the benefit switch, whatever m_id
        // is; a stored 4 becomes 5, resets to 0 and completes the goal.
        if (GoalManager.AnyGoalThis(GoalManager.Get5SatteliteBonus))
        {
            if (!GoalManager.GetGoal(GoalManager.Get5SatteliteBonus).Completed)
            {
                string name = "NumSatteliteDestroyed";
                int count = PlayerPrefs.GetInt(name);
                count++;
                if (count >= 5)
                {
                    PlayerPrefs.SetInt(name, 0);
                    GoalManager.AccomplishGoal(GoalManager.Get5SatteliteBonus);
                }

                else
                {
                    PlayerPrefs.SetInt(name, count);
                }
            }
            
        }


		switch(m_id)
		{
		case 0: //0 means this satellite gives no benefit
			break;
		case 1: //1 rebuilds shields and restores health
            {
                // Goes up two levels (satellite, maker, its parent) and sets every Building found
                // below to health 1.
                Building[] buildings = transform.parent.parent.GetComponentsInChildren<Building>();
                foreach (Building building in buildings)
                {
                    building.SetHealth(1);
                }
                Healthbar.OffsetHealth(10.0f);
                //Sound
                transform.parent.audio.PlayOneShot(m_Sounds[1]);
            break;
            }
		case 2:
			//have the player temporarily invincibru
            if (GoalManager.AnyGoalThis(GoalManager.GetShieldUpgrade3Times))
            {
                if (!GoalManager.GetGoal(GoalManager.GetShieldUpgrade3Times).Completed)
                {
                    // The counter is saved first and then checked, so the third shield (count 3)
                    // resets it to 0 and completes the goal.
                    int count = PlayerPrefs.GetInt("SatteliteShields");
                    count++;
                    PlayerPrefs.SetInt("SatteliteShields", count);

                    if (count > 2)
                    {
                        PlayerPrefs.SetInt("SatteliteShields", 0);
                        GoalManager.AccomplishGoal(GoalManager.GetShieldUpgrade3Times);
                    }

                }
            }


            // The spawned Shield object raises itself, fades out and destroys itself.
            Instantiate(Shield);
            transform.parent.audio.PlayOneShot(m_Sounds[3]);
			break;
		case 3:
			//have the player shot 3 more rockets
			StaticGameVariables.TripleRocketShots++;
			//Sound
			transform.parent.audio.PlayOneShot(m_Sounds[1]);
			break;
		}
	}
	
    void OnCollisionEnter(Collision col)
    {
        if (SatteliteShield.ShieldVisible == false)
        {
            if (IsMeteorNow == false)
            {
                // The first unshielded hit switches on physics and gravity, launches the satellite
                // along its last move direction at 5 units/s, and spins it at 4 rad/s in a
                // randomly chosen direction.
                IsMeteorNow = true;
                rigidbody.isKinematic = false;
                rigidbody.useGravity = true;
                rigidbody.velocity = MoveDirection * 5.0f;
                if (Interpolation.RandomIntInRage(0, 2) == 1)
                    rigidbody.angularVelocity = new Vector3(0.0f, 0.0f, 4.0f);
                else
                    rigidbody.angularVelocity = new Vector3(0.0f, 0.0f, -4.0f);

                GameObject ExplosionIt = Instantiate(Sattelite_Explosion) as GameObject;
                ExplosionIt.transform.parent = transform.parent;
                ExplosionIt.GetComponent<ExplosionMeteorHD>().ExplosionColor = Sprite.color;
                // The explosion is placed 10 units nearer on z so that it draws in front of the
                // satellite.
                ExplosionIt.transform.position = transform.position + new Vector3(0.0f, 0.0f, -10.0f);
                transform.parent.audio.PlayOneShot(audio.clip);
            }

            else if (col.collider.gameObject.GetComponent<Rocket_Script>() != null || col.collider.gameObject.GetComponent<Building>() != null)
            {

                GameObject ExplosionIt = Instantiate(Sattelite_Explosion) as GameObject;
                ExplosionIt.transform.parent = transform.parent;
                ExplosionIt.transform.position = transform.position + new Vector3(0.0f, 0.0f, -10.0f);
                ExplosionIt.GetComponent<ExplosionMeteorHD>().ExplosionColor = Sprite.color;
           
                if (col.collider.gameObject.GetComponent<Rocket_Script>() != null)
                {
                    ExplosionIt.GetComponent<ExplosionMeteorHD>().Sound = OnDie;
                }

                if (col.collider.gameObject.GetComponent<Building>() != null)
                {
                    // OldHP makes sure the game-over explosion spawns only on the hit that takes
                    // health from above zero to zero or below, not on later hits.
                    float OldHP = Healthbar.Health;
                    Healthbar.OffsetHealth(-1.0f);
               
                    if (Healthbar.Health <= 0.0f && OldHP > 0.0f)
                    {
                        GameObject ExplosionIt2 = Instantiate(GameOverExplosion) as GameObject;
                        ExplosionIt2.transform.parent = transform.parent;
                        ExplosionIt2.transform.position = transform.position + new Vector3(0.0f, 0.0f, -1.0f);
                    }
                }
              
                Destroy(gameObject);
            }

        }

        else
        {
            // With the shield visible, the hit is only deflected: an explosion and sound play, and
            // the satellite keeps going.
            GameObject ExplosionIt = Instantiate(Sattelite_Explosion) as GameObject;
            ExplosionIt.transform.parent = transform.parent;
            ExplosionIt.GetComponent<ExplosionMeteorHD>().ExplosionColor = Color.blue;
            ExplosionIt.transform.position = transform.position + new Vector3(0.0f, 0.0f, -10.0f);
            transform.parent.audio.PlayOneShot(Deflection);

        }
    }

	void Start () 
	{
        // The shield starts on and is switched off in Update once the satellite passes x = -9.
        SatteliteShield = (transform.FindChild("BasicShield")).GetComponent<BasicShield>();
        SatteliteShield.IsOn = true;
		Blinker = (transform.FindChild("Blinker")).GetComponent<tk2dSprite>();

		// Random.Range with int arguments excludes the maximum, so id is 1 to 3 and the case 0 and
		// default branches below are not reached from here.
		int id = Random.Range(1,4);//Determines which benefit this satellite will give
		m_id = id;

		tk2dSprite sprite = GetComponent<tk2dSprite>();
        Sprite = sprite;
		switch(id)
		{
        case 0: sprite.color = Color.magenta; break;
		// The colour channels are given on a 0–255 scale and divided by 255 to bring them into
		// Unity's 0–1 range.
		case 1: sprite.color = new Color(120, 255, 237, 255) / 255.0f; break;
		case 2: sprite.color = new Color(163, 246, 255, 255) / 255.0f; break;
		case 3: sprite.color = new Color(255, 227, 137, 255)/ 255.0f; break;
		default:
			print ("OH NO");
			break;
		}

        // Baseline for the vertical bobbing in Update.
        BaseY = transform.position.y;

	}
    /// <summary>
    /// Velocity and spin saved when a pause freezes a falling satellite, and restored when play
    /// resumes.
    /// </summary>
    Vector3 oldVel = Vector3.zero;
    Vector3 oldAng = Vector3.zero;


    
    void Update()
    {


        // While paused, a falling satellite is made kinematic so it stops, and its motion is
        // stored first; nothing else runs this frame.
        if (UIStuff.Pause == true)
        {
            if (IsMeteorNow == true && rigidbody.isKinematic == false)
            {
                oldVel = rigidbody.velocity;
                oldAng = rigidbody.angularVelocity;
                rigidbody.isKinematic = true;
            }
            return;
        }

        // On the first unpaused frame, physics is turned back on and the stored velocities are
        // reapplied; WakeUp makes sure the body simulates again at once.
        if (IsMeteorNow == true && rigidbody.isKinematic == true)
        {
            rigidbody.isKinematic = false;
         
            rigidbody.WakeUp();
            rigidbody.velocity = oldVel;
            rigidbody.angularVelocity = oldAng;
        }



		// Falling satellites are removed once they drop below y = -20.
		if(transform.position.y < -20.0f)
		{
			Destroy(gameObject);
			return;
		}
        // Maps sin to the 0–1 range; meteor mode blinks red/white at twice the rate of the normal
        // green/white blink.
        float CurrentBlinkerScale = (Mathf.Sin(BlinkerTimer) + 1.0f) / 2.0f;
        if (IsMeteorNow == true)
        {
             BlinkerTimer += (Time.deltaTime/ Time.timeScale) * 30.0f;
             Blinker.color = new Color(1.0f, CurrentBlinkerScale, CurrentBlinkerScale, 1.0f);
             // Meteor mode stops here, so physics alone moves it and it can no longer reach the
             // docking check.
             return;
        }

        else
        {
            BlinkerTimer += (Time.deltaTime/ Time.timeScale) * 15.0f;
            Blinker.color = new Color(CurrentBlinkerScale, 1.0f, CurrentBlinkerScale, 1.0f);
            if (transform.position.x > -9.0f && SatteliteShield.IsOn)
                SatteliteShield.IsOn = false;
        }

        //NON METEOR mode

        if (SatteliteShield.ShieldVisible == false && SatteliteShield.IsOn == false && FirstSatteliteInvisible == false && PlayerPrefs.GetInt("SatteliteHelper") == 0)
        {
       
           // Setting the key first and the static flag keeps any later satellite from opening a
           // second box.
           PlayerPrefs.SetInt("SatteliteHelper", 1);
           FirstSatteliteInvisible = true;
           GameObject ITMake = Instantiate(TutorialBox) as GameObject;
           TutorialBox teacher = ITMake.GetComponent<TutorialBox>();
           teacher.TextContents = "Hitting a satellite with a rocket\nwill cause it to fall to the city" +
                                  "\nand damage buildings. If it safely\ndocks with the bigger satellite\nyou get a power up\n";

           // The box is parented to the satellite so that the local position is relative to it,
           // then moved under "scaleNormalize"; Unity keeps the world position when the parent
           // changes.
           teacher.transform.parent = transform;
           teacher.GetComponent<Swipe>().BeginOffset = new Vector3(-7.0f, 0.0f, -30.0f);
           teacher.GetComponent<Swipe>().FinishOffset = new Vector3(-7.0f, 0.0f, -30.0f);
           teacher.transform.localPosition = Vector3.zero + new Vector3(1.0f, 0.0f, -30.0f);

           teacher.GetComponent<Swipe>().IncomingMoveSpeed = 5.0f;
           teacher.GetComponent<Swipe>().OutgoingMoveSpeed = 5.0f;
           teacher.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
           teacher.transform.parent = transform.FindChild("scaleNormalize");

  

           FirstSatteliteInvisible = true;
        }



        // Docking means reaching the space station's x; it only happens outside meteor mode.
        if (transform.position.x >= transform.parent.FindChild("Spacestation").transform.position.x && IsMeteorNow == false)
        {
            GiveBenefit();
            Destroy(gameObject);
            
        }

        else
        {
            // Moves right at 5 units per second of scaled time, with y = sin(2x)/5 + BaseY, a bob
            // of ±0.2 around the start height.
            transform.position = new Vector3(transform.position.x +  Time.deltaTime* 5.0f,
                                           Mathf.Sin(transform.position.x * 2)/5.0f + BaseY,
                                           transform.position.z);
        }

        // The last step's direction, saved so that OnCollisionEnter can throw the satellite the
        // way it was heading.
        MoveDirection = transform.position - OldPos;
        MoveDirection.Normalize();
        OldPos = transform.position;
	}
}
