/*
 * Process-wide static store for ability shot counts, recharge and cooldown values, tutorial flags
 * and shared references. Game.Start and Game.OnDestroy sync the shot counts with PlayerPrefs.
 */
using UnityEngine;

public class StaticGameVariables
{
	public static int PurchasedTripleRocketShots;
	public static int PurchasedLaserShots;
	public static int PurchasedBulletTimeShots;
	
	public static float TripleRocketRechargeTime;
	public static float LaserRechargeTime;
	public static float BulletTimeRechargeTime;
	public static float LaserCoolDown = 1;
	public static float RocketCoolDown = 1;
	public static float BulletTimeCoolDown = 1;
	
	/// <summary>
	/// While a Game is running, each count is the saved value plus one.
	/// </summary>
	public static int TripleRocketShots = 1;
	public static int LaserShots = 1;
	public static int BulletTimeShots = 1;
	
	/// <summary>
	/// PlayerPrefs key. A nonzero value makes Game.Start remove the ad objects.
	/// </summary>
	public static string IAdSave = "addisabled";
	
	public static float MeteorSize;
	
	public static int UFONumbers = 0;
	
	public static Launcher GameLauncher;
	
	public static bool MissileLimitTutorial = true;
	public static bool MissileShootTutorial = true;
	public static GameUIControlCenter UIControlCenter;
}
