/*
 * Runs the in-game end-of-run flow and the pause button. Start resets the shared statics, hooks
 * the child UIButton named "PauseButton" to OnPause and registers this instance in
 * StaticGameVariables.UIControlCenter, which OnDestroy clears. Each unpaused frame advances
 * ManualTime. Once EndTheGame is set, a single frame adds the run's minerals to the stored
 * "Minerals" pref, checks the exact-score goals and spawns the Compulsion prefab. After that,
 * EndScreenLoaded keeps UIStuff.Pause on every frame.
 */
using UnityEngine;

public class GameUIControlCenter : MonoBehaviour
{
    
    public GameObject Compulsion;
    public bool EndTheGame = false;
    public static bool FinalExplosion = false;
    
    private class HelperBoxesToShow
    {
 
    }
    
	// Use this for initialization
	void Start ()
    {
        // These statics outlive a scene, so each new game clears them here.
        EndScreenLoaded = false;
        ManualTime = 0;
        
        UIButton[] Components = gameObject.GetComponentsInChildren<UIButton>();

        foreach(UIButton Comp in Components)
        {
            if(Comp.name == "PauseButton")
            {
                Comp.OnExecute += OnPause;
            }
        }   
        
        StaticGameVariables.UIControlCenter = this;
	}
    
    void OnDestroy()
    {
        StaticGameVariables.UIControlCenter = null;
    }
    
    public static bool EndScreenLoaded;    
	// Update is called once per frame
	void Update ()
    {    
        // Pause is reasserted every frame, so nothing else can resume play once the end screen
        // exists.
        if(EndScreenLoaded)
        {
            UIStuff.Pause = true;
        }
        
        if(UIStuff.Pause)
        {
            return;
        }           
        
        // EndScreenLoaded is set inside this block, so scoring and the spawn happen once per game.
        if(EndTheGame && !EndScreenLoaded)
        {
            FinalExplosion = false;
           
            int BaseScore = 0;
            if(PlayerPrefs.GetInt("Doubler") > 0)
            {
                BaseScore = (int)ManualTime + (Scoreboard.CurrentScore*2) + MeteorHitStreak.MaxHitCount;   
            }
            else
            {
                BaseScore = (int)ManualTime + (Scoreboard.CurrentScore) + MeteorHitStreak.MaxHitCount;   
            }
            
            if(PlayerPrefs.GetInt("Doubler") > 0)
            {            
                // Example: ManualTime 30.7 and a score of 40 with Doubler on, plus a best streak
                // of 6, adds 30 + 80 + 6 = 116 to the stored minerals.
                PlayerPrefs.SetInt("Minerals",(int)ManualTime + (Scoreboard.CurrentScore*2) + MeteorHitStreak.MaxHitCount + PlayerPrefs.GetInt("Minerals"));
            }
            else
            {
                PlayerPrefs.SetInt("Minerals",(int)ManualTime + (Scoreboard.CurrentScore) + MeteorHitStreak.MaxHitCount + PlayerPrefs.GetInt("Minerals"));
            }

            
            //save 5k mineral points
            if(GoalManager.AnyGoalThis(GoalManager.Save5kMineralPoints))
            {
                PlayerPrefs.SetInt("MinersalsSaved",PlayerPrefs.GetInt("MinersalsSaved") + Scoreboard.CurrentScore);
            }
            //finish with a score of 532
            if(GoalManager.AnyGoalThis(GoalManager.FinishWithAScoreOf532))
            {
                // Only an exact final score counts, so 533 does not meet the 532 goal.
                if(Scoreboard.CurrentScore == 532)
                {
                    GoalManager.AccomplishGoal(GoalManager.FinishWithAScoreOf532);
                }
            }
            //finish a game with 150 points
            if(GoalManager.AnyGoalThis(GoalManager.FinishScore150))
            {
                if(Scoreboard.CurrentScore == 150)
                {
                    GoalManager.AccomplishGoal(GoalManager.FinishScore150);
                }
            }                       
            
            EndScreenLoaded = true;
            GameObject obj = Instantiate(Compulsion)as GameObject;
            
            // Only x and y are overridden, and the spawned prefab keeps its own z.
            Vector3 Pos = obj.transform.position;
            Pos.x = 0;
            Pos.y = 8;
            obj.transform.position = Pos;
        }
        
        // Dividing by timeScale undoes slow motion, so ManualTime grows at half the real-time
        // rate. With timeScale 0.5 and deltaTime 0.01 it gains 0.01.
        ManualTime+=Time.deltaTime/Time.timeScale * 0.5f;
	}
    
    public void DisplayHelper(string name)
    {
           
    }
    
    public static float ManualTime = 0;
    
    void OnPause(GameObject o)
    {
        // Ignoring presses while paused keeps the pause scene from being loaded a second time.
        if(UIStuff.Pause)
        {
            return;
        }
        
        Application.LoadLevelAdditive("pause");
        
        UIStuff.Pause = true;
    }     
}
