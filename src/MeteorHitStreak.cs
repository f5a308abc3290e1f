/*
 * Tracks the current run of consecutive hits, awards points and queues floating score and mineral
 * popups. The static MeteorHit, UFODestroyed and MineralCollected can be called from any object:
 * they update Scoreboard and record the position and amount in dictionaries keyed by world
 * position. The live instance, published as MeteorHitStreakLink in Start, drains those
 * dictionaries in Update by spawning popup prefabs and shows hitCount through its Numbers
 * component. Missed ends the streak, and the peak is kept for the end-of-game total.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeteorHitStreak : MonoBehaviour
{
    /// <summary>
    /// Static so that the static MeteorHit can play clips. Scores 1 to 5 use indexes 0 to 4 and a
    /// score of 10 uses index 5, so at least six clips are needed.
    /// </summary>
    static AudioClip [] m_staticSoundCounter = null;
    static int meteorsHitSpecifically = 0;
    
    public GameObject ScoreInst;
    public GameObject MineralInst;
    
    /// <summary>
    /// Keyed by world position, so a second event at exactly the same position before the next
    /// Update is dropped by the ContainsKey checks.
    /// </summary>
    static  Dictionary<Vector3,int> MineralList = new Dictionary<Vector3, int>();
    static  Dictionary<Vector3,int> ScoreList = new Dictionary<Vector3, int>();
    static int hitCount = 0;
    static int maxHitCount = 0;
    
    public AudioClip[] m_Sounds;
    
	// Use this for initialization
	void Start ()
    {
        // Only the first instance ever fills the shared clips, and later instances leave them as
        // they are.
        if(m_staticSoundCounter == null)
        {
            m_staticSoundCounter = m_Sounds;
        }
        
        maxHitCount = hitCount = 0;
        MeteorHitStreakLink = this;
        m_Number = gameObject.GetComponent<Numbers>();
	}
    
    Numbers m_Number;
    public static MeteorHitStreak MeteorHitStreakLink = null;
	
	// Update is called once per frame
	void Update ()
    {
        m_Number.DisplayNumber = hitCount.ToString();   
        Vector3 Pos;        
       
        foreach(KeyValuePair<Vector3,int> i in ScoreList)
        {
            Pos = i.Key;
            // The popup is spawned one unit lower on z than the hit.
            Pos.z--;
            GameObject Obj = Instantiate(ScoreInst,Pos,Quaternion.identity) as GameObject;            
            Obj.GetComponent<ScoreInst>().Score = i.Value;
            Obj.transform.parent = transform.parent;
        }
        
        ScoreList.Clear();

        foreach(KeyValuePair<Vector3,int> i in MineralList)
        {
            Pos = i.Key;
            Pos.z--;  
            
            GameObject Obj = Instantiate(MineralInst,Pos,Quaternion.identity) as GameObject;
            Obj.GetComponent<MineralScoreInst>().Score = i.Value;
            Obj.transform.parent = transform.parent;
        }     
        
        MineralList.Clear();
	}

    public static void MineralCollected(Transform trans,int minerals)
    {
        if(MineralList.ContainsKey(trans.position))
        {
            return;
        }
        MineralList.Add(trans.position,minerals);
    }
    
    void OnDestroy()
    {
        MeteorHitStreakLink = null;
    }
    
    public static void UFODestroyed(Transform trans)
    {
        if(ScoreList.ContainsKey(trans.position))
        {
            return;
        }   
        
        Scoreboard.OffsetScore(100);
        ScoreList.Add(trans.position,100);  
    }
    
    public static void MeteorHit(Transform trans)
    {  
        if(ScoreList.ContainsKey(trans.position))
        {
            return;
        }
        
        int Score = 0;

        // Trace: with hitCount 0 the hit scores 1, with hitCount 4 it scores 5, and from hitCount
        // 5 on every hit scores 10.
        if(hitCount < 5)
        {
            Score = hitCount + 1;
        }
        else
        {
            Score = 10;
        }       
        
        if(MeteorHitStreakLink != null)
        {
           if(Score == 10)
           {
               MeteorHitStreakLink.audio.PlayOneShot(m_staticSoundCounter[5]);
           }
           else
           {
               MeteorHitStreakLink.audio.PlayOneShot(m_staticSoundCounter[Score - 1]);
           }
        }
        else
        {
            print("ERROR: MeteorHitStreakLink is NULL!!!");
        }
        
        Scoreboard.OffsetScore(Score);
        
        ScoreList.Add(trans.position,Score);
        
        hitCount ++;
        

        // Only objects carrying MeteorScript count toward the ten-in-a-row goal, and only Missed
        // resets this counter.
        if(trans.GetComponent<MeteorScript>() != null)
        {
            meteorsHitSpecifically++;
        }

        if(meteorsHitSpecifically >= 10 )
        {
            if(GoalManager.AnyGoalThis(GoalManager.Hit10MeteorsInARow))
            {
                if(GoalManager.GetGoal(GoalManager.Hit10MeteorsInARow).Completed == false)
                {     
                    GoalManager.AccomplishGoal(GoalManager.Hit10MeteorsInARow);
                }
            }
        }
        
        // Equality fires once per streak, on the fifth consecutive hit.
        if(hitCount == 5)
        {            
            if(GoalManager.GetGoal(GoalManager.FiveRower).Completed == false)
            {
                GoalManager.AccomplishGoal(GoalManager.FiveRower);
            }     
        }
        
        if(hitCount > maxHitCount)
        {
            maxHitCount = hitCount;
        }
    }
    
    public static int MaxHitCount
    {
        get
        {
            return maxHitCount;
        }
    }
    
    public static void Missed()
    {
        // The peak is recorded before the reset so a streak ended by a miss still counts.
        if(hitCount > maxHitCount)
        {
            maxHitCount = hitCount;
        }
        
        meteorsHitSpecifically = 0;
        hitCount = 0;
    }
}
