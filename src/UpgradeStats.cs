/*
 * Holds the static upgrade tables, keyed by the same names under which each upgrade's level is
 * saved in PlayerPrefs. Levels default to 0 when unset. The properties turn saved levels into
 * fractions, and CurrentUpgradePrice picks the cost for the next level from the saved level.
 */
using UnityEngine;
using System.Collections.Generic;
public class ItemUpgradeCost
{
	public List<int> Cost;
	public int ShotCost;
}
public static class UpgradeStats
{

	/// <summary>
	/// Lookups need the key exactly, case included ("Laser" is capitalized), and a missing key
	/// throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<string, int> m_IterationsForEach = new Dictionary<string, int>()
	{
		{"Laser", 5},
		{"magnet", 5},
		{"meteorsize", 4},
		{"health", 5},
		{"triplerocket", 4},
		{"timeslowdown", 4}
	};
	public static Dictionary<string, ItemUpgradeCost> UpgradeCosts = new Dictionary<string, ItemUpgradeCost>()
	{
		{"Laser", new ItemUpgradeCost() {Cost = new List<int>{500, 1000, 2000, 3000, 4000}, ShotCost = 2100}},
		{"magnet", new ItemUpgradeCost() {Cost = new List<int>{500, 1000, 2000, 3000, 4000}, ShotCost = 2100}},
		{"meteorsize", new ItemUpgradeCost() {Cost = new List<int>{500, 1000, 2000, 4000}, ShotCost = 2100}},
		{"health", new ItemUpgradeCost() {Cost = new List<int>{500, 1000, 2000, 3000, 4000}, ShotCost = 2100}},
		{"triplerocket", new ItemUpgradeCost() {Cost = new List<int>{500, 1000, 2000, 3000}, ShotCost = 2100}},
		{"stopwatch",new ItemUpgradeCost() {Cost = new List<int>{500, 1000, 2000, 3000}, ShotCost = 2100}},
		{"timeslowdown", new ItemUpgradeCost() {Cost = new List<int>{500, 1000, 2000, 3000}, ShotCost = 2100}}
	};
	public static float MeteorSize
	{
		get
		{
			int currentSize = PlayerPrefs.GetInt("meteorsize");
			// The saved level over its iteration count, e.g. level 2 of 4 gives 0.5, and level 0
			// gives 0.
			return ((float)currentSize / (float)m_IterationsForEach["meteorsize"]);
		}
	
	}
	public static float LaserPercent
	{
		get
		{
			int currentSize = PlayerPrefs.GetInt("Laser")+1;
			// Both level and count are offset by one, so level 0 gives 1/6 ≈ 0.17 and level 5
			// gives 1.
			return ((float)currentSize / (float)(m_IterationsForEach["Laser"]+1));
		}
	}
	public static int MagnetPercent
	{
		get
		{
			return PlayerPrefs.GetInt("magnet");
		}
	}
	public static void SetShadedBits(UpgradeBit.UpgradeType type, int val)
	{
		PlayerPrefs.SetInt(UpgradeBit.UpgradeToSave(type), val);
	}
	
	public static int ShadedBits(UpgradeBit.UpgradeType type)
	{
		return PlayerPrefs.GetInt(UpgradeBit.UpgradeToSave(type));
	}
	public static int CurrentUpgradePrice(UpgradeBit.UpgradeType type)
	{
		int currentUpgrade = PlayerPrefs.GetInt(UpgradeBit.UpgradeToSave(type));
		// When the level runs past the last cost, this overload returns 0, e.g. triplerocket at
		// level 4 is past index 3; at level 2 it costs 2000.
		if(currentUpgrade > UpgradeCosts[UpgradeBit.UpgradeToSave(type)].Cost.Count-1)
		{
			//max out!
			return 0;
		}
		return UpgradeCosts[UpgradeBit.UpgradeToSave(type)].Cost[currentUpgrade];
	}
	public static int CurrentUpgradePrice(string name)
	{
		int currentUpgrade = PlayerPrefs.GetInt(name);
		// When the level runs past the last cost, this overload returns ShotCost (2100) rather
		// than 0.
		if(currentUpgrade > UpgradeCosts[name].Cost.Count-1)
		{
			//max out!
			return UpgradeCosts[name].ShotCost;
		}
		return UpgradeCosts[name].Cost[currentUpgrade];
	}
	public static int GetIterations(string idx)
	{
		return m_IterationsForEach[idx];
	}
}
