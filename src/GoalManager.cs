/*
 * Keeps a fixed catalogue of goals and three active goal slots, and stores both in PlayerPrefs.
 * Each goal's Completed and Cleared flags are kept in PlayerPrefs under keys built from its ID, so
 * the AllGoals objects hold no progress themselves. The slots GoalA, GoalB and GoalC hold goal
 * IDs. LoadGoalsFromSave and SetNewGoals read the slots, refill them through
 * GetFirstUnfinishedUnAssignedGoal, and write them back with SaveGoals.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GoalManager
{
    /// <summary>
    /// Goal IDs. Each equals the ID of one AllGoals entry, and these values, not list positions,
    /// are what the slots and the per-goal PlayerPrefs keys use.
    /// </summary>
    public static int FiveRower = 0;
    public static int Meteor5Laser = 1;
    public static int FinishScore150 = 2;
    public static int BuyUpgrade = 3;
    public static int Get5SatteliteBonus = 4;
    public static int DestroyUFO = 5;
    public static int Survive45Seconds = 6;
    public static int Survive1Min30Sec = 7;
    public static int Score500InSingleRun = 8;
    public static int Save5kMineralPoints = 9;
    public static int Survive30SecondsWithoutMainTurret = 10;
    public static int Destroy500Meteors = 11;
    public static int DestroyUFOAfterItDestroysBuilding = 12;
    public static int GetShieldUpgrade3Times = 13;
    public static int Destroy3MeteorsInOneLaserCharge = 14;
    public static int Destroy30MeteorsWhileInBulletTime = 15;
    public static int Hit10MeteorsInARow = 16;
    public static int FinishWithAScoreOf532 = 17;
    /// <summary>
    /// This list's order is the scan order for replacement picks, and it is not ID order
    /// everywhere: Survive1Min30Sec (ID 7) comes after GetShieldUpgrade3Times (ID 13).
    /// </summary>
    public static List<Goal> AllGoals = new List<Goal>{
        new Goal(){ Text="Hit 5 meteors without missing one", NumMinerals = 1, ID = GoalManager.FiveRower, Difficulty = 1 },
        new Goal(){ Text="Destroy 5 meteors with Laser", NumMinerals = 3, ID = GoalManager.Meteor5Laser, Difficulty = 1},
        new Goal(){ Text="Finish with a score of 150", NumMinerals = 3, ID = GoalManager.FinishScore150, Difficulty = 2},
        new Goal(){ Text="Purchase upgrade", NumMinerals = 1, ID = GoalManager.BuyUpgrade, Difficulty = 1 },
        new Goal(){ Text="Get 5 satellite bonuses", NumMinerals = 1, ID = GoalManager.Get5SatteliteBonus, Difficulty = 2 },
        new Goal(){ Text="Destroy a UFO", NumMinerals = 1, ID = GoalManager.DestroyUFO, Difficulty = 1},
        new Goal(){ Text="Survive 45 seconds", NumMinerals = 1, ID = GoalManager.Survive45Seconds, Difficulty = 1},
        new Goal(){ Text="Score 500 in a single run", NumMinerals = 2, ID = GoalManager.Score500InSingleRun, Difficulty = 2},
        new Goal(){ Text="Make 2000 mineral points", NumMinerals = 2, ID = GoalManager.Save5kMineralPoints, Difficulty = 3},
        new Goal(){ Text="Survive 30 seconds without\nusing main turret rockets", NumMinerals = 4, ID = GoalManager.Survive30SecondsWithoutMainTurret, Difficulty = 3},
        new Goal(){ Text="Destroy 500 meteors", NumMinerals = 3, ID = GoalManager.Destroy500Meteors, Difficulty = 3},
        new Goal(){ Text="Destroy UFO after it destroys a building", NumMinerals = 3, ID = GoalManager.DestroyUFOAfterItDestroysBuilding, Difficulty = 3},
        new Goal(){ Text="Get shield upgrade 3 times", NumMinerals = 3, ID = GoalManager.GetShieldUpgrade3Times, Difficulty = 2},
        new Goal(){ Text="Survive 1 minute 30 seconds", NumMinerals = 3, ID = GoalManager.Survive1Min30Sec, Difficulty = 3},
        new Goal(){ Text="Destroy 3 meteors in one Laser charge", NumMinerals = 3, ID = GoalManager.Destroy3MeteorsInOneLaserCharge, Difficulty = 1},
        new Goal(){ Text="Destroy 30 meteors in bullet time", NumMinerals = 3, ID = GoalManager.Destroy30MeteorsWhileInBulletTime, Difficulty = 2},
        new Goal(){ Text="Hit 10 meteors in a row", NumMinerals = 3, ID = GoalManager.Hit10MeteorsInARow, Difficulty = 2},
        new Goal(){ Text="Finish with a score of 532", NumMinerals = 3, ID = GoalManager.FinishWithAScoreOf532, Difficulty = 3},
    };

    /// <summary>
    /// The active slots hold goal IDs, not indexes into AllGoals; the defaults 0, 1 and 2 are the
    /// first three IDs.
    /// </summary>
    public static int GoalA = 0;
    public static int GoalB = 1;
    public static int GoalC = 2;

    public static int CurLevel = 0;

    /// <summary>
    /// Progress flags are read from and written to PlayerPrefs on every access, keyed by ID, so two
    /// Goal objects with the same ID would share state.
    /// </summary>
    public class Goal
    {
        public int Difficulty = 1;
        public int NumMinerals;
        public string Text;
        public int ID;

        /// <summary>
        /// Returns Text plus a live progress suffix for four IDs; other goals return Text
        /// unchanged. Reading this property has a side effect for Save5kMineralPoints: once the
        /// count reaches 2000 and the goal is not completed, it accomplishes the goal and zeroes
        /// the counter. Example: with 2150 saved it returns "... (2150 saved)", and the next read
        /// shows 0.
        /// </summary>
        public string GoalText
        {
            get
            {
                string goal = Text;
                if (ID == GoalManager.Destroy500Meteors)
                    goal += " (" + PlayerPrefs.GetInt("TotalNumMeteorsDestroyed").ToString() + " Destroyed)";
                else if (ID == GoalManager.Get5SatteliteBonus) 
                    goal += " (" + PlayerPrefs.GetInt("NumSatteliteDestroyed") + "/5)";
                else if (ID == GoalManager.Save5kMineralPoints)
                {
                    goal += " (" + PlayerPrefs.GetInt("MinersalsSaved") + " saved)";
                    if (PlayerPrefs.GetInt("MinersalsSaved") >= 2000 && !GoalManager.GetGoal(ID).Completed)
                    {
                        // AccomplishGoal acts only when this ID is in a slot, but the counter
                        // below is zeroed either way.
                        GoalManager.AccomplishGoal(ID);
                        PlayerPrefs.SetInt("MinersalsSaved", 0);
                    }
                }
                else if (ID == GoalManager.Destroy30MeteorsWhileInBulletTime)
                    goal += " (" + PlayerPrefs.GetInt("BulletTimeMeteors") + "/30)";
                return goal;
            }
        }

        /// <summary>
        /// Stored as 1 or 0 under "GoalCleared#"+ID. A missing key reads as 0, so a goal starts
        /// uncleared. SetNewGoals replaces a slot only after its goal is both Completed and
        /// Cleared.
        /// </summary>
        public bool Cleared
        {
            get
            {
                return PlayerPrefs.GetInt("GoalCleared#" + ID) != 0 ? true : false;
            }
            set
            {
                if (value)
                    PlayerPrefs.SetInt("GoalCleared#" + ID, 1);
                else
                    PlayerPrefs.SetInt("GoalCleared#" + ID, 0);
            }
        }
        /// <summary>
        /// Stored under "Goal#"+ID, a key separate from the Cleared flag; an unset key means not
        /// completed.
        /// </summary>
        public bool Completed
        {
            get
            {
                return PlayerPrefs.GetInt("Goal#" + ID) != 0 ? true : false;
            }
            set
            {
                if (value)
                    PlayerPrefs.SetInt("Goal#" + ID, 1);
                else
                    PlayerPrefs.SetInt("Goal#" + ID, 0);
            }
        }
    }

    public static bool GoalCompleted(int id)
    {
        return GetGoal(id).Completed;
    }
    public static Goal GetGoal(GOAL_ENUM id)
    {
        return GetGoal((int)id);
    }
    /// <summary>
    /// Does a linear search by ID. It falls back to AllGoals[0] instead of null, so an unknown ID
    /// such as -1 resolves to the goal with ID 0.
    /// </summary>
    public static Goal GetGoal(int id)
    {
        for (int i = 0; i < AllGoals.Count; i++)
            if (AllGoals[i].ID == id)
                return AllGoals[i];
        return AllGoals[0];
    }
    static void SetGoals()
    {
        

    }
    /// <summary>
    /// Checks the slots in the order A, B, C and returns the first slot value whose goal has ID
    /// val. Returns -1 if no slot holds it.
    /// </summary>
    public static int AnyCurrentGoal(int val)
    {
        if (GoalManager.GetGoal(GoalManager.GoalA).ID == val)
            return GoalManager.GoalA;
        if (GoalManager.GetGoal(GoalManager.GoalB).ID == val)
            return GoalManager.GoalB;
        if (GoalManager.GetGoal(GoalManager.GoalC).ID == val)
            return GoalManager.GoalC;
        return -1;
    }
    /// <summary>
    /// Compares the raw slot values with id, without a catalogue lookup.
    /// </summary>
    public static bool AnyGoalThis(int id)
    {
        return GoalManager.GoalA == id || GoalManager.GoalB == id || GoalManager.GoalC == id;
    }
    /// <summary>
    /// Missing keys read as 0, and the repair step handles that case.
    /// </summary>
    public static void LoadGoalsFromSave()
    {
        GoalManager.GoalA = PlayerPrefs.GetInt("GoalA");
        GoalManager.GoalB = PlayerPrefs.GetInt("GoalB");
        GoalManager.GoalC = PlayerPrefs.GetInt("GoalC");
        GoalManager.VerifyGoalIntegrity();
    }
    /// <summary>
    /// Repairs the slots and then always saves them. Three equal slots, as on a first run where
    /// every key reads 0, are reset to 0, 1 and 2. Negative slots are refilled in the order A, B,
    /// C. Each pick is written to its slot before the next call, so later picks exclude it.
    /// </summary>
    public static void VerifyGoalIntegrity()
    {
        //Duplicate/non-existent detection
        if (GoalManager.GoalA == GoalManager.GoalB && GoalManager.GoalA == GoalManager.GoalC)
        {
            GoalManager.GoalA = 0;
            GoalManager.GoalB = 1;
            GoalManager.GoalC = 2;
        }

        if (GoalManager.GoalA < 0)
            GoalManager.GoalA = GetFirstUnfinishedUnAssignedGoal();
        if (GoalManager.GoalB < 0)
            GoalManager.GoalB = GetFirstUnfinishedUnAssignedGoal();
        if (GoalManager.GoalC < 0)
            GoalManager.GoalC = GetFirstUnfinishedUnAssignedGoal();
        GoalManager.SaveGoals();
    }

    /// <summary>
    /// First pass, in list order: returns the first goal that is not Completed, not Cleared and not
    /// in any slot. If there is none, every unassigned goal has both flags reset, and the first
    /// unassigned goal that was Completed is returned, or -1 if there was none. Example: slots 0, 1
    /// and 2 with all 15 other goals completed; all 15 are reset and 3 is returned.
    /// </summary>
    public static int GetFirstUnfinishedUnAssignedGoal()
    {
        for (int i = 0; i < GoalManager.AllGoals.Count; i++)
        {
            if (!GoalManager.AllGoals[i].Completed && !AllGoals[i].Cleared && GoalManager.GoalA != GoalManager.AllGoals[i].ID && GoalManager.GoalB != GoalManager.AllGoals[i].ID && GoalManager.GoalC != GoalManager.AllGoals[i].ID)
            {
                return GoalManager.AllGoals[i].ID;
            }
        }
        int curID = -1;
        
        for (int i = 0; i < GoalManager.AllGoals.Count; i++)
        {
            if (GoalManager.AllGoals[i].Completed && !AnyGoalThis(GoalManager.AllGoals[i].ID) && curID < 0)
            {
                GoalManager.AllGoals[i].Completed = false;
                GoalManager.AllGoals[i].Cleared = false;
                curID = GoalManager.AllGoals[i].ID;
            }
            else if (!AnyGoalThis(GoalManager.AllGoals[i].ID))
            {
                GoalManager.AllGoals[i].Completed = false;
                GoalManager.AllGoals[i].Cleared = false;
            }
        }
        
        return curID;
    }
    /// <summary>
    /// Only slots whose goal has this ID are marked complete and have their Text shown through
    /// GameObjectiveDisplayer. If two slots hold the same ID, the text is added once for each.
    /// </summary>
    public static void AccomplishGoal(int id)
    {
        if (GoalManager.GetGoal(GoalManager.GoalA).ID == id)
        {
            GameObjectiveDisplayer.AddObjective(GoalManager.GetGoal(GoalManager.GoalA).Text);
            GoalManager.GetGoal(GoalManager.GoalA).Completed = true;
        }
        if (GoalManager.GetGoal(GoalManager.GoalB).ID == id)
        {
            GameObjectiveDisplayer.AddObjective(GoalManager.GetGoal(GoalManager.GoalB).Text);
            GoalManager.GetGoal(GoalManager.GoalB).Completed = true;
        }
        if (GoalManager.GetGoal(GoalManager.GoalC).ID == id)
        {
            GameObjectiveDisplayer.AddObjective(GoalManager.GetGoal(GoalManager.GoalC).Text);
            GoalManager.GetGoal(GoalManager.GoalC).Completed = true;
        }
    }
    /// <summary>
    /// IndividualGoal.OnDestroy calls this. It reloads the slots from PlayerPrefs, so a slot
    /// changed in memory but not saved is replaced by its stored value. If all three slots are 0,
    /// they become 0, 1 and 2. Otherwise each slot whose goal is both Completed and Cleared gets a
    /// new pick, in the order A, B, C, and the result is saved.
    /// </summary>
    public static void SetNewGoals()
    {
        GoalManager.GoalA = PlayerPrefs.GetInt("GoalA");
        GoalManager.GoalB = PlayerPrefs.GetInt("GoalB");
        GoalManager.GoalC = PlayerPrefs.GetInt("GoalC");
        if (GoalManager.GoalA == GoalManager.GoalB && GoalManager.GoalB == GoalManager.GoalC && GoalManager.GoalA == 0)
        {
            GoalManager.GoalA = 0;
            GoalManager.GoalB = 1;
            GoalManager.GoalC = 2;
            GoalManager.SaveGoals();
            return;
        }
        if (GoalManager.GetGoal(GoalManager.GoalA).Completed && GoalManager.GetGoal(GoalManager.GoalA).Cleared)
            GoalManager.GoalA = GetFirstUnfinishedUnAssignedGoal();
        if (GoalManager.GetGoal(GoalManager.GoalB).Completed && GoalManager.GetGoal(GoalManager.GoalB).Cleared)
            GoalManager.GoalB = GetFirstUnfinishedUnAssignedGoal();
        if (GoalManager.GetGoal(GoalManager.GoalC).Completed && GoalManager.GetGoal(GoalManager.GoalC).Cleared)
            GoalManager.GoalC = GetFirstUnfinishedUnAssignedGoal(); 
        GoalManager.SaveGoals();
    }
    private static void SaveGoals()
    {
        PlayerPrefs.SetInt("GoalA", GoalManager.GoalA);
        PlayerPrefs.SetInt("GoalB", GoalManager.GoalB);
        PlayerPrefs.SetInt("GoalC", GoalManager.GoalC);
    }
}
