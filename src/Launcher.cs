/*
 * Turns aim requests into shots and drives the turret's shared timers. Some other code writes the
 * static FireDirection. Update then fires a rocket, or arms the laser when laser time is charged,
 * and clears the request. It also ticks down the laser, triple-rocket and bullet-time recharge
 * values held in StaticGameVariables. It rotates the pivot toward the static Direction, which
 * TurretLaser reads through AimDir to aim and clip its beam. The launcher registers itself as
 * StaticGameVariables.GameLauncher and unregisters in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class Launcher : MonoBehaviour {
#region Components
	public GameObject Rocket;
	public AudioClip Audio;
	
	private tk2dSprite LaserCharge;
	private Transform Barrell, Pivot;
	private TurretLaser m_laser;
	
	private bool ReadyLaser;
	
	/// <summary>
	/// Pending aim request written from outside; zero means no request, and Update resets it to
	/// zero after handling one so each request acts once.
	/// </summary>
	public static Vector3 FireDirection = Vector3.zero;
	
	
	public float XPos;
	private Vector3 LauncherBottom = Vector3.zero;
	
	List<GameObject> ShootBars = new List<GameObject>();
	GameObject ShootBar;
	
#endregion
	public AudioClip ChargeUp, FireLaser, LaserDecharge;
	
	
	
	/// <summary>
	/// Last aim direction, kept static so TurretLaser can read it; it starts pointing straight up.
	/// </summary>
	private static Vector3 Direction = new Vector3(0,1,0);

#region Major Functions
	void Start()
	{
		StaticGameVariables.GameLauncher = this;
		Pivot = transform.Find("PivotPoint");
		Barrell = Pivot.Find("Barrell");
		ResetLauncherPosition();
		
		LaserCharge = Barrell.FindChild("PrepCharge").GetComponent<tk2dSprite>();
		m_laser = Barrell.Find("TurretLaser").GetComponent<TurretLaser>();
	}
	void ResetLauncherPosition()
	{
		Vector3 NewPosition = transform.position;
		
		float BarrellBottom = GetComponent<MeshRenderer>().bounds.min.y;
		float BarrellTop = Barrell.GetComponent<MeshRenderer>().bounds.max.y;
		
		// Height comes from the vertical span between the base's bottom and the barrel's top, e.g.
		// bottom -2 and top 5.5 give 7.5 / 3.75 = 2.
		NewPosition.y = (BarrellTop - BarrellBottom) / 3.75f;
		transform.position = NewPosition;
		
		// Barrel centre minus half its height, e.g. a barrel centred at y 4 and 3 tall gives 2.5.
		LauncherBottom.y = Barrell.transform.position.y - Barrell.GetComponent<MeshRenderer>().bounds.size.y/2;
		LauncherBottom.z = transform.position.z;
		LauncherBottom.x = XPos;
		
		NewPosition = Barrell.transform.localPosition;
		// Offsets the barrel slightly in z so it does not sit at exactly the same depth as the
		// base sprite.
		NewPosition.z = -0.0001f;
		Barrell.transform.localPosition = NewPosition;
	}
	
	public Vector3 ZeroPoint
	{
		get
		{
			return Pivot.transform.position + new Vector3(0,0,0);
		}
	}
	void Update()
	{
		// Rocket path: taken only when laser time is not charged. The direction is normalised,
		// then scaled to speed 4000 for the new rocket.
		if (FireDirection != Vector3.zero
		    && StaticGameVariables.LaserRechargeTime <= 0)
		{
			Vector3 NewPosition = ZeroPoint;
			NewPosition.z = -1.250f;
			
			
			GameObject NewRock = (GameObject)Instantiate(Rocket, NewPosition, Quaternion.identity);
			
			NewRock.transform.parent = transform.parent.parent;
			
			FireDirection.Normalize();
			NewRock.GetComponent<Rocket_Script>().SetDirection(FireDirection * 4000);
			
			if (Audio != null)
				audio.PlayOneShot(Audio);
			SetDirection(FireDirection);
			FireDirection = Vector3.zero;
		}
		else if (FireDirection != Vector3.zero
		         && StaticGameVariables.LaserRechargeTime > 0)
		{
			// Only the first aim after the laser charges plays the fire sound and spends a laser
			// shot; later aims while ReadyLaser is set just re-point the beam.
			if (!ReadyLaser)
			{
				audio.PlayOneShot(FireLaser);
				StaticGameVariables.LaserShots--;
			}
			
			SetDirection(FireDirection);
			FireDirection = Vector3.zero;
			ReadyLaser = true;
		}
		
		if (StaticGameVariables.LaserRechargeTime > 0)
		{
			Color laserColor = LaserCharge.color;
			// The charge-up sound plays only while the glow is fully faded, so it sounds once per
			// charge rather than every frame.
			if (laserColor.a == 0)
			{
				audio.PlayOneShot(ChargeUp);
			}
			laserColor.a = Interpolation.LinearMoveTowards(laserColor.a,1,2);
		
			LaserCharge.color = new Color(1,0,0,laserColor.a);
		}
		else
		{
			Color laserColor = LaserCharge.color;
			laserColor.a = Interpolation.LinearMoveTowards(laserColor.a,0,5);
			LaserCharge.color = new Color(1,0,0,laserColor.a);
		}
		
		if (!UIStuff.Pause)
		{
			#region Ready Laser + Tripler Ready Checker
			// Once laser time runs out, the laser is disarmed, the value is clamped to 0, and the
			// beam shrinks toward 0.1. While armed, time drains at LaserCoolDown per second and
			// the beam grows toward 20. Laser time does not drain until the laser has been fired
			// once.
			if (StaticGameVariables.LaserRechargeTime <= 0)
			{
				if(ReadyLaser)
				{
					audio.PlayOneShot(LaserDecharge);
				}
				ReadyLaser = false;
				StaticGameVariables.LaserRechargeTime = 0;
				m_laser.Height = Interpolation.LinearMoveTowardsNoTimeScale(m_laser.Height, 0.1f, 200 * Time.deltaTime);
			}
			else if (ReadyLaser)
			{
				StaticGameVariables.LaserRechargeTime -= Time.deltaTime * StaticGameVariables.LaserCoolDown;
				m_laser.Height = Interpolation.LinearMoveTowardsNoTimeScale(m_laser.Height,20,200 * Time.deltaTime);
			}
			if (StaticGameVariables.TripleRocketRechargeTime > 0)
			{
				StaticGameVariables.TripleRocketRechargeTime = Interpolation.LinearMoveTowards(StaticGameVariables.TripleRocketRechargeTime,0, StaticGameVariables.RocketCoolDown);
			}
			if (StaticGameVariables.BulletTimeRechargeTime > 0)
			{
				// Turning slow-motion on spends one bullet-time shot; the guard makes that happen
				// once per activation instead of every frame.
				if(!Clock.SlowDownTime)
				{
					Clock.SlowDownTime = true;
					StaticGameVariables.BulletTimeShots--;
				}
				
				StaticGameVariables.BulletTimeRechargeTime = Interpolation.LinearMoveTowards(StaticGameVariables.BulletTimeRechargeTime,0,StaticGameVariables.BulletTimeCoolDown);
			}
			else
			{
				Clock.SlowDownTime = false;
			}
			#endregion
		}
		
		
		{
			Direction.Normalize();
			float angle = Mathf.Atan2(Direction.y,Direction.x);

			// Starts from a 180-degree turn about z, then adds the aim angle plus 90 degrees.
			// Aiming straight up (atan2 = 90 degrees) adds 180 for a total of 360, which leaves
			// the pivot upright.
			Pivot.transform.rotation = new Quaternion(0, 0, 1, 0);			
			Pivot.transform.Rotate(new Vector3(0,0,1),(Mathf.Rad2Deg * (angle + (Mathf.PI * 0.5f))));
		}
	}
#endregion
	
	public static Vector3 AimDir
	{
		get
		{
			return Direction;
		}
	}
	
	public static void SetDirection(Vector3 dir)
	{
		Direction = dir; 
	}
	
	void OnDestroy()
	{
		StaticGameVariables.GameLauncher = null;
		// Direction is static and outlives this object, so it is reset to up for the next
		// launcher.
		Direction = new Vector3(0,1,0);
	}
}
