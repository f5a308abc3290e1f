/*
 * Handles the player's taps on the playfield. A tap that hits the collider named "Player" aims the
 * missile launcher from its zero point toward the hit point, spends shot charge and dismisses any
 * open tutorial. The first-time rocket tutorial pops up 1.5 seconds into play. The class also
 * tracks time without using the main turret for the 30-second goal.
 */
using UnityEngine;

public class PlayerLook : MonoBehaviour 
{
	
	private TutorialBox m_RocketShootTutorial;
	public static TutorialBox m_LaserTutorial;
	const float MAX_SHOOT_DELAY = 0.334f;
	public Camera gameCamera;
	public GameObject player;
	public static bool RocketShootTutorialOn;
	/// <summary>
	/// Shot charge. Each tap takes 0.334, and it refills at 0.5 per real second while below 1.
	/// </summary>
	public static float fShootTimer = 1;
	public Object bullet;
	private GameObject LauncherA;
	
	/// <summary>
	/// Whole shots left in the charge. A charge of 1 gives 1/0.334 ≈ 2.99, which truncates to 2,
	/// while a slight overshoot such as 1.002 gives 3.
	/// </summary>
	public static int NumShotsRemaining{get{return (int)(fShootTimer / MAX_SHOOT_DELAY);}}
	public GameObject MissileLauncher;
	public GameObject TutorialBox;
	public AudioClip Audio;
	float RocketNoShootTimer = 0;
	
	float m_missileShootTutorialTimer = 1.5f;
	
	// Use this for initialization
	void Start () 
	{
		LauncherA = Instantiate(MissileLauncher, new Vector3(0,0,-5), Quaternion.identity) as GameObject;
		
		LauncherA.GetComponent<Launcher>().XPos = 0;
		LauncherA.transform.parent = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While paused, input is ignored unless a tutorial box is open, so the tap that closes the
		// tutorial still gets through.
		if(UIStuff.Pause && m_RocketShootTutorial == null && m_LaserTutorial == null)
		{
			return;
		}
		if(StaticGameVariables.MissileShootTutorial)
		{
			m_missileShootTutorialTimer -= Time.deltaTime;
			if(m_missileShootTutorialTimer < 0)
			{
				TutorialBox TutorialBoxInst = ((Instantiate(TutorialBox) as GameObject).GetComponent<TutorialBox>());
				TutorialBoxInst.TextContents = "Tap anywhere on screen\nto fire rockets\n";
				RocketShootTutorialOn = true;
				
				TutorialBoxInst.GetComponent<Swipe>().BeginOffset = new Vector3(0,-6,-30);
				TutorialBoxInst.GetComponent<Swipe>().FinishOffset = new Vector3(0,-6,-30);
				
				TutorialBoxInst.transform.position = transform.position + new Vector3(0,10,-30) + new Vector3(0,-4,-30);
				TutorialBoxInst.GetComponent<Swipe>().IncomingMoveSpeed = 5f;
			
				TutorialBoxInst.GetComponent<Swipe>().OutgoingMoveSpeed = 5f;
				TutorialBoxInst.transform.localScale = new Vector3(12,12,1);
				TutorialBoxInst.transform.parent = null;
				
				m_RocketShootTutorial = TutorialBoxInst;
				// Saving 1 turns the flag off in later sessions, because Game.Start reads 0 as
				// "show the tutorial".
				PlayerPrefs.SetInt("MissileShootTutorial",1);
				
				TutorialBoxInst.ShowCross = false;
				StaticGameVariables.MissileShootTutorial = false;
			}
		}
		if (fShootTimer < 1)
		{
			fShootTimer += (Time.deltaTime / Time.timeScale) * 0.5f;
		}
		// Reset only on shots fired while LaserRechargeTime is zero or below. After 30 real
		// seconds without one, the goal is completed.
		RocketNoShootTimer += (Time.deltaTime / Time.timeScale);
		if(RocketNoShootTimer > 30 && GoalManager.AnyGoalThis(GoalManager.Survive30SecondsWithoutMainTurret))
		{
			if(!GoalManager.GetGoal(GoalManager.Survive30SecondsWithoutMainTurret).Completed)
			{
				GoalManager.AccomplishGoal(GoalManager.Survive30SecondsWithoutMainTurret);
			}
		}
		
		bool shootAllowed = true;
	     // A click on a UI object blocks shooting, except when that object is named "Powerbutton".
	     if(UIStuff.ObjectClicked() != null)
		{
		  if(UIStuff.ObjectClicked().name == "Powerbutton")
			shootAllowed = true;
		  else
			shootAllowed = false;
		}
		
		if(Input.GetMouseButtonDown(0) && shootAllowed)
		{
			Ray ray = gameCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit(); 
			if ( Physics.Raycast (ray, out hit, 1000)) 
			{
				if(hit.collider.name == "Player")
				{
					Vector3 mouse = hit.point;
					
					Vector3 zeroPoint = LauncherA.GetComponent<Launcher>().ZeroPoint; 
				
					zeroPoint.z = -1.25f;
			
					// The direction is flattened onto the play plane and normalized. Example: a
					// hit at (3,4) from a zero point at (0,0) aims along (0.6,0.8).
					Vector3 dir = mouse - zeroPoint;
					
					dir.z = 0;
					dir.Normalize();
					if(m_RocketShootTutorial != null)
					{
						m_RocketShootTutorial.OnExit(null);
						m_RocketShootTutorial = null;
						UIStuff.Pause = false;
					}
					if(m_LaserTutorial != null)
					{
						m_LaserTutorial.OnExit(null);
						m_LaserTutorial = null;
						UIStuff.Pause = false;
						PlayerPrefs.SetInt("LazerHelper",1);
					}
					
					if(StaticGameVariables.LaserRechargeTime <= 0)
					{
						RocketNoShootTimer = 0;
					}
						
					fShootTimer -= MAX_SHOOT_DELAY;
					
					dir.Normalize();
					// Only the direction is stored, in the launcher's static field.
					Launcher.FireDirection = dir;
				}
			}
		}
		
	}
}
