/*
 * Runs one play session of the meteor game. Start merges purchased ability shots into the saved
 * counts, restores goals and either shows the mission brief or starts a countdown, leaving the
 * game paused. The countdown message handlers step through numbered prompts until the game
 * unpauses. Update then handles the timed UFO spawns, the camera shake after building hits and the
 * goal checks. OnDestroy writes the remaining shot counts back to PlayerPrefs, with the same
 * offset of one that Start added.
 */
using UnityEngine;

public class Game : ScreenSync 
{
	/// <summary>
	/// Counts up by one on each building hit and drains at 6 per unscaled second in Update, so a
	/// single hit keeps IsInDamage true and shakes the camera for about 1/6 of a second.
	/// </summary>
	private static float MeteorHitTimer = 0;
	
	/// <summary>
	/// Static, so it survives scene reloads: only the first Game created in the process shows the
	/// mission brief, and later ones go straight to the countdown.
	/// </summary>
	private static bool FirstGameInstance = true;
	
	public static GameObject Cam;
	
	public GameObject LaserButton;	
	
	public GameObject TripleRocket;
	public GameObject Rocket;
	public GameObject UFO;
	public GameObject MissionBrief;
	public GameObject CountDowner;
	private GameObject m_currentCountDown;
	public GameObject CountDownTimerGo;
	
	public static void MeteorHasHitBuilding()
	{
		MeteorHitTimer++;	
	}
	
	public static bool IsInDamage
	{
		get {return MeteorHitTimer > 0;}
	}
	
	bool LightedOnForCurrent = false;
	bool GameStarted = false;
	int currentTimeDownCount = 0;
	public AudioClip PlaySFX;
	protected override void OnDestroy()
	{
		base.OnDestroy();
		// The running counts carry an extra one from Start, so one is subtracted before saving.
		// Example: a saved 2 loads as 3, one shot leaves 2, and 1 is stored. Only the bullet-time
		// count also adds the static purchased amount.
		int bulletTimeShots = StaticGameVariables.BulletTimeShots - 1 + StaticGameVariables.PurchasedBulletTimeShots;
		if(bulletTimeShots < 0)
			bulletTimeShots = 0;
		PlayerPrefs.SetInt("BulletTimeShots", bulletTimeShots);
		
		int laserShots = StaticGameVariables.LaserShots - 1;
		if(laserShots < 0)
			laserShots = 0;
		
		PlayerPrefs.SetInt("LaserShots", laserShots);
		
		int tripleRocketShots = StaticGameVariables.TripleRocketShots - 1;
		if(tripleRocketShots < 0)
			tripleRocketShots = 0;
		
		
		PlayerPrefs.SetInt("TripleRocketShots", tripleRocketShots);
		
		if(GoalManager.AnyGoalThis(GoalManager.Meteor5Laser))
		{
			PlayerPrefs.SetInt("LaserDestroyed", MeteorScript.LaserDestroyed);
		}
	}
	
	void Start()
	{
		// A tutorial flag is on while its pref is still 0, that is, until PlayerPrefs records that
		// the tutorial has been shown.
		StaticGameVariables.MissileLimitTutorial = (PlayerPrefs.GetInt("MissileLimitTutorial") == 0);
		StaticGameVariables.MissileShootTutorial = (PlayerPrefs.GetInt("MissileShootTutorial") == 0);
		
		// A nonzero value under the ad-disabled key removes the ad child objects from this scene.
		if(PlayerPrefs.GetInt(StaticGameVariables.IAdSave) != 0)
		{
			if(transform.FindChild("AdAdapterPrefab") != null)
			    Destroy(transform.FindChild("AdAdapterPrefab").gameObject);
			if(transform.FindChild("AdManager") != null)
			    Destroy(transform.FindChild("AdManager").gameObject);
		}
		
			GoalScreen.AllowGoalInstDisappear = false;
		// Purchased shots are folded into the saved totals and then reset to zero below, so a
		// later Start cannot add the same purchase twice.
		PlayerPrefs.SetInt("BulletTimeShots", PlayerPrefs.GetInt("BulletTimeShots") + PlayerPrefs.GetInt("PurchasedBulletTimeShots"));
		PlayerPrefs.SetInt("TripleRocketShots", 
						   PlayerPrefs.GetInt("TripleRocketShots") + 
						   PlayerPrefs.GetInt("PurchasedTripleRocketShots") + 
						   	PlayerPrefs.GetInt("triplerocket"));
		
		PlayerPrefs.SetInt("LaserShots", PlayerPrefs.GetInt("LaserShots") + PlayerPrefs.GetInt("PurchasedLaserShots"));
		
		
		PlayerPrefs.SetInt("PurchasedBulletTimeShots", 0);
		PlayerPrefs.SetInt("PurchasedTripleRocketShots", 0);
		PlayerPrefs.SetInt("PurchasedLaserShots", 0);
		
		// The plus one here is removed again in OnDestroy.
		StaticGameVariables.BulletTimeShots = PlayerPrefs.GetInt("BulletTimeShots") + 1;
		StaticGameVariables.LaserShots = PlayerPrefs.GetInt("LaserShots") + 1;
		StaticGameVariables.TripleRocketShots = PlayerPrefs.GetInt("TripleRocketShots") + 1;
		
		GoalManager.SetNewGoals();
		// The saved upgrade level is divided by 4, so level 2 gives a meteor size of 0.5.
		StaticGameVariables.MeteorSize = PlayerPrefs.GetInt(UpgradeBit.UpgradeToSave(UpgradeBit.UpgradeType.METEOR_GIANT)) / 4.0f;
		
			GoalManager.GoalA = PlayerPrefs.GetInt("GoalA");
			// A goal that is both completed and cleared is swapped for the first unfinished goal
			// that is not yet assigned.
			if(GoalManager.GetGoal(GoalManager.GoalA).Completed && 
				GoalManager.GetGoal(GoalManager.GoalA).Cleared)
			{
				GoalManager.GoalA = GoalManager.GetFirstUnfinishedUnAssignedGoal();
			}
		
		
		if(GoalManager.AnyGoalThis(GoalManager.Meteor5Laser))
		{
			MeteorScript.LaserDestroyed = PlayerPrefs.GetInt("LaserDestroyed");
		}
		
		if(FirstGameInstance)
		{
			
			MissionBrief = Instantiate(MissionBrief) as GameObject;
			
			GoalScreen gs = MissionBrief.GetComponent<GoalScreen>();
			
			gs.LoadResultOnExit = false;
			FirstGameInstance = false;
		}
		else
		{
			// While the loading screen is alive the countdown is held back. Update starts it once
			// IsAlive turns false.
			if(!LoadingGame.IsAlive)
				LaunchCountDown();
		}
		
		MeteorScript.m_Meteors.Clear();
		
		// Each child whose name contains "Camera" is assigned in turn, so the last one that
		// matches ends up in Cam.
		for(int i = 0; i < transform.GetChildCount(); i++)
		{
			if(transform.GetChild(i).name.IndexOf("Camera") >= 0)
			{
			
				Cam = transform.GetChild(i).gameObject;
				
			}
		}
		
		// Stays paused until WentOut finishes the countdown.
		UIStuff.Pause = true;
	}
	void CountDownTick(object o)
	{
	}
	
	/// <summary>
	/// The argument is parsed as a float. The first time it passes 0.85 for the current number,
	/// CountDownTick is broadcast with the incremented count, and LightedOnForCurrent stops a
	/// second tick for the same number.
	/// </summary>
	void ComingIn(object o)
	{
		
		float f = float.Parse(o.ToString());
		if(f > 0.85f && !LightedOnForCurrent)
		{
			LightedOnForCurrent = true;
			BroadcastMessage("CountDownTick", ++currentTimeDownCount);
		}
	}
	
	/// <summary>
	/// If ComingIn never ticked for this number, the tick happens here so that the count still
	/// advances. Otherwise the flag is reset for the next number.
	/// </summary>
	void CameIn()
	{
		if(!LightedOnForCurrent)
		{
			print("LIGHT NOT TURNED ON FOR CURRENT!?");
			BroadcastMessage("CountDownTick", ++currentTimeDownCount);
		}
		else
		{
			LightedOnForCurrent = false;
		}
	}
	
	/// <summary>
	/// With a count of 1 the next prompt shows "2", and with 2 it shows "1". Once the count passes
	/// 2 the game starts: it unpauses, leaves pre-flight, spawns the on-screen timer and plays the
	/// start sound.
	/// </summary>
	void WentOut()
	{
		if(currentTimeDownCount > 2)
		{
			GameStarted = true;
			UIStuff.Pause = false;
			InPreFlightCheck = false;
			GameObject go = Instantiate(CountDownTimerGo) as GameObject;
			go.transform.position = new Vector3(0,9,-30);
			go.transform.parent = transform;
			
			audio.PlayOneShot(PlaySFX);
			return;
		}
		m_currentCountDown = Instantiate(CountDowner) as GameObject;
		m_currentCountDown.GetComponent<Numbers>().DisplayNumber = (3 - currentTimeDownCount) + "";
		m_currentCountDown.transform.localScale = new Vector3(1,1,1);
		m_currentCountDown.transform.position = new Vector3(0,9,-30);
		
		m_currentCountDown.transform.parent = transform;
	}
	
	void LaunchCountDown()
	{
		// Clearing MissionBrief stops the OUTGOING check in Update from starting a new countdown
		// every frame.
		MissionBrief = null;
		InPreFlightCheck = true;
		m_currentCountDown = Instantiate(CountDowner) as GameObject;
		m_currentCountDown.GetComponent<Numbers>().DisplayNumber = (3 - currentTimeDownCount) + "";
		m_currentCountDown.transform.localScale = new Vector3(1,1,1);
		m_currentCountDown.transform.position = new Vector3(0,9,-30);
		m_currentCountDown.GetComponent<Numbers>().DisplayNumber = "3";
		
		m_currentCountDown.transform.parent = transform;
	}
	bool InPreFlightCheck;
	float InitialUFODelay = 0;
	float TimeWhenLastUFOAppeared = 0;
	static bool TripleRocketFire = false;
	public static bool UseLaser;
	void Update()
	{
		
		// TripleRocketClicked is static, so it only raises this flag, and the rockets are fired
		// here on the instance during the next frame.
		if(TripleRocketFire)
		{
			FireTripleRocket();
			TripleRocketFire = false;
		}
		if((MissionBrief == null || !MissionBrief.active))
		{
			// These guards allow the countdown to start only once: not during pre-flight, not
			// while counting or loading, and not after the game has started.
			if(!InPreFlightCheck && currentTimeDownCount == 0 && !LoadingGame.IsAlive && !GameStarted)
			{
					LaunchCountDown();
			}
		}
		
		if((MissionBrief != null) && MissionBrief.GetComponent<GoalScreen>().m_State == HelperBox.HelperState.OUTGOING)
		{
			LaunchCountDown();
		}
		
		
		if(GoalManager.AnyGoalThis(GoalManager.Survive1Min30Sec) && !GoalManager.GetGoal(GoalManager.Survive1Min30Sec).Completed && Interpolation.MillisecondsToSeconds(GameUIControlCenter.ManualTime * 2000f) >= 90)
		{
			GoalManager.AccomplishGoal(GoalManager.Survive1Min30Sec);
		}
		if(!InPreFlightCheck)
		{
			// Outside pre-flight the count is held at 0. The GameStarted guard above keeps this
			// from restarting the countdown.
			currentTimeDownCount = 0;
			
		}
		// Dividing by timeScale turns the scaled frame time back into real time, so slow motion
		// does not stretch the delay.
		InitialUFODelay += Time.deltaTime / Time.timeScale;
		// For the first 20 real seconds the reference time follows the game clock, so the 15-unit
		// gap below cannot build up and no UFO appears.
		if(InitialUFODelay < 20)
		{
			TimeWhenLastUFOAppeared = GameUIControlCenter.ManualTime;
		}
		
		// A UFO spawns only after 15 units of ManualTime with no boss stop and no UFO present.
		// While either of these blocks spawning, the else branch resets the reference, so the
		// 15-unit wait starts again once spawning is allowed.
		if(
			Mathf.Abs(GameUIControlCenter.ManualTime - TimeWhenLastUFOAppeared) > 15 && 
			!bossmaker.StopMeteorCreation && StaticGameVariables.UFONumbers == 0)
		{
			TimeWhenLastUFOAppeared = GameUIControlCenter.ManualTime;
			GameObject ufoGo = Instantiate(UFO, new Vector3(
				Interpolation.RandomFloatInRange(-10, 10),24,0.25f), Quaternion.identity) as GameObject;
			
			ufoGo.transform.parent = transform;
		}
		else if(bossmaker.StopMeteorCreation || StaticGameVariables.UFONumbers != 0)
		{
			TimeWhenLastUFOAppeared = GameUIControlCenter.ManualTime;
		}
		if(MeteorHitTimer > 0)
		{
			MeteorHitTimer -= (Time.deltaTime / Time.timeScale) * 6;
			
			Vector3 cameraPosition = Camera.mainCamera.transform.position; 
			// One unit of the timer is one full sine cycle, moving the camera up to 0.2 units left
			// and right. The else branch puts x back at 0.
			cameraPosition.x = Mathf.Sin(MeteorHitTimer * 2 * Mathf.PI) * 0.2f;
			
			Camera.mainCamera.transform.position = cameraPosition;
		}
		else
		{
			Vector3 cameraPosition = Camera.mainCamera.transform.position; 
			cameraPosition.x = 0;
			Camera.mainCamera.transform.position = cameraPosition;
		}
		if(GoalManager.AnyGoalThis(GoalManager.Score500InSingleRun) && !GoalManager.GoalCompleted(GoalManager.Score500InSingleRun) && Scoreboard.CurrentScore >= 500)
		{
			GoalManager.AccomplishGoal(GoalManager.Score500InSingleRun);
		}
		if(GoalManager.AnyGoalThis(GoalManager.Survive45Seconds))
		{
			if(!GoalManager.GoalCompleted(GoalManager.Survive45Seconds))
			{
				if(Interpolation.MillisecondsToSeconds(GameUIControlCenter.ManualTime * 2000f) >= 45)
				{
					GoalManager.AccomplishGoal(GoalManager.Survive45Seconds);	
				}
			}
		}
	}
	
	public static void SlowDownTime()
	{
		// Toggles slow motion on or off.
		Clock.SlowDownTime = !Clock.SlowDownTime;
	}
	void OnTripleRocketClick(GameObject o)
	{
		// Toggles the same Clock flag as SlowDownTime.
		Clock.SlowDownTime = !Clock.SlowDownTime;
	}
	
	public static void TripleRocketClicked()
	{
		TripleRocketFire = true;
	}
	void FireTripleRocket()
	{
				
		// Only one shot is spent, however many rockets are fired below.
		StaticGameVariables.TripleRocketShots--;

		// One homing rocket is fired at each tracked meteor that still exists. Each starts
		// straight up from the launcher's zero point and begins chasing its target after 0.05
		// seconds.
		foreach(GameObject meteor in MeteorScript.m_Meteors)
		{
			if(meteor != null && meteor.transform != null)
			{
		
				Vector3 zeroPoint = StaticGameVariables.GameLauncher.ZeroPoint;
			
				zeroPoint.z = -1.25f;
		
				Vector3 dir = new Vector3(0,1,0);
				
				dir.z = 0;
				dir.Normalize();
				
				GameObject o = Instantiate(Rocket, zeroPoint, Quaternion.identity) as GameObject;
		
		Rocket_Script rs = o.GetComponent<Rocket_Script>();
				
		rs.m_TargetMeteor = meteor;
		
		rs.TurnSpeed = 6;
				
		
		rs.DelayBeforeChase = 0.05f;
		// SetDirection normalizes the vector, so only its direction matters.
		dir *= 5000;  
		rs.SetDirection(dir);
			}
		}
	}
	
	/// <summary>
	/// Unpauses, calls Healthbar.OffsetHealth(1000) and loads the loading scene, either replacing
	/// the current scene or adding to it.
	/// </summary>
	public static void Play(bool totalNewLevel = true)
	{
			UIStuff.Pause = false;
			Healthbar.OffsetHealth(1000);
			if(totalNewLevel)
				Application.LoadLevel("GameLoadScreen");
			else
				Application.LoadLevelAdditive("GameLoadScreen");
			
	}
	public static void LaserClicked()
	{
		UseLaser = true;
	}
	void OnLaserClick(GameObject o)
	{}
}
